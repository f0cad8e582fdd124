/*
 * Exercises the order-tracking list and the registration-completion form through the shared site.
 * Helpers pull a grid row, a dropdown's selected value and a control's full posted name out of the
 * HTML. Evento imitates an auto-postback by posting one changed control with itself as the event
 * target. Each Post or Sigue returns a new Pagina whose form carries the hidden fields and
 * selections of the previous answer, so the cascading state, municipality and colony lists build
 * on one another. GuardarCompletaLaSolicitudYModificarLaMuestra writes to the site's data and then
 * reads it back.
 */
using ObveDex.Content;
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace ObveDex.Tests
{
    [Collection("Sitio")]
    public class SeguimientoTests
    {
        private readonly Sitio sitio;

        public SeguimientoTests(Sitio sitio)
        {
            this.sitio = sitio;
        }

        private static string Renglon(Pagina p, string folio)
        {
            // Lazy match from the folio's cell to the row's closing tag, across newlines; it
            // yields an empty string when the folio is not listed.
            return Regex.Match(p.Html, "<td>" + folio + "</td>.*?</tr>", RegexOptions.Singleline).Value;
        }

        private Pagina Evento(Pagina p, string control, string valor)
        {
            // Nombre gives the prefixed name used both as the field key and as __EVENTTARGET,
            // which WebForms uses to raise that control's change event.
            return p.Post(p.Nombre(control), new Dictionary<string, string> { { control, valor } });
        }

        private Pagina CompletarRegistro()
        {
            // Both parameters are encrypted separately and each ends with folio 1003.
            return sitio.Get("completar_registro.aspx?Param=" + new Encrypt()._Encrypt("ana.ruiz@correo.example|1003|E")
                + "&Param2=" + new Encrypt()._Encrypt("ANA RUIZ SOTO|C|1003"));
        }

        private static string Seleccion(Pagina p, string control)
        {
            // Takes the select whose name ends with the control ID, up to its closing tag, so the
            // option scan cannot pick another list's selection; the result is empty when nothing
            // is selected.
            string lista = Regex.Match(p.Html, "name=\"[^\"]*" + control + "\".*?</select>", RegexOptions.Singleline).Value;
            return Regex.Match(lista, "<option selected=\"selected\" value=\"([^\"]*)\"").Groups[1].Value;
        }

        [Fact]
        public void ListaLasSolicitudesConSuEnlace()
        {
            Pagina p = sitio.Login("juan.perez@correo.example", "1001").Sigue();
            Assert.Equal("JUAN PEREZ LOPEZ", p.Texto("lblNombre"));
            // Folio 1001 is set aside and offers only the select link, 1002 offers only the modify
            // link, and 1003 must not be listed for this email.
            string apartada = Renglon(p, "1001"), completa = Renglon(p, "1002");
            Assert.Contains("<td>SRA. DE GUADALUPE</td><td>G-M1A-B02</td><td>03/11/2026</td><td>CONTADO UNICO (1)</td><td>$45,000.00</td><td>APARTADO</td>", apartada);
            Assert.Contains("lnkSel", apartada);
            Assert.DoesNotContain("lnkMod", apartada);
            Assert.Contains("lnkMod", completa);
            Assert.DoesNotContain("lnkSel", completa);
            Assert.DoesNotContain("<td>1003</td>", p.Html);

            // Exiting posts the button with its own name as event target and must redirect home.
            Pagina salir = p.Post(p.Nombre("btnSalir"), new Dictionary<string, string> { { "btnSalir", "SALIR" } });
            Assert.Equal("/Index.aspx", salir.Destino);
        }

        [Fact]
        public void LasListasLlenanMunicipiosColoniasCiudadYLada()
        {
            Pagina p = CompletarRegistro();
            Assert.Contains("<option value=\"09\">CIUDAD DE MEXICO</option>", p.Html);
            Assert.Equal("GUARDAR", p.Campo("btnGuardar"));

            // Picking a state reloads the municipality list with that state's entries only.
            p = Evento(p, "ddl_Estado", "09");
            Assert.Contains("<option value=\"010\">ALVARO OBREGON</option>", p.Html);
            Assert.DoesNotContain("GUADALAJARA", p.Html);

            // Picking a municipality fills its colonies, the postal code and the hidden city key,
            // city name and area code.
            p = Evento(p, "ddl_DelMun", "010");
            Assert.Contains(">SAN ANGEL INN</option>", p.Html);
            Assert.Equal("01060", p.Campo("txt_CodPos"));
            Assert.Equal(new[] { "01", "CIUDAD DE MEXICO", "55" }, new[] { p.Campo("hdCveCiudad"), p.Campo("hdCiudad"), p.Campo("hdLada") });
        }

        [Fact]
        public void ElCodigoPostalEligeEstadoYMunicipio()
        {
            // A four-digit code is typed; the page still selects state 09 and municipality 014 and
            // lists only that code's colonies.
            Pagina p = Evento(CompletarRegistro(), "txt_CodPos", "3100");
            Assert.Equal("09", Seleccion(p, "ddl_Estado"));
            Assert.Equal("014", Seleccion(p, "ddl_DelMun"));
            Assert.Contains(">DEL VALLE CENTRO</option>", p.Html);
            Assert.DoesNotContain(">DEL VALLE NORTE</option>", p.Html);

            // An unknown code resets the state to the "0" entry and empties the dependent lists.
            p = Evento(p, "txt_CodPos", "99999");
            Assert.Equal("0", Seleccion(p, "ddl_Estado"));
            Assert.DoesNotContain("DEL VALLE", p.Html);
            Assert.DoesNotContain("BENITO JUAREZ", p.Html);
        }

        [Fact]
        public void GuardarCompletaLaSolicitudYModificarLaMuestra()
        {
            Pagina seguimiento = sitio.Login("maria.luna@correo.example", "1004").Sigue();
            // The first row still offering lnkSel is opened by posting its target and following
            // the redirect.
            Pagina p = seguimiento.Post(seguimiento.Enlaces("lnkSel")[0], new Dictionary<string, string>()).Sigue();
            p = Evento(Evento(p, "ddl_Estado", "09"), "ddl_DelMun", "010");
            // The colony's option value is read from the option whose text is ALTAVISTA, since the
            // test does not hard-code it.
            p = Evento(p, "ddl_colonia", Regex.Match(p.Html, "value=\"([^\"]*)\">ALTAVISTA<").Groups[1].Value);
            // Post does not collect buttons, so btnGuardar's value is sent along with the typed
            // fields; the street is typed in mixed case.
            p = p.Post(p.Nombre("btnGuardar"), new Dictionary<string, string> { { "btnGuardar", "GUARDAR" }, { "txtCalleNumero", "Av. Insurgentes" },
                { "txtNumeroExterior", "120B" }, { "txtNumeroInterior", "" } });
            // Success shows as a script call that opens the confirmation dialog, not as a
            // redirect.
            Assert.Contains("ShowModalMsj('#DivConfirmacion');", p.Html);

            // hd_Param carries the encrypted parameter used to reopen the tracking list.
            seguimiento = sitio.Get("seguimiento-de-pedido.aspx?Param=" + p.Campo("hd_Param"));
            Assert.Contains("lnkMod", Renglon(seguimiento, "1004"));
            p = seguimiento.Post(seguimiento.Enlaces("lnkMod")[0], new Dictionary<string, string>()).Sigue();
            Assert.Equal("ACTUALIZAR", p.Campo("btnGuardar"));
            // On reload the street comes back uppercased and the postal code as 1060, without the
            // leading zero the municipality event put in the field.
            Assert.Equal(new[] { "1060", "AV. INSURGENTES", "120B", "" },
                new[] { p.Campo("txt_CodPos"), p.Campo("txtCalleNumero"), p.Campo("txtNumeroExterior"), p.Campo("txtNumeroInterior") });
            Assert.Equal(new[] { "09", "010" }, new[] { Seleccion(p, "ddl_Estado"), Seleccion(p, "ddl_DelMun") });
            // The colony value ends with the postal code after a pipe, and the option with that
            // value must be the selected ALTAVISTA.
            Assert.EndsWith("|1060", Seleccion(p, "ddl_colonia"));
            Assert.Contains("selected=\"selected\" value=\"" + Seleccion(p, "ddl_colonia") + "\">ALTAVISTA<", p.Html);
        }
    }
}
