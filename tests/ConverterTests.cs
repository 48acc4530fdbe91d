/*
 * xUnit tests that drive the converters through the same unmanaged calls the host uses: a pinned
 * input buffer, a 256-char error buffer and an _sIFSStream the converter fills. MacroPresentation
 * builds a minimal macro-enabled presentation with OpenXml, and the private Convert wrapper runs
 * SetInputStream, then Convert or ConvertEx, on a CPptDocument. The tests cover repeated disposal
 * of a CDocument subclass whose input stream is positioned mid-buffer, the extension check of
 * CDocDocument, and round trips and refusals of CPptDocument.
 */
extern alias part;
using System;
using System.IO;
using System.Runtime.InteropServices;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using Xunit;

public unsafe class ConverterTests
{
    [DllImport("ucrtbase.dll", CallingConvention = CallingConvention.Cdecl)]
    private static extern byte* malloc(UIntPtr size);

    /// <summary>
    /// Overrides these four members with fixed results, so the test exercises only the inherited
    /// Dispose on the stream set up in the constructor.
    /// </summary>
    private class CTestDocument : part::CDocument
    {
        public CTestDocument()
        {
            // Wraps a 16-byte malloc'd block in a read/write stream whose length and capacity are
            // both 16.
            m_InputStream = new UnmanagedMemoryStream(malloc((UIntPtr)16), 16, 16, FileAccess.ReadWrite);
            // Leaves the position at 5, so it no longer matches the start of the malloc'd block.
            m_InputStream.Seek(5, SeekOrigin.Begin);
        }

        public override int SetInputStream(_sIFSStream* pInStream, char* pstrError)
        {
            return 0;
        }

        public override int ConvertEx(IConversionHelperW* pConversionHelper, char* pstrError)
        {
            return -1;
        }

        public override int Convert(char* pstrToExt, _sIFSStream* pOutStream, char* pstrError)
        {
            return -1;
        }

        public override bool CanConvertTo(char* pstrToExt)
        {
            return false;
        }
    }

    /// <summary>
    /// Builds an in-memory pptm with an empty Presentation root and a one-byte VBA project part,
    /// enough for VbaProjectPart to be non-null.
    /// </summary>
    private static byte[] MacroPresentation()
    {
        MemoryStream _Stream = new MemoryStream();
        using (PresentationDocument _Document = PresentationDocument.Create(_Stream, PresentationDocumentType.MacroEnabledPresentation))
        {
            PresentationPart _Part = _Document.AddPresentationPart();
            _Part.Presentation = new DocumentFormat.OpenXml.Presentation.Presentation();
            _Part.AddNewPart<VbaProjectPart>().FeedData(new MemoryStream(new byte[] { 1 }));
        }
        // Taken after the using block, once disposing the package has written it into the stream.
        return _Stream.ToArray();
    }

    /// <summary>
    /// Runs one conversion on a CPptDocument; pbEx picks ConvertEx, which receives the extension
    /// and output stream through an IConversionHelperW, over Convert. Returns the result code;
    /// pOutput holds the converted bytes only on 0, otherwise a zero-filled array of the reported
    /// size, and pstrError holds the error buffer's text.
    /// </summary>
    private static int Convert(byte[] pInput, string pstrToExt, bool pbEx, out byte[] pOutput, out string pstrError)
    {
        char* _pstrError = stackalloc char[256];
        _sIFSStream _OutStream = new _sIFSStream();
        int _nResult;
        using (CPptDocument _Document = new CPptDocument())
        {
            fixed (byte* _pData = pInput)
            fixed (char* _pstrToExt = pstrToExt)
            {
                _sIFSStream _InStream = new _sIFSStream { pData = _pData, nSize = pInput.Length };
                IConversionHelperW _Helper = new IConversionHelperW { pstrToExt = _pstrToExt, pOutStream = &_OutStream };
                // Input setup must succeed in every case, so only the conversion step can produce
                // a nonzero result.
                Assert.Equal(0, _Document.SetInputStream(&_InStream, _pstrError));
                _nResult = pbEx ? _Document.ConvertEx(&_Helper, _pstrError) : _Document.Convert(_pstrToExt, &_OutStream, _pstrError);
            }
            // The using block disposes again on exit, so the document sees two Dispose calls.
            _Document.Dispose();
        }
        pOutput = new byte[_OutStream.nSize];
        if (_nResult == 0)
            Marshal.Copy((IntPtr)_OutStream.pData, pOutput, 0, pOutput.Length);
        pstrError = new string(_pstrError);
        return _nResult;
    }

    [Fact]
    public void PartDisposeFreesInputFromItsStart()
    {
        CTestDocument _Document = new CTestDocument();
        // A second Dispose call is expected to complete without throwing.
        _Document.Dispose();
        _Document.Dispose();
    }

    [Fact]
    public void StdDocumentConvertsOnlyToPng()
    {
        // 1 MiB of zero bytes, which the test expects SetInputStream to accept.
        byte[] _Input = new byte[1 << 20];
        char* _pstrError = stackalloc char[256];
        using (CDocDocument _Document = new CDocDocument())
        {
            fixed (byte* _pData = _Input)
            fixed (char* _pstrPng = "PNG")
            fixed (char* _pstrPdf = "pdf")
            {
                _sIFSStream _InStream = new _sIFSStream { pData = _pData, nSize = _Input.Length };
                IConversionHelperW _Helper = new IConversionHelperW { pstrToExt = _pstrPdf };
                Assert.Equal(0, _Document.SetInputStream(&_InStream, _pstrError));
                // Uppercase "PNG" is expected to pass while "pdf" fails.
                Assert.True(_Document.CanConvertTo(_pstrPng));
                Assert.False(_Document.CanConvertTo(_pstrPdf));
                // The helper has no output stream; ConvertEx is expected to fail on the extension
                // and name "pdf" in the error text.
                Assert.Equal(-1, _Document.ConvertEx(&_Helper, _pstrError));
                Assert.Contains("pdf", new string(_pstrError));
            }
            _Document.Dispose();
        }
    }

    [Fact]
    public void PresentationConvertsBetweenPptmAndPptx()
    {
        byte[] _Output;
        string _strError;
        // pptm to pptx through Convert must yield a plain presentation with no VBA project.
        Assert.Equal(0, Convert(MacroPresentation(), "pptx", false, out _Output, out _strError));
        using (PresentationDocument _Document = PresentationDocument.Open(new MemoryStream(_Output), false))
        {
            Assert.Equal(PresentationDocumentType.Presentation, _Document.DocumentType);
        }
        Assert.Null(new CPresentation(new MemoryStream(_Output)).VbaProject());
        // An uppercase extension through ConvertEx must keep the VBA project in the pptm output.
        Assert.Equal(0, Convert(MacroPresentation(), "PPTM", true, out _Output, out _strError));
        Assert.NotNull(new CPresentation(new MemoryStream(_Output)).VbaProject());
    }

    [Fact]
    public void PresentationRefusesUnknownExtensionAndOtherInput()
    {
        byte[] _Output;
        string _strError;
        // An unknown extension gives -1 with the extension named in the error.
        Assert.Equal(-1, Convert(MacroPresentation(), "xyz", false, out _Output, out _strError));
        Assert.Contains("xyz", _strError);
        // Since the helper asserts that SetInputStream returned 0, the failure for these three
        // non-package bytes must come from Convert.
        Assert.Equal(-1, Convert(new byte[] { 1, 2, 3 }, "pptx", false, out _Output, out _strError));
        Assert.NotEmpty(_strError);
    }
}
