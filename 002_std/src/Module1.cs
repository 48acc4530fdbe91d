using System;
using System.Runtime.InteropServices;

internal static class Module1
{
    [DllImport("ucrtbase.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern unsafe void free(void* ptr);

    [DllImport("ucrtbase.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern unsafe void* malloc(UIntPtr size);

    public static unsafe void xp(std.Handle* s, std.Handle* t)
    {
        *s = *t;
    }

    public static unsafe void xq(std.ValueRef* s, std.ValueRef* t)
    {
        *s = *t;
    }
}
