using System.Data;
using System.Text.RegularExpressions;

namespace FuncionesGenerales10
{
    /// <summary>
    /// Validaciones de datos capturados y de los DataSet que regresan los servicios.
    /// </summary>
    public class Validaciones
    {
        public bool Valida_Email(string sEmail)
        {
            return Regex.IsMatch(sEmail ?? string.Empty, @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
        }

        /// <summary>
        /// Verdadero cuando la tabla existe y tiene renglones.
        /// </summary>
        public bool ExisteInfoEnDATASET(DataSet ds, int iTabla)
        {
            return ds != null && ds.Tables.Count > iTabla && ds.Tables[iTabla].Rows.Count > 0;
        }

        /// <summary>
        /// "@" cuando la tabla no es la respuesta de error del servicio (DS_NUMSEC, DS_TEXTO);
        /// si lo es, el texto del error.
        /// </summary>
        public string Valida_Existencia_Errores(DataSet ds, int iTabla)
        {
            if (!VerificaExistenciaCampo(ds, iTabla.ToString(), "DS_NUMSEC"))
                return "@";
            return ds.Tables[iTabla].Rows[0]["DS_TEXTO"].ToString();
        }

        public bool VerificaExistenciaCampo(DataSet ds, string sTabla, string sCampo)
        {
            return ds.Tables[int.Parse(sTabla)].Columns.Contains(sCampo);
        }
    }
}
