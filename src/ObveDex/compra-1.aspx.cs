/*
 * Runs the first step of a purchase flow. It decrypts the "Param" query string into four
 * "name:value" segments (type, panel id, zone id, page index) and shows the zone's name,
 * description and gallery. It then binds a paged grid of the zone's areas from the web service,
 * dropping rows flagged "ND". Paging and row selection both work by redirecting with a newly
 * encrypted "Param". Paging reloads this page with a new page index. Selecting a row builds the
 * ten-segment parameter that compra-2.aspx reads.
 */
using ObveDex.Content;
using ObveDex.WsObveDex;
using System;
using System.Data;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ObveDex
{
    public partial class compra_1 : System.Web.UI.Page
    {
        /// <summary>
        /// Decrypted "Param" segments; the code reads them by position, so their order is fixed as
        /// tipo, IdPanel, IdZona, PageIndex.
        /// </summary>
        private string[] sParam;
        private Service wsNichos = new Service();
        protected void Page_Load(object sender, EventArgs e)
        {
            Title = "Compra 1 (Sra. de Guadalupe) | Columbario Modelo";
            try
            {
                // A missing parameter sends the user back to Index.aspx before any decryption is
                // attempted.
                if (Page.Request.QueryString["Param"] == null)
                    Response.Redirect("Index.aspx");

                // Splitting on '|' must give exactly four segments, for example
                // "tipo:X|IdPanel:3|IdZona:7|PageIndex:0"; any other count returns to Index.aspx.
                sParam = new Encrypt()._Decrypt(Page.Request.QueryString["Param"]).Split('|');
                if (sParam.Length != 4)
                    Response.Redirect("Index.aspx");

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
            // Split(':')[1] keeps only the text between the first and second colon. A segment with
            // no colon throws IndexOutOfRangeException, and a non-numeric id throws
            // FormatException; Page_Load catches both and shows them in the error modal.
            string cTipo = sParam[0].Split(':')[1];
            int IdPanel = Convert.ToInt32(sParam[1].Split(':')[1]);
            int IdZona = Convert.ToInt32(sParam[2].Split(':')[1]);
            int pageIndex = Convert.ToInt32(sParam[3].Split(':')[1]);

            lbl_Seccion.Text = cTipo;
            lbl_Nombre.Text = new Content.Content().GetNombre(IdPanel, IdZona);

            pnlInfo.Controls.Add(new LiteralControl("<h2 class='info-church-title'>" + lbl_Nombre.Text + "</h2>"));
            pnlInfo.Controls.Add(new LiteralControl(new Content.Content().GetDescripcion(IdPanel.ToString(), IdZona.ToString())));
            pnlImg.Controls.Add(new Content.Content().GetGaleria(IdPanel.ToString(), IdZona.ToString(), this));

            DataTable dt = wsNichos.GetAreaZona(IdZona);
            // The service reports a failure by returning a table whose first column is O_ERROR;
            // its O_TEXTOERROR text becomes the message shown in the error modal.
            if (dt.Columns[0].ColumnName.Equals("O_ERROR"))
                throw new Exception(dt.Rows[0]["O_TEXTOERROR"].ToString());

            // CopyToDataTable throws on an empty sequence, so the Any check comes first. When
            // every row is "ND", the rows are cleared instead, which keeps the columns so the grid
            // still binds an empty table.
            if (dt.AsEnumerable().Where(p => !p["O_BANDERA"].ToString().Equals("ND")).Any())
                dt = dt.AsEnumerable().Where(p => !p["O_BANDERA"].ToString().Equals("ND")).CopyToDataTable();
            else
                dt.Rows.Clear();

            GridViewData.GridLines = GridLines.None;
            // The page index comes from the query string because paging redirects rather than
            // rebinding on the same request.
            GridViewData.PageIndex = pageIndex;
            GridViewData.DataSource = dt;
            GridViewData.DataBind();
        }
        /// <summary>
        /// Keeps the first three segments unchanged and replaces the fourth with the new page
        /// index, then reloads by GET so LoadData binds that page.
        /// </summary>
        protected void GridViewData_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            string[] sParam = new Encrypt()._Decrypt(Page.Request.QueryString["Param"]).Split('|');
            Response.Redirect("compra-1.aspx?Param=" + new Encrypt()._Encrypt(sParam[0] + "|" + sParam[1] + "|" + sParam[2] + "|PageIndex:" + e.NewPageIndex));
        }
        /// <summary>
        /// Binds the grid to the table's default view; when the grid's "SortExpr" attribute is
        /// non-empty it becomes that view's sort, so the grid sees the sorted order. Both branches
        /// return the same DefaultView object.
        /// </summary>
        private DataView Ordenar(DataTable dt)
        {
            DataView dv = dt.DefaultView;
            GridViewData.DataSource = dv;
            var SortExpr = GridViewData.Attributes["SortExpr"];
            if (SortExpr != null && SortExpr != "")
            {
                dv = dt.DefaultView;
                dv.Sort = SortExpr;
                return dv;
            }
            else
                return dv;
        }
        /// <summary>
        /// Pager clicks also raise RowCommand with CommandName "Page"; they are skipped here
        /// because GridViewData_PageIndexChanging handles them.
        /// </summary>
        protected void GridViewData_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            string[] sParam = new Encrypt()._Decrypt(Page.Request.QueryString["Param"]).Split('|');
            string cTipo = sParam[0].Split(':')[1];
            int IdPanel = Convert.ToInt32(sParam[1].Split(':')[1]);
            int IdZona = Convert.ToInt32(sParam[2].Split(':')[1]);

            GridViewRow row = null;
            if (!e.CommandName.Equals("Page"))
            {
                // CommandArgument is read as an index into GridViewData.Rows, which holds only the
                // rows of the page currently shown.
                row = GridViewData.Rows[Convert.ToInt32(e.CommandArgument)];
                // Builds ten segments in the order compra-2 reads them. The current PageIndex is
                // included so compra-2's back button can return to the same page. The six location
                // values come from labels in the row's fifth cell.
                string sParamNext = "tipo:" + cTipo + "|IdPanel:" + IdPanel + "|IdZona:" + IdZona

                    + "|PageIndex:" + GridViewData.PageIndex

                    + "|O_NUMZONA:" + ((Label)row.Cells[4].FindControl("O_NUMZONA")).Text
                    + "|O_TIPOUBICACION:" + ((Label)row.Cells[4].FindControl("O_TIPOUBICACION")).Text
                    + "|O_NUMUBICACION:" + ((Label)row.Cells[4].FindControl("O_NUMUBICACION")).Text
                    + "|O_LETRUBICACION:" + ((Label)row.Cells[4].FindControl("O_LETRUBICACION")).Text
                    + "|O_DESCTIPUBIC:" + ((Label)row.Cells[4].FindControl("O_DESCTIPUBIC")).Text
                    + "|O_CVEUBICACION:" + ((Label)row.Cells[4].FindControl("O_CVEUBICACION")).Text;

                Response.Redirect("compra-2.aspx?Param=" + new Encrypt()._Encrypt(sParamNext));
            }
        }

        #endregion

    }
}
