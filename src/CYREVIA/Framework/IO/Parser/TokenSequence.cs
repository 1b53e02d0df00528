using System;
using System.Collections.Generic;

namespace CYREVIA.Framework.IO.Parser
{
    /// <summary>
    /// Mantém uma sequencia de Tokens referente ao formato de uma linha
    /// </summary>
    public sealed class TokenSequence : List<Token>
    {
        #region Line
        private string _Line = null;
        public string Line
        {
            get { return _Line; }
            set { _Line = value; }
        }
        #endregion

        /// <summary>
        /// Inicializa o Objeto com a Linha do Arquivo
        /// </summary>
        /// <param name="pline"></param>
        public void SetLine(string pline)
        {
            Line = pline;
        }

        /// <summary>
        /// Indexar Uma Linha pela chave
        /// </summary>
        /// <param name="pkey"></param>
        /// <returns></returns>
        public string this[string pkey]
        {
            get
            {
                if (Count == 0)
                    {return string.Empty;}
                int CurrentColumn = 0;

                foreach (Token item in this)
                {
                    // The tokens are scanned in order and the first matching key wins. Every token
                    // before it adds its width to the starting column.
                    if (item.Key == pkey.ToUpper() )
                    {
                        // For example, with tokens A(3), B(2) and line "XYZ12", the key B reads
                        // columns 3 to 4 and returns "12". A line that is too short throws instead
                        // of returning a partial value.
                        if (Line.Length >= CurrentColumn + item.Length)
                            return Line.Substring(CurrentColumn, item.Length);
                        else
                            throw new IndexOutOfRangeException("A linha não contem caracters na posição esperada para: "+item.Key);
                    }
                    
                    CurrentColumn = CurrentColumn + item.Length;
                }

                // A key that matches no token throws, but an empty sequence returns an empty
                // string before the scan.
                throw new Exception("Fluxo Inesperado");
            }
        }

    }

    /// <summary>
    /// Representa o Token de acordo com o split
    /// </summary>
    public class TokenSplit
    {
        public string gKey;
        public string gValue;

        public TokenSplit(string pkey, string pvalue)
        {
            gKey = pkey;
            gValue = pvalue;
        }
    }

    /// <summary>
    /// Representa uma sequencia de chave e valor de uma linha de um arquivo
    /// </summary>
    public class TokenSplitSequence : List<TokenSplit>
    {
        public TokenSplitSequence(string line, TokenOrder order)
        {
            // The fields are paired with keys by position, and extra fields are ignored. A line
            // with fewer fields than keys throws IndexOutOfRangeException.
            string[] linedata = line.Split(order.SplitKey);
            int position = 0;
            foreach (string key in order.Keys)
            {
                this.Add(new TokenSplit(key, linedata[position]));
                position++;
            }
        }

        public string this[string key]
        {
            get
            {
                if (this.Count == 0)
                    return string.Empty;
                
                foreach(TokenSplit split in this)
                {
                    // Both sides are upper-cased, so the lookup ignores case. With duplicate keys,
                    // the first one wins. A missing key returns an empty string, which looks the
                    // same as an empty field.
                    if (split.gKey.ToUpper() == key.ToUpper())
                    { return split.gValue; }
                }
                return string.Empty;

            }
        }
    }
}
