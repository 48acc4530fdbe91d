/*
 * Base for document converters, which holds the input as an UnmanagedMemoryStream over a malloc'd
 * block and frees that block on Dispose(true). Subclasses fill m_InputStream in SetInputStream and
 * implement the conversion entry points.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

public abstract class CDocument : IDisposable
{
    protected UnmanagedMemoryStream m_InputStream;

    public abstract unsafe int SetInputStream(_sIFSStream* pInStream, char* pstrError);

    public abstract unsafe int Convert(char* pstrToExt, _sIFSStream* pOutStream, char* pstrError);

    public abstract unsafe int ConvertEx(IConversionHelperW* pConversionHelper, char* pstrError);

    [return: MarshalAs(UnmanagedType.U1)]
    public abstract unsafe bool CanConvertTo(char* pstrToExt);

    public CDocument()
    {
        m_InputStream = null;
    }

    private unsafe void ReleaseInputStream()
    {
        if(m_InputStream != null)
        {
            // Rewinding makes PositionPointer the start of the block, which is the address malloc
            // returned and the one free needs.
            m_InputStream.Seek(0, SeekOrigin.Begin);
            if(m_InputStream.PositionPointer != null)
            {
                Module1.free(m_InputStream.PositionPointer);
                // Zero length stops later reads touching freed memory; dropping the stream stops a
                // second Dispose freeing the buffer again.
                m_InputStream.SetLength(0L);
                m_InputStream = null;
            }
        }
    }

    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
            ReleaseInputStream();
    }

    public void Dispose()
    {
        Dispose(true);
        // Resources are already released at this point, so finalization is skipped.
        GC.SuppressFinalize(this);
    }
}
