/*
 * Holds a converter's input as an unmanaged memory stream whose buffer comes from the C runtime
 * heap, and frees that buffer on dispose; derived converters fill the stream and implement the
 * conversion entry points.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

public abstract class CDocument : IDisposable
{
    protected UnmanagedMemoryStream m_InputStream;

    [DllImport("ucrtbase.dll", CallingConvention = CallingConvention.Cdecl)]
    private static extern unsafe void free(void* ptr);

    protected virtual unsafe void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (m_InputStream != null)
            {
                // Rewinding makes PositionPointer the start of the buffer, which is the pointer
                // that free expects.
                m_InputStream.Seek(0, SeekOrigin.Begin);
                free(m_InputStream.PositionPointer);
                // Clearing the field makes a second Dispose do nothing.
                m_InputStream = null;
            }
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
    public CDocument()
    {
        m_InputStream = null;
    }
    public unsafe abstract int SetInputStream(_sIFSStream* pInStream, char* pstrError);
    public unsafe abstract int ConvertEx(IConversionHelperW* pConversionHelper, char* pstrError);
    public unsafe abstract int Convert(char* pstrToExt, _sIFSStream* pOutStream, char* pstrError);
    public unsafe abstract bool CanConvertTo(char* pstrToExt);
}
