// Stand-in for iTextSharp 5's XMLWorker, which NuGet here does not serve: only the members that
// Referencia calls. ParseXHtml hands the HTML on to HtmlWorker of iTextSharp.LGPLv2.Core.
using iTextSharp.text;
using iTextSharp.text.html.simpleparser;
using iTextSharp.text.pdf;
using System.IO;

namespace iTextSharp.tool.xml
{
    public class XMLWorkerHelper
    {
        public static XMLWorkerHelper GetInstance()
        {
            return new XMLWorkerHelper();
        }

        public void ParseXHtml(PdfWriter writer, Document document, TextReader reader)
        {
            new HtmlWorker(document).Parse(reader);
        }
    }
}
