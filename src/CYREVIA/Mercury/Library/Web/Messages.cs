using System;
using System.Collections.Generic;
using System.IO;

namespace CYREVIA.Mercury.Library.Web
{
    /// <summary>
    /// Texts of the batch processes (log lines and e-mails), read from the message file named by
    /// the MESSAGEFILEPATH and MESSAGEFILENAME settings. Each line of the file is ID=text; empty
    /// lines and lines starting with '#' are skipped. An unknown ID reads as an empty string.
    /// </summary>
    public class Messages
    {
        private readonly Dictionary<string, string> gMessages = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public Messages(string pMessageFilePath, string pMessageFileName)
        {
            foreach (string line in File.ReadAllLines(Path.Combine(pMessageFilePath, pMessageFileName)))
            {
                if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#"))
                    continue;

                int separator = line.IndexOf('=');
                if (separator > 0)
                    gMessages[line.Substring(0, separator).Trim()] = line.Substring(separator + 1);
            }
        }

        public string ReadMessages(string pMessageID)
        {
            string message;
            return gMessages.TryGetValue(pMessageID, out message) ? message : string.Empty;
        }
    }
}
