/*
 * Binds the C runtime free from ucrtbase.dll with the cdecl calling convention.
 */
using System.Runtime.InteropServices;

internal static class Module1
{
    [DllImport("ucrtbase.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern unsafe void free(void* ptr);
}
