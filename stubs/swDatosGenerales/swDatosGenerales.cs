// Stand-in for the ERP's general-data web service (ObveDex.swDatosGenerales.swDatosGenerales), a remote
// SOAP service that can't be had here. It answers states, municipalities, postal codes, cities and LADA
// from swDatosGenerales.xml, found beside the WsObveDex stand-in's data file. Only the members that
// completar_registro calls; "T" in a filter means any.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;

namespace ObveDex.swDatosGenerales
{
    public class swDatosGenerales
    {
        /// <summary>
        /// The data is read once and shared by all instances while the process lives, whereas a
        /// SOAP proxy would query the remote service on every call.
        /// </summary>
        private static DataSet dsDatos;

        private static DataSet Datos
        {
            get
            {
                if (dsDatos == null)
                {
                    DataSet ds = new DataSet();
                    ds.ReadXml(Path.Combine(Path.GetDirectoryName(WsObveDex.Service.RutaDatos), "swDatosGenerales.xml"));
                    dsDatos = ds;
                }
                return dsDatos;
            }
        }

        private static bool Coincide(string sFiltro, object valor)
        {
            return sFiltro == "T" || sFiltro == valor.ToString();
        }

        private static bool MismoCP(string sCodPos, object valor)
        {
            int iCodPos;
            return int.TryParse(sCodPos, out iCodPos) && iCodPos == Convert.ToInt32(valor);
        }

        private static DataSet Resultado(IEnumerable<DataRow> renglones, params string[] columnas)
        {
            DataTable dt = new DataTable("Resultado");
            foreach (string columna in columnas)
                dt.Columns.Add(columna);
            foreach (DataRow r in renglones)
                dt.Rows.Add(columnas.Select(c => r[c]).ToArray());
            DataSet ds = new DataSet();
            ds.Tables.Add(dt);
            return ds;
        }

        public DataSet F_OBTIENE_ESTADOS(string pUsuario, string pContrasena, string pEstado)
        {
            return Resultado(Datos.Tables["Estado"].AsEnumerable().Where(r => Coincide(pEstado, r["ESCVED"])), "ESCVED", "ESNOED");
        }

        public DataSet F_OBTIENE_DELEGACIONES_MUNICIPIO(string pUsuario, string pContrasena, string pEstado, string pDelMun)
        {
            return Resultado(Datos.Tables["Municipio"].AsEnumerable().Where(r => Coincide(pEstado, r["ESCVED"]) && Coincide(pDelMun, r["DMCVDM"])),
                "DMCVDM", "DMNOMU");
        }

        /// <summary>The colonias that pass every filter; pCiudad filters by city key.</summary>
        public DataSet F_OBTIENE_CP(string pUsuario, string pContrasena, string pEstado, string pCiudad, string pDelMun, string pCodPos, bool pActivos)
        {
            return Resultado(Datos.Tables["CodigoPostal"].AsEnumerable().Where(r => Coincide(pEstado, r["CPCVED"]) && Coincide(pCiudad, r["DS_CVCI"])
                && Coincide(pDelMun, r["CPCVDM"]) && (pCodPos == "T" || MismoCP(pCodPos, r["CPCOPO"]))), "CPCOPO", "CPNOAS", "CPCVED", "CPCVDM");
        }

        public DataSet F_MAK000SP_BusquedaPorCP(string pCodPos, string pColonia)
        {
            return Resultado(Datos.Tables["CodigoPostal"].AsEnumerable().Where(r => MismoCP(pCodPos, r["CPCOPO"])).Take(1), "DS_CVCI", "DS_NOCI");
        }

        public DataSet SWsetGetLADA(string pCodPos)
        {
            return Resultado(Datos.Tables["CodigoPostal"].AsEnumerable().Where(r => MismoCP(pCodPos, r["CPCOPO"])).Take(1), "HZCVLA");
        }
    }
}
