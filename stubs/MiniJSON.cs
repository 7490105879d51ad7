// Stand-in for Facebook's MiniJSON: the scripts name its namespace and call nothing in it.
namespace Facebook.MiniJSON { }
