/*
 * Converts a presentation held in unmanaged memory to another format. SetInputStream copies the
 * caller's bytes into a malloc buffer kept as the base class stream. Convert loads that stream as
 * a presentation and saves it in the requested format into a new malloc buffer on the output
 * stream, and ConvertEx forwards to Convert. Failures return -1 with a message in the error
 * buffer.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using Aspose.Slides.Export;

public partial class CPptDocument : CDocument
{
    [DllImport("ucrtbase.dll", CallingConvention = CallingConvention.Cdecl)]
    private static extern unsafe void* malloc(UIntPtr size);

    public override unsafe int SetInputStream(_sIFSStream* pInStream, char* pstrError)
    {
        // The copy gives the stream its own memory, which the base Dispose releases with the
        // matching C runtime free.
        byte* _pData = (byte*)malloc((UIntPtr)pInStream->nSize);
        Buffer.MemoryCopy(pInStream->pData, _pData, pInStream->nSize, pInStream->nSize);
        m_InputStream = new UnmanagedMemoryStream(_pData, pInStream->nSize, pInStream->nSize, FileAccess.ReadWrite);
        return 0;
    }

    public override unsafe bool CanConvertTo(char* pstrToExt)
    {
        string _strToExt = new string(pstrToExt);
        // Matching ignores case: "PNG" and "png" both pass, as does any name of the SaveFormat
        // enum.
        return string.Equals(_strToExt, "png", StringComparison.OrdinalIgnoreCase)
            || Array.Exists(Enum.GetNames(typeof(SaveFormat)), _strName => string.Equals(_strName, _strToExt, StringComparison.OrdinalIgnoreCase));
    }

    public override unsafe int Convert(char* pstrToExt, _sIFSStream* pOutStream, char* pstrError)
    {
        string _strMessage;
        try
        {
            string _strToExt = new string(pstrToExt);
            if (string.Equals(_strToExt, "png", StringComparison.OrdinalIgnoreCase))
                return ConvertToPng(pOutStream, pstrError);
            if (!CanConvertTo(pstrToExt))
                throw new NotSupportedException("Cannot convert to " + _strToExt);
            // Rewind so the presentation reads from the first byte, even if an earlier conversion
            // moved the position.
            m_InputStream.Seek(0, SeekOrigin.Begin);
            MemoryStream _Output = new MemoryStream();
            new CPresentation(m_InputStream).Save(_Output, (SaveFormat)Enum.Parse(typeof(SaveFormat), _strToExt, true));
            // The result is allocated with malloc, so it must be released with the C runtime free,
            // like the input buffer.
            pOutStream->pData = (byte*)malloc((UIntPtr)_Output.Length);
            Marshal.Copy(_Output.ToArray(), 0, (IntPtr)pOutStream->pData, (int)_Output.Length);
            pOutStream->nSize = _Output.Length;
            return 0;
        }
        catch (Exception _e)
        {
            _strMessage = _e.GetBaseException().Message;
        }
        // At most 255 characters are copied and a terminator is written after them, so pstrError
        // must hold at least 256 chars.
        int _nLength = Math.Min(_strMessage.Length, 255);
        Marshal.Copy(_strMessage.ToCharArray(), 0, (IntPtr)pstrError, _nLength);
        pstrError[_nLength] = '\0';
        return -1;
    }

    public override unsafe int ConvertEx(IConversionHelperW* pConversionHelper, char* pstrError)
    {
        return Convert(pConversionHelper->pstrToExt, pConversionHelper->pOutStream, pstrError);
    }

    public unsafe int ConvertToPng(_sIFSStream* pOutStream, char* pstrError)
    {
        return -1;
    }
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            try
            {
            }
            finally
            {
                base.Dispose(true);
            }
        }
        else
        {
            base.Dispose(false);
        }
    }
}
