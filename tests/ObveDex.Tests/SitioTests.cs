/*
 * Checks the public pages and the login through the shared site. It covers the page titles,
 * including a URL without the .aspx extension, and the encrypted links from home to compra-1. It
 * also checks the login's redirect with its encrypted Param and the error label each bad login
 * shows.
 */
using ObveDex.Content;
using System.Net;
using Xunit;

namespace ObveDex.Tests
{
    [Collection("Sitio")]
    public class SitioTests
    {
        private readonly Sitio sitio;

        public SitioTests(Sitio sitio)
        {
            this.sitio = sitio;
        }

        [Theory]
        [InlineData("", "Inicio | Nichos Santa Fé")]
        [InlineData("somos.aspx", "Somos | Nichos Santa Fé")]
        [InlineData("somos", "Somos | Nichos Santa Fé")]
        [InlineData("uso-y-operacion.aspx", "Uso y Operación | Nichos Santa Fé")]
        public void LasPaginasRespondenConSuTitulo(string url, string titulo)
        {
            Pagina p = sitio.Get(url);
            Assert.Equal(HttpStatusCode.OK, p.Estado);
            Assert.Equal(titulo, p.Titulo);
        }

        [Fact]
        public void ElInicioEnlazaCadaZonaConCompra1()
        {
            // The empty URL fetches the base address, which is the home page.
            Pagina p = sitio.Get("");
            Assert.Contains("Sra. de Guadalupe</a>", p.Html);
            // The expected link is rebuilt with Encrypt, which relies on the same plain text
            // always encrypting to the same string.
            Assert.Contains("compra-1.aspx?Param=" + new Encrypt()._Encrypt("tipo:Nicho|IdPanel:1|IdZona:2|PageIndex:0") + "'>San José</a>", p.Html);
        }

        [Fact]
        public void ElLoginLlevaAlSeguimientoConSuParam()
        {
            Pagina p = sitio.Login("juan.perez@correo.example", "1001");
            // A valid login answers 302 Found instead of rendering, and its Param decrypts to
            // email, folio and the letter E.
            Assert.Equal(HttpStatusCode.Found, p.Estado);
            Assert.StartsWith("/seguimiento-de-pedido.aspx?Param=", p.Destino);
            string param = p.Destino.Substring("/seguimiento-de-pedido.aspx?Param=".Length);
            Assert.Equal("juan.perez@correo.example|1001|E", new Encrypt()._Decrypt(param));
        }

        [Theory]
        [InlineData("", "1001", "El campo de Correo electronico es obligatorio")]
        [InlineData("juan.perez", "1001", "El campo de Correo electronico es invalido")]
        [InlineData("ana.ruiz@correo.example", "1001", "Datos invalidos")]
        public void ElLoginMuestraSuError(string email, string solicitud, string mensaje)
        {
            Pagina p = sitio.Login(email, solicitud);
            // Failed logins render the home page again with 200 and put the message in
            // lblErrorLogin.
            Assert.Equal(HttpStatusCode.OK, p.Estado);
            Assert.Equal(mensaje, p.Texto("lblErrorLogin"));
        }
    }
}
