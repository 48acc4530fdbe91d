/*
 * Native helper structs whose static members pass raw pointers straight to Module1 routines,
 * adding no checks or logic of their own.
 */
using System.Runtime.CompilerServices;
using Microsoft.VisualC;

namespace std
{
    [DebugInfoInPDB, MiscellaneousBits(64), NativeCppClass]
    internal struct Handle
    {
        [SpecialName]
        public static unsafe void CopyFrom(Handle* pDestination, Handle* pSource)
        {
            // Argument order is passed through unchanged to CopyHandle.
            Module1.CopyHandle(pDestination, pSource);
        }
    }

    [MiscellaneousBits(64), DebugInfoInPDB, NativeCppClass]
    internal struct ValueRef
    {
        [SpecialName]
        public static unsafe void Transfer(ValueRef* pDestination, ValueRef* pSource)
        {
            // Destination comes first, matching the order used by CopyFrom.
            Module1.TransferValueRef(pDestination, pSource);
        }
    }
}
