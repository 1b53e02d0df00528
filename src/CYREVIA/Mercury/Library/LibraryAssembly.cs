using System;
using System.IO;
using System.Reflection;

namespace CYREVIA.Mercury.Library
{
    /// <summary>
    /// Files embedded in the Library assembly (templates, default parameter files).
    /// </summary>
    public static class LibraryAssembly
    {
        /// <summary>
        /// The embedded file named pFileName (the resource name ends with it, any case), as a
        /// stream. FileNotFoundException when the assembly holds no such file.
        /// </summary>
        public static Stream GetFile(string pFileName)
        {
            Assembly lAssembly = typeof(LibraryAssembly).Assembly;
            foreach (string lName in lAssembly.GetManifestResourceNames())
            {
                if (lName.Equals(pFileName, StringComparison.OrdinalIgnoreCase)
                    || lName.EndsWith("." + pFileName, StringComparison.OrdinalIgnoreCase))
                    return lAssembly.GetManifestResourceStream(lName);
            }
            throw new FileNotFoundException("Arquivo não encontrado nos recursos da biblioteca", pFileName);
        }
    }
}
