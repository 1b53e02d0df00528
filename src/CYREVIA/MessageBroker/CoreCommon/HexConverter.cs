/*
 * Converts between byte arrays and uppercase hexadecimal text, and formats message buffers as hex
 * dumps for the message monitor. Parsing errors are absorbed by returning the bytes decoded so
 * far, and HexString returns an empty string on failure.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace CYREVIA.MessageBroker.CoreCommon
{
    public static class HexConverter
    {
        private static string FastHexFormat(byte[] pData)
        {
            var lOut = new StringBuilder(pData.Length * 2);
            for (var i = 0; i < pData.Length; i++)
                lOut.AppendFormat("{0:X2}", pData[i]);
            return lOut.ToString();
        }

        /// <summary>
        /// Parses two characters at a time as one byte. A trailing odd character is dropped, so
        /// "ABC" gives {0xAB}, and parsing stops at the first invalid pair, so "0AZZ10" gives
        /// {0x0A}.
        /// </summary>
        public static byte[] StringToHex(string pString)
        {
            var lReturn = new List<byte>();
            try
            {
                for (int i = 0; i < pString.Length - 1; i += 2)
                {
                    lReturn.Add((byte)Convert.ToInt32(pString.Substring(i, 2), 16));
                }
            }
            catch
            {
            }

            return lReturn.ToArray();
        }

        /// <summary>
        /// Returns an empty string for null; {0x0A, 0xFF} becomes "0AFF".
        /// </summary>
        public static string HexString(byte[] pData)
        {
            if (pData == null) return string.Empty;

            try
            {
                var lOut = new StringBuilder(pData.Length * 2);
                for (var i = 0; i < pData.Length; i++)
                    lOut.AppendFormat("{0:X2}", pData[i]);
                return lOut.ToString();
            }
            catch (Exception)
            {
                // ignored
            }
            return string.Empty;
        }


        #region Tratamento para os Dumps de mensagem usados pelo Monitor

        /// <summary>
        /// Formata o array de bytes recebidos como string no formato utilizado pelo Monitor de mensagens
        /// </summary>
        /// <param name="pMessageBuffer"></param>
        /// <returns></returns>
        public static string FormatMessageDump(byte[] pMessageBuffer)
        {
            // Starts at 1 and is incremented before each byte, so it passes 32 on the 32nd byte. A
            // CRLF then follows and the counter resets, giving 32 bytes (64 hex characters) per
            // line.
            int lLineCount = 1;
            var lFormatedText = new StringBuilder((pMessageBuffer.Length * 2) + 20);

            try
            {
                // The dump is framed by CRLF plus the 0x03 character at the start and by 0x03 plus
                // CRLF at the end. When the length is a multiple of 32, a CRLF comes just before
                // the closing 0x03.
                lFormatedText.Append("\r\n\x3");

                for (var lIndex = 0; lIndex < pMessageBuffer.Length; lIndex++)
                {

                    ++lLineCount;
                    lFormatedText.AppendFormat("{0:X2}", pMessageBuffer[lIndex]);
                    if (lLineCount <= 32) continue;

                    lLineCount = 1;
                    lFormatedText.Append("\r\n");
                }
                lFormatedText.Append("\x3\r\n");
            }
            catch
            {
                // ignored
            }
            return lFormatedText.ToString();
        }

        /// <summary>
        /// Formata o array de bytes recebidos como string no formato utilizado pelo Monitor de mensagens
        /// </summary>
        /// <param name="pMessageBuffer"></param>
        /// <param name="pSmallFormat"></param>
        /// <returns></returns>
        public static string FormatMessageDump(byte[] pMessageBuffer, bool pSmallFormat)
        {
            // Builds the same framed dump as the one-argument overload, with 32 bytes per line.
            int lLineCount = 1;
            var lText = string.Empty;
            var lFormatedText = new StringBuilder((pMessageBuffer.Length * 2) + 20);
            try
            {
                lFormatedText.Append("\r\n\x3");

                for (var lIndex = 0; lIndex < pMessageBuffer.Length; lIndex++)
                {
                    ++lLineCount;
                    lFormatedText.AppendFormat("{0:X2}", pMessageBuffer[lIndex]);
                    if (lLineCount <= 32) continue;

                    lLineCount = 1;
                    lFormatedText.Append("\r\n");
                }
                lFormatedText.Append("\x3\r\n");


            }
            catch
            {
                // ignored
            }
            return lFormatedText.ToString();
        }

        #endregion
    }
}
