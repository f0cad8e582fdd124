/*
 * Lists a requester's orders on the tracking page. Page_Load decrypts Param into email, folio and
 * an option letter. On the first request LoadData binds every request the service returns for that
 * pair to the grid and shows the name from the first row. RowDataBound reformats each date and
 * reveals one action link for APARTADO rows. RowCommand forwards the chosen row to the
 * registration page with the original Param and a new encrypted Param2.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ObveDex.WsObveDex;
using ObveDex.Content;


namespace ObveDex
{
    public partial class seguimiento_de_pedido : System.Web.UI.Page
    {
        Service wsService = new ObveDex.WsObveDex.Service();
        private string[] sParam;

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                Title = "Seguimiento de Pedido | Nichos Santa Fé";

                if (Page.Request.QueryString["Param"] == null)
                    Response.Redirect("Index.aspx");

                sParam = new Encrypt()._Decrypt(Page.Request.QueryString["Param"]).Split('|');


                // Param must decrypt to exactly three '|'-separated parts. This is the layout the
                // master page's login builds: email, folio, option.
                if (sParam.Length != 3)
                    Response.Redirect("Index.aspx");

                if (!IsPostBack)
                    LoadData(sParam);

            }
            catch (Exception ex)
            {
                ((Label)Master.FindControl("lblError")).Text = ex.Message;

                ScriptManager.RegisterStartupScript(this, this.GetType(), "", "ShowModalMsj('#DivError');", true);
            }
        }

        private void LoadData(string[] sParam)
        {
            string sEmail = sParam[0];
            int FolioSolicitud = Convert.ToInt32(sParam[1]);
            string sOpt = sParam[2];

            DataTable dt = wsService.GetListaSolicitudes(FolioSolicitud, sEmail.ToUpper());

            GridViewData.GridLines = GridLines.None;
            GridViewData.DataSource = dt;
            GridViewData.DataBind();

            // With no rows the grid is empty and lblNombre keeps its markup text, which the row
            // commands then encrypt.
            if (dt.Rows.Count > 0)
                lblNombre.Text = dt.Rows[0]["O_nomb"].ToString() + " " + dt.Rows[0]["O_appa"].ToString() + " " + dt.Rows[0]["O_apma"].ToString();
        }

        protected void GridViewData_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            switch (e.CommandName)
            {
                case "C":
                    // CommandArgument is the grid row index. The text of that row's first cell is
                    // sent in Param2 as name|C|value. The M case differs only in its letter.
                    Response.Redirect("completar_registro.aspx?Param=" + Request.QueryString["Param"] + "&Param2=" + new Encrypt()._Encrypt(lblNombre.Text + "|C|" + GridViewData.Rows[Convert.ToInt32(e.CommandArgument)].Cells[0].Text));
                    break;

                case "M":
                    Response.Redirect("completar_registro.aspx?Param=" + Request.QueryString["Param"] + "&Param2=" + new Encrypt()._Encrypt(lblNombre.Text + "|M|" + GridViewData.Rows[Convert.ToInt32(e.CommandArgument)].Cells[0].Text));
                    break;
            }

        }

        protected void GridViewData_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Turns eight-character text laid out as year, month, day into day/month/year by
                // slicing positions 6-7, 4-5 and 0-3. Shorter text makes Substring throw.
                e.Row.Cells[3].Text = e.Row.Cells[3].Text.Substring(6, 2) + "/" + e.Row.Cells[3].Text.Substring(4, 2) + "/" + e.Row.Cells[3].Text.Substring(0, 4);

                if (e.Row.Cells[6].Text.Equals("APARTADO"))
                {
                    // An Informacion value of "1" reveals lnkMod. Any other value reveals lnkSel,
                    // so each APARTADO row shows exactly one of the two.
                    if (((Label)e.Row.Cells[7].FindControl("Informacion")).Text.Equals("1"))
                    {
                        ((LinkButton)e.Row.Cells[7].FindControl("lnkMod")).Visible = true;
                    }
                    else
                    {
                        ((LinkButton)e.Row.Cells[7].FindControl("lnkSel")).Visible = true;
                    }
                }
            }
        }

        protected void btnSalir_Click(object sender, EventArgs e)
        {
            Response.Redirect("Index.aspx");
        }
    }
}
