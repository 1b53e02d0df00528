/*
 * Turns byte arrays into uppercase hexadecimal text, either as one unbroken string or as a dump
 * framed by U+0003 markers and broken into lines of 64 digits. Each byte becomes exactly two
 * digits through the X2 format, so the bare hex is always twice the input length.
 */
namespace CYREVIA.MessageBroker.SAMCommon
{
      using System;
	  using System.Text;

    public static class HexConverter2
    {
		/// <summary>
		/// Each byte becomes two uppercase digits, so {0x0A, 0xFF} gives "0AFF"; a null array or
		/// any exception gives an empty string.
		/// </summary>
		public static String HexString(byte[] pData)
		{
			try
			{
				if (pData == null) return string.Empty;
				StringBuilder stringData = new StringBuilder(pData.Length * 2);
				for (int Ind = 0; Ind < pData.Length; Ind++) stringData.AppendFormat("{0:X2}", pData[Ind]);
				return stringData.ToString();
			}
			catch (Exception)
			{
				return string.Empty;
			}
		}


		/// <summary>
		/// Same conversion as HexString but with no null guard or catch, so a null array throws.
		/// </summary>
		static string FastHexFormat(byte[] pData)
		{
			StringBuilder stringData = new StringBuilder(pData.Length * 2);
			for (int Ind = 0; Ind < pData.Length; Ind++) stringData.AppendFormat("{0:X2}", pData[Ind]);
			return stringData.ToString();
		}


		#region Graphical Formatting
		/// <summary>
		/// A null buffer throws at the StringBuilder sizing, before the try is entered.
		/// </summary>
		public static string FormatMessageDump(byte[] pMessageBuffer)
        {
            // The count is bumped before each byte, so it passes 32 after the 32nd byte and a line
            // break follows every 32 bytes.
            int spcCount = 1;
            StringBuilder formattedMessage = new StringBuilder(pMessageBuffer.Length * 2 + 20);

            try
            {
                // The dump opens and closes with a line break plus U+0003, which marks its bounds
                // in log output.
                formattedMessage.Append("\r\n\u0003");

                for (int i = 0; i < pMessageBuffer.Length; i++)
                {
                    spcCount++;
                    formattedMessage.AppendFormat("{0:X2}", pMessageBuffer[i]);
                    if (spcCount > 32)
                    {
                        spcCount = 1;
                        formattedMessage.Append("\r\n");
                    }
                }
                formattedMessage.Append("\u0003\r\n");
            }
            catch
            {
            }

            return formattedMessage.ToString();
        }

        /// <summary>
        /// Builds the same framed dump as the one-argument overload; the empty catch returns
        /// whatever had been built.
        /// </summary>
        public static string FormatMessageDump(byte[] pMessageBuffer, bool pSmallFormat)
        {
            int spcCount = 1;

            String formattedMessage = string.Empty;
            StringBuilder stringbuilderinstance = new StringBuilder(pMessageBuffer.Length * 2 + 20);

            try
            {
                stringbuilderinstance.Append("\r\n\u0003");
                for (int i = 0; i < pMessageBuffer.Length; i++)
                {
                    spcCount++;
                    stringbuilderinstance.AppendFormat("{0:X2}", pMessageBuffer[i]);
                    if (spcCount > 32)
                    {
                        spcCount = 1;
                        stringbuilderinstance.Append("\r\n");
                    }
                }
                stringbuilderinstance.Append("\u0003\r\n");
            }
            catch { }
            return stringbuilderinstance.ToString();
        }
		#endregion


	}
}
