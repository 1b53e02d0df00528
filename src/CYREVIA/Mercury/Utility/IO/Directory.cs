using System.IO;
using System.Windows.Forms;

namespace CYREVIA.Mercury.Utility.IO
{
    public static class Directory
    {
        /// <summary>
        /// Copia todas as informações de um diretório e suas sub-pastas
        /// </summary>
        /// <param name="pSourcePath">Diretório de Origem</param>
        /// <param name="pDestinationPath">Diretório de Destino</param>
        public static void Copy(string pSourcePath, string pDestinationPath)
        {
            Copy(pSourcePath, pDestinationPath, false);
        }

        /// <summary>
        /// Copia todas as informações de um diretório e suas sub-pasta, adicionalmente permite a substituição dos arquivso de destino
        /// </summary>
        /// <param name="pSourcePath">Diretório de Origem</param>
        /// <param name="pDestinationPath">Diretóro de Destino</param>
        /// <param name="pOverride">TRUE para substituir, caso contrário não</param>
        public static void Copy(string pSourcePath, string pDestinationPath, bool pOverride)
        {
            var lDirectories = System.IO.Directory.GetDirectories(pSourcePath);
            var lFiles = System.IO.Directory.GetFiles(pSourcePath);

            for (int i = 0; i < lDirectories.Length; i++)
            {
                // Takes the folder name after the last backslash, so it assumes Windows
                // separators.
                var lDiretorioAtual = Path.Combine(pDestinationPath, lDirectories[i].Substring(lDirectories[i].LastIndexOf('\\') + 1));
                if (!System.IO.Directory.Exists(lDiretorioAtual))
                    System.IO.Directory.CreateDirectory(lDiretorioAtual);

                Copy(lDirectories[i], lDiretorioAtual, pOverride);
            }

            for (int i = 0; i < lFiles.Length; i++)
            {
                // Pumps the UI message loop between files, so event handlers can run mid-copy.
                Application.DoEvents();
                File.Copy(lFiles[i], Path.Combine(pDestinationPath, Path.GetFileName(lFiles[i])), pOverride);
            }
        }
    }
}
