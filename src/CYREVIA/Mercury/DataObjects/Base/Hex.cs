using System;
using System.Text;

namespace CYREVIA.Mercury.DataObjects.Base
{
    /// <summary>
    /// Converts bytes to uppercase hex, two digits per byte: {0x0A, 0xFF} gives "0AFF".
    /// </summary>
    public static class Hex
    {
        /// <summary>
        /// Dada uma sequencia de bytes, retorna uma string com a representacao hexadecimal
        /// </summary>
        /// <param name="pData">dado a ser convertido</param>
        /// <returns>String com representacao hexadecimal</returns>
        public static string HexString (byte[] pData)
        {
            try
            {
                // A null array gives an empty string, and so does any exception, so callers cannot
                // tell null input from a failure.
                if (pData == null) return string.Empty;
                System.Text.StringBuilder v_Str = new System.Text.StringBuilder( pData.Length * 2);
                for(int i = 0; i < pData.Length; i++)
                    v_Str.AppendFormat("{0:X2}", pData[i]);
                return v_Str.ToString();
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
    }
}
