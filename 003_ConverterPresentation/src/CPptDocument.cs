public partial class CPptDocument : CDocument
{
    public unsafe int ConvertToPng(_sIFSStream* pOutStream, char* pstrError)
    {
        return -1;
    }
    protected override void Dispose(bool s)
    {
        if (s)
        {
            try
            {
            }
            finally
            {
                // Managed cleanup is empty, and the base call in finally always frees the input
                // buffer.
                base.Dispose(true);
            }
        }
        else
        {
            base.Dispose(false);
        }
    }
}
