/*
 * Lets a user upload a fingerprint file and import it. Page_Load runs on every request, including
 * postbacks, and registers the page script and its PageIni start-up call. When the import button
 * is clicked, the posted file is saved under the configured upload path. It is then processed with
 * the application and issuer ids, the session user's TruncName and the connection info. The result
 * is reported to the browser as a JavaScript alert.
 */
using System;
using System.IO;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class ImportFinger : BaseSeltefenPage
    {
       #region "Properties"

        protected System.Web.Profile.DefaultProfile Profile
        {
            // The cast throws InvalidCastException if the context profile is not a DefaultProfile.
            get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
        }

        protected System.Web.HttpApplication ApplicationInstance
        {
            get { return this.Context.ApplicationInstance; }
        }

        #endregion
        #region Methods
        #region Interface

        /// <summary>
        /// Saving and processing are chained: ProcessFile runs only if UploadFile returned a valid
        /// result. The alert then shows either the upload's errors or the processing outcome,
        /// whichever result was stored last.
        /// </summary>
        private void Interface_ImportFile()
        {
            var operationResult = new CYREVIA.Mercury.DataObjects.OperationResult();
            // Stays null unless a file name was posted, because it is only needed for ProcessFile.
            CYREVIA.Mercury.DataObjects.DataFieldCollection filterData = null;
            // An exception thrown by the upload or the processing is not rethrown; its message
            // becomes an error alert instead.
            try
            {
                //Comprobar ruta seleccionada
                if (upl_Archive.PostedFile.FileName.Length > 0)
                {
                    //Obtener el nombre del fichero
                    string fileName = Path.GetFileName(upl_Archive.PostedFile.FileName);
                    //Obtener el valor del la ruta de importación de ficheros
                    string uploadPath = WebAdminExternalInterface.Www.LocalInstance.ValidatedSettings.UploadPathImportFinger;
                    //Descargar la ruta especificada al servidor
                    operationResult = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.UserFingerPrints.UploadFile(upl_Archive, uploadPath, fileName);
                    // The filter is built even when the upload fails, but in that case it is not
                    // used.
                    filterData = new CYREVIA.Mercury.DataObjects.DataFieldCollection();
                    filterData.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.CardsXUsersXApplicationsTd._APP_ID, WebAdminExternalInterface.Www.LocalInstance.ValidatedSettings.App_id);
                    filterData.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.CardsXUsersXApplicationsTd._ISS_ID, WebAdminExternalInterface.Www.LocalInstance.ValidatedSettings.Iss_id);
                    filterData.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.CardsXUsersXApplicationsTd._APP_ISS_ID, WebAdminExternalInterface.Www.LocalInstance.ValidatedSettings.App_Iss_id);
                    //Ficheros descargados correctamente
                    if (operationResult.IsValid)
                        operationResult = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.UserFingerPrints.ProcessFile(uploadPath, fileName, SessionUser.TruncName, filterData, WebAdminExternalInterface.Www.LocalInstance.ConnectionInfo);
                    //Mostrar mensaje de éxito o error
                    if (operationResult.IsValid)
                        MasterPage.JavaScriptAlert(GetLocalResourceObject("RecordSucesfuly").ToString(), BaseMaster.JavaScriptAlertType.Success);
                    else
                        MasterPage.JavaScriptAlert(operationResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
                }
                else
                {
                    // An empty posted file name means the input held no file, so nothing is saved
                    // or processed.
                    MasterPage.JavaScriptAlert(GetLocalResourceObject("NoFileSelected").ToString(), BaseMaster.JavaScriptAlertType.Error);
                }
            }
            catch (Exception ex)
            {
                //Mensaje de error
                MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// There is no postback check, so the script and the PageIni call are registered again on
        /// each postback, including the import click.
        /// </summary>
        private void Interface_LoadPage()
        {
            // A failure while loading the page shows its message as an error alert instead of an
            // error page.
            try
            {
                //Añadir los scripts necesarios
                MasterPage.AddJavaScript("Pages/ImportFinger/ImportFinger.js");

                //Cargar todos los elementos de la página independientemente del perfil.
                LoadHeader();

                //Inicilizar la página con los valores correspondientes
                MasterPage.AddJavaScriptBodyOnLoad("PageIni();");
            }
            catch (Exception ex)
            {
                //Mensaje de error
                MasterPage.JavaScriptAlert(ex.Message, CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        #endregion
        #region Buttons
        #endregion

        #endregion
        #region Handles
        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }
        /// <summary>
        /// In the ASP.NET lifecycle this handler runs after Page_Load, so the import alert is added
        /// after the load-time scripts are registered.
        /// </summary>
        protected void btnImport_Click(object sender, EventArgs e)
        {
            Interface_ImportFile();
        }
        protected void btnBack_Click(object sender, EventArgs e)
        {
            GoBackPage();
        }
        #endregion

        
    }
}
