// Stand-in for Boo.Lang (UnityScript's runtime, used by scripts converted to C#): Hash and string joins.
using System.Collections;

namespace Boo.Lang
{
    public class Hash : Hashtable { }
}

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static string op_Addition(object lhs, object rhs) => string.Concat(lhs, rhs);
    }
}
