using CaptchaDotNet2.Security.Cryptography;
using System.Text;

namespace ObveDex.Content
{
    /// <summary>
    /// Cifra y descifra los parámetros de la cadena de consulta. El Base64 de Encryptor se pasa a
    /// su forma segura para URL ('+' a '-', '/' a '_', '=' a '.').
    /// </summary>
    public class Encrypt
    {
        private const string sClave = "ObveDex.Param";
        private static readonly byte[] bSal = Encoding.ASCII.GetBytes("Columbario");

        public string _Encrypt(string sTexto)
        {
            return Encryptor.Encrypt(sTexto, sClave, bSal).Replace('+', '-').Replace('/', '_').Replace('=', '.');
        }

        public string _Decrypt(string sTexto)
        {
            return Encryptor.Decrypt(sTexto.Replace('-', '+').Replace('_', '/').Replace('.', '='), sClave, bSal);
        }
    }
}
