/*
 * Runs a page where a customer completes or reviews a postal address. Encrypted query-string
 * parameters identify the customer and request, and cascading state, municipality and colonia
 * lists are filled from a general-data web service before the address is saved through another
 * service. The lists can be filled top-down (state, then municipality, then colonia, which sets
 * the postal code) or bottom-up from a typed postal code, which selects state and municipality
 * from the first matching colonia. Once a postal code is settled, S_Ciudad stores city key, city
 * name and Lada in hidden fields that the save reads. Each handler clears the fields that depend
 * on its input before reloading.
 */
using FuncionesGenerales10;
using ObveDex.Content;
using ObveDex.swDatosGenerales;
using ObveDex.WsObveDex;
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
namespace ObveDex
{
    public partial class completar_registro : System.Web.UI.Page
    {
        /// <summary>
        /// Decrypted Param split on '|'. Page_Load expects exactly three parts, and
        /// btnGuardar_Click decrypts it again.
        /// </summary>
        String[] sParam;
        /// <summary>
        /// Decrypted Param2 split on '|': part 0 is the name shown in lblNombre, part 1 the mode,
        /// and part 2 the request number. It is filled on every request, postbacks included, before
        /// any click handler reads it.
        /// </summary>
        String[] sParam1;
        private Validaciones FG_Validacion = new Validaciones();
        private Formateo FG_Formateo = new Formateo();
        private WsObveDex.Service wsService = new Service();
        /// <summary>
        /// Supplies the state, municipality, colonia, city and Lada lookups for the cascading
        /// lists.
        /// </summary>
        private swDatosGenerales.swDatosGenerales swDatosGenerales = new swDatosGenerales.swDatosGenerales();
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                Title = "Complete su Registro | Nichos Santa Fé";
                // Both parameters are required; if either is missing, the visitor is sent to
                // Index.aspx.
                if (Request.QueryString["Param"] == null || Request.QueryString["Param2"] == null)
                    Response.Redirect("Index.aspx");

                // Param must decrypt to exactly three '|'-separated parts, such as "a|b|c"; any
                // other count redirects.
                sParam = new Encrypt()._Decrypt(Request.QueryString["Param"]).Split('|');
                if (sParam.Length != 3)
                    Response.Redirect("Index.aspx");

                // Stores the first two Param parts, with "N" as the third part, re-encrypted in
                // hd_Param.
                hd_Param.Value = new Encrypt()._Encrypt(sParam[0] + "|" + sParam[1] + "|N");

                // This runs outside the IsPostBack check so that btnGuardar_Click can read
                // sParam1[2] on the postback.
                sParam1 = new Encrypt()._Decrypt(Request.QueryString["Param2"]).Split('|');
                lblNombre.Text = sParam1[0];
                
                if (!IsPostBack)
                {
                    // States are loaded only on the first request; later requests keep the list
                    // items through view state.
                    LoadDataEstados();

                    // Mode "M" pre-fills the form from request number sParam1[2] and relabels the
                    // page for review. Any other mode leaves an empty form to save.
                    if (sParam1[1].Equals("M"))
                    {
                        GetDatos(Convert.ToInt32(sParam1[2]));
                        btnGuardar.Text = "ACTUALIZAR";
                        lblTitulo.Text = "Consultar datos";
                        lblSubtitulo.Text = "Verifique su informacion, en caso de tener un error modifiquelo.";
                    }
                    else
                    {
                        btnGuardar.Text = "GUARDAR";
                    }
                }
            }
            catch (Exception err)
            {
                ((Label)Master.FindControl("lblError")).Text = err.Message;
                // Opens the #DivError modal after the page loads, showing the message just placed
                // in the master page's lblError. Every handler on this page reports failures this
                // way.
                ScriptManager.RegisterStartupScript(this, this.GetType(), "", "ShowModalMsj('#DivError');", true);
            }
        }

        /// <summary>
        /// Restores the saved address from the first row returned for the request. When no rows
        /// come back, the form is left as it is.
        /// </summary>
        private void GetDatos(Int32 Solicitud)
        {
            DataTable dt = wsService.GetDatosCompletarRegistro(Solicitud);
            if (dt.Rows.Count > 0)
            {
                txt_CodPos.Text = dt.Rows[0]["O_CODP"].ToString();
                txtCalleNumero.Text = dt.Rows[0]["O_CALL"].ToString();
                txtNumeroExterior.Text = dt.Rows[0]["O_NEXT"].ToString();
                txtNumeroInterior.Text = dt.Rows[0]["O_NINT"].ToString();

                // Calls the postal-code handler directly, with dummy sender and arguments, so the
                // state, municipality and colonia lists are filled before the saved selections
                // below are applied.
                txt_CodPos_TextChanged(new object(), new EventArgs());

                ddl_DelMun.SelectedValue = dt.Rows[0]["O_cvdm"].ToString();
                // Rebuilds the "number|postal code" value that S_ddlCodPos gives each colonia. For
                // example, O_cvco "2" and O_CODP "100" select "2|100".
                ddl_colonia.SelectedValue = dt.Rows[0]["O_cvco"].ToString() + "|" + dt.Rows[0]["O_CODP"].ToString();
            }
        }

        private void LoadDataEstados()
        {
            // Has the same effect as S_ddlEstados: the state list with the placeholder selected.
            FillEstado("Selecciona Estado", true);
        }

        /// <summary>
        /// Binds ddl_Estado to the states, sorted by ESNOED when Ordenado is set, and appends a
        /// pTexto placeholder with value "0" after the bound items.
        /// </summary>
        private void FillEstado(string pTexto, bool Ordenado)
        {
            string Validacion = string.Empty;
            DataSet dsVal = this.swDatosGenerales.F_OBTIENE_ESTADOS("ERPNET", "ERPNET", "T");
            if (FG_Validacion.ExisteInfoEnDATASET(dsVal, 0))
            {
                Validacion = FG_Validacion.Valida_Existencia_Errores(dsVal, 0);
                // Rows whose ESCVED equals "&" are marked deleted here, and AcceptChanges then
                // removes them from the table so they never reach the list.
                foreach (DataRow r in dsVal.Tables[0].Rows)
                    if (r["ESCVED"].ToString().Equals("&"))
                        r.Delete();
                dsVal.AcceptChanges();
                // Only the result "@" from Valida_Existencia_Errores binds the data. Any other
                // result becomes a single item whose text is that result and whose value is "0".
                if (Validacion.Equals("@"))
                {
                    DataView view = dsVal.Tables[0].DefaultView;
                    if (Ordenado)
                    {
                        view.Sort = "ESNOED";
                    }
                    ddl_Estado.DataSource = view;
                    ddl_Estado.DataTextField = "ESNOED";
                    ddl_Estado.DataValueField = "ESCVED";
                    ddl_Estado.DataBind();
                    ddl_Estado.Items.Add(new ListItem(pTexto, "0"));
                }
                else
                {
                    ddl_Estado.Items.Add(new ListItem(Validacion, "0"));
                }
            }
            // Selects the placeholder, or the lone message item. With no data at all, the list
            // stays empty.
            ddl_Estado.SelectedValue = "0";
        }

        protected void btnGuardar_Click(object sender, EventArgs e)
        {
            try
            {
                sParam = new Encrypt()._Decrypt(this.Page.Request.QueryString["Param"]).Split('|');
                String IdCliente = sParam[0];
                Int32 Solicitud = Convert.ToInt32(sParam1[2]);
                // Only the number before '|' in the colonia value is sent; for "2|100" that is
                // "2". The colonia's display text is passed separately as the last argument.
                String Colonia = ddl_colonia.SelectedValue.Split('|')[0];
                String DeMun = ddl_DelMun.SelectedValue;
                // The city key comes from the hidden field S_Ciudad last filled, and is empty if
                // no lookup succeeded.
                String Cciudad = hdCveCiudad.Value;
                String Estado = ddl_Estado.SelectedValue;

                // Convert.ToInt32 throws on a blank or non-numeric postal code, which ends in the
                // error modal. The street is sent in upper case.
                DataTable dt = wsService.SaveDatosCompletarRegistro(Solicitud, txtCalleNumero.Text.ToUpper(),
                    txtNumeroExterior.Text, txtNumeroInterior.Text, Convert.ToInt32(txt_CodPos.Text),
                    Colonia, DeMun, Cciudad, Estado, ddl_colonia.SelectedItem.Text);

                // The first row's O_CORE must be "OK" to show #DivConfirmacion. Any other value,
                // or an empty result that fails on Rows[0], reaches the shared catch.
                if (dt.Rows[0]["O_CORE"].ToString().Equals("OK"))
                    ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "", "ShowModalMsj('#DivConfirmacion');", true);
                else
                    throw new Exception("Error al guardar los datos");
            }
            catch (Exception err)
            {
                ((Label)Master.FindControl("lblError")).Text = err.Message;
                ScriptManager.RegisterStartupScript(this, this.GetType(), "", "ShowModalMsj('#DivError');", true);
            }
        }

        protected void ddl_Estado_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // A new state invalidates everything below it, so colonias, postal code and city
                // fields are cleared first. Picking the placeholder "0" only empties the
                // municipality list.
                ddl_colonia.Items.Clear();
                txt_CodPos.Text = "";
                hdCveCiudad.Value = "";
                hdCiudad.Value = "";
                hdLada.Value = "";
                if (ddl_Estado.SelectedValue.Equals("0"))
                    ddl_DelMun.Items.Clear();
                else
                    S_ddlDelMun("Selecciona Del/Mun", ddl_Estado.SelectedValue, true);
            }
            catch (Exception err)
            {
                ((Label)Master.FindControl("lblError")).Text = err.Message;
                ScriptManager.RegisterStartupScript(this, this.GetType(), "", "ShowModalMsj('#DivError');", true);
            }
        }

        /// <summary>
        /// Binds ddl_DelMun to the municipalities of p_IdEstado, keyed by DMCVDM and sorted by
        /// DMNOMU when Ordenado is set, with the pTexto placeholder "0" appended last. Unlike the
        /// state lists, no rows are filtered out, and the same "@" rule decides between data and a
        /// message item.
        /// </summary>
        private void S_ddlDelMun(string pTexto, string p_IdEstado, bool Ordenado)
        {
            DataSet dsDelegacioMunicipio = this.swDatosGenerales.F_OBTIENE_DELEGACIONES_MUNICIPIO("ERPNET", "ERPNET", p_IdEstado, "T");
            string Validacion = string.Empty;
            if (FG_Validacion.ExisteInfoEnDATASET(dsDelegacioMunicipio, 0))
            {
                Validacion = FG_Validacion.Valida_Existencia_Errores(dsDelegacioMunicipio, 0);
                if (Validacion.Equals("@"))
                {
                    DataView dv = dsDelegacioMunicipio.Tables[0].DefaultView;
                    if (Ordenado)
                        dv.Sort = "DMNOMU";
                    ddl_DelMun.DataSource = dv;
                    ddl_DelMun.DataTextField = "DMNOMU";
                    ddl_DelMun.DataValueField = "DMCVDM";
                    ddl_DelMun.DataBind();
                    ddl_DelMun.Items.Add(new ListItem(pTexto, "0"));
                }
                else
                {
                    ddl_DelMun.Items.Add(new ListItem(Validacion, "0"));
                }
            }
            // Selects the placeholder; S_CargarDatos replaces this choice right afterwards when it
            // knows the municipality.
            ddl_DelMun.SelectedValue = "0";
        }

        protected void ddl_DelMun_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                txt_CodPos.Text = "";
                hdCveCiudad.Value = "";
                hdCiudad.Value = "";
                hdLada.Value = "";
                ddl_colonia.Items.Clear();
                // Loads the colonias for the chosen state and municipality. Since nothing is
                // selected yet, DropDownList reports its first item, so the postal code comes from
                // the first colonia in name order.
                string Codigopos = S_ddlCodPos("Selecciona Colonia", ddl_Estado.SelectedValue, ddl_DelMun.SelectedValue, "T", true);
                // S_ddlCodPos returns "E|..." when the service has no data, an empty string when
                // it sent a message, and "state|municipality" otherwise; only the last case fills
                // the postal code.
                if (Codigopos.StartsWith("E"))
                {
                    ddl_colonia.Items.Clear();
                }
                else if (!Codigopos.Equals(string.Empty))
                {
                    // Part 1 of a value such as "1|100" is the postal code. It is passed to
                    // Rellena_Cadena with 5 and "0" before the city lookup.
                    txt_CodPos.Text = FG_Formateo.Rellena_Cadena(ddl_colonia.SelectedValue.Split('|')[1], 5, false, "0", true);
                    S_Ciudad();
                }
            }
            catch (Exception err)
            {
                ((Label)Master.FindControl("lblError")).Text = err.Message;
                ScriptManager.RegisterStartupScript(this, this.GetType(), "", "ShowModalMsj('#DivError');", true);
            }
        }

        /// <summary>
        /// Copies key, name and Lada from a "1|key|name|lada" answer into the hidden fields. A
        /// "0|message" answer leaves them as the callers cleared them, and a missing Lada, as in
        /// "1|key|name|", leaves hdLada empty.
        /// </summary>
        private void S_Ciudad()
        {
            string Retorno = F_BuscaCiudadLada(txt_CodPos.Text);
            if (Retorno.Split('|')[0].Equals("1"))
            {
                hdCveCiudad.Value = Retorno.Split('|')[1];
                hdCiudad.Value = Retorno.Split('|')[2];
                hdLada.Value = Retorno.Split('|')[3];
            }
        }

        /// <summary>
        /// Looks up the city by postal code and the Lada by the same code passed to Rellena_Cadena
        /// with 6, and joins them as "1|key|name|lada". It returns "0|Código Postal incorrecto" for
        /// an empty code or no city data.
        /// </summary>
        private string F_BuscaCiudadLada(string pCodPos)
        {
            DataSet ds = null;
            DataSet dsLADA = null;
            string Lada = string.Empty;
            string Consulta = string.Empty;

            if (!pCodPos.Equals(string.Empty))
            {
                ds = this.swDatosGenerales.F_MAK000SP_BusquedaPorCP(pCodPos, "");
                // The city lookup above used the code as given; only the Lada lookup gets the
                // reformatted code.
                pCodPos = FG_Formateo.Rellena_Cadena(pCodPos, 6, false, "0", true);
                dsLADA = this.swDatosGenerales.SWsetGetLADA(pCodPos);

                if (FG_Validacion.ExisteInfoEnDATASET(ds, 0))
                {
                    // The Lada stays empty unless the city lookup has data and the Lada table has
                    // an HZCVLA column with rows. Only the first row is read.
                    if (dsLADA.Tables[0].Columns.Contains("HZCVLA"))
                    {
                        if (FG_Validacion.ExisteInfoEnDATASET(dsLADA, 0))
                        {
                            Lada = dsLADA.Tables[0].Rows[0]["HZCVLA"].ToString();
                        }
                    }
                }
                else
                {
                    Consulta = "0|Código Postal incorrecto";
                }

                if (FG_Validacion.ExisteInfoEnDATASET(ds, 0))
                {
                    // A DS_NUMSEC field marks the answer as a message rather than a city, so its
                    // DS_TEXTO is returned after "0|".
                    if (FG_Validacion.VerificaExistenciaCampo(ds, "0", "DS_NUMSEC"))
                    {
                        Consulta = "0|" + ds.Tables[0].Rows[0]["DS_TEXTO"].ToString();
                    }
                    else
                    {
                        Consulta = "1|" + ds.Tables[0].Rows[0]["DS_CVCI"].ToString() + "|" + ds.Tables[0].Rows[0]["DS_NOCI"].ToString()
                                + "|" + Lada;
                    }
                }
            }
            else
            {
                Consulta = "0|Código Postal incorrecto";
            }
            return Consulta;
        }

        /// <summary>
        /// Binds ddl_colonia to the colonias that match the given state, municipality and postal
        /// code, each keyed by a generated "number|postal code" value. It returns the first row's
        /// "CPCVED|CPCVDM" so callers can sync the upper lists.
        /// </summary>
        private string S_ddlCodPos(string pTexto, string p_IdEstado, string p_IdDelMun, string pCodPos, bool Ordenado)
        {
            string Codigopos = string.Empty;
            string Validacion = string.Empty;
            DataView view = null;
            DataSet dsCP = this.swDatosGenerales.F_OBTIENE_CP("ERPNET", "ERPNET", p_IdEstado, "T", p_IdDelMun, pCodPos, true);
            if (FG_Validacion.ExisteInfoEnDATASET(dsCP, 0))
            {
                Validacion = FG_Validacion.Valida_Existencia_Errores(dsCP, 0);
                if (Validacion.Equals("@"))
                {
                    dsCP.Tables[0].Columns.Add("Add_CPCOPO", typeof(string));
                    // Numbers follow the table's row order, because rows not yet reached have no
                    // value. For example, postal codes 100, 100 and 200 become "1|100", "2|100"
                    // and "1|200".
                    foreach (DataRow r in dsCP.Tables[0].Rows)
                    {
                        // Numbered within its postal code, the same whether listed by municipality or by
                        // postal code, so that GetDatos finds the saved "number|postal code" again.
                        r["Add_CPCOPO"] = dsCP.Tables[0].Select("Add_CPCOPO LIKE '%|" + r["CPCOPO"] + "'").Length + 1 + "|" + r["CPCOPO"];
                    }
                    view = dsCP.Tables[0].DefaultView;
                    // Sorting the view by CPNOAS after numbering changes only the display order,
                    // not the numbers.
                    if (Ordenado)
                        view.Sort = "CPNOAS";
                    ddl_colonia.DataSource = view;
                    ddl_colonia.DataTextField = "CPNOAS";
                    ddl_colonia.DataValueField = "Add_CPCOPO";
                    ddl_colonia.DataBind();
                    // The placeholder value "0" has no '|', so ddl_colonia_SelectedIndexChanged
                    // checks for it before splitting.
                    ddl_colonia.Items.Add(new ListItem(pTexto, "0"));
                    // Taken from the first row of the table, not of the sorted view.
                    Codigopos = dsCP.Tables[0].Rows[0]["CPCVED"] + "|" + dsCP.Tables[0].Rows[0]["CPCVDM"];
                }
                else
                {
                    // A service message leaves Codigopos empty, which S_CargarDatos treats the
                    // same as "E".
                    ddl_colonia.Items.Add(new ListItem(Validacion, "0"));
                }
            }
            else
            {
                Codigopos = "E|Sin Información";
            }
            return Codigopos;
        }

        protected void ddl_colonia_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                hdCveCiudad.Value = string.Empty;
                hdCiudad.Value = string.Empty;
                hdLada.Value = string.Empty;
                // The placeholder clears the postal code and leaves the city fields empty. Any
                // real colonia sets the code from its value and repeats the city lookup.
                if (ddl_colonia.SelectedValue.Equals("0"))
                {
                    txt_CodPos.Text = string.Empty;
                }
                else
                {
                    txt_CodPos.Text = FG_Formateo.Rellena_Cadena(ddl_colonia.SelectedValue.Split('|')[1], 5, false, "0", true);
                    S_Ciudad();
                }
            }
            catch (Exception err)
            {
                ((Label)Master.FindControl("lblError")).Text = err.Message;
                ScriptManager.RegisterStartupScript(this, this.GetType(), "", "ShowModalMsj('#DivError');", true);
            }
        }

        protected void txt_CodPos_TextChanged(object sender, EventArgs e)
        {
            try
            {
                hdCveCiudad.Value = "";
                hdCiudad.Value = "";
                hdLada.Value = "";
                // A blank postal code, or one without colonias, resets every list and reloads the
                // states with the placeholder selected.
                if (txt_CodPos.Text.Trim().Equals(string.Empty))
                {
                    ddl_Estado.Items.Clear();
                    ddl_DelMun.Items.Clear();
                    ddl_colonia.Items.Clear();
                    S_ddlEstados("Selecciona Estado", true);
                }
                else
                {
                    // S_CargarDatos returns "E" on failure and an empty string on success.
                    if (S_CargarDatos(txt_CodPos.Text.Trim()) != "E")
                    {
                        S_Ciudad();
                    }
                    else
                    {
                        ddl_Estado.Items.Clear();
                        ddl_DelMun.Items.Clear();
                        ddl_colonia.Items.Clear();
                        S_ddlEstados("Selecciona Estado", true);
                    }
                }
            }
            catch (Exception err)
            {
                ((Label)Master.FindControl("lblError")).Text = err.Message;
                ScriptManager.RegisterStartupScript(this, this.GetType(), "", "ShowModalMsj('#DivError');", true);
            }
        }

        /// <summary>
        /// Searches colonias by postal code with "T" for state and municipality, then selects the
        /// returned state, reloads its municipalities and selects the returned municipality. The
        /// state must already be in ddl_Estado for that selection to take.
        /// </summary>
        private string S_CargarDatos(string p_CodPos)
        {
            string Validacion = string.Empty;
            string[] Cadena = S_ddlCodPos("Selecciona Colonia", "T", "T", p_CodPos, true).Split('|');
            // Both "E|Sin Información" and the empty answer after a service message count as
            // failure.
            if (Cadena[0] != "E" && Cadena[0] != string.Empty)
            {
                ddl_Estado.SelectedValue = Cadena[0];
                // This reads the state just selected, so that selection must come first. The
                // municipality can only be selected after this binding has filled the list.
                S_ddlDelMun("Selecciona Del/Mun", ddl_Estado.SelectedValue, true);
                ddl_DelMun.SelectedValue = Cadena[1];
            }
            else
            {
                Validacion = "E";
            }
            return Validacion;
        }

        /// <summary>
        /// Follows the same steps as FillEstado, reloading ddl_Estado after the lists were cleared
        /// and dropping rows whose ESCVED is "&amp;".
        /// </summary>
        private void S_ddlEstados(string pTexto, bool Ordenado)
        {
            DataSet dsVal = null;
            string Validacion = string.Empty;
            dsVal = this.swDatosGenerales.F_OBTIENE_ESTADOS("ERPNET", "ERPNET", "T");
            if (FG_Validacion.ExisteInfoEnDATASET(dsVal, 0))
            {
                Validacion = FG_Validacion.Valida_Existencia_Errores(dsVal, 0);
                foreach (DataRow r in dsVal.Tables[0].Rows)
                    if (r["ESCVED"].ToString().Equals("&"))
                        r.Delete();
                dsVal.AcceptChanges();
                if (Validacion.Equals("@"))
                {
                    DataView view = dsVal.Tables[0].DefaultView;
                    if (Ordenado)
                    {
                        view.Sort = "ESNOED";
                    }
                    ddl_Estado.DataSource = view;
                    ddl_Estado.DataTextField = "ESNOED";
                    ddl_Estado.DataValueField = "ESCVED";
                    ddl_Estado.DataBind();
                    ddl_Estado.Items.Add(new ListItem(pTexto, "0"));
                }
                else
                {
                    ddl_Estado.Items.Add(new ListItem(Validacion, "0"));
                }
            }
            ddl_Estado.SelectedValue = "0";
        }
    }
}
