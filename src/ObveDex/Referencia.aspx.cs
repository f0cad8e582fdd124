/*
 * Shows the payment references for one request decoded from the encrypted Param query value,
 * emails them, and serves them as a PDF download. Page_Load decrypts Param into folio, email, area
 * code, phone and niche type. On the first request LoadData validates the folio and email pair
 * with the web service, fills the page controls from the matching request row and binds the
 * reference rows to the grid. GetReferenciasPrint turns those rows into an HTML table. SendEmail
 * and btnImprimir_Click both put that table into a template by matching placeholder names to
 * '|'-separated values by position.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ObveDex.WsObveDex;
using ObveDex.Content;
using System.IO;
using FuncionesGenerales10;
using System.Threading;
using System.Data;
using System.Text;

namespace ObveDex
{
    public partial class Referencia : System.Web.UI.Page
    {
        /// <summary>
        /// One service client per page instance, used by both LoadData and the print handler.
        /// </summary>
        Service wsService = new ObveDex.WsObveDex.Service();

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Without Param there is nothing to decrypt, so the user is sent to the index
                // page. Any exception below, such as a failed decrypt, an unparsable folio or a
                // rejected login thrown from LoadData, lands in the catch and also redirects to
                // the index.
                if (Page.Request.QueryString["Param"] == null)
                    Response.Redirect("Index.aspx");

                // The decrypted text is split on '|' into the fields LoadData reads by index 0 to
                // 4: folio, email, area code, phone and niche type. Fewer than five parts makes
                // LoadData throw.
                string[] p = new Encrypt()._Decrypt(Page.Request.QueryString["Param"]).Split('|');

                // Loading only on the first request means the three emails in LoadData go out once
                // per visit, not again on each postback such as the print button.
                if(!IsPostBack)
                    LoadData(p);
            }
            catch(Exception ex)
            {
                Response.Redirect("Index.aspx");
            }
            // This lies outside the IsPostBack check, so the grid style is set on every request,
            // postbacks included.
            GridViewData.GridLines = GridLines.None;
        }

        private void LoadData(string[] param)
        {
                // Convert.ToInt32 throws on a non-numeric folio, and the exception reaches
                // Page_Load's catch. The email is upper-cased before every service call.
                int FolioSolicitud = Convert.ToInt32(param[0]);
                string sEmail = param[1].ToUpper();

                string sLada = param[2];
                string sTelefono = param[3];
                string sTipoNicho = param[4];

                DataTable dtLogin = wsService.ValidarLogin(FolioSolicitud, sEmail);

                // ValidarLogin must return a first row whose O_core is "OK". Any other value stops
                // loading and, through Page_Load's catch, redirects to the index. An empty table
                // throws on Rows[0] with the same result.
                if (!dtLogin.Rows[0]["O_core"].ToString().Equals("OK"))
                    throw new Exception("Datos invalidos");

                DataTable dt = wsService.GetListaSolicitudes(FolioSolicitud, sEmail);

                // The Any check comes first because CopyToDataTable throws
                // InvalidOperationException on an empty sequence. This way a folio missing from
                // the list ends in this explicit exception instead.
                if (!dt.AsEnumerable().Any(P => Convert.ToInt32(P["O_FOSO"].ToString()) == FolioSolicitud))
                    throw new Exception("No se puede recuperar la información");

                // Keeps only the rows whose O_FOSO equals the folio. Every field below comes from
                // the first of them.
                DataTable dt1 = dt.AsEnumerable().Where(P => Convert.ToInt32(P["O_FOSO"].ToString()) == FolioSolicitud).CopyToDataTable();

                #region Datos Referencias
                lblZona.Text = dt1.Rows[0]["O_dezo"].ToString();
                lblNicho.Text = dt1.Rows[0]["O_cvni"].ToString();
                // Drops the last three characters of O_dstp for display, e.g. "ABCDEF" shows as
                // "ABC". A value shorter than three characters makes Substring throw. The PDF
                // built in btnImprimir_Click uses the full value.
                lblTipoPago.Text = dt1.Rows[0]["O_dstp"].ToString().Substring(0, dt1.Rows[0]["O_dstp"].ToString().Length - 3);
                // The amount is parsed as a double and formatted as currency with the current
                // thread culture, so the symbol and separators follow the server's culture
                // settings.
                lblImporte.Text = Convert.ToDouble(dt1.Rows[0]["O_impa"].ToString()).ToString("C");
                txtNombre.Text = dt1.Rows[0]["O_nomb"].ToString();
                txtApPaterno.Text = dt1.Rows[0]["O_appa"].ToString();
                txtApMaterno.Text = dt1.Rows[0]["O_apma"].ToString();
               // Email, phone and niche type come from the decrypted Param, not from the service.
               // SendEmail later reads them back from these controls.
               txtEmail.Text = sEmail;
                txtLada.Text = sLada;
                txtTelefono.Text = sTelefono;
                lblTipoNicho.Text = sTipoNicho;
                lblNumSolicitud.Text = FolioSolicitud.ToString();
                #endregion
                #region Referencia GridView
                // One reference table feeds both the grid and the HTML put into the emails.
                DataTable dtRef = wsService.GetReferencias(FolioSolicitud);
                GridViewData.DataSource = dtRef;
                GridViewData.DataBind();

                string sRefHtml = GetReferenciasPrint(dtRef);
                // Three emails go out with the same body: one to the requester and two to fixed
                // addresses. Each is sent on its own thread, so the page does not wait for
                // delivery.
                SendEmail(sEmail, FolioSolicitud.ToString(), sRefHtml);
                SendEmail("portal@corporativo.example", FolioSolicitud.ToString(), sRefHtml);
                SendEmail("contacto@columbario.example", FolioSolicitud.ToString(), sRefHtml);
                #endregion Referencia GridView
        }

        /// <summary>
        /// Fills a SendEmail object with sender, template file, subject, recipient and two parallel
        /// lists: placeholder names and their values. It then sends on a new thread. The values are
        /// read from the page controls, so this must run after LoadData has filled them. Date and
        /// time are the server's at the moment of the call. Names and values must stay in the same
        /// order, with the reference HTML as the last value.
        /// </summary>
        private void SendEmail(string Email, string FolioSolicitud, string Referencias)
        {
            /*Envio de correo*/
            SendEmail Send = new SendEmail();
            Send.dmContactoDe = "Notificación ObveDex<notificaciones@columbario.example>";
            Send.dm_NombrePlantilla = "Pla_CteReferencia_ObveDex.html";
            Send.sMail = Email;
            Send.dm_Asunto = "ObveDex";
            Send.dm_NombreNom = "[FECHA]|[HORA]|[NOMBRE]|[APELLIDOS]|[TELEFONO]|[CORREO]|[ZONA]|[TIPONICHO]|[NICHO]|[TIPOPAGO]|[PAGO]|[A_NOMBRE]|[PEDIDO]|[REFERENCIAS]";
            // A '|' inside any value, including the reference HTML, shifts every later field.
            Send.dm_NombrePar = DateTime.Now.ToString("yyyy/MM/dd") + "|" + DateTime.Now.ToString("HH:mm:ss") + "|" + txtNombre.Text.ToUpper() + "|" + txtApPaterno.Text.ToUpper() + " " + txtApMaterno.Text.ToUpper() + "|" + txtLada.Text + " " + txtTelefono.Text + "|" + txtEmail.Text + "|" + lblZona.Text + "|" + lblTipoNicho.Text + "|" + lblNicho.Text + "|" + lblTipoPago.Text + "|" + lblImporte.Text + "|" + txtNombre.Text.ToUpper() + " " + txtApPaterno.Text.ToUpper() + " " + txtApMaterno.Text.ToUpper() + "|" + FolioSolicitud + "|" + Referencias;
                // Every message carries the same fixed address in dm_CorLoc, whoever the recipient
                // is.
                Send.dm_CorLoc = "portal@corporativo.example";
            // The thread is started and never joined. Any exception inside Send therefore happens
            // outside this request and cannot reach Page_Load's catch.
            Thread hiloEnvio = new Thread(Send.Send);
            hiloEnvio.Start();
        }

        /// <summary>
        /// Builds a fixed-width HTML table with a title row, a four-column header row and one row
        /// per DataRow holding O_BANC, O_CONV, O_REFE and O_IMPA. An empty table still yields the
        /// title and header rows. The column widths 130 + 60 + 268 + 122 add up to 580 of the 582
        /// outer cell width.
        /// </summary>
        private string GetReferenciasPrint(DataTable dt)
        {
            StringBuilder StrReferencias = new StringBuilder();
            StrReferencias.Append("<table width='100%' height='165' border='0' cellpadding='0' cellspacing='0' style='margin-top:0;margin-bottom:0;margin-right:auto;margin-left:auto; font-family: Gotham, 'Helvetica Neue', Helvetica, Arial, sans-serif;'>");
            StrReferencias.Append("<tr>");
            StrReferencias.Append("<td width='582' height='165' valign='top' style='padding-bottom: 10px;background-color;#FFFFFF'>");
            StrReferencias.Append("<table width='100%' border='0' cellpadding='0' cellspacing='0' style='color: #FFFFFF;'>");
            StrReferencias.Append("<tr style='background-color:#fbcb27'>");
            StrReferencias.Append("<td width='582' height='30' valign='middle' align='center' colspan='4'>");
            StrReferencias.Append("<span style='font-size: 12px; font-weight: bold; color: #8b2332;'>REFERENCIA DE PAGO</span>");
            StrReferencias.Append("</td>");
            StrReferencias.Append("</tr>");
            StrReferencias.Append("<tr height='40' style='font-size: 10px; font-weight: bold;background-color:#8b2332'>");
            StrReferencias.Append("<td width='130' valign='middle'>");
            StrReferencias.Append("<span style='padding-left: 10px;'>&nbsp;BANCO</span>");
            StrReferencias.Append("</td>");
            StrReferencias.Append("<td width='60' valign='middle'>");
            StrReferencias.Append("<span style='padding-left: 10px;'>CONVENIO</span>");
            StrReferencias.Append("</td>");
            StrReferencias.Append("<td width='268' valign='middle'>");
            StrReferencias.Append("<span style='padding-left: 10px;'>REFERENCIA</span>");
            StrReferencias.Append("</td>");
            StrReferencias.Append("<td width='122' valign='middle'>");
            StrReferencias.Append("<span style='padding-left: 10px;'>IMPORTE</span>");
            StrReferencias.Append("</td>");
            StrReferencias.Append("</tr>");

            foreach (DataRow dr in dt.Rows)
            {
                StrReferencias.Append("<tr  height='23' style='font-size: 12px;background-color:#8b2332'>");
                StrReferencias.Append("<td width='130' valign='middle' style='border-top: 1px solid white;'>");
                StrReferencias.Append("<span style='padding-left: 10px;'>&nbsp;" + dr["O_BANC"].ToString() + "</span>");
                StrReferencias.Append("</td>");
                StrReferencias.Append("<td width='60' valign='middle' style='border-top: 1px solid white;'>");
                StrReferencias.Append("<span style='padding-left: 10px;'>&nbsp;" + dr["O_CONV"].ToString() + "</span>");
                StrReferencias.Append("</td>");
                StrReferencias.Append("<td width='268' valign='middle' style='border-top: 1px solid white;'>");
                StrReferencias.Append("<span style='padding-left: 10px;'>&nbsp;" + dr["O_REFE"].ToString() + "</span>");
                StrReferencias.Append("</td>");
                StrReferencias.Append("<td width='122' valign='middle' style='border-top: 1px solid white;'>");
                // O_IMPA is parsed as a double and formatted as currency with the current culture,
                // as the amount label in LoadData is. A non-numeric value throws.
                StrReferencias.Append("<span style='padding-left: 10px;'>&nbsp;" + Convert.ToDouble(dr["O_IMPA"].ToString()).ToString("C") + "</span>");
                StrReferencias.Append("</td>");
                StrReferencias.Append("</tr>");
            }
            // Closes the inner table, then the outer cell, row and table opened before the title
            // row.
            StrReferencias.Append("</table>");
            StrReferencias.Append("</td>");
            StrReferencias.Append("</tr>");
            StrReferencias.Append("</table>");

            return StrReferencias.ToString();

        }

        /// <summary>
        /// Writes the references to the response as a PDF download. It re-reads Param and
        /// re-queries the service instead of using the page controls. It fills the Referencias.html
        /// template with the same placeholder names SendEmail uses and converts the XHTML to PDF
        /// with iTextSharp. Any error is shown in the master page's lblError through a client-side
        /// modal.
        /// </summary>
        protected void btnImprimir_Click(object sender, EventArgs e)
        {
            try
            {
                // Index into stringPar, advanced once per placeholder name so that each name gets
                // the value at the same position.
                int i = 0;
                // Indexes 0 to 4 are used here.
                string[] Param = new Encrypt()._Decrypt(Page.Request.QueryString["Param"]).Split('|');

                int FolioSolicitud = Convert.ToInt32(Param[0]);
                string sEmail = Param[1].ToUpper();

                // Uses the same lookup, and the same Any check before CopyToDataTable, as
                // LoadData.
                DataTable dt = wsService.GetListaSolicitudes(FolioSolicitud, sEmail);

                if (!dt.AsEnumerable().Any(P => Convert.ToInt32(P["O_FOSO"].ToString()) == FolioSolicitud))
                    throw new Exception("No se puede recuperar la información");

                DataTable dt1 = dt.AsEnumerable().Where(P => Convert.ToInt32(P["O_FOSO"].ToString()) == FolioSolicitud).CopyToDataTable();

                DataTable dtRef = wsService.GetReferencias(FolioSolicitud);
                String RefHtml = GetReferenciasPrint(dtRef);


                // The template is read from disk, from the Plantillas folder under the
                // application's root path.
                string sRuta = Path.Combine(Server.MapPath(Request.ApplicationPath), "Plantillas\\Referencias.html");
                string sBodyMessage = "";
                StreamReader sr = new StreamReader(sRuta);
                sBodyMessage = sr.ReadToEnd();
                sr.Close();
                
                string stringNom = "[FECHA]|[HORA]|[NOMBRE]|[APELLIDOS]|[TELEFONO]|[CORREO]|[ZONA]|[TIPONICHO]|[NICHO]|[TIPOPAGO]|[PAGO]|[A_NOMBRE]|[PEDIDO]|[REFERENCIAS]";
                // Builds the 14 values in the order of stringNom. O_dstp is used in full here, and
                // phone and niche type come from Param[2] to Param[4] rather than from page
                // controls.
                string[] stringPar = (DateTime.Now.ToString("yyyy/MM/dd") + "|" + DateTime.Now.ToString("HH:mm:ss") + "|" + dt1.Rows[0]["O_nomb"].ToString().ToUpper() + "|" + dt1.Rows[0]["O_appa"].ToString().ToUpper() + " " + dt1.Rows[0]["O_apma"].ToString().ToUpper() + "|" + Param[2] + " " + Param[3] + "|" + Param[1].ToUpper() + "|" + dt1.Rows[0]["O_dezo"].ToString() + "|" + Param[4] + "|" + dt1.Rows[0]["O_cvni"].ToString() + "|" + dt1.Rows[0]["O_dstp"].ToString() + "|" + Convert.ToDouble(dt1.Rows[0]["O_impa"].ToString()).ToString("C") + "|" + dt1.Rows[0]["O_nomb"].ToString().ToUpper() + " " + dt1.Rows[0]["O_appa"].ToString().ToUpper() + " " + dt1.Rows[0]["O_apma"].ToString().ToUpper() + "|" + FolioSolicitud + "|" + RefHtml).Split('|');

                foreach (string item in stringNom.Split('|'))
                {
                    // Replace swaps every occurrence of the placeholder. A template that lacks a
                    // name is left unchanged for it.
                    sBodyMessage = sBodyMessage.Replace(item, stringPar[i]);
                    i += 1;
                }

                StringReader sr1 = new StringReader(sBodyMessage);
                // A Letter-size page with margins of 80 points left and right and 70 points top
                // and bottom.
                iTextSharp.text.Document pdfDoc = new iTextSharp.text.Document(iTextSharp.text.PageSize.Letter, 80f, 80f, 70f, 70f);
                // The writer sends the PDF bytes straight into the HTTP response output stream.
                iTextSharp.text.pdf.PdfWriter writer = iTextSharp.text.pdf.PdfWriter.GetInstance(pdfDoc, Response.OutputStream);

                pdfDoc.Open();
                iTextSharp.tool.xml.XMLWorkerHelper helper = iTextSharp.tool.xml.XMLWorkerHelper.GetInstance();
                // XMLWorker parses the filled template as XHTML, so the template and the inserted
                // reference table must be markup it can parse.
                helper.ParseXHtml(writer, pdfDoc, sr1);

                // The document is closed before the writer so that its content is finished before
                // the writer shuts.
                pdfDoc.Close();
                writer.Close();
                // The content type and attachment header make the browser download the result as
                // Referencias.pdf.
                Response.ContentType = "application/pdf";
                Response.AddHeader("content-disposition", "attachment;filename=Referencias.pdf");
                Response.Cache.SetCacheability(HttpCacheability.NoCache);
                Response.Flush();
                // The page's own markup must not follow the PDF where Response.End does not stop
                // the page (Mono). Where it does, it throws ThreadAbortException, which the catch
                // below also receives.
                Response.SuppressContent = true;
                Response.End();


            }
            catch(Exception ex)
            {
                ((Label)Master.FindControl("lblError")).Text = ex.Message;
                // Runs ShowModalMsj('#DivError') on the client when the page renders, showing the
                // message set above.
                ScriptManager.RegisterStartupScript(this, this.GetType(), "", "ShowModalMsj('#DivError');", true);
            }

        }
    }
}
