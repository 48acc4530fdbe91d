// Stand-in for the paid Aspose.Slides package: only the members that CPresentation calls, done
// with DocumentFormat.OpenXml.
using System.IO;
using Aspose.Slides.Export;
using Aspose.Slides.Vba;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;

namespace Aspose.Slides.Export
{
    /// <summary>
    /// Only two formats here, unlike Aspose.Slides, whose SaveFormat also lists Ppt, Pdf and many
    /// more.
    /// </summary>
    public enum SaveFormat
    {
        Pptx,
        Pptm
    }
}

namespace Aspose.Slides.Vba
{
    /// <summary>
    /// Empty here, unlike the Aspose.Slides interface, which exposes the project's modules and
    /// references.
    /// </summary>
    public interface IVbaProject
    {
    }
}

namespace Aspose.Slides
{
    public class Presentation
    {
        private class CVbaProject : IVbaProject
        {
        }

        private byte[] m_Data;

        public Presentation(Stream pStream)
        {
            MemoryStream _Copy = new MemoryStream();
            pStream.CopyTo(_Copy);
            m_Data = _Copy.ToArray();
            using (PresentationDocument _Document = PresentationDocument.Open(new MemoryStream(m_Data), false))
            {
                if (_Document.PresentationPart.VbaProjectPart != null)
                    VbaProject = new CVbaProject();
            }
        }

        public IVbaProject VbaProject { get; private set; }

        public void Save(Stream pStream, SaveFormat pSaveFormat)
        {
            MemoryStream _Copy = new MemoryStream();
            _Copy.Write(m_Data, 0, m_Data.Length);
            using (PresentationDocument _Document = PresentationDocument.Open(_Copy, true))
            {
                if (pSaveFormat == SaveFormat.Pptx && _Document.PresentationPart.VbaProjectPart != null)
                    _Document.PresentationPart.DeletePart(_Document.PresentationPart.VbaProjectPart);
                _Document.ChangeDocumentType(pSaveFormat == SaveFormat.Pptx ? PresentationDocumentType.Presentation : PresentationDocumentType.MacroEnabledPresentation);
            }
            _Copy.WriteTo(pStream);
        }
    }
}
