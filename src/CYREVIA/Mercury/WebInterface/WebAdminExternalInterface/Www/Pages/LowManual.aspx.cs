/*
 * Uploads one file into a configured folder after checking its name and extension against allowed
 * lists held in the page's local resources. ProcessFile splits the posted file name and asks
 * ValidatedFile to check it. ValidatedFile checks, in turn, that the name is not empty, the upload
 * folder exists, the extension is listed and the base name is listed. When every check passes,
 * FileUpload.UploadFile saves the file under an upper-case name and a success alert is shown.
 * Otherwise the error keys, or localized texts for exception messages "0001" and "0002", are shown
 * as alerts.
 */
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages {
    using System;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using System.IO;
    using CYREVIA.Framework.Upload;
    using FileUpload = CYREVIA.Framework.Upload.FileUpload;
    using CYREVIA.Mercury.WebInterface;
    
    public partial class LowManualUpload : BaseSeltefenPage, IRequiresSessionState {
        #region Controls

        protected Literal litFolderImport;
        protected HtmlInputFile upl_Archive;
        protected HtmlImage imgAnimatedImage;
        protected Literal litUploading;
        protected HtmlGenericControl myHiddenDiv;
        protected Button btnProcess;
        protected Button btnBack;
        protected HtmlGenericControl fdsFilterArea;

        #endregion

        #region Properties

        protected new System.Web.Profile.DefaultProfile Profile { get { return ((System.Web.Profile.DefaultProfile)(HttpContext.Current.Profile)); } }
        protected new System.Web.HttpApplication ApplicationInstance { get { return HttpContext.Current.ApplicationInstance; } }

        #endregion

        #region Events

        protected void Page_Load(object sender, EventArgs e) {
            Interface_LoadPage();          
        }        
        protected void btnProcess_Click(object sender, EventArgs e) {
            ProcessFile(upl_Archive);
        }
        protected void btnBack_Click(object sender, EventArgs e) {
            base.GoBackPage();
        }

        #endregion

        #region Methods        
        
        private void Interface_LoadPage() {
            base.LoadHeader();
        }                
        private void ProcessFile(HtmlInputFile pFile) {
            try {
                // When no file part was posted, nothing happens and no alert is shown.
                if (pFile.PostedFile != null) {
                    // GetFileName drops any client-side folder path and keeps only the name.
                    String vTpc_Name = System.IO.Path.GetFileName(pFile.PostedFile.FileName);

                    CYREVIA.Mercury.DataObjects.OperationResult vOp;
                    String vFileName;
                    String vFileExtension;
                    String vFileDir;
                    
                    // The base name is the text before the first dot, so "abc.v2.txt" gives "abc".
                    vFileName = vTpc_Name.Split('.')[0];
                    // The extension is taken from the second segment of the bare file name, so
                    // "ABC.V2.TXT" gives "V2"; a name with no dot makes this index throw, which
                    // the catch below shows as an alert.
                    vFileExtension = vTpc_Name.Split('.')[1];
                    vFileDir = LocalInstance.ValidatedSettings.UploadPathFilesPOSFiscal;

                    vOp = ValidatedFile(vFileName, vFileExtension);

                    if (vOp.IsValid) {
                        // The saved name joins the upper-cased base name and extension: "abc.txt"
                        // becomes "ABC.TXT" and "abc.v2.txt" becomes "ABC.V2".
                        FileUpload.UploadFile(pFile, 20000000, Path.Combine(vFileDir, vFileName.ToUpper() + '.' + vFileExtension.ToUpper()));
                        ((MasterPages.BaseMaster)base.MasterPage).JavaScriptAlert(GetLocalResourceObject("UPLOAD_SUCESS").ToString(), (byte)1);                        
                    } else {                        
                        ((MasterPages.BaseMaster)base.MasterPage).JavaScriptAlert(vOp.GetErrorMessages());
                    }
                }
            } catch (Exception exc) {
                // Exception messages "0001" and "0002" map to localized no-file and file-size
                // texts; any other message is shown as it is.
                if (exc.Message == "0001") {
                    ((MasterPages.BaseMaster)base.MasterPage).JavaScriptAlert(GetLocalResourceObject("NO_FILE_SELECTED").ToString());
                } else if (exc.Message == "0002") {
                    ((MasterPages.BaseMaster)base.MasterPage).JavaScriptAlert(GetLocalResourceObject("INVALID_FILE_SIZE").ToString());
                } else {
                    ((MasterPages.BaseMaster)base.MasterPage).JavaScriptAlert(exc.Message);                    
                }
            }
        }
        /// <summary>
        /// Each stage runs only when the ones before it added no error, so at most one error key is
        /// returned. Exceptions are stored in OperationException instead of being thrown.
        /// </summary>
        private CYREVIA.Mercury.DataObjects.OperationResult ValidatedFile(String pFileName, String pFileExtension) {
            CYREVIA.Mercury.DataObjects.OperationResult vOp = new CYREVIA.Mercury.DataObjects.OperationResult();
            Boolean vValid = false;

            String vTmr_UploadPathFilesPosFiscal;

            try {
                if (String.IsNullOrEmpty(pFileName)) {
                    vOp.AddErrorMessage("NO_FILE_SELECTED");
                }
           
                if (vOp.IsValid) {
                    vTmr_UploadPathFilesPosFiscal = LocalInstance.ValidatedSettings.UploadPathFilesPOSFiscal;

                    if (!System.IO.Directory.Exists(vTmr_UploadPathFilesPosFiscal)) {
                        vOp.AddErrorMessage("INVALID_UPLOAD_PATH_FILES");
                    }
                }

                if (vOp.IsValid) {                    
                    String vTmr_Extension = GetLocalResourceObject("FILE_EXTENSION_ALLOWED").ToString();
                    
                    // Entries are split on ';' and compared upper-cased, so a list of "TXT;CSV"
                    // accepts the extension "csv".
                    foreach (String vTmr_File in vTmr_Extension.Split(';')) {
                        if (vTmr_File.ToUpper() == pFileExtension.ToUpper()) {
                            vValid = true;
                        }
                    }

                    if (vValid == false) {
                        vOp.AddErrorMessage("INVALID_FILE_EXTENSION");                        
                    }
                }

                if (vOp.IsValid) {
                    // Reset, because vValid still holds true from the extension check.
                    vValid = false;
                    String vTmr_FileName = GetLocalResourceObject("FILE_NAME_ALLOWED").ToString();

                    // The base name must equal one whole entry, ignoring case. A name that only
                    // starts with an entry does not match.
                    foreach (String vTmr_File in vTmr_FileName.Split(';')) {
                        if (vTmr_File.ToUpper() == pFileName.ToUpper()) {
                            vValid = true;
                        }
                    }

                    if (vValid == false) {
                        vOp.AddErrorMessage("INVALID_FILE_NAME");
                    }
                }
            }
            catch (Exception ex) {
                vOp.OperationException = new CYREVIA.Mercury.DataObjects.SerializableException(ex);
            }

            return vOp;
        }

        #endregion
    }
}
