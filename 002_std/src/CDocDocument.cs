/*
 * Copies a native input buffer into a malloc-allocated block that the base class later frees, then
 * answers conversion requests. Only the target extension "png" is accepted. Any other target gets
 * an error message written into the caller's buffer and a return of -1. ConvertEx unpacks a helper
 * structure and goes through the same Convert path.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

public class CDocDocument : CDocument
{
    private void ClearState()
    {
    }

    public unsafe int ConvertToPng(_sIFSStream* pOutStream, char* pstrError)
    {
        return -1;
    }

    public override unsafe int SetInputStream(_sIFSStream* pInStream, char* pstrError)
    {
        // The copy is owned by m_InputStream and freed by the base class from the stream's start
        // pointer, so the caller's pData is not referenced after this returns.
        byte* _pData = (byte*)Module1.malloc((UIntPtr)pInStream->nSize);
        Buffer.MemoryCopy(pInStream->pData, _pData, pInStream->nSize, pInStream->nSize);
        m_InputStream = new UnmanagedMemoryStream(_pData, pInStream->nSize, pInStream->nSize, FileAccess.ReadWrite);
        return 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public override unsafe bool CanConvertTo(char* pstrToExt)
    {
        // The comparison is ordinal, case-insensitive and has no leading dot, so "PNG" matches but
        // ".png" does not.
        return string.Equals(new string(pstrToExt), "png", StringComparison.OrdinalIgnoreCase);
    }

    public override unsafe int Convert(char* pstrToExt, _sIFSStream* pOutStream, char* pstrError)
    {
        if (CanConvertTo(pstrToExt))
            return ConvertToPng(pOutStream, pstrError);
        string _strMessage = "Cannot convert to " + new string(pstrToExt);
        // Capping at 255 keeps the terminator at index _nLength inside a 256-char buffer; for
        // example, target "pdf" gives a 21-char message with the terminator at index 21.
        int _nLength = Math.Min(_strMessage.Length, 255);
        Marshal.Copy(_strMessage.ToCharArray(), 0, (IntPtr)pstrError, _nLength);
        pstrError[_nLength] = '\0';
        return -1;
    }

    public override unsafe int ConvertEx(IConversionHelperW* pConversionHelper, char* pstrError)
    {
        return Convert(pConversionHelper->pstrToExt, pConversionHelper->pOutStream, pstrError);
    }

    protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
        {
            base.Dispose(true);
            return;
        }
        base.Dispose(false);
    }
}
