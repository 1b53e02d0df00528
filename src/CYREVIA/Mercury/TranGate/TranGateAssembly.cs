/*
 * Opens an embedded resource of this assembly by file-name suffix. Names are compared lowercased,
 * the first resource whose name ends with pName wins, and null is returned when none matches. The
 * caller owns the returned stream.
 */
using System.IO;
using System.Reflection;

namespace CYREVIA.Mercury.TranGate
{
    public static class TranGateAssembly
    {
        public static Stream GetFile(string pName)
        {

            string file = string.Empty;
            foreach (string sFile in Assembly.GetExecutingAssembly().GetManifestResourceNames())
            {
                if (sFile.ToLower().EndsWith(pName.ToLower()))
                {
                    file = sFile;
                    break;
                }
            }
            if (file != string.Empty)
            {
                return Assembly.GetExecutingAssembly().GetManifestResourceStream(file);
            }

            return null;
        }
    }
}
