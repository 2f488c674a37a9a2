// Stand-in for the Boo language runtime, written for src/PlayerHud.cs: the one helper it calls.
namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static string op_Addition(string lhs, string rhs) => lhs + rhs;
    }
}
