namespace CYREVIA.Mercury.Library.Base
{
	using System.Collections.Generic;

	/// <summary>
	/// Classe que agrupa cada uma das linhas (tokens) dos arquivos de tipo padrão Febraban.
	/// </summary>
    public class TokenGenFile
    {
		/// <summary>
		/// Coleção de linhas do arquivo (Token).
        /// </summary>
		private List<TokenGenFileLine> gTokenGenLines = new List<TokenGenFileLine>();

		/// <summary>
		/// Método que adiciona uma linha ao arquivo.
		/// </summary>
		/// <param name="pTokengenfileline">Classe com as configurações da linha.</param>
		public void AddTokenGelFileLine(TokenGenFileLine pTokengenfileline)
        {            
			// Adiciona configuração da linha à coleção.
            gTokenGenLines.Add(pTokengenfileline);
        }

		/// <summary>
		/// Método auxiliar que retorna uma lista com as linhas que compõem o arquivo febraban.
		/// </summary>
		public List<string> ReturnLines()
        {
            // Returns one string per line, in the order the lines were added, and an empty file
            // gives an empty list. No line terminator is added, so the caller chooses how to join
            // them.
            List<string> lLines = new List<string>();
			// Percorre *todos* as linhas.
            foreach (TokenGenFileLine lTokenGenLine in this.gTokenGenLines)
                lLines.Add(lTokenGenLine.ToString());
            return lLines;
        }
    }
}
