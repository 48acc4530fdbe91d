/*
 * Binds the C runtime malloc and free from ucrtbase.dll with cdecl, and gives helpers that copy a
 * std.Handle or std.ValueRef from one pointer to another.
 */
using System;
using System.Runtime.InteropServices;

internal static class Module1
{
    [DllImport("ucrtbase.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern unsafe void free(void* ptr);

    [DllImport("ucrtbase.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern unsafe void* malloc(UIntPtr size);

    /// <summary>
    /// Overwrites the destination struct with a field-by-field copy of the source; both pointers
    /// must point to valid memory.
    /// </summary>
    public static unsafe void CopyHandle(std.Handle* pDestination, std.Handle* pSource)
    {
        *pDestination = *pSource;
    }

    public static unsafe void TransferValueRef(std.ValueRef* pDestination, std.ValueRef* pSource)
    {
        *pDestination = *pSource;
    }
}
