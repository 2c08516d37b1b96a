// Stand-in for the Boo.Lang library: the scripts name its namespace and call nothing in it.
namespace Boo.Lang { }
