namespace CYREVIA.Mercury.Library.Base
{
    /// <summary>
    /// Classe que auxilia a execução do método TokenSplitSequence().
    /// </summary>
    public class TokenOrder
    {
        private string[] _Keys;
		/// <summary>
		/// Campos que serão utilizado para exibição.
		/// </summary>
        public string[] Keys
        {
            get
            {
                return this._Keys;
            }
        }

		/// <summary>
		/// Caracter que tem a função de separar os campos.
		/// </summary>
        private char _splitKey;
        public char SplitKey
        {
            get
            {
                return _splitKey;
            }
        }

		/// <summary>
		/// Construtor 
		/// </summary>
		/// <param name="pSplitKey">Caracter que separa os campos.</param>
		/// <param name="pKeys">Campos que serão exibidos.</param>
        public TokenOrder(char pSplitKey, string[] pKeys)
        {
            // Keys name the split parts by position: Keys[0] takes the text before the first
            // SplitKey, Keys[1] the next part, and so on.
            this._Keys = pKeys;
            this._splitKey = pSplitKey;
        }
        
    }
}
