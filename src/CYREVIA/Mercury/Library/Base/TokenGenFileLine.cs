namespace CYREVIA.Mercury.Library.Base
{
	using System.Collections.Generic;

	/// <summary>
	/// Classe que agrupa as linhas (tokens) que compõem um arquivo de tipo padrão Febraban.
	/// </summary>
    public class TokenGenFileLine
    {
		/// <summary>
		/// Coleção de linhas do arquivo (Token).
		/// </summary>
		private List<TokenGenLineItem> gTokenGenItens = new List<TokenGenLineItem>();

		/// <summary>
		/// Método que adiciona uma linha ao arquivo.
		/// </summary>
		/// <param name="tokengenlineitem">Parâmetros de configuração da linha.</param>
		public void AddTokenGenLineItem(TokenGenLineItem tokengenlineitem)
        {
			// Adiciona configurações da linha à coleção.
            gTokenGenItens.Add(tokengenlineitem);
        }
        
		/// <summary>
		/// Sobrecarga do método ToString().
		/// </summary>
		/// <returns>String que representa gTokenGenItens.</returns>
        public override string ToString()
        {
            // Items are joined in insertion order with no separator. Because each item pads or
            // cuts to its own length, the line width is the sum of item lengths; items of 3 and 5
            // give an 8-character line. A line with no items gives "".
            string lString = string.Empty;
			// Percorre *todos* os itens que compõem a linha.
            foreach (TokenGenLineItem lTokenGenLineItem in this.gTokenGenItens)
            {
                lString += lTokenGenLineItem.ToString();
            }
            return lString;
        }
    }
}
