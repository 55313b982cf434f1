// Stand-in for Unity's Boo.Lang assembly: the menu's files import the namespace and use nothing in
// it, but a namespace is only seen from another assembly through a type that it holds.
namespace Boo.Lang
{
	static class Empty { }
}
