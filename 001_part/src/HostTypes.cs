/// <summary>
/// Unmanaged byte buffer with its length, plus the target extension and output stream handed
/// between host and converter.
/// </summary>
public unsafe struct _sIFSStream
{
    public byte* pData;
    public long nSize;
}

public unsafe struct IConversionHelperW
{
    public char* pstrToExt;
    public _sIFSStream* pOutStream;
}
