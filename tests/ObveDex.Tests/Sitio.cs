/*
 * Runs the site under test and talks to it as a browser would. Sitio starts the site once through
 * sitio.sh with fixed ports and stops it on Dispose. It holds one HttpClient that neither follows
 * redirects nor keeps cookies. SitioColeccion makes xUnit share that single instance with every
 * class marked with the "Sitio" collection. Pagina wraps one response: it scrapes fields, labels,
 * control names and grid links out of the HTML with regular expressions, and it rebuilds a
 * WebForms postback from the page's own inputs and selections.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace ObveDex.Tests
{
    /// <summary>
    /// Starts the site with sitio.sh on its own ports and reaches it over HTTP as a browser does.
    /// </summary>
    public class Sitio : IDisposable
    {
        /// <summary>
        /// The client's base address and the script's environment both use this port, so the two
        /// always agree.
        /// </summary>
        public const string Puerto = "18080";
        /// <summary>
        /// Computed once when the type initializes; ReferenciaTests also uses it to find
        /// Web.config.
        /// </summary>
        public static readonly string Raiz = BuscaRaiz();
        /// <summary>
        /// Redirects are left for the tests to inspect through Estado and Destino and to follow
        /// with Sigue; without cookies, state between requests travels only in URLs and posted
        /// forms.
        /// </summary>
        public readonly HttpClient Http = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false, UseCookies = false })
        {
            BaseAddress = new Uri("http://127.0.0.1:" + Puerto + "/"),
            Timeout = TimeSpan.FromSeconds(120)
        };

        public Sitio()
        {
            // A non-zero exit code fails fixture creation, so no test in the collection runs
            // against a site that did not start.
            Assert.Equal(0, Script("start"));
        }

        public void Dispose()
        {
            // The exit code of stop is ignored.
            Script("stop");
        }

        private static string BuscaRaiz()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // Climbs from the test binaries' folder, one parent at a time, to the first folder
            // holding sitio.sh.
            while (!File.Exists(Path.Combine(dir, "sitio.sh")))
                dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            return dir;
        }

        private static int Script(string accion)
        {
            // UseShellExecute must be false for EnvironmentVariables to reach the child process;
            // the call blocks until the script exits.
            ProcessStartInfo psi = new ProcessStartInfo("bash", Path.Combine(Raiz, "sitio.sh") + " " + accion) { UseShellExecute = false };
            psi.EnvironmentVariables["OBVEDEX_PUERTO"] = Puerto;
            psi.EnvironmentVariables["OBVEDEX_PUERTO_FCGI"] = "19000";
            using (Process p = Process.Start(psi))
            {
                p.WaitForExit();
                return p.ExitCode;
            }
        }

        public Pagina Get(string url)
        {
            // Blocks until the response arrives; Pagina reads an HTML body right away.
            return new Pagina(this, url, Http.GetAsync(url).Result);
        }

        /// <summary>The master's login, as btnAcceder sends it after copying the typed values.</summary>
        public Pagina Login(string email, string solicitud)
        {
            return Get("Index.aspx").Post("ctl00$btnAcceder", new Dictionary<string, string> { { "hd_Email", email }, { "hd_Solicitud", solicitud } });
        }
    }

    /// <summary>One answer of the site; Post sends its form back with the given fields.</summary>
    public class Pagina
    {
        private readonly Sitio sitio;
        public readonly string Url;
        public readonly HttpResponseMessage Respuesta;
        public readonly string Html;

        public Pagina(Sitio sitio, string url, HttpResponseMessage respuesta)
        {
            this.sitio = sitio;
            Url = url;
            Respuesta = respuesta;
            // Only HTML bodies are read as text; others such as a PDF stay unread so the caller
            // can take their bytes, and Html is then empty.
            Html = respuesta.Content.Headers.ContentType != null && respuesta.Content.Headers.ContentType.MediaType == "text/html"
                ? respuesta.Content.ReadAsStringAsync().Result : "";
        }

        public HttpStatusCode Estado { get { return Respuesta.StatusCode; } }
        /// <summary>
        /// Gives the Location header as sent, e.g. "/Index.aspx", or null when the answer is not a
        /// redirect.
        /// </summary>
        public string Destino { get { return Respuesta.Headers.Location == null ? null : Respuesta.Headers.Location.OriginalString; } }

        public string Titulo { get { return Regex.Match(Html, "<title>\\s*(.*?)\\s*</title>", RegexOptions.Singleline).Groups[1].Value; } }

        public Pagina Sigue()
        {
            // The leading slash is removed so the path resolves against the client's base address.
            return sitio.Get(Destino.TrimStart('/'));
        }

        /// <summary>The value of the input whose name ends with the given control ID.</summary>
        public string Campo(string id)
        {
            // The optional group accepts any naming-container prefix ending in "$"; the first
            // matching input wins, and a missing input or value attribute gives an empty string.
            Match m = Regex.Match(Html, "<input[^>]*name=\"([^\"]*\\$)?" + Regex.Escape(id) + "\"[^>]*>");
            Match v = Regex.Match(m.Value, "value=\"([^\"]*)\"");
            return WebUtility.HtmlDecode(v.Groups[1].Value);
        }

        /// <summary>The inner text of the element with that control ID (a Label's span).</summary>
        public string Texto(string id)
        {
            // Matches the client ID, whose prefix ends in "_", and takes text only up to the first
            // tag inside the element, untrimmed.
            return WebUtility.HtmlDecode(Regex.Match(Html, "id=\"([^\"]*_)?" + Regex.Escape(id) + "\"[^>]*>([^<]*)<").Groups[2].Value);
        }

        /// <summary>The full name of a control from its ID, as it posts back.</summary>
        public string Nombre(string id)
        {
            // Substring(6) drops the leading name=" and TrimEnd drops the closing quote, leaving
            // the full posted name.
            return Regex.Match(Html, "name=\"([^\"]*\\$)?" + Regex.Escape(id) + "\"").Value.Substring(6).TrimEnd('"');
        }

        /// <summary>The postback targets of the links with that control ID, one per grid row.</summary>
        public List<string> Enlaces(string id)
        {
            // The page writes the quotes inside __doPostBack as &#39;, so the pattern matches that
            // encoding; targets come in document order, one per row.
            return Regex.Matches(Html, "__doPostBack\\(&#39;([^&]*\\$" + Regex.Escape(id) + ")&#39;").Cast<Match>().Select(m => m.Groups[1].Value).ToList();
        }

        public Pagina Post(string eventTarget, IDictionary<string, string> campos)
        {
            Dictionary<string, string> form = new Dictionary<string, string>();
            // Only hidden and text inputs are copied, so buttons, checkboxes and radios are sent
            // only when passed in campos.
            foreach (Match m in Regex.Matches(Html, "<input[^>]*type=\"(hidden|text)\"[^>]*>"))
            {
                string nombre = Regex.Match(m.Value, "name=\"([^\"]*)\"").Groups[1].Value;
                form[nombre] = WebUtility.HtmlDecode(Regex.Match(m.Value, "value=\"([^\"]*)\"").Groups[1].Value);
            }
            // The pattern needs name as the first attribute of select; a list with no selected
            // option is not sent.
            foreach (Match m in Regex.Matches(Html, "<select name=\"([^\"]*)\"[^>]*>(.*?)</select>", RegexOptions.Singleline))
            {
                Match sel = Regex.Match(m.Groups[2].Value, "<option selected=\"selected\" value=\"([^\"]*)\"");
                if (sel.Success)
                    form[m.Groups[1].Value] = WebUtility.HtmlDecode(sel.Groups[1].Value);
            }
            foreach (KeyValuePair<string, string> c in campos)
                form[c.Key.Contains("$") ? c.Key : Nombre(c.Key)] = c.Value;
            if (eventTarget != null)
                form["__EVENTTARGET"] = eventTarget;
            // Posts back to the same URL; the new Pagina keeps that URL for the next postback.
            HttpResponseMessage r = sitio.Http.PostAsync(Url, new FormUrlEncodedContent(form)).Result;
            return new Pagina(sitio, Url, r);
        }
    }

    /// <summary>
    /// The collection name must match the Collection attributes on the test classes.
    /// </summary>
    [CollectionDefinition("Sitio")]
    public class SitioColeccion : ICollectionFixture<Sitio>
    {
    }
}
