using System;
using System.IO;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Text.RegularExpressions;

namespace CYREVIA.Framework.Upload
{
    /// <summary>
    /// Classe utilizada para realizar o upload de arquivos para o servidor.
    /// </summary>
    public static class FileUpload
    {
        /// <summary>
        /// Método executa o upload dos arquivos para o servidor.
        /// </summary>
        /// <param name="pIfUpLoad">File posteado na página</param>
        /// <param name="pStrPath">Caminho de destino do upload</param>
        private static void ExecUpload(HtmlInputFile pIfUpLoad, string pStrPath)
        {
            FileInfo fileInfoFile = null;
            try
            {
                //Recupera informações do arquivo
                fileInfoFile = new FileInfo(pIfUpLoad.PostedFile.FileName);
                //Salva o arquivo selecionado
                pIfUpLoad.PostedFile.SaveAs(pStrPath);
            }
            catch(Exception ex)
            {
                // Any failure in reading the name or saving is wrapped, so callers see this
                // message with the cause as the inner exception.
                throw new Exception("Erro ao Efetuar ExecUpload", ex);
            }
            finally
            {
                fileInfoFile = null;
            }
        }

        /// <summary>
        /// Método executa upload de arquivos, sem controle de quantidade de Bytes a serem salvos.
        /// </summary>
        /// <param name="pIfUpLoad">File posteado na página</param>
        /// <param name="pStrPath">Caminho de destino do upload</param>
        public static void UploadFile(HtmlInputFile pIfUpLoad, string pStrPath)
        {
            // Zero bytes disables the size limit in the overload called.
            FileUpload.UploadFile(pIfUpLoad, 0, pStrPath);
        }

        /// <summary>
        /// Método executa upload de arquivos, com controle de quantidade de Bytes a serem salvos.
        /// </summary>
        /// <param name="pIfUpLoad">File posteado na página</param>
        /// <param name="pIntQtdBytes">Quantidade de bytes para salvar o arquivo</param>
        /// <param name="pStrPath">Caminho de destino do upload</param>
        public static void UploadFile(HtmlInputFile pIfUpLoad, int pIntQtdBytes, string pStrPath)
        {
            // With no extension list, the Forbidden mode passed here has no effect and every type
            // is accepted.
            FileUpload.UploadFile(pIfUpLoad, pIntQtdBytes, "", pStrPath, FileUpload.TypeValidationFile.Forbidden);
        }

        /// <summary>
        /// Método executa upload de arquivos, sem controle de quantidade de Bytes a serem salvos, com controle do tipo de validação dos tipos
        /// de arquivos a serem salvos.
        /// </summary>
        /// <param name="pIfUpLoad">File posteado na página</param>
        /// <param name="pStrExtensions">Tipos de Extenções dos arquivos</param>
        /// <param name="pStrPath">Caminho de destino do upload</param>
        /// <param name="pTypeValidation">Tipo da Validação dos Tipos de Arquivos.</param>
        public static void UploadFile(HtmlInputFile pIfUpLoad, string pStrExtensions, string pStrPath, FileUpload.TypeValidationFile pTypeValidation)
        {
            FileUpload.UploadFile(pIfUpLoad, 0, pStrExtensions, pStrPath, pTypeValidation);
        }

        /// <summary>
        /// Método executa upload de arquivos, com validação dos tipos de arquivos, com controle do tipo de validação dos tipos
        /// de arquivos a serem salvos.
        /// </summary>
        /// <param name="pIfUpLoad">File posteado na página</param>
        /// <param name="pIntQtdBytes">Quantidade de bytes para salvar o arquivo</param>
        /// <param name="pStrExtensions">Tipos de Extenções dos arquivos</param>
        /// <param name="pStrPath">Caminho de destino do upload</param>
        /// <param name="pTipoValidacao">Tipo da Validação dos Tipos de Arquivos.</param>
        public static void UploadFile(HtmlInputFile pIfUpLoad, int pIntQtdBytes, string pStrExtensions, string pStrPath, FileUpload.TypeValidationFile pTipoValidacao)
        {
            string[] stringArray = null;
            bool blnVerify = false;
            // An empty post is refused before any other check, so "0001" wins over the size and
            // type errors.
            if(pIfUpLoad.PostedFile.ContentLength == 0)
                throw new Exception("0001");
            // A limit of zero or below means no size limit; a file exactly equal to the limit is
            // accepted.
            if(pIntQtdBytes > 0)
            {
                if(pIfUpLoad.PostedFile.ContentLength > pIntQtdBytes)
                    throw new Exception("0002");
            }
            // An empty extension list turns off the type check for both validation modes, whatever
            // pTipoValidacao says.
            if(pStrExtensions.Length > 0)
            {
                // The extension is whatever follows the last dot after trailing dots and spaces
                // are removed; "report.PDF. " gives "PDF". A name without a dot yields the whole
                // name as its extension.
                stringArray = pIfUpLoad.PostedFile.FileName.TrimEnd('.', ' ').Split('.');
                string strExtension = stringArray[stringArray.Length - 1];
                // With Forbidden, a file is rejected when its extension is in the list; with any
                // other value, the file is accepted only when its extension is in the list.
                if(pTipoValidacao == FileUpload.TypeValidationFile.Forbidden)
                {
                    blnVerify = !FileUpload.ContainsExtension(pStrExtensions, strExtension);
                    if (!blnVerify)
                        throw new Exception("0003");
                }
                else if(!FileUpload.ContainsExtension(pStrExtensions, strExtension))
                    throw new Exception("0003");
            }
            FileUpload.ExecUpload(pIfUpLoad, pStrPath);
        }

        private static bool ContainsExtension(string pStrExtensions, string pStrExtension)
        {
            // The list may use any separator that is not a letter or digit, so "jpg; .png,gif"
            // gives jpg, png and gif. Empty pieces from leading or repeated separators are
            // skipped, and the match ignores case.
            foreach (string strItem in Regex.Split(pStrExtensions, "[^0-9A-Za-z]+"))
            {
                if (strItem.Length > 0 && string.Equals(strItem, pStrExtension.Trim(), StringComparison.OrdinalIgnoreCase))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Método recupera os Arquivos de um caminho especificado.
        /// </summary>
        /// <param name="pStrPath">Caminho de busca dos aquivos</param>
        /// <returns>DataView</returns>
        public static DataView GetUploadFiles(string pStrPath)
        {
            DataView dataViewReturn;
            try
            {
                DirectoryInfo directoryInfoPath = new DirectoryInfo(pStrPath);
                DataTable dataTableUpload = new DataTable();
                dataTableUpload.Columns.Add("Name", typeof(string));
                dataTableUpload.Columns.Add("DtCreation", typeof(DateTime));
                dataTableUpload.Columns.Add("Size", typeof(string));

                FileInfo fileInfoFile;
                DataRow dataRowUpload;
                //representa coleções de arquivos e diretórios.
                FileSystemInfo fileInfoEntry;
                // Subdirectories are returned too and are skipped below; only files become rows.
                FileSystemInfo[] fileSysInfo = directoryInfoPath.GetFileSystemInfos();
                for(int intFile = 0; intFile < fileSysInfo.Length; intFile++)
                {
                    fileInfoEntry = fileSysInfo[intFile];
                    if(fileInfoEntry is FileInfo)
                    {
                        //informações sobre o arquivo
                        fileInfoFile = (FileInfo) fileInfoEntry;
                        dataRowUpload = dataTableUpload.NewRow();
                        //Agora preenche a DataRow com os dados
                        dataRowUpload[0] = fileInfoFile.Name;
                        dataRowUpload[1] = fileInfoEntry.CreationTime;
                        // The length is stored in a string column, so it is held as text and does
                        // not sort by numeric value.
                        dataRowUpload[2] = fileInfoFile.Length;
                        dataTableUpload.Rows.Add(dataRowUpload);
                    }
                }
                dataViewReturn = new DataView(dataTableUpload);
                // Sorting by creation time puts the newest file first; the view keeps this order
                // when rows change.
                dataViewReturn.Sort = "DtCreation DESC";
            }
            catch(Exception ex)
            {
                // A missing or unreadable directory ends here, wrapped with the original error as
                // the inner exception.
                throw new Exception("Erro ao Efetuar GetUploadFiles", ex);
            }
            return dataViewReturn;
        }

        /// <summary>
        /// Método deleta um arquivo através do caminho físico de onde se encontra o arquivo.
        /// </summary>
        /// <param name="pStrPath">Caminho do Arquivo a ser Deletado.</param>
        public static void DeleteFile(string pStrPath)
        {
            try
            {
                // File.Delete does not throw when the file is already absent, so deleting twice is
                // not an error.
                File.Delete(pStrPath);
            }
            catch(Exception ex)
            {
                throw new Exception("Erro ao Efetuar DeleteFile", ex);
            }
        }

        /// <summary>
        /// Tipos de validação dos arquivos enviados
        /// </summary>
        public enum TypeValidationFile
        {
            /// <summary>
            /// The values start at 1, so a default of 0 is neither mode and is treated like Allowed
            /// by UploadFile.
            /// </summary>
            Forbidden = 1,
            Allowed = 2
        }
    }
}
