/*
 * Abstract base for document converters whose input is an UnmanagedMemoryStream over native
 * memory; subclasses set that stream and perform conversions, while Dispose releases its buffer.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

unsafe abstract public class CDocument : IDisposable
{
    protected UnmanagedMemoryStream m_InputStream;

    abstract public int SetInputStream(_sIFSStream* pInStream, char* pstrError);

    abstract public int ConvertEx(IConversionHelperW* pConversionHelper, char* pstrError);

    abstract public int Convert(char* pstrToExt, _sIFSStream* pOutStream, char* pstrError);

    [return: MarshalAs(UnmanagedType.U1)]
    abstract public bool CanConvertTo(char* pstrToExt);

    public CDocument()
    {
        this.m_InputStream = null;
    }

    void ReleaseInputStream()
    {
        if (this.m_InputStream == null)
            return;

        // Rewinding makes PositionPointer return the stream's base address rather than the current
        // read position, and that address is what gets passed to Module1.free.
        this.m_InputStream.Seek(0, SeekOrigin.Begin);
        Module1.free(m_InputStream.PositionPointer);
        // Clearing the field makes later calls return early, so disposing twice does not free the
        // buffer twice.
        this.m_InputStream = null;
        return;
    }


    #region IDisposable Implementation

    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
            ReleaseInputStream();
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
    #endregion
}
