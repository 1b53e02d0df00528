using System.Collections.Generic;
using System.IO;
using CYREVIA.Framework.IO;

namespace CYREVIA.Mercury.Library
{
    /// <summary>
    /// Reads a whole text file (by name or from a stream) into Lines, one string per line, in
    /// file order. The reading itself is Framework's MemoryFile.
    /// </summary>
    public class FileReader
    {
        public List<string> Lines = new List<string>();

        public FileReader(string pFileName)
        {
            Fill(new MemoryFile(pFileName));
        }

        public FileReader(Stream pStream)
        {
            Fill(new MemoryFile(pStream));
        }

        private void Fill(MemoryFile pFile)
        {
            foreach (FileLine lLine in pFile.Lines)
                Lines.Add(lLine.gText);
        }
    }
}
