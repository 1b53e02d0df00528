/*
 * Uploads one file into the folder set in UploadPathFilesPOSFiscal. On process, ProcessFile splits
 * the posted file name into a name and an extension. ValidatedFile checks that the folder exists
 * and that both parts appear in the semicolon lists FILE_EXTENSION_ALLOWED and FILE_NAME_ALLOWED
 * from the page's local resources. Only then does FileUpload.UploadFile save the file under its
 * upper-cased name and extension. Validation errors, and the exception messages 0001 and 0002,
 * become localized alerts; any other exception message is shown as it is.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using CYREVIA.Framework.Upload;
using CYREVIA.Mercury.DataObjects;
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class LowManual : BaseSeltefenPage
    {   
        #region Properties                 
        protected System.Web.Profile.DefaultProfile Profile { get { return (System.Web.Profile.DefaultProfile)Context.Profile; } }
        protected HttpApplication ApplicationInstance { get { return Context.ApplicationInstance; } }
        #endregion        
        #region Events
        /// <summary>
        /// Each load only builds the header; nothing is bound, so a postback needs no IsPostBack
        /// guard.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            this.Interface_LoadPage();
        }
        protected void btnProcess_Click(object sender, EventArgs e)
        {
            ProcessFile(this.upl_Archive);
        }        
        protected void btnBack_Click(object sender, EventArgs e)
        {
            this.GoBackPage();
        }
        #endregion
        #region Methods
        private void Interface_LoadPage() 
        {
            this.LoadHeader();            
        }        
        private void ProcessFile(HtmlInputFile pFile)
        {
            OperationResult vOpResult;
            String vFileName;
            String vFileType;
            String vPathDirectory;
            try
            {                
                // When PostedFile is null the method ends with no alert at all.
                if (pFile.PostedFile != null)
                {
                    // Only the text before the first dot is kept: report.v2.txt gives the name
                    // report and the extension v2, and the part after the second dot is dropped.
                    vFileName = System.IO.Path.GetFileName(pFile.PostedFile.FileName).Split('.')[0];//Nm do arquivo sem a extensão
                    // The extension comes from the bare file name, as the name does; a name with
                    // no dot throws IndexOutOfRangeException and ends in the generic alert.
                    vFileType = System.IO.Path.GetFileName(this.upl_Archive.PostedFile.FileName).Split('.')[1];//Extensão do arquivo
                    vPathDirectory = LocalInstance.ValidatedSettings.UploadPathFilesPOSFiscal;//Diretorio onde será salvo o arquivo
                    
                    vOpResult = ValidatedFile(vFileName, vFileType);                    
                    if (vOpResult.IsValid)
                    {
                        // The file is saved under an upper-cased name, so report.txt is stored as
                        // REPORT.TXT, which matches the case-insensitive checks in ValidatedFile.
                        FileUpload.UploadFile(pFile, 20000000, System.IO.Path.Combine(vPathDirectory, vFileName.ToUpper() + '.' + vFileType.ToUpper()));
                        this.MasterPage.JavaScriptAlert(this.GetLocalResourceObject("UPLOAD_SUCESS").ToString(), SharedLibraries.JVAlertType.ealtSucess);
                    }
                    else
                        this.MasterPage.JavaScriptAlert(vOpResult.GetErrorMessages(), SharedLibraries.JVAlertType.ealtErro);
                }
            }
            catch (Exception ex)
            {
                // Messages 0001 and 0002 map to the no-file and file-size texts.
                if (ex.Message == "0001")
                    this.MasterPage.JavaScriptAlert(GetLocalResourceObject("NO_FILE_SELECTED").ToString(), SharedLibraries.JVAlertType.ealtErro);
                else if (ex.Message == "0002")
                    this.MasterPage.JavaScriptAlert(GetLocalResourceObject("INVALID_FILE_SIZE").ToString(), SharedLibraries.JVAlertType.ealtErro);
                else
                    this.MasterPage.JavaScriptAlert(ex.Message, SharedLibraries.JVAlertType.ealtErro);
            }
        }
        /// <summary>
        /// Runs its checks in order, each only if all before it passed, so the result carries at
        /// most one error message. An exception is stored in OperationException instead of being
        /// thrown.
        /// </summary>
        private OperationResult ValidatedFile(String pFileName, String pFileExtension) 
        {
            OperationResult vOpResult = new OperationResult();
            Boolean vResult = false;
            String vPathDirectory = String.Empty;
            try
            {
                // An empty name, as in ".txt", stops here before the folder is checked.
                if (String.IsNullOrEmpty(pFileName))
                    vOpResult.AddErrorMessage("NO_FILE_SELECTED");

                if (vOpResult.IsValid)
                {
                    vPathDirectory = LocalInstance.ValidatedSettings.UploadPathFilesPOSFiscal;
                    if (!System.IO.Directory.Exists(vPathDirectory))
                        vOpResult.AddErrorMessage("INVALID_UPLOAD_PATH_FILES");
                }

                if (vOpResult.IsValid)
                {
                    // Each entry must equal the extension in full, ignoring case: with "txt;csv",
                    // "TXT" matches but "tx" does not.
                    String[] dataExtension = this.GetLocalResourceObject("FILE_EXTENSION_ALLOWED").ToString().Split(';');
                    foreach (String item in dataExtension)
                    {
                        if (item.ToUpper() == pFileExtension.ToUpper())
                            vResult = true;
                    }
                    if (!vResult)
                        vOpResult.AddErrorMessage("INVALID_FILE_EXTENSION");
                }


                if (vOpResult.IsValid)
                {
                    // The flag still holds true from the extension check; without this reset any
                    // name would pass.
                    vResult = false;                                        
                    String[] dataName = GetLocalResourceObject("FILE_NAME_ALLOWED").ToString().Split(';');
                    foreach (String item in dataName)
                    {
                        if (item.ToUpper() == pFileName.ToUpper())
                            vResult = true;
                    }
                    if (!vResult)
                        vOpResult.AddErrorMessage("INVALID_FILE_NAME");
                }
            }
            catch (Exception ex)
            {
                vOpResult.OperationException = new SerializableException(ex);
            }
            return vOpResult;
        }
        #endregion
    }
}
