namespace CYREVIA.Mercury.Library.Base
{
    using System;    
    using System.Collections.Generic;

    /// <summary>
    /// Classe que agrupa as configurações de cada um dos itens da linha.
    /// </summary>
    public sealed class TokenSequence : List<Token>
    {
        /// <summary>
        /// Verifica se posição em string contém o valor esperado para cada um dos campos.
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public string this[string key]
        {
            get
            {
                // Caso vazio, retorna string vazia
                if (this.Count == 0)
                {
                    return string.Empty;
                }
                
				// Each field's offset is the sum of the lengths of the tokens before it. With A(3)
				// then B(5), "B" reads Line.Substring(3, 5). The first matching key wins, and a
				// key that is not in the list throws.
				int position = 0;
				foreach (Token token in this)
				{
					if (token.Key == key.ToUpper())
					{
						// Line must be set before reading. A line that ends before the field does
						// throws IndexOutOfRangeException rather than returning a partial value.
						if (Line.Length >= position + token.Length)
						    return Line.Substring(position, token.Length);
						throw new IndexOutOfRangeException("A linha não contem caracters na posição esperada para: " + token.Key);
					}
					position += token.Length;
				}
				throw new Exception("Fluxo Inesperado");
            }    
        }

        /// <summary>
        /// Declaração do campo _Line - Linha a ser analisada.
        /// </summary>
        private string _Line = null;

		/// <summary>
		/// Linha que será lida e analisada.
		/// </summary>
		public string Line
		{
			get{ return this._Line;}
			set{ this._Line = value;}
		}

		/// <summary>
		/// Declaração do método SetLine().
		/// </summary>
		/// <param name="pLine"></param>
        public void SetLine(string pLine)
        {
            this._Line = pLine;
        }
    }
}
