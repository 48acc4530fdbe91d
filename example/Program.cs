/*
 * Command-line converter that reads the file named by the first argument, converts it with
 * CPptDocument to the extension given as the second, and writes the bytes to the path in the
 * third; it returns 1 with the converter's error text on failure.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

internal static class Program
{
    private static unsafe int Main(string[] pArgs)
    {
        byte[] _Input = File.ReadAllBytes(pArgs[0]);
        // The converter writes its error message here; new string(char*) reads it up to the first
        // null character.
        char* _pstrError = stackalloc char[256];
        _sIFSStream _OutStream = new _sIFSStream();
        using (CPptDocument _Document = new CPptDocument())
        {
            fixed (byte* _pData = _Input)
            fixed (char* _pstrToExt = pArgs[1])
            {
                _sIFSStream _InStream = new _sIFSStream { pData = _pData, nSize = _Input.Length };
                // Short-circuit order means Convert runs only after SetInputStream returned 0.
                if (_Document.SetInputStream(&_InStream, _pstrError) != 0 || _Document.Convert(_pstrToExt, &_OutStream, _pstrError) != 0)
                {
                    Console.Error.WriteLine(new string(_pstrError));
                    return 1;
                }
            }
        }
        // Output is read after the using block ends, from the pointer and size the converter
        // stored in _OutStream.
        byte[] _Output = new byte[_OutStream.nSize];
        Marshal.Copy((IntPtr)_OutStream.pData, _Output, 0, _Output.Length);
        File.WriteAllBytes(pArgs[2], _Output);
        return 0;
    }
}
