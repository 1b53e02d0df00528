namespace CYREVIA.Mercury.Library.Base
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Classe auxiliar que dispõe dos métodos de apoio a execução do método TokenSplitSequence() e da classe TokenOrder.
    /// </summary>
    public class TokenSplit
    {
		/// <summary>
		/// Posição da Chave. 
		/// </summary>
        private string _Key;
        public string Key
        {
            get
            {
                return _Key;
            }
           set
            {
                _Key = value;
            }
        }

		/// <summary>
		/// Valor da chave.
		/// </summary>
        private string _Value;
        public string Value
        {
            get
            {
                return _Value;
            }
           set
            {
                _Value = value;
            }
        }

		/// <summary>
		/// Construtor
		/// </summary>
		/// <param name="pKey">Posição da chave.</param>
		/// <param name="pValue">Valor da chave.</param>
        public TokenSplit(string pKey, string pValue)
        {
            this._Key = pKey;
            this._Value = pValue;
        }
    }

    /// <summary>
    /// Classe auxiliar que dispõe dos métodos de apoio a execução do método TokenSplitSequence() e da classe TokenOrder.
    /// </summary>
    public class TokenSplitSequence : List<TokenSplit>
    {
		/// <summary>
		/// Verificar se existe determinado valor em determinada chave.
		/// </summary>
		/// <param name="key">Chave para ser verificada.</param>
        public string this[string key]
        {
            get
            {
                // Caso a chave não seja, retorna vazia.
                if (this.Count == 0)
                {
                    return string.Empty;
                }
                
				// Percorre *toda* as chaves para econtrar o valor especificado.
				foreach (TokenSplit splitItem in this)
                {
                    // Keys match ignoring case. The first match wins, and an unknown key gives "".
                    if (splitItem.Key.ToUpper() == key.ToUpper())
                    {
                        return splitItem.Value;
                    }
                }
                return string.Empty;
            }    
        }

		/// <summary>
		/// Construtor.
		/// </summary>
		/// <param name="pLine">Linha que será analisada.</param>
		/// <param name="pOrder">Campo separador.</param>
        public TokenSplitSequence(string pLine, TokenOrder pOrder)
        {
            // The line is split once and each key is paired with the part at its index. "a;b;c"
            // split on ';' with keys X and Y gives X = "a" and Y = "b", and "c" is dropped. More
            // keys than parts throws IndexOutOfRangeException.
            string[] lstrArray = pLine.Split(pOrder.SplitKey);
            int i = 0;
            foreach (string str in pOrder.Keys)
            {
                this.Add(new TokenSplit(str,lstrArray[i]));
                i++;

            }
        }
    }
}
