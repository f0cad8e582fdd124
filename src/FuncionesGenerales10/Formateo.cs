namespace FuncionesGenerales10
{
    /// <summary>
    /// Formateo de cadenas.
    /// </summary>
    public class Formateo
    {
        /// <summary>
        /// Rellena pCadena con pRelleno hasta pLongitud, a la derecha o a la izquierda, quitando antes
        /// los espacios si se pide.
        /// </summary>
        public string Rellena_Cadena(string pCadena, int pLongitud, bool pDerecha, string pRelleno, bool pQuitaEspacios)
        {
            string sCadena = pQuitaEspacios ? pCadena.Trim() : pCadena;
            return pDerecha ? sCadena.PadRight(pLongitud, pRelleno[0]) : sCadena.PadLeft(pLongitud, pRelleno[0]);
        }
    }
}
