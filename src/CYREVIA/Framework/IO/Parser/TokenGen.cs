using System.Collections.Generic;

namespace CYREVIA.Framework.IO.Parser
{
    /// <summary>
    /// Mantém um arquivo a partir de seus tokens
    /// </summary>
    public class TokenGenFile
    {
        /// <summary>
        /// Lista de linha do arquivo
        /// </summary>
        private List<TokenGenFileLine> lTokengenlines = new List<TokenGenFileLine>();

        /// <summary>
        /// Adiciona uma Linha no arquivo
        /// </summary>
        /// <param name="pTokengenfileline"></param>
        public void AddTokenGelFileLine(TokenGenFileLine pTokengenfileline)
        {
            lTokengenlines.Add(pTokengenfileline);
        }

        /// <summary>
        /// Retorna as linhas prontas para serem gravadas em um arquivo
        /// </summary>
        /// <returns></returns>
        public List<string> ReturnLines()
        {
            // The lines come out in the order they were added, one string for each line, with no
            // line terminator.
            List<string> returnlines = new List<string>();
            foreach (TokenGenFileLine line in lTokengenlines)
            {
                returnlines.Add(line.ToString());
            }
            return returnlines;
        }
    }

    /// <summary>
    /// Mantém uma linha do arquivo a partir de items de tokens
    /// </summary>
    public class TokenGenFileLine 
    {
        /// <summary>
        /// Lista de Token da Linha
        /// </summary>
        private List<TokenGenLineItem> lTokengenitens = new List<TokenGenLineItem>();

        /// <summary>
        /// Adiciona um Item de Token na Linha
        /// </summary>
        /// <param name="pTokengenlineitem"></param>
        public void AddTokenGenLineItem(TokenGenLineItem pTokengenlineitem)
        {
            lTokengenitens.Add(pTokengenlineitem);
        }

        /// <summary>
        /// Conatena todos os items, correcoes e regrar, e retorna uma linha 
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            string line = string.Empty;
            foreach(TokenGenLineItem item in lTokengenitens)
            {
                // The items are joined with no separator, so each column starts where the widths
                // of the earlier items end.
                line += item.ToString();
            }
            return line;
        }
    }

    /// <summary>
    /// Mantém um Itens do Token
    /// </summary>
    public class TokenGenLineItem 
    {
        private int _length;
        private TokenGenLineItemComplement _tokencomplement;
        private string _data;

        /// <summary>
        /// Inicializa um item de Token da linha
        /// </summary>
        /// <param name="pLength"></param>
        /// <param name="pTokencomplement"></param>
        /// <param name="pData"></param>
        public TokenGenLineItem(int pLength, TokenGenLineItemComplement pTokencomplement, string pData)
        {
            _length = pLength;
            _tokencomplement = pTokencomplement;
            _data = pData;
        }

        /// <summary>
        /// Retorna a linha com as correções se necessarias
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Padding makes a value longer; data longer than _length is cut to _length, so every
            // column keeps its width.
            string val = _data;
            switch (_tokencomplement)
            {
                case TokenGenLineItemComplement.ZerosLeft:
                    // For example, "42" with length 5 becomes "00042" with ZerosLeft and "42000"
                    // with ZerosRight.
                    val = val.PadLeft(_length, '0');
                    break;
                case TokenGenLineItemComplement.ZerosRight:
                    val = val.PadRight(_length, '0');
                    break;
                case TokenGenLineItemComplement.EmptyLeft:
                    // EmptyLeft right-aligns the text and EmptyRight left-aligns it, both with
                    // spaces. A null _data throws here.
                    val = val.PadLeft(_length, ' ');
                    break;
                case TokenGenLineItemComplement.EmptyRight:
                    val = val.PadRight(_length, ' ');
                    break;
            }
            if (val.Length > _length)
                val = val.Substring(0, _length);
            return val;
        }
    }
    /// <summary>
    /// Tipo de Correção de Tokens
    /// </summary>
    public enum TokenGenLineItemComplement
    {
        ZerosLeft,
        ZerosRight,
        EmptyLeft,
        EmptyRight
    };
    
}
