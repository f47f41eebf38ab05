// Stand-in for Boo's runtime, which the converted UnityScript files call to join strings.
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string lhs, object rhs) { return lhs + rhs; }
	}
}
