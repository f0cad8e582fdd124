/*
 * Checks two helpers directly, without the site. Encrypt must round-trip text and yield only
 * URL-safe characters. Validaciones must read the error table a service returns in a DataSet.
 */
using FuncionesGenerales10;
using ObveDex.Content;
using System.Data;
using Xunit;

namespace ObveDex.Tests
{
    public class ReglasTests
    {
        [Fact]
        public void ElParamCifradoSeLeeIgualDesdeLaUrl()
        {
            // Forty consecutive folios vary the input so that many different cipher outputs are
            // tested.
            for (int i = 0; i < 40; i++)
            {
                string texto = "juan.perez@correo.example|" + (1000 + i) + "|E";
                string cifrado = new Encrypt()._Encrypt(texto);
                Assert.Matches("^[A-Za-z0-9._-]+$", cifrado);
                Assert.Equal(texto, new Encrypt()._Decrypt(cifrado));
            }
        }

        [Fact]
        public void LaRespuestaDeErrorDelServicioDaSuTexto()
        {
            DataSet ds = new DataSet();
            DataTable dt = ds.Tables.Add();
            dt.Columns.Add("DS_NUMSEC");
            dt.Columns.Add("DS_TEXTO");
            dt.Rows.Add("1", "Sin informacion");
            Validaciones v = new Validaciones();
            Assert.True(v.ExisteInfoEnDATASET(ds, 0));
            Assert.Equal("Sin informacion", v.Valida_Existencia_Errores(ds, 0));

            // Without the DS_NUMSEC column the answer is "@" instead of the row's text.
            dt.Columns.Remove("DS_NUMSEC");
            Assert.Equal("@", v.Valida_Existencia_Errores(ds, 0));
            dt.Rows.Clear();
            // An empty table, or a DataSet with no tables at all, counts as holding no
            // information.
            Assert.False(v.ExisteInfoEnDATASET(ds, 0));
            Assert.False(v.ExisteInfoEnDATASET(new DataSet(), 0));
        }
    }
}
