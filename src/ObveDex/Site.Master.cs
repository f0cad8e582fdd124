/*
 * Handles the master page's login form. btnValidarUsuario_Click checks the email and request
 * number held in hidden fields and validates them with the web service. On success it redirects to
 * the order tracking page with both values encrypted in Param as email|request|E. Any failure puts
 * its message in lblErrorLogin.
 */
using FuncionesGenerales10;
using ObveDex.Content;
using ObveDex.WsObveDex;
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ObveDex
{
    public partial class Site : System.Web.UI.MasterPage
    {
        Service wsService = new Service();

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                if (!IsPostBack)
                {
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        protected void btnValidarUsuario_Click(object sender, EventArgs e)
        {
            try
            {
                // The checks run in order: email present, email format, request number present.
                // The first failure supplies the message shown.
                if (hd_Email.Value.Equals(String.Empty))
                    throw new Exception("El campo de Correo electronico es obligatorio");

                if (!new Validaciones().Valida_Email(hd_Email.Value))
                    throw new Exception("El campo de Correo electronico es invalido");

                if (hd_Solicitud.Value.Equals(String.Empty))
                    throw new Exception("El campo de solicitud es obligatorio");

                // Convert.ToInt32 throws FormatException on a non-numeric request number, and that
                // exception's message is the one shown.
                DataTable dt = wsService.ValidarLogin(Convert.ToInt32(hd_Solicitud.Value), hd_Email.Value.ToUpper());

                if (!dt.Rows[0]["O_core"].ToString().Equals("OK"))
                    throw new Exception("Datos invalidos");

                Response.Redirect("seguimiento-de-pedido.aspx?Param=" + new Encrypt()._Encrypt(hd_Email.Value + "|" + hd_Solicitud.Value + "|E"));
            }
            catch (Exception ex)
            {
                lblErrorLogin.Text = ex.Message;
            }
            finally
            {
                // Runs on both success and failure, so the visible text boxes show the
                // hidden-field values after the postback.
                txt_Email.Text = hd_Email.Value;
                txt_NumSolicitud.Text = hd_Solicitud.Value;
            }
        }
    }
}
