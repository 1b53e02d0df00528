using System;

namespace CYREVIA.Framework.IO
{
    /// <summary>
    /// Representa uma linha no arquivo
    /// </summary>
    public class FileLine
    {
        /// <summary>
        /// The position is fixed at construction and only read after that; changing gText later
        /// does not renumber the line.
        /// </summary>
        private int gLineNumber;
        public string gText;

        /// <summary>
        /// Inicializacao do Objeto
        /// </summary>
        /// <param name="pText">Texto da Linha</param>
        /// <param name="pLinenumber">Número da Linha</param>
        public FileLine(string pText, int pLinenumber)
        {
            gText = pText;
            gLineNumber = pLinenumber;
        }

        #region Properties
        /// <summary>
        /// Retorna a quantidade de caracteres da linha
        /// </summary>
        public int Length
        {
            get
            {
                return gText.Length;
            }
        }
        /// <summary>
        /// Número da Linha
        /// </summary>
        public int LineNumber
        {
            get
            {
                return gLineNumber;
            }
        }
        /// <summary>
        /// Linha Nula ?
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                // True when the line is blank or whitespace only. A null gText throws here.
                return (gText.Trim().Length == 0);
            }
        }
        #endregion

        /// <summary>
        /// Sobreposição do ToString
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return this.gText;
        }
    }
}
