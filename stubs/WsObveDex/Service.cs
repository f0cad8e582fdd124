// Stand-in for the ObveDex web service (ObveDex.WsObveDex.Service), a remote SOAP service that can't be
// had here. It answers in process from the data file that SQLConnectionString names (WsObveDex.xml in
// stubs/) and keeps its changes in memory while the site runs. Only the members the pages call.
using System;
using System.Data;
using System.IO;
using System.Linq;

namespace ObveDex.WsObveDex
{
    public class Service
    {
        /// <summary>
        /// This field is static, so every Service object and every request share one DataSet that
        /// is read from the file on first use, and the locks on it order the calls; a generated
        /// SOAP proxy keeps no such data and sends each call to the remote service.
        /// </summary>
        private static DataSet dsDatos;

        internal static string RutaDatos
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, new C_VariablesPRO().NM_DATBAS01); }
        }

        private static DataSet Datos
        {
            get
            {
                if (dsDatos == null)
                {
                    DataSet ds = new DataSet();
                    ds.ReadXml(RutaDatos);
                    dsDatos = ds;
                }
                return dsDatos;
            }
        }

        private static DataTable Tabla(params string[] columnas)
        {
            DataTable dt = new DataTable("Resultado");
            foreach (string columna in columnas)
                dt.Columns.Add(columna);
            return dt;
        }

        private static DataTable Error(string sTexto)
        {
            DataTable dt = Tabla("O_ERROR", "O_TEXTOERROR");
            dt.Rows.Add("1", sTexto);
            return dt;
        }

        private static DataRow Solicitud(int folio)
        {
            return Datos.Tables["Solicitud"].AsEnumerable().FirstOrDefault(r => r["foso"].ToString() == folio.ToString());
        }

        private static DataRow Nicho(int numInventario)
        {
            return Datos.Tables["Nicho"].AsEnumerable().FirstOrDefault(r => r["nuin"].ToString() == numInventario.ToString());
        }

        private static DataRow Plan(string tipoNicho, string planVenta)
        {
            return Datos.Tables["Precio"].AsEnumerable().FirstOrDefault(r => r["tini"].ToString() == tipoNicho && r["plve"].ToString() == planVenta);
        }

        private static bool EnMuro(DataRow r, int numZona, string tipoUbicacion, int numUbicacion, string letraUbicacion)
        {
            return r["nuzo"].ToString() == numZona.ToString() && r["tiub"].ToString() == tipoUbicacion
                && r["nuub"].ToString() == numUbicacion.ToString() && r["leub"].ToString() == letraUbicacion;
        }

        /// <summary>"OK" when the request belongs to that e-mail.</summary>
        public DataTable ValidarLogin(int folio, string EMAIL)
        {
            lock (Datos)
            {
                DataRow r = Solicitud(folio);
                DataTable dt = Tabla("O_core");
                dt.Rows.Add(r != null && r["emai"].ToString().ToUpper() == EMAIL.ToUpper() ? "OK" : "NO");
                return dt;
            }
        }

        /// <summary>Every request of the e-mail, with its zone, niche and plan.</summary>
        public DataTable GetListaSolicitudes(int folio, string EMAIL)
        {
            lock (Datos)
            {
                DataTable dt = Tabla("O_FOSO", "O_nomb", "O_appa", "O_apma", "O_dezo", "O_cvni", "O_dstp", "O_impa", "O_fech", "O_esta", "O_info");
                foreach (DataRow s in Datos.Tables["Solicitud"].Rows)
                {
                    if (s["emai"].ToString().ToUpper() != EMAIL.ToUpper())
                        continue;
                    DataRow n = Nicho(Convert.ToInt32(s["nuin"]));
                    DataRow z = Datos.Tables["Zona"].AsEnumerable().First(r => r["nuzo"].ToString() == n["nuzo"].ToString());
                    DataRow p = Plan(n["tini"].ToString(), s["plve"].ToString());
                    dt.Rows.Add(s["foso"], s["nomb"], s["appa"], s["apma"], z["dezo"], n["cvni"], p["nopl"] + " (" + p["plve"] + ")",
                        p["impo"], s["fech"], s["esta"], s["info"]);
                }
                return dt;
            }
        }

        /// <summary>One payment reference per bank: the bank's agreement number and the folio.</summary>
        public DataTable GetReferencias(int folio)
        {
            lock (Datos)
            {
                DataTable dt = Tabla("O_BANC", "O_CONV", "O_REFE", "O_IMPA");
                DataRow s = Solicitud(folio);
                if (s != null)
                {
                    string sImporte = Plan(Nicho(Convert.ToInt32(s["nuin"]))["tini"].ToString(), s["plve"].ToString())["impo"].ToString();
                    foreach (DataRow b in Datos.Tables["Banco"].Rows)
                        dt.Rows.Add(b["banc"], b["conv"], b["conv"] + folio.ToString("D8"), sImporte);
                }
                return dt;
            }
        }

        public DataTable GetDatosCompletarRegistro(int folio)
        {
            lock (Datos)
            {
                DataTable dt = Tabla("O_CODP", "O_CALL", "O_NEXT", "O_NINT", "O_cvdm", "O_cvco");
                DataRow s = Solicitud(folio);
                if (s != null && s["info"].ToString() == "1")
                    dt.Rows.Add(s["codp"], s["call"], s["next"], s["nint"], s["cvdm"], s["cvco"]);
                return dt;
            }
        }

        /// <summary>Stores the buyer's address; the request's data is then complete.</summary>
        public DataTable SaveDatosCompletarRegistro(int folio, string calle, string numExt, string numInt, int codPos, string colonia,
            string delMun, string ciudad, string estado, string coloniaNombre)
        {
            lock (Datos)
            {
                DataTable dt = Tabla("O_CORE");
                DataRow s = Solicitud(folio);
                if (s == null)
                {
                    dt.Rows.Add("NO");
                    return dt;
                }
                s["call"] = calle;
                s["next"] = numExt;
                s["nint"] = numInt;
                s["codp"] = codPos;
                s["cvco"] = colonia;
                s["cvdm"] = delMun;
                s["cvci"] = ciudad;
                s["cved"] = estado;
                s["noco"] = coloniaNombre;
                s["info"] = "1";
                dt.Rows.Add("OK");
                return dt;
            }
        }

        /// <summary>The zone's walls; O_BANDERA is "ND" when none of its niches is for sale.</summary>
        public DataTable GetAreaZona(int zona)
        {
            lock (Datos)
            {
                DataRow[] muros = Datos.Tables["Ubicacion"].AsEnumerable().Where(r => r["nuzo"].ToString() == zona.ToString()).ToArray();
                if (muros.Length == 0)
                    return Error("La zona " + zona + " no existe");
                DataTable dt = Tabla("O_NUMZONA", "O_TIPOUBICACION", "O_NUMUBICACION", "O_LETRUBICACION", "O_DESCTIPUBIC", "O_CVEUBICACION", "O_DISPONIBLES", "O_BANDERA");
                foreach (DataRow m in muros)
                {
                    int disponibles = Datos.Tables["Nicho"].AsEnumerable().Count(n => EnMuro(n, zona, m["tiub"].ToString(),
                        Convert.ToInt32(m["nuub"]), m["leub"].ToString()) && n["edo"].ToString() == "");
                    dt.Rows.Add(m["nuzo"], m["tiub"], m["nuub"], m["leub"], m["dstu"], m["cvub"], disponibles, disponibles == 0 ? "ND" : "");
                }
                return dt;
            }
        }

        /// <summary>
        /// The wall as a grid: a header row "C" with the position numbers, then a row "D" per row
        /// letter with each niche's code (type letter and inventory number), "ND", "AP" or "".
        /// </summary>
        public DataTable GetNicho(int numZona, string tipoUbicacion, int numUbicacion, string letraUbicacion)
        {
            lock (Datos)
            {
                DataRow[] nichos = Datos.Tables["Nicho"].AsEnumerable().Where(r => EnMuro(r, numZona, tipoUbicacion, numUbicacion, letraUbicacion)).ToArray();
                if (nichos.Length == 0)
                    return Error("El muro no tiene nichos");
                int columnas = nichos.Max(r => Convert.ToInt32(r["nuni"]));
                DataTable dt = Tabla("O_TIPCAMPO", "O_LETRA_S");
                for (int c = 1; c <= columnas; c++)
                    dt.Columns.Add("O_" + c.ToString("D2"));
                DataRow cabecero = dt.Rows.Add("C", "");
                for (int c = 1; c <= columnas; c++)
                    cabecero["O_" + c.ToString("D2")] = c.ToString();
                foreach (string letra in nichos.Select(r => r["leni"].ToString()).Distinct().OrderBy(l => l))
                {
                    DataRow renglon = dt.Rows.Add("D", letra);
                    for (int c = 1; c <= columnas; c++)
                        renglon["O_" + c.ToString("D2")] = "";
                    foreach (DataRow n in nichos.Where(r => r["leni"].ToString() == letra))
                        renglon["O_" + Convert.ToInt32(n["nuni"]).ToString("D2")] = n["edo"].ToString() == "" ? n["tini"].ToString() + n["nuin"] : n["edo"].ToString();
                }
                return dt;
            }
        }

        public DataTable GetDescripcionNicho(int numInventario)
        {
            lock (Datos)
            {
                DataTable dt = Tabla("O_alto", "O_anch", "O_fndo", "O_nuur", "O_tini", "O_cvzo", "O_cvni", "O_tiub", "O_nuub", "O_leni", "O_nuni", "o_deni");
                DataRow n = Nicho(numInventario);
                if (n != null)
                    dt.Rows.Add(n["alto"], n["anch"], n["fndo"], n["nuur"], n["tini"], n["nuzo"], n["cvni"], n["tiub"], n["nuub"], n["leni"], n["nuni"],
                        n["tini"].ToString() == "I" ? "ILUMINADO" : "ESTANDAR");
                return dt;
            }
        }

        /// <summary>The payment plans of a niche type.</summary>
        public DataTable GetListaPrecios(string tipoNicho, int numInventario)
        {
            lock (Datos)
            {
                DataTable dt = Tabla("O_nopl", "O_plve", "O_tpcr", "O_nucr", "O_impo");
                foreach (DataRow p in Datos.Tables["Precio"].Rows)
                    if (p["tini"].ToString() == tipoNicho)
                        dt.Rows.Add(p["nopl"], p["plve"], p["tpcr"], p["nucr"], p["impo"]);
                return dt;
            }
        }

        /// <summary>
        /// Registers a request for a niche for sale under one of its type's plans and reserves the
        /// niche; answers the new folio in O_FOSO.
        /// </summary>
        public DataTable SaveSolicitud(int numInventario, string planVenta, string nombre, string apPaterno, string apMaterno,
            string email, string lada, string telefono)
        {
            lock (Datos)
            {
                DataRow n = Nicho(numInventario);
                if (n == null || n["edo"].ToString() != "")
                    return Error("El nicho ya no está disponible");
                if (Plan(n["tini"].ToString(), planVenta) == null)
                    return Error("El plan de pago no existe");
                DataTable dtSolicitudes = Datos.Tables["Solicitud"];
                int folio = dtSolicitudes.AsEnumerable().Max(r => Convert.ToInt32(r["foso"])) + 1;
                DataRow s = dtSolicitudes.NewRow();
                s["foso"] = folio;
                s["emai"] = email.ToUpper();
                s["nomb"] = nombre;
                s["appa"] = apPaterno;
                s["apma"] = apMaterno;
                s["lada"] = lada;
                s["tele"] = telefono;
                s["nuin"] = numInventario;
                s["plve"] = planVenta;
                s["fech"] = DateTime.Now.ToString("yyyyMMdd");
                s["esta"] = "APARTADO";
                s["info"] = "0";
                dtSolicitudes.Rows.Add(s);
                n["edo"] = "AP";
                DataTable dt = Tabla("O_FOSO");
                dt.Rows.Add(folio);
                return dt;
            }
        }
    }
}
