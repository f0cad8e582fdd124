/*
 * Last form of the niche purchase: it checks both query-string parameters, shows the niche, plan
 * and amount from the service, and on Continuar validates the buyer's data, saves the request and
 * redirects to Referencia with an encrypted chain. Both handlers catch every exception and show
 * its message in the master page's lblError through the modal script.
 */
using FuncionesGenerales10;
using ObveDex.Content;
using ObveDex.WsObveDex;
using System;
using System.Data;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ObveDex
{
    public partial class compra_4 : System.Web.UI.Page
    {
        private string[] sParam;
        private string[] sNumInventario;
        Service wsService = new Service();
        protected void Page_Load(object sender, EventArgs e)
        {
            Title = "Compra 4 (Sra. de Guadalupe) | Columbario Modelo";
            try
            {
                if (Request.QueryString["Param"] == null || Request.QueryString["NumInventario"] == null)
                    Response.Redirect("Index.aspx");

                // Param decrypts to ten "key:value" fields joined by '|', and FillData reads
                // IdPanel from the second field and IdZona from the third.
                sParam = new Encrypt()._Decrypt(Request.QueryString["Param"]).Split('|');
                // NumInventario holds the niche's code, the plan, the credit type and number, and the amount.
                sNumInventario = Request.QueryString["NumInventario"].Split('|');
                if (sParam.Length != 10 || sNumInventario.Length != 5)
                    Response.Redirect("Index.aspx");

                // The labels are filled only on the first load, but sParam and sNumInventario are
                // rebuilt on every request, and btnContinuar_Click depends on them.
                if (!IsPostBack)
                    FillData();
            }
            catch (Exception ex)
            {
                ((Label)Master.FindControl("lblError")).Text = ex.Message;
                ScriptManager.RegisterStartupScript(this, this.GetType(), "", "ShowModalMsj('#DivError');", true);
            }
        }
        private void FillData()
        {
            // The first character of the niche code is its type letter, so "I2002" gives inventory
            // number 2002.
            int ClaveNicho = Convert.ToInt32(sNumInventario[0].Substring(1));
            DataTable dtNicho = wsService.GetDescripcionNicho(ClaveNicho);
            DataTable dtPrecios = wsService.GetListaPrecios(dtNicho.Rows[0]["O_tini"].ToString(), ClaveNicho);

            lbl_Nombre.Text = new Content.Content().GetNombre(Convert.ToInt32(sParam[1].Split(':')[1]), Convert.ToInt32(sParam[2].Split(':')[1]));
            lblNicho.Text = dtNicho.Rows[0]["O_cvni"].ToString();
            lblTipoNicho.Text = dtNicho.Rows[0]["o_deni"].ToString();
            // The plan is the price row whose O_plve equals the second NumInventario field, and
            // First throws if the niche type has no such plan.
            lblPlan.Text = dtPrecios.AsEnumerable().First(p => p["O_plve"].ToString().Equals(sNumInventario[1]))["O_nopl"].ToString();
            lblImporte.Text = Convert.ToDouble(sNumInventario[4]).ToString("C");
        }
        protected void btnContinuar_Click(object sender, EventArgs e)
        {
            try
            {
                // The fields are checked in this order, and the first empty one ends the click
                // with a message built from that box's ToolTip.
                foreach (TextBox txt in new TextBox[] { txtNombre, txtApPaterno, txtApMaterno, txtEmail, txtLada, txtTelefono })
                    if (txt.Text.Trim().Equals(String.Empty))
                        throw new Exception("El campo de " + txt.ToolTip + " es obligatorio");

                if (!new Validaciones().Valida_Email(txtEmail.Text.Trim()))
                    throw new Exception("El campo de Correo electronico es invalido");

                // Names are stored trimmed and upper-cased, while the e-mail, lada and phone are
                // only trimmed.
                DataTable dt = wsService.SaveSolicitud(Convert.ToInt32(sNumInventario[0].Substring(1)), sNumInventario[1], txtNombre.Text.Trim().ToUpper(),
                    txtApPaterno.Text.Trim().ToUpper(), txtApMaterno.Text.Trim().ToUpper(), txtEmail.Text.Trim(), txtLada.Text.Trim(), txtTelefono.Text.Trim());
                // The service reports a failure as a table whose first column is O_ERROR, for
                // example when the niche is no longer free, and its text is shown like any other
                // error.
                if (dt.Columns[0].ColumnName.Equals("O_ERROR"))
                    throw new Exception(dt.Rows[0]["O_TEXTOERROR"].ToString());

                // Referencia receives folio|email|lada|phone|niche type as one encrypted chain,
                // and the tests read these five fields back by position.
                Response.Redirect("Referencia.aspx?Param=" + new Encrypt()._Encrypt(dt.Rows[0]["O_FOSO"] + "|" + txtEmail.Text.Trim() + "|" + txtLada.Text.Trim()
                    + "|" + txtTelefono.Text.Trim() + "|" + lblTipoNicho.Text));
            }
            catch (Exception ex)
            {
                ((Label)Master.FindControl("lblError")).Text = ex.Message;
                ScriptManager.RegisterStartupScript(this, this.GetType(), "", "ShowModalMsj('#DivError');", true);
            }
        }
    }
}
