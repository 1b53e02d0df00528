namespace CYREVIA.Mercury.Library.Base
{
    /// <summary>
    /// Classe com as configurações de uma linha (token).
    /// </summary>
    public class TokenGenLineItem
    {
		/// <summary>
		/// Completar linha com zeros e/ou espaços.
		/// </summary>
        private TokenGenLineItemComplement gTokenComplement;
	    
		/// <summary>
		/// Tamanho da linha.
	    /// </summary>
	    private int gLength;

		/// <summary>
		/// Dados para serem inseridos na linha.
		/// </summary>
		private string gData;

		/// <summary>
		/// Construtor do método.
		/// </summary>
		/// <param name="pLength">Tamanho da linha.</param>
		/// <param name="pTokenComplement">Completar a linha com zeros e/ou espaços.</param>
		/// <param name="pData">Informações para preenchimento da Linha.</param>
		public TokenGenLineItem(int pLength, TokenGenLineItemComplement pTokenComplement, string pData)
        {
            // pLength is the fixed width of this one item within the line.
            gLength = pLength;
            gTokenComplement = pTokenComplement;
            gData = pData;
        }

		/// <summary>
		/// Método sobrecaregad ToString(). 
		/// </summary>
		/// <returns>Uma nova linha (token).</returns>
        public override string ToString()
        {
            // Recebe os dados passados pelo construtor
            string lString = gData;

			// Adiciona zeros (à esquerda ou à direita) e/ou espaços (à esquerda ou à direita) na linha.
			switch (gTokenComplement)
            {
                // A complement value outside these four cases leaves short data unpadded.
                case TokenGenLineItemComplement.ZerosLeft:
                    lString = lString.PadLeft(gLength,'0');
                    break;
                case TokenGenLineItemComplement.ZerosRight:
                    lString = lString.PadRight(gLength, '0');
                    break;
                case TokenGenLineItemComplement.EmptyLeft:
                    lString = lString.PadLeft(gLength, ' ');
                    break;
                case TokenGenLineItemComplement.EmptyRight:
                    lString = lString.PadRight(gLength, ' ');
                    break;
            }
            // Padding never shortens, so longer data is cut here, always keeping the leftmost
            // characters, even for ZerosLeft. With width 5, "42" with ZerosLeft gives "00042" and
            // "1234567" gives "12345". A null gData throws when padded.
            if (lString.Length > gLength)
                lString = lString.Substring(0, gLength);
            return lString;
        }
    }
}
