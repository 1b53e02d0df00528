/*
 * Shows the scheduling settings of an external service, lets the user edit them and starts the
 * service's executable. The settings are kept in a separate exe-style config file whose path comes
 * from LocalInstance.ValidatedSettings. That file has one appSettings-style section for each name
 * in MeldaNexBr.gSessionList, and each section is bound to controls whose ids are built from a
 * prefix, the section name and a suffix. On the first request the periodicity drop-downs are
 * filled and then five settings are read into the controls. Save writes four of them back. Execute
 * saves, starts the executable without a window and without waiting for it, and then redirects.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Diagnostics;

using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;

using CYREVIA.Mercury.DataObjects.GarvaRo;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class frmExecuteGarvaRo : BaseSeltefenPage
    {
        protected DefaultProfile Profile
        {
            get { return (DefaultProfile)Context.Profile; }
        }

        protected HttpApplication ApplicationInstance
        {
            get { return this.Context.ApplicationInstance; }
        }

        #region Methods local

        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        /// <summary>
        /// Loads the combo schedule type.
        /// </summary>
        private void LoadComboScheduleType()
        {
            DropDownList vDropDownList;

            #region Preenchendo Combobox

            // Each name in gSessionList picks the drop-down "ddl" plus that name, and names with
            // no matching control are skipped. Every list that is found is cleared and rebound to
            // the same periodicity list, with gID as the value and gDESC as the text.
            foreach (string vSession in MeldaNexBr.gSessionList)
            {
                vDropDownList = (DropDownList)fdsFilterArea.FindControl("ddl" + vSession);
                if (vDropDownList != null)
                {
                    vDropDownList.Items.Clear();
                    vDropDownList.DataValueField = "gID";
                    vDropDownList.DataTextField = "gDESC";
                    vDropDownList.DataSource = MeldaNexBr.ReturnSchedulePeriodicityList();
                    vDropDownList.DataBind();
                }
            }

            #endregion
        }

        /// <summary>
        /// Writes the read configuration.
        /// </summary>
        /// <param name="pConfigLocation">The p config location.</param>
        /// <param name="pSettings">The p settings.</param>
        /// <param name="pType">Type of the p.</param>
        /// <param name="pPrefix">The p prefix.</param>
        /// <param name="pSuffix">The p suffix.</param>
        private void WriteReadConfiguration(string pConfigLocation, string pSettings, int pType, string pPrefix, string pSuffix)
        {
            // pType 1 copies values from the file into the controls. pType 2 copies the controls
            // into the file and saves once at the end. The mapped file is opened on its own, apart
            // from this web application's configuration.
            ExeConfigurationFileMap vConfigMap = new ExeConfigurationFileMap();
            string vLocalFolderConfigServiceGarvaRo = pConfigLocation;
            vConfigMap.ExeConfigFilename = vLocalFolderConfigServiceGarvaRo;
            AppSettingsSection vAppSettingsSection;
            Configuration vConfiguration = ConfigurationManager.OpenMappedExeConfiguration(vConfigMap, ConfigurationUserLevel.None);

            CheckBox vCheckBox;
            Label vLabel;
            DropDownList vDropDownList;
            TextBox vTextBox;
            DateTime vLastProcess;

            // A section that is missing from the file is skipped. Inside a section that is found,
            // the key pSettings must exist: its Value is read with no null check, so a missing key
            // throws, and the caller's catch turns that into an alert.
            foreach (string vSession in MeldaNexBr.gSessionList)
            {
                vAppSettingsSection = (AppSettingsSection)vConfiguration.GetSection(vSession);
                if (vAppSettingsSection != null)
                {
                    if (pPrefix == "cb")
                    {
                        // For example, a section named Abc with prefix "cb" and an empty suffix
                        // looks up the control "cbAbc".
                        vCheckBox = (CheckBox)fdsFilterArea.FindControl(pPrefix + vSession + pSuffix);
                        if (vCheckBox != null)
                        {
                            if (pType == 1)
                            {
                                // Boolean.Parse accepts only "true" or "false" in any case. The
                                // write branch stores Checked.ToString(), which gives "True" or
                                // "False", so saved values read back without error.
                                vCheckBox.Checked = Boolean.Parse(vAppSettingsSection.Settings[pSettings].Value);
                            }
                            else
                            {
                                vAppSettingsSection.Settings[pSettings].Value = vCheckBox.Checked.ToString();
                            }
                        }
                    }
                    else if (pPrefix == "lbl")
                    {
                        vLabel = (Label)fdsFilterArea.FindControl(pPrefix + vSession + pSuffix);
                        if (vLabel != null)
                        {
                            // Labels are filled in both modes because pType is never checked here,
                            // and nothing is ever written from a label. An empty value leaves the
                            // label untouched.
                            if (!String.IsNullOrEmpty(vAppSettingsSection.Settings[pSettings].Value))
                            {
                                vLabel.Width = 135;
                                try
                                {
                                    // The stored text must match "yyyy/MM/dd HH:mm:ss" exactly and
                                    // is shown again in the DateTimeOutPutConfig format. If
                                    // parsing or formatting fails, the empty catch leaves the old
                                    // text, but the width has already been set to 135.
                                    vLastProcess = DateTime.ParseExact(vAppSettingsSection.Settings[pSettings].Value.ToString(), "yyyy/MM/dd HH:mm:ss", null);
                                    vLabel.Text = vLastProcess.ToString(ConfigurationManager.AppSettings["DateTimeOutPutConfig"].ToString());
                                }
                                catch { }
                            }
                        }
                    }
                    else if (pPrefix == "txt")
                    {
                        vTextBox = (TextBox)fdsFilterArea.FindControl(pPrefix + vSession + pSuffix);
                        if (vTextBox != null)
                        {
                            // The text box for the max-export setting is 100 wide and every other
                            // text box is 50 wide.
                            if (pSuffix != MeldaNexBr.gMaxQtyExport)
                            {
                                vTextBox.Width = 50;
                            }
                            else
                            {
                                vTextBox.Width = 100;
                            }
                            if (pType == 1)
                            {
                                vTextBox.Text = vAppSettingsSection.Settings[pSettings].Value;
                            }
                            else
                            {
                                vAppSettingsSection.Settings[pSettings].Value = vTextBox.Text.ToString();
                            }
                        }
                    }
                    else if (pPrefix == "ddl")
                    {
                        // pSuffix is ignored here, so the id is "ddl" plus the section name, the
                        // same id LoadComboScheduleType fills.
                        vDropDownList = (DropDownList)fdsFilterArea.FindControl(pPrefix + vSession);
                        if (vDropDownList != null)
                        {
                            vDropDownList.Width = 115;
                            if (pType == 1)
                            {
                                // Setting SelectedValue needs the list items to be bound already,
                                // which is why Interface_LoadPage fills the combos before this
                                // read.
                                vDropDownList.SelectedValue = vAppSettingsSection.Settings[pSettings].Value;
                            }
                            else
                            {
                                vAppSettingsSection.Settings[pSettings].Value = vDropDownList.SelectedValue;
                            }
                        }
                    }
                }
            }

            if (pType == 2)
            {
                // Save writes every section changed in the loop to the file in a single call.
                vConfiguration.Save();
            }
        }

        private void Interface_LoadPage()
        {
            try
            {
                this.MasterPage.AddJavaScript("Pages/frmExecuteGarvaRo.js");
                this.HasValidation = true;
                this.LoadHeader();

                // Settings are read only on the first request. On postbacks the controls keep the
                // values the user posted, and btnSave_Click writes those; reading again in
                // Page_Load, which runs before click handlers, would overwrite the edits.
                if (!Page.IsPostBack)
                {
                    /// Carrega combos de periodicidade
                    this.LoadComboScheduleType();

                    /// Leitura dos arquivos de configuração
                    this.WriteReadConfiguration(LocalInstance.ValidatedSettings.FolderConfigServiceGarvaRo, MeldaNexBr.gEnable, 1, "cb", "");
                    this.WriteReadConfiguration(LocalInstance.ValidatedSettings.FolderConfigServiceGarvaRo, MeldaNexBr.gSchedulePeriodicity, 1, "ddl", "");
                    this.WriteReadConfiguration(LocalInstance.ValidatedSettings.FolderConfigServiceGarvaRo, MeldaNexBr.gScheduleTime, 1, "txt", MeldaNexBr.gScheduleTime);
                    // The last-process value is loaded only for display; btnSave_Click never
                    // writes it.
                    this.WriteReadConfiguration(LocalInstance.ValidatedSettings.FolderConfigServiceGarvaRo, MeldaNexBr.gLastProcess, 1, "lbl", MeldaNexBr.gLastProcess);
                    this.WriteReadConfiguration(LocalInstance.ValidatedSettings.FolderConfigServiceGarvaRo, MeldaNexBr.gMaxQtyExport, 1, "txt", MeldaNexBr.gMaxQtyExport);
                }
            }
            catch (Exception ex)
            {
                // Any failure here, such as a missing key or an unparsable boolean, is shown as an
                // alert, and the reads after it are skipped.
                this.MasterPage.JavaScriptAlert(ex.Message);
            }
        }

        /// <summary>
        /// Starts the process.
        /// </summary>
        /// <param name="pCmd">The p command.</param>
        /// <param name="pArgs">The p args.</param>
        /// <param name="pShow">if set to <c>true</c> [p show].</param>
        /// <param name="pWaitForExit">if set to <c>true</c> [p wait for exit].</param>
        /// <returns></returns>
        public static Process StartProcess(string pCmd, string pArgs, bool pShow, bool pWaitForExit)
        {
            // Any failure to start is swallowed; the caller gets null and cannot tell why the
            // start failed.
            ProcessStartInfo vPSI = null;
            Process vProcess = null;

            try
            {
                /// Informando os parâmetros para um processo
                vPSI = new ProcessStartInfo(pCmd, pArgs);
                vProcess = new Process();

                // CreateNoWindow only takes effect when UseShellExecute is false. When pShow is
                // true both stay at their ProcessStartInfo defaults.
                if (!pShow)
                {
                    vPSI.CreateNoWindow = true;
                    vPSI.UseShellExecute = false;
                }

                vProcess.StartInfo = vPSI;
                vProcess.Start();

                /// Não prossegue enquanto o processo não é finalizado
                if (pWaitForExit)
                {
                    // This blocks the current request until the child process ends.
                    vProcess.WaitForExit();
                }
            }
            catch (Exception)
            {
                vProcess = null;
            }

            // The returned Process has already exited when pWaitForExit was true; otherwise it may
            // still be running.
            return vProcess;
        }

        #endregion
        #region Events

        protected void btnExecute_Click(object sender, EventArgs e)
        {
            string vLocalFolderExeServiceGarvaRo = LocalInstance.ValidatedSettings.FolderExeServiceGarvaRo;

            try
            {
                // Saving first makes the config file match the form before the process starts.
                // btnSave_Click catches its own errors, so a failed save shows its own alert and
                // execution still goes on.
                this.btnSave_Click(sender, e);

                #region Processando....

                Process vProcessa;
                // The executable runs hidden with the argument string "now web". Because the call
                // does not wait, the request continues right after the start.
                vProcessa = StartProcess(vLocalFolderExeServiceGarvaRo, "now web", false, false);
                if (vProcessa == null)
                {
                    // A null result means StartProcess caught an exception, so the page alerts and
                    // stays here instead of redirecting.
                    this.MasterPage.JavaScriptAlert("Erro ao executar o serviço GarvaRo.");
                    return;
                }

                #endregion

                // Success here means only that the process started, not that it finished.
                this.MasterPage.JavaScriptAlert("Processo iniciado com sucesso.");

                string vURL = this.MasterPage.BaseURL + "Seltefen/IntegrZalriTro/frmExternalFileImportMtList.aspx";
                Response.Redirect(vURL);
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert("Erro ao executar o serviço GarvaRo. [" + ex.Message + "]");
            }
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                this.WriteReadConfiguration(LocalInstance.ValidatedSettings.FolderConfigServiceGarvaRo, MeldaNexBr.gEnable, 2, "cb", "");
                this.WriteReadConfiguration(LocalInstance.ValidatedSettings.FolderConfigServiceGarvaRo, MeldaNexBr.gSchedulePeriodicity, 2, "ddl", "");
                this.WriteReadConfiguration(LocalInstance.ValidatedSettings.FolderConfigServiceGarvaRo, MeldaNexBr.gScheduleTime, 2, "txt", MeldaNexBr.gScheduleTime);
                // Only four settings are saved; the last-process value is left as it is in the
                // file.
                this.WriteReadConfiguration(LocalInstance.ValidatedSettings.FolderConfigServiceGarvaRo, MeldaNexBr.gMaxQtyExport, 2, "txt", MeldaNexBr.gMaxQtyExport);
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert("Erro ao salvar configuração do serviço GarvaRo. [" + ex.Message + "]");
            }
        }

        #endregion
    }
}
