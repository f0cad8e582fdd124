/*
 * Runs the second purchase step. It decrypts a ten-segment "Param" built by compra-1 and asks the
 * web service for the niche grid at the chosen location. It renders that grid as div markup in
 * PnlTable: header rows show column labels, and data rows show a letter followed by one styled
 * cell per column. FillTabla fills Cabecero from the first row before rendering any row, so every
 * row reads the same column list. The back button rebuilds compra-1's four-segment parameter from
 * the first four segments.
 */
using ObveDex.Content;
using ObveDex.WsObveDex;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ObveDex
{
    public partial class compra_2 : System.Web.UI.Page
    {
        private string[] sParam;
        private Service wsNichos = new Service();
        /// <summary>
        /// Only SetLetras adds to this list.
        /// </summary>
        private List<string> Letras = new List<string>();
        /// <summary>
        /// Column names whose header values are shown, in table order; every row is rendered using
        /// only these columns.
        /// </summary>
        private List<string> Cabecero = new List<string>();
        protected void Page_Load(object sender, EventArgs e)
        {
            Title = "Compra 2 (Sra. de Guadalupe) | Columbario Modelo";
            try
            {
                if (Request.QueryString["Param"] == null)
                    Response.Redirect("Index.aspx");

                sParam = new Encrypt()._Decrypt(Request.QueryString["Param"]).Split('|');
                // Ten segments are expected, as built by compra-1's RowCommand; any other count
                // returns to Index.aspx.
                if (sParam.Length != 10)
                    Response.Redirect("Index.aspx");

                // The still-encrypted parameter is copied unchanged into the dh_Param hidden
                // field.
                dh_Param.Value = Request.QueryString["Param"];
                LoadData(sParam);
            }
            catch (Exception ex)
            {
                ((Label)Master.FindControl("lblError")).Text = ex.Message;
                System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "", "ShowModalMsj('#DivError');", true);
            }
        }
        #region LoadData
        private void LoadData(string[] sParam)
        {
            string cTipo = sParam[0].Split(':')[1];
            int IdPanel = Convert.ToInt32(sParam[1].Split(':')[1]);
            int IdZona = Convert.ToInt32(sParam[2].Split(':')[1]);
            int pageIndex = Convert.ToInt32(sParam[3].Split(':')[1]);
            int NumeroZona = Convert.ToInt32(sParam[4].Split(':')[1]);
            string TipoUbicacion = sParam[5].Split(':')[1];
            int NumeroUbicacion = Convert.ToInt32(sParam[6].Split(':')[1]);
            string LetraUbicacion = sParam[7].Split(':')[1];
            // Segments 8 and 9 (O_DESCTIPUBIC and O_CVEUBICACION) are joined with a space to form
            // the location label.
            Lbl_MuroUbicacion.Text = sParam[8].Split(':')[1] + " " + sParam[9].Split(':')[1];

            lbl_Seccion.Text = cTipo;
            lbl_Nombre.Text = new Content.Content().GetNombre(IdPanel, IdZona);

            pnlInfo.Controls.Add(new LiteralControl("<h2 class='info-church-title'>" + lbl_Nombre.Text + "</h2>"));

            DataTable dt = wsNichos.GetNicho(NumeroZona, TipoUbicacion, NumeroUbicacion, LetraUbicacion);
            pnlInfo.Controls.Add(new LiteralControl(new Content.Content().GetDescripcion(IdPanel.ToString(), IdZona.ToString())));
            pnlImg.Controls.Add(new Content.Content().GetGaleria(IdPanel.ToString(), IdZona.ToString(), this));

            // This check runs after the description and gallery have been added, so those still
            // appear when the service reports an error.
            if (dt.Columns[0].ColumnName.Equals("O_ERROR"))
                throw new Exception(dt.Rows[0]["O_TEXTOERROR"].ToString());

            FillTabla(PnlTable, dt);
        }
        #region Fill Tabla

        /// <summary>
        /// O_TIPCAMPO marks each row: "C" is a header row and "D" is a data row; rows with other
        /// values emit no markup but still advance the row counter.
        /// </summary>
        private void FillTabla(Panel PnlTable, DataTable dt)
        {
            string cTooltip = string.Empty;
            string cTooltipOn = string.Empty;
            string cTooltipOff = string.Empty;
            string align = string.Empty;
            int LenO = 0;
            int id = 0;
            string cStyle = string.Empty;
            // Header columns are collected only when the first row is a "C" row; otherwise
            // Cabecero stays empty and data rows render only their letter cell.
            if (dt.Rows[0]["O_TIPCAMPO"].ToString().Equals("C"))
            {
                foreach (DataColumn item in dt.Columns)
                {
                    if (item.ColumnName.Equals("O_TIPCAMPO") || item.ColumnName.Equals("O_LETRA_S"))
                        continue;
                    // Collection stops at the first empty header value, so later columns are
                    // dropped even if they have values. For example, header values "1", "2", ""
                    // give two columns. LenO counts the columns collected.
                    if (dt.Rows[0][item.ColumnName].ToString().Equals(string.Empty))
                        break;
                    LenO += 1;
                    Cabecero.Add(item.ColumnName);
                }
            }
            foreach (DataRow rw in dt.Rows)
            {

                if (rw["O_TIPCAMPO"].ToString().Equals("C"))
                {
                    PnlTable.Controls.Add(new LiteralControl("<div class='row-select'>"));
                    // This empty leading cell lines up with the letter cell that starts each data
                    // row.
                    PnlTable.Controls.Add(new LiteralControl("<div class='cell center-th'>" + "</div>"));
                    foreach (string _cabecero in Cabecero)
                        PnlTable.Controls.Add(new LiteralControl("<div class='cell center-th' style='font-size:15px;font-weight:bold'>" + rw[_cabecero].ToString() + "</div>"));

                    PnlTable.Controls.Add(new LiteralControl("</div>"));
                }
                if (rw["O_TIPCAMPO"].ToString().Equals("D"))
                {
                    // id counts every row, headers included, so with one header row the first data
                    // row gets class "row-1".
                    PnlTable.Controls.Add(new LiteralControl("<div class='row-select row-" + id + "'>"));
                    PnlTable.Controls.Add(new LiteralControl("<div class='cell center-th' style='font-size:15px;font-weight:bold'>" + rw["O_LETRA_S"].ToString() + "</div>"));
                    foreach (string _cabecero in Cabecero)
                    {
                        align = "style=' border-radius:0px;'";
                        cTooltipOff = string.Empty;
                        cStyle = "cell astandardCell hov";
                        cTooltipOn = "<br><i class='fas fa-check-circle' style='font-size:20px;'></i>";
                        cTooltip = "attx='" + rw[_cabecero].ToString() + "'";
                        // Cell classes: an empty value gives "cell unavailable_"; "ND" gives
                        // "unavailableCell"; "AP" gives "unavailableCell_AP". These three have no
                        // attx attribute and no icon. Any other value gets the check icon and an
                        // attx attribute holding the value, styled "alightCell" if it starts with
                        // "I" and "astandardCell" otherwise.
                        if (rw[_cabecero].ToString().Length == 0)
                        {
                            cTooltip = string.Empty;
                            align = string.Empty;
                            cTooltipOff = string.Empty;
                            cStyle = "cell unavailable_";
                            cTooltipOn = string.Empty;
                        }
                        else
                        {
                            // Substring(0, 1) is reached only when the value is non-empty. The ND
                            // and AP checks below override this style when they match.
                            if (rw[_cabecero].ToString().Substring(0, 1).Equals("I"))
                                cStyle = "cell alightCell hov";
                            if (rw[_cabecero].ToString().Equals("ND"))
                            {
                                cTooltip = string.Empty;
                                align = string.Empty;
                                cTooltipOff = string.Empty;
                                cStyle = "cell unavailableCell";
                                cTooltipOn = string.Empty;
                            }
                            if (rw[_cabecero].ToString().Equals("AP"))
                            {
                                cTooltip = string.Empty;
                                align = string.Empty;
                                cTooltipOff = string.Empty;
                                cStyle = "cell unavailableCell_AP";
                                cTooltipOn = string.Empty;
                            }
                        }
                        PnlTable.Controls.Add(new LiteralControl("<div " + cTooltip + " class='" + cStyle + "' " + align + ">" + cTooltipOff + cTooltipOn + "</div>"));
                    }

                    PnlTable.Controls.Add(new LiteralControl("</div>"));
                }
                id++;
            }
        }
        /// <summary>
        /// Adds each non-empty O_LETRA_S value to Letras in row order, keeping duplicates.
        /// </summary>
        private void SetLetras(DataTable dt)
        {
            foreach (DataRow rw in dt.Rows)
            {
                if (rw["O_LETRA_S"].ToString().Equals(string.Empty))
                    continue;
                Letras.Add(rw["O_LETRA_S"].ToString());
            }
        }
        #endregion
        #endregion
        protected void btnRegresar_Click(object sender, EventArgs e)
        {
            string[] sParam = new Encrypt()._Decrypt(Page.Request.QueryString["Param"]).Split('|');
            string cTipo = sParam[0].Split(':')[1];
            int IdPanel = Convert.ToInt32(sParam[1].Split(':')[1]);
            int IdZona = Convert.ToInt32(sParam[2].Split(':')[1]);
            int pageIndex = Convert.ToInt32(sParam[3].Split(':')[1]);
            // Without an "Ubo" query value, this returns to compra-1 with the original type,
            // panel, zone and page index; with one, it goes to Index.aspx.
            if (Request.QueryString["Ubo"] == null)
                Response.Redirect("compra-1.aspx?Param=" + new Encrypt()._Encrypt("tipo:" + cTipo + "|" + "IdPanel:" + IdPanel + "|" + "IdZona:" + IdZona + "|" + "PageIndex:" + pageIndex));
            else
                Response.Redirect("Index.aspx");
        }
    }
}
