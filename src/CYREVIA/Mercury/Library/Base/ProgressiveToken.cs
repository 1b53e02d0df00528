namespace CYREVIA.Mercury.Library.Base
{
    /// <summary>
    /// Classe criada para que se possa tratar melhor o ponteiro na hora em que aciona o substring e verifica o 
    /// tamanho.Essa solução foi criada pois a substring possuia diversos erros no tamanho do campo e para que seja possበvel apagar
    /// diversos cモdigos desnecessarios.
    /// </summary>
    public sealed class ProgressiveToken
    {
        /// <summary>
        /// Linha a ser manipulada
        /// </summary>
        public string Line;
        /// <summary>
        /// Posiγγo aonde iniciara o substring
        /// </summary>
        public int CurrentPosition = 0;
        /// <summary>
        /// Constructor que serL a apartir de uma linha
        /// </summary>
        /// <param name="pLine"></param>
        public ProgressiveToken(string pLine)
        {
            Line = pLine;
        }
        /// <summary>
        /// FuncionarL passando o tamanho da string como parametro aonde retornarL uma nova String e acrescentarL o ponteiro
        /// caso o tamanho seja maior do que a String pura, vai retornar em branco como String.Empty
        /// </summary>
        /// <param name="pLenght"></param>
        /// <returns></returns>
        public string Next(int pLenght)
        {
            // The position advances before slicing and stays advanced when the slice fails. For
            // "ABCDEFG", Next(3) gives "ABC", then "DEF", then "" because only one character
            // remains. The leftover "G" is never returned.
            try
            {
                CurrentPosition += pLenght;
                return Line.Substring(CurrentPosition - pLenght, pLenght);
            }
            catch
            {
                return string.Empty;
            }
        }
    }
}
