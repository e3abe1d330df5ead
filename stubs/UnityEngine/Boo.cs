// Stand-in for the Unity engine: the small part of the Boo and UnityScript runtimes that src/ uses.
using System;

namespace Boo.Lang
{
    /// <summary>Gives the namespace a type so that `using Boo.Lang;` compiles.</summary>
    public static class Builtins { }
}

namespace UnityScript.Lang
{
    /// <summary>Gives the namespace a type so that `using UnityScript.Lang;` compiles.</summary>
    public static class UnityBuiltins { }
}

namespace UnityEngine.Scripting
{
    /// <summary>Gives the namespace a type so that `using UnityEngine.Scripting;` compiles.</summary>
    public sealed class PreserveAttribute : Attribute { }
}

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static string op_Addition(string lhs, string rhs) => string.Concat(lhs, rhs);

        public static bool EqualityOperator(object lhs, object rhs) => Equals(lhs, rhs);
    }
}
