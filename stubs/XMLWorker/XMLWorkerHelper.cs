// Stand-in for iTextSharp 5's XMLWorker, which NuGet here does not serve: only the members that
// Referencia calls. ParseXHtml hands the HTML on to HtmlWorker of iTextSharp.LGPLv2.Core.
using iTextSharp.text;
using iTextSharp.text.html.simpleparser;
using iTextSharp.text.pdf;
using System.IO;
using System.Text.RegularExpressions;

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
            // HtmlWorker takes a row's or cell's colour from bgcolor, not from CSS: copy background-color there.
            string sHtml = Regex.Replace(reader.ReadToEnd(), @"style=(['""])([^'""]*?)background-color:\s*(#[0-9A-Fa-f]{6})", "bgcolor='$3' style=$1$2background-color:$3");
            new HtmlWorker(document).Parse(new StringReader(sHtml));
        }
    }
}
