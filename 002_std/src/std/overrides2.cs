using System.Runtime.CompilerServices;
using Microsoft.VisualC;

namespace std
{
    /// <summary>
    /// Opaque native type; only its address crosses into Module1.
    /// </summary>
    [DebugInfoInPDB, MiscellaneousBits(64), NativeCppClass]
    internal struct Handle
    {
        [SpecialName]
        public static unsafe void CopyFrom(Handle* s, Handle* t)
        {
            // Argument order is passed through unchanged to xp.
            Module1.xp(s, t);
        }
    }

    [MiscellaneousBits(64), DebugInfoInPDB, NativeCppClass]
    internal struct ValueRef
    {
        [SpecialName]
        public static unsafe void Transfer(ValueRef* s, ValueRef* t)
        {
            Module1.xq(s, t);
        }
    }
}
