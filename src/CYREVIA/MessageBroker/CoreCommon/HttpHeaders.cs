using System;
using System.Collections.Generic;

namespace CYREVIA.MessageBroker.CoreCommon
{
    /// <summary>
    /// Header names are case-sensitive, because the dictionary uses its default comparer.
    /// </summary>
    public class HttpHeaders
    {
        // Some internal variable.
        internal Dictionary<string, string> gHeaders;

        // Setup a new HttpHeaders object.
        public HttpHeaders()
        {

            gHeaders = new Dictionary<string, string>();
        }

        // Setup a new HttpHeaders object and load headers.
        public HttpHeaders(string pHeaders)
        {

            gHeaders = new Dictionary<string, string>();
            this.LoadHeaders(pHeaders);
        }

        // Load headers from a header string. 
        public void LoadHeaders(string pHeaders)
        {
            // Loads headers.
            string[] splitter = new string[] { "\r\n" };
            char[] splitter2 = new char[] { ':' };

            // Blank lines are skipped.
            string[] headers = pHeaders.Split(splitter, StringSplitOptions.None);

            for (int i = 0; i < headers.Length; i++)
            {
                if (headers[i].Length > 0)
                {
                    // Each line is split at the first colon only, so values may contain colons. A
                    // non-empty line with no colon makes header[1] throw.
                    string[] header = headers[i].Split(splitter2, 2);
                    // A repeated name overwrites the earlier value.
                    gHeaders[header[0].Trim()] = header[1].Trim();
                }
            }
        }

        // Set a header value.
        public string Header(string pName, string pValue)
        {
            // Returns the previous value, or "" when the header was absent.
            string TCHOldValue = Header(pName);
            gHeaders[pName] = pValue;
            return TCHOldValue;
        }

        // Retrieve a header value.
        public string Header(string pName)
        {
            return gHeaders.ContainsKey(pName) ? gHeaders[pName] : "";
        }

        // Retrieve a header line.
        public string HeaderLine(string pName)
        {
            return gHeaders.ContainsKey(pName) ? string.Format("{0}: {1}", pName, gHeaders[pName]) : string.Empty;
        }

    }
}
