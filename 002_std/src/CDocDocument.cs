using System.Runtime.InteropServices;

/// <summary>
/// ConvertToPng always reports failure with -1 and leaves pstrError untouched.
/// </summary>
public class CDocDocument : CDocument
{
    private void ClearState()
    {
    }

    public unsafe int ConvertToPng(_sIFSStream* pOutStream, char* pstrError)
    {
        return -1;
    }

    protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
        {
            // Both branches forward the same flag, so base decides whether memory is freed.
            base.Dispose(true);
            return;
        }
        base.Dispose(false);
    }
}
