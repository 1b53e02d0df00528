using System.IO;

namespace CYREVIA.Framework.IO
{
    /// <summary>
    /// Representação de um arquivo em memória.
    /// </summary>
    public class MemoryFile
    {
        /// <summary>
        /// Lista de linhas do arquivo.
        /// </summary>
        public System.Collections.Generic.List<FileLine> Lines
            = new System.Collections.Generic.List<FileLine>();
        /// <summary>
        /// Construtor padrão. Cria uma instância não inicializada.
        /// </summary>
        public MemoryFile() { }
        /// <summary>
        /// Construtor que carrega um arquivo a partir do nome de arquivo.
        /// </summary>
        public MemoryFile(string pfilename)
        {
            this.Load(pfilename);
        }
        /// <summary>
        /// Construtor que carrega um arquivo a partir de uma stream.
        /// </summary>
        public MemoryFile(Stream pStream)
        {
          int i = 1;
          // Disposing this reader also closes the caller's stream, so it cannot be used after
          // construction.
          using (StreamReader sr = new StreamReader(pStream))
          {
            // Peek returns -1 at end of input; a file of three lines yields entries numbered 1, 2
            // and 3.
            while (sr.Peek() >= 0)
            {
              Lines.Add(new FileLine(sr.ReadLine(), i));
              i++;
            }
          }
        }
        /// <summary>
        /// Carrega o arquivo especificado por pFilename.
        /// </summary>
        public void Load(string pFilename)
        {
            // File.Exists is false for a null, empty or invalid path, so those also end up as
            // FileNotFoundException.
            if (!System.IO.File.Exists(pFilename))
                throw new System.IO.FileNotFoundException(
                    "Arquivo não encontrado", pFilename);
            // Lines are appended to any already held, so a second Load adds lines numbered again
            // from 1.
            int i = 1;

            using (StreamReader sr = new StreamReader(pFilename))
            {
                while (sr.Peek() >= 0)
                {
                    Lines.Add(new FileLine(sr.ReadLine(), i));
                    i++;
                }
            }
        }
        /// <summary>
        /// Salva este arquivo em memória em disco no nome de arquivo especificado, em substituição ao arquivo existente em disco.
        /// </summary>
        /// <param name="pFilename">Nome de Arquivo no qual o conteúdo será salvo</param>
        public void Save(string pFilename)
        {
            this.Save(pFilename, false);
        }
        /// <summary>
        /// Salva este arquivo em memória em disco no nome de arquivo especificado
        /// </summary>
        /// <param name="pFilename">Nome de Arquivo no qual o conteúdo será salvo</param>
        /// <param name="pAppend">Determina se o conteúdo deve substituir ou adicionar à arquivo existente em disco</param>
        public void Save(string pFilename, bool pAppend)
        {
            // Create truncates an existing file; Append creates it if it is missing.
            using (FileStream fsDest =
                new FileStream(pFilename, pAppend ? FileMode.Append : FileMode.Create))
            {
                using (StreamWriter sw = new StreamWriter(fsDest))
                    foreach (FileLine l in Lines)
                        sw.WriteLine(l);
                fsDest.Close();
            }
        }
    }
}
