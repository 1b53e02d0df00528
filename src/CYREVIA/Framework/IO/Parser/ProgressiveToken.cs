namespace CYREVIA.Framework.IO.Parser
{
    /// <summary>
    /// Tokenizador programático
    /// </summary>
    public sealed class ProgressiveToken
    {
        public string gLine;
        public int gCurrentPosition = 0;

        /// <summary>
        /// Carrega a Linha que será tokenizada
        /// </summary>
        /// <param name="pLine"></param>
        public ProgressiveToken(string pLine)
        {
            gLine = pLine;
        }

        /// <summary>
        /// Obtém o próxima Token
        /// </summary>
        /// <param name="pLenght"> Tamanho do próximo token</param>
        /// <returns></returns>
        public string Next(int pLenght)
        {
            try
            {
                // The cursor moves forward before Substring runs, so a failed read still uses up
                // pLenght characters.
                gCurrentPosition += pLenght;
                // For example, on "ABCDEF", Next(2) then Next(3) returns "AB" then "CDE". A token
                // that runs past the end comes back as empty, not as a shorter string.
                return gLine.Substring(gCurrentPosition - pLenght, pLenght);
            }
            catch
            { return string.Empty; }
        }
    }
}
