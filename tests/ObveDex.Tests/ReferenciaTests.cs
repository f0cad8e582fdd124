/*
 * Drives the reference page end to end over HTTP against the shared running site. Each test builds
 * a pipe-separated plain parameter and encrypts it into the Param query value through Referencia.
 * It then reads one of four results: the rendered fields, the mails the site drops into its pickup
 * folder, the PDF returned by the print button, or the redirect. The class joins the Sitio
 * collection, so it reuses the one started site and runs one test at a time with the other classes
 * of that collection.
 */
using iTextSharp.text.pdf;
using ObveDex.Content;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace ObveDex.Tests
{
    [Collection("Sitio")]
    public class ReferenciaTests
    {
        private readonly Sitio sitio;

        public ReferenciaTests(Sitio sitio)
        {
            this.sitio = sitio;
        }

        private Pagina Referencia(string param)
        {
            // The ciphertext is appended without URL encoding, which works because the cipher
            // output stays within URL-safe characters, as ReglasTests checks.
            return sitio.Get("Referencia.aspx?Param=" + new Encrypt()._Encrypt(param));
        }

        [Fact]
        public void MuestraAlCompradorYSusReferencias()
        {
            // The fields run folio, email, area code, phone and niche type; the folio is what
            // shows in lblNumSolicitud and at the end of each bank reference.
            Pagina p = Referencia("1002|juan.perez@correo.example|55|55551234|ILUMINADO");
            Assert.Equal(new[] { "JUAN", "PEREZ", "LOPEZ", "JUAN.PEREZ@CORREO.EXAMPLE", "55", "55551234" },
                new[] { "txtNombre", "txtApPaterno", "txtApMaterno", "txtEmail", "txtLada", "txtTelefono" }.Select(p.Campo));
            // Texto does not trim, so the expected payment type keeps the trailing space the page
            // renders.
            Assert.Equal(new[] { "SRA. DE GUADALUPE", "ILUMINADO", "G-M1A-B04", "CREDITO 12 MESES ", "$58,000.00", "1002" },
                new[] { "lblZona", "lblTipoNicho", "lblNicho", "lblTipoPago", "lblImporte", "lblNumSolicitud" }.Select(p.Texto));
            // Each reference is the bank's second column followed by the padded folio, e.g.
            // 0012345, then 0000, then 1002.
            Assert.Contains("<td>BANCO DEL NORTE</td><td>0012345</td><td>001234500001002</td><td>$58,000.00</td>", p.Html);
            Assert.Contains("<td>BANCO CENTRAL</td><td>0067890</td><td>006789000001002</td><td>$58,000.00</td>", p.Html);
        }

        [Fact]
        public void EnviaTresCorreosCompletos()
        {
            // Mails are read as files from the pickupDirectoryLocation set in Web.config, not from
            // an SMTP server.
            string carpeta = Regex.Match(File.ReadAllText(Path.Combine(Sitio.Raiz, "src/ObveDex/Web.config")), "pickupDirectoryLocation=\"([^\"]*)\"").Groups[1].Value;
            // Starting one second early keeps files whose write time falls in the same second as
            // the request.
            DateTime inicio = DateTime.Now.AddSeconds(-1);
            Referencia("1001|juan.perez@correo.example|55|55551234|ESTANDAR");

            Dictionary<string, string> correos = new Dictionary<string, string>();
            // Polls up to 50 times with a 200 ms pause after each pass, about ten seconds, until
            // three recipients are found; repeated passes overwrite the same recipient key.
            for (int i = 0; i < 50 && correos.Count < 3; i++, Thread.Sleep(200))
                foreach (string eml in Directory.GetFiles(carpeta).Where(f => File.GetLastWriteTime(f) >= inicio))
                {
                    // The first blank line separates headers from the body, which is expected to
                    // be a single Base64 part holding UTF-8 text.
                    string[] partes = Regex.Split(File.ReadAllText(eml), "\r?\n\r?\n");
                    string cuerpo = Encoding.UTF8.GetString(Convert.FromBase64String(partes[1]));
                    // Mails of other folios that are also recent in the folder are skipped by this
                    // body check.
                    if (cuerpo.Contains("solicitud 1001."))
                        correos[Regex.Match(partes[0], "To: (.*)").Groups[1].Value.Trim()] = cuerpo;
                }

            // Ordinal order puts uppercase before lowercase, so the uppercased buyer address sorts
            // first.
            Assert.Equal(new[] { "JUAN.PEREZ@CORREO.EXAMPLE", "contacto@columbario.example", "portal@corporativo.example" }, correos.Keys.OrderBy(k => k, StringComparer.Ordinal));
            foreach (string cuerpo in correos.Values)
            {
                // No bracketed uppercase token may remain, so every template placeholder must have
                // been replaced.
                Assert.DoesNotMatch("\\[[A-Z_]+\\]", cuerpo);
                Assert.Contains("<td>Tipo de nicho:</td><td>ESTANDAR</td>", cuerpo);
                Assert.Contains("001234500001001", cuerpo);
                Assert.Contains("006789000001001", cuerpo);
            }
        }

        [Fact]
        public void ImprimirDaElPdfConLasReferencias()
        {
            Pagina p = Referencia("1002|juan.perez@correo.example|55|55551234|ILUMINADO");
            // There is no event target: the button is submitted by its name and value, as a
            // browser does.
            Pagina pdf = p.Post(null, new Dictionary<string, string> { { "ctl00$Top_Bar$btnImprimir", "IMPRIMIR" } });
            Assert.Equal("application/pdf", pdf.Respuesta.Content.Headers.ContentType.MediaType);
            byte[] bytes = pdf.Respuesta.Content.ReadAsByteArrayAsync().Result;
            Assert.Equal("%PDF", Encoding.ASCII.GetString(bytes, 0, 4));
            Assert.EndsWith("%%EOF\n", Encoding.ASCII.GetString(bytes));
            // PdfReader gives the raw content stream of page 1; Latin-1 maps each byte to one
            // char, so the literal strings of the text operators read back in parentheses.
            string texto = Encoding.GetEncoding("ISO-8859-1").GetString(new PdfReader(bytes).GetPageContent(1));
            // The reference is drawn with a leading non-breaking space.
            Assert.Contains("(\u00a0001234500001002)", texto);
            Assert.Contains("(Tipo de nicho: ILUMINADO)", texto);
        }

        [Fact]
        public void UnFolioDeOtroCorreoLlevaAlInicio()
        {
            Pagina p = Referencia("1003|juan.perez@correo.example|55|55551234|ESTANDAR");
            // Folio 1003 is not among this email's requests in the tracking list, so the page
            // redirects instead of rendering.
            Assert.Equal(HttpStatusCode.Found, p.Estado);
            Assert.Equal("/Index.aspx", p.Destino);
        }
    }
}
