using System;
using System.Configuration;
using System.IO;
using System.Net.Configuration;
using System.Net.Mail;
using System.Web;

namespace FuncionesGenerales10
{
    /// <summary>
    /// Envía un correo a partir de una plantilla HTML de la carpeta Plantillas del sitio. Send corre
    /// en un hilo propio, sin HttpContext; ningún error sale de él.
    /// </summary>
    public class SendEmail
    {
        public string dmContactoDe;
        public string dm_NombrePlantilla;
        public string sMail;
        public string dm_Asunto;
        public string dm_NombreNom;
        public string dm_NombrePar;
        public string dm_CorLoc;

        public void Send()
        {
            try
            {
                string sCuerpo = File.ReadAllText(Path.Combine(HttpRuntime.AppDomainAppPath, "Plantillas", dm_NombrePlantilla));
                string[] sNombres = dm_NombreNom.Split('|');
                string[] sValores = dm_NombrePar.Split('|');
                for (int i = 0; i < sNombres.Length; i++)
                    sCuerpo = sCuerpo.Replace(sNombres[i], sValores[i]);

                MailMessage Mensaje = new MailMessage(dmContactoDe, sMail, dm_Asunto, sCuerpo);
                Mensaje.IsBodyHtml = true;
                Mensaje.BodyEncoding = System.Text.Encoding.UTF8;
                Mensaje.ReplyToList.Add(dm_CorLoc);
                // Mono's SmtpClient does not take the delivery method from Web.config: set it from the section.
                SmtpSection Config = (SmtpSection)ConfigurationManager.GetSection("system.net/mailSettings/smtp");
                SmtpClient Smtp = new SmtpClient();
                Smtp.DeliveryMethod = Config.DeliveryMethod;
                Smtp.PickupDirectoryLocation = Config.SpecifiedPickupDirectory.PickupDirectoryLocation;
                Smtp.Send(Mensaje);
            }
            catch (Exception)
            {
                // An exception on this thread would end the server.
            }
        }
    }
}
