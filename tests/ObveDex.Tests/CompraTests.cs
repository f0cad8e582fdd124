/*
 * Walks the purchase pages through the Sitio fixture, whose Get and Post give a Pagina with its
 * HTML, labels, links, status and redirect target, and checks each step against the zones, walls,
 * niches and plans in the data. Encrypted Param values are built or read back with the site's own
 * Encrypt, so each test can compare the decrypted chains field by field.
 */
using ObveDex.Content;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace ObveDex.Tests
{
    /// <summary>
    /// xUnit runs the tests of one collection one after another, and the constructor receives that
    /// collection's Sitio.
    /// </summary>
    [Collection("Sitio")]
    public class CompraTests
    {
        /// <summary>
        /// This is the ten-field chain that compra-1 encrypts for wall M1-A of zone 1; compra-4
        /// accepts only chains with exactly ten fields.
        /// </summary>
        private const string ParamMuro = "tipo:Nicho|IdPanel:1|IdZona:1|PageIndex:0|O_NUMZONA:1|O_TIPOUBICACION:M|O_NUMUBICACION:1|O_LETRUBICACION:A|O_DESCTIPUBIC:MURO|O_CVEUBICACION:M1-A";
        private readonly Sitio sitio;

        public CompraTests(Sitio sitio)
        {
            this.sitio = sitio;
        }

        private Pagina Compra1()
        {
            // The home page links to compra-1 with an encrypted Param, and the regex stops at the
            // quote that closes the link's attribute.
            string enlace = Regex.Match(sitio.Get("").Html, "compra-1.aspx\\?Param=[^']*").Value;
            return sitio.Get(enlace);
        }

        [Fact]
        public void Compra1ListaLosMurosSinLosND()
        {
            Pagina p = Compra1();
            Assert.Equal("Sra. de Guadalupe", p.Texto("lbl_Nombre"));
            // Each row gives the type, the wall number, the letter and the count of free niches,
            // so M1-A has 4 free and M1-B has 2; walls flagged ND have no free niche and must not
            // be listed, so no row for wall 2 may appear.
            Assert.Contains("<td>MURO</td><td>1</td><td>A</td><td>4</td>", p.Html);
            Assert.Contains("<td>MURO</td><td>1</td><td>B</td><td>2</td>", p.Html);
            Assert.DoesNotContain("<td>MURO</td><td>2</td>", p.Html);

            // Choosing a wall answers with a 302 to compra-2 rather than a page, and its Param
            // must decrypt to exactly ParamMuro.
            Pagina muro = p.Post(p.Enlaces("lnkSeleccionar")[0], new Dictionary<string, string>());
            Assert.Equal(HttpStatusCode.Found, muro.Estado);
            Assert.StartsWith("/compra-2.aspx?Param=", muro.Destino);
            Assert.Equal(ParamMuro, new Encrypt()._Decrypt(muro.Destino.Substring("/compra-2.aspx?Param=".Length)));
        }

        [Fact]
        public void LaPagina2MuestraSusMurosYVerMuroYRegresarSeQuedanEnElla()
        {
            Pagina p = Compra1();
            // The grid's "Page$2" event argument asks for the second page of walls, whose rows are
            // walls 11 and 12, each with letter A and one free niche.
            Pagina pagina2 = p.Post("ctl00$Top_Bar$GridViewData", new Dictionary<string, string> { { "__EVENTARGUMENT", "Page$2" } }).Sigue();
            Assert.Equal(new[] { "11", "12" }, Regex.Matches(pagina2.Html, "<td>MURO</td><td>(\\d+)</td><td>A</td><td>1</td>").Cast<Match>().Select(m => m.Groups[1].Value));
            Assert.Equal(2, pagina2.Enlaces("lnkSeleccionar").Count);

            Pagina muro = pagina2.Post(pagina2.Enlaces("lnkSeleccionar")[0], new Dictionary<string, string>()).Sigue();
            Assert.Equal("MURO M11-A", muro.Texto("Lbl_MuroUbicacion"));

            Pagina regreso = muro.Post("ctl00$Top_Bar$btnRegresar", new Dictionary<string, string>());
            // A wall picked on the second page returns with PageIndex:1, the zero-based index of
            // that page.
            Assert.Equal("tipo:Nicho|IdPanel:1|IdZona:1|PageIndex:1", new Encrypt()._Decrypt(regreso.Destino.Substring("/compra-1.aspx?Param=".Length)));
        }

        [Fact]
        public void Compra2DibujaElMuroYRegresaACompra1()
        {
            Pagina p = sitio.Get("compra-2.aspx?Param=" + new Encrypt()._Encrypt(ParamMuro));
            Assert.Equal("MURO M1-A", p.Texto("Lbl_MuroUbicacion"));
            Assert.Contains("<div attx='E1001' class='cell astandardCell hov'", p.Html);
            Assert.Contains("<div attx='I1003' class='cell alightCell hov'", p.Html);
            Assert.Contains("<div  class='cell unavailableCell' >", p.Html);
            Assert.Contains("<div  class='cell unavailableCell_AP' >", p.Html);
            Assert.Contains("<div  class='cell unavailable_' >", p.Html);

            Pagina regreso = p.Post("ctl00$Top_Bar$btnRegresar", new Dictionary<string, string>());
            Assert.Equal("tipo:Nicho|IdPanel:1|IdZona:1|PageIndex:0", new Encrypt()._Decrypt(regreso.Destino.Substring("/compra-1.aspx?Param=".Length)));
        }

        [Fact]
        public void Compra3MuestraElNichoYSusPlanesYLlevaACompra4()
        {
            string param = new Encrypt()._Encrypt(ParamMuro);
            Pagina p = sitio.Get("compra-3.aspx?Param=" + param + "&NumInventario=E1001");
            // Niche E1001 measures 40 by 30 by 35 with room for 4, and the two plans of its type
            // are listed with their prices in currency format.
            Assert.Equal("40", p.Texto("lblAlto"));
            Assert.Equal("30", p.Texto("lblAncho"));
            Assert.Equal("35", p.Texto("lblFondo"));
            Assert.Equal("4", p.Texto("lblCapacidad"));
            Assert.Contains("<td>Contado único</td><td>$45,000.00</td>", p.Html);
            Assert.Contains("<td>Credito 12 meses</td><td>$48,000.00</td>", p.Html);

            // Choosing the second plan passes Param on unchanged and adds a plain NumInventario of
            // code, plan 2, credit type P, 12 payments and 48000.
            Pagina plan = p.Post(p.Enlaces("lnkElegir")[1], new Dictionary<string, string>());
            Assert.Equal("/compra-4.aspx?Param=" + param + "&NumInventario=E1001|2|P|12|48000", plan.Destino);
        }

        private Pagina Compra4(string nombre)
        {
            // This opens zone 2 with niche I2002 on plan 1, credit type C, one payment of 55000;
            // the third argument of Assert.Equal makes the plan check ignore case.
            Pagina p = sitio.Get("compra-4.aspx?Param=" + new Encrypt()._Encrypt(ParamMuro.Replace("IdZona:1", "IdZona:2")) + "&NumInventario=I2002|1|C|1|55000");
            Assert.Equal("San José", p.Texto("lbl_Nombre"));
            Assert.Equal("Contado unico", p.Texto("lblPlan"), true);
            return p.Post("ctl00$Top_Bar$btnContinuar", new Dictionary<string, string> { { "txtNombre", nombre }, { "txtApPaterno", "Gomez" },
                { "txtApMaterno", "Diaz" }, { "txtEmail", "luis.gomez@correo.example" }, { "txtLada", "55" }, { "txtTelefono", "55559876" } });
        }

        [Fact]
        public void Compra4RegistraLaSolicitudYLlevaAReferencia()
        {
            Pagina p = Compra4("Luis");
            Assert.StartsWith("/Referencia.aspx?Param=", p.Destino);
            // The e-mail comes back in the case it was typed, because the page encrypts the text
            // box value and not the value the service stores.
            string[] param = new Encrypt()._Decrypt(p.Destino.Substring("/Referencia.aspx?Param=".Length)).Split('|');
            Assert.Equal(new[] { "luis.gomez@correo.example", "55", "55559876", "ILUMINADO" }, new[] { param[1], param[2], param[3], param[4] });
            // The new folio is one above the highest existing folio, so it must exceed 1003.
            Assert.True(int.Parse(param[0]) > 1003);
        }

        [Fact]
        public void Compra4SinNombreMuestraElMensaje()
        {
            // The empty name is caught before any service call, so no request is saved.
            Assert.Equal("El campo de Nombre es obligatorio", Compra4("").Texto("lblError"));
        }

        [Fact]
        public void UnaZonaQueElServicioNoConoceMuestraSuError()
        {
            // Zone 9 has no walls in the data, so the service's error text is what reaches
            // lblError.
            Pagina p = sitio.Get("compra-1.aspx?Param=" + new Encrypt()._Encrypt("tipo:Nicho|IdPanel:1|IdZona:9|PageIndex:0"));
            Assert.Equal("La zona 9 no existe", p.Texto("lblError"));
        }
    }
}
