/*
 * Runs the third purchase step. It needs both the encrypted ten-segment "Param" and a plain
 * pipe-separated "NumInventario". It loads the niche's description by a numeric key taken from the
 * first NumInventario segment, fills labels and hidden fields, picks an image from the
 * description, and binds the niche's price list. Choosing a price row forwards the same "Param" to
 * compra-4.aspx, along with a NumInventario extended by the plan and credit values. The back
 * button returns to compra-2 with the unchanged "Param".
 */
using ObveDex.Content;
using ObveDex.WsObveDex;
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ObveDex
{
    public partial class compra_3 : System.Web.UI.Page
    {
        private string[] sParam;
        Service wsService = new Service();
        protected void Page_Load(object sender, EventArgs e)
        {
            Title = "Compra 3 (Sra. de Guadalupe) | Columbario Modelo";
            try
            {
                // Both query values are required; if either is missing, the user is sent to
                // Index.aspx.
                if (Request.QueryString["Param"] == null || Page.Request.QueryString["NumInventario"] == null)
                    Response.Redirect("Index.aspx");

                sParam = new Encrypt()._Decrypt(Request.QueryString["Param"]).Split('|');
                // Only the segment count is checked here; FillData reads just the first three
                // segments.
                if (sParam.Length != 10)
                    Response.Redirect("Index.aspx");

                FillData(sParam, Request.QueryString["NumInventario"].Split('|'));
            }
            catch (Exception ex)
            {
                ((Label)Master.FindControl("lblError")).Text = ex.Message;
                System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "", "ShowModalMsj('#DivError');", true);
            }
        }
        private void FillData(string[] data, string[] NumInventario)
        {
            string cTipo = data[0].Split(':')[1];
            int IdPanel = Convert.ToInt32(data[1].Split(':')[1]);
            int IdZona = Convert.ToInt32(data[2].Split(':')[1]);

            // Substring(1) drops the first character before parsing, so a segment like "N123"
            // gives 123. A non-numeric remainder throws FormatException, which is shown in the
            // error modal.
            int ClaveNicho = Convert.ToInt32(NumInventario[0].Substring(1));

            DataTable dtTable = wsService.GetDescripcionNicho(ClaveNicho);
            // Only the first row is read, so an empty result throws here.
            lblAlto.Text = dtTable.Rows[0]["O_alto"].ToString();
            lblAncho.Text = dtTable.Rows[0]["O_anch"].ToString();
            lblFondo.Text = dtTable.Rows[0]["O_fndo"].ToString();
            lblCapacidad.Text = dtTable.Rows[0]["O_nuur"].ToString();
            dh_TipoNicho.Value = dtTable.Rows[0]["O_tini"].ToString();
            dh_claveZona.Value = dtTable.Rows[0]["O_cvzo"].ToString();
            dh_ClaveNicho.Value = dtTable.Rows[0]["O_cvni"].ToString();
            dh_TipoUbicacion.Value = dtTable.Rows[0]["O_tiub"].ToString();
            dh_NumeroUbicacion.Value = dtTable.Rows[0]["O_nuub"].ToString();
            dh_LetraNicho.Value = dtTable.Rows[0]["O_leni"].ToString();
            dh_NumeroNicho.Value = dtTable.Rows[0]["O_nuni"].ToString();
            dh_DescNicho.Value = dtTable.Rows[0]["o_deni"].ToString();
            // "ESTANDAR" maps to its accented form; any other value is lower-cased with its first
            // letter capitalized, for example "ILUMINADO" becomes "Iluminado". An empty
            // description throws on Substring.
            if (dh_DescNicho.Value.Equals("ESTANDAR"))
                dh_DescNicho.Value = "Estándar";
            else
                dh_DescNicho.Value = dh_DescNicho.Value.ToLower().Substring(0, 1).ToUpper() + dh_DescNicho.Value.ToLower().Substring(1);

            lblDescNicho.Text = "Nicho " + dh_DescNicho.Value + "<br/>&nbsp;<br/> Clave: " + dh_ClaveNicho.Value;

            // The switch matches the normalized text, so it must follow the step above; other
            // descriptions leave ImageUrl unchanged.
            switch (dh_DescNicho.Value)
            {
                case "Estándar":
                    imgNicho.ImageUrl = "../../img/nicho-estandar.jpg";
                    break;
                case "Iluminado":
                    imgNicho.ImageUrl = "../../img/nicho-iluminado.jpg";
                    break;
            }

            lbl_Seccion.Text = cTipo;
            lbl_Nombre.Text = new Content.Content().GetNombre(IdPanel, IdZona);

            pnlInfo.Controls.Add(new LiteralControl("<h2 class='info-church-title'>" + lbl_Nombre.Text + "</h2>"));
            pnlInfo.Controls.Add(new LiteralControl(new Content.Content().GetDescripcion(IdPanel.ToString(), IdZona.ToString())));
            pnlImg.Controls.Add(new Content.Content().GetGaleria(IdPanel.ToString(), IdZona.ToString(), this));

            // The price list is looked up by the niche type read from the description above
            // together with the same niche key.
            DataTable dt = wsService.GetListaPrecios(dh_TipoNicho.Value, ClaveNicho);
            GridViewData.ShowHeader = false;
            GridViewData.GridLines = GridLines.None;
            GridViewData.DataSource = dt;
            GridViewData.DataBind();
        }
        protected void btnRegresar_Click(object sender, EventArgs e)
        {
            Response.Redirect("compra-2.aspx?Param=" + Page.Request.QueryString["Param"]);
        }
        /// <summary>
        /// Normalizes the first cell of each data row: lower-case, "unico" becomes "único", then
        /// the first letter is capitalized. For example, "PAGO UNICO" becomes "Pago único".
        /// </summary>
        protected void GridViewData_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {

                e.Row.Cells[0].Text = e.Row.Cells[0].Text.ToLower();
                e.Row.Cells[0].Text = e.Row.Cells[0].Text.Replace("unico", "único");
                e.Row.Cells[0].Text = e.Row.Cells[0].Text.Substring(0, 1).ToUpper() + e.Row.Cells[0].Text.Substring(1);
            }
        }
        protected void GridViewData_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // CommandArgument is read as an index into the rows of the current grid page.
            GridViewRow row = GridViewData.Rows[Convert.ToInt32(e.CommandArgument)];
            // Keeps only the first incoming NumInventario segment and appends plan, credit type,
            // credit number and amount from the row's template labels, giving five pipe-separated
            // values.
            string sNumInventario =
                Page.Request.QueryString["NumInventario"].Split('|')[0] +
                "|" + ((Label)row.Cells[2].FindControl("lblPlanVenta")).Text +
                "|" + ((Label)row.Cells[2].FindControl("lblTipoCredito")).Text +
                "|" + ((Label)row.Cells[2].FindControl("lblNumeroCredito")).Text +
                "|" + ((Label)row.Cells[2].FindControl("lblImporte")).Text;
            // "Param" is passed on still encrypted, while NumInventario is appended as plain text.
            Response.Redirect("compra-4.aspx?Param=" + Page.Request.QueryString["Param"] + "&NumInventario=" + sNumInventario);
        }
    }
}
