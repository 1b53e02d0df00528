/*
 * Shows and edits the settings of the GarvaRo service, which live in a separate config file, and
 * can also start that service's executable. Each name in MeldaNexBr.gSessionList is a section of
 * that file. Each section has its own controls in fdsFilterArea, found by an ID built from a
 * prefix, the section name and an optional suffix. On the first request the schedule drop-downs
 * are filled and every setting is read into its control. Save writes the editable controls back to
 * the file. Execute saves first, then starts the executable with the arguments "now web" without
 * waiting, and redirects to the import list page.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Diagnostics;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.GarvaRo;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class frmExecuteGarvaRo : BaseSeltefenPage
    {
        #region Propriedades
        /// <summary>
        /// Casts Context.Profile, so an InvalidCastException is thrown if the configured profile is
        /// not a DefaultProfile.
        /// </summary>
        protected DefaultProfile Profile
        {
            get { return (DefaultProfile)Context.Profile; }
        }

        protected System.Web.HttpApplication ApplicationInstance
        {
            get { return Context.ApplicationInstance; }
        }
        #endregion

        #region Eventos

        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        #endregion

        #region Métodos

        /// <summary>
        /// Gives each session's "ddl" + session drop-down the periodicity list, with gID as the
        /// value and gDESC as the text. This has to run before WriteReadConfiguration reads the
        /// "ddl" settings, so the stored value can match a bound item. Sessions with no such
        /// control are skipped.
        /// </summary>
        private void LoadComboScheduleType()
        {
            DropDownList ddl;

            foreach (string Session in MeldaNexBr.gSessionList)
            {
                ddl = (DropDownList)fdsFilterArea.FindControl("ddl" + Session);

                if (ddl != null)
                {
                    // Clearing first keeps items from being added twice if the list is bound
                    // again.
                    ddl.Items.Clear();
                    ddl.DataValueField = "gID";
                    ddl.DataTextField = "gDESC";
                    ddl.DataSource = MeldaNexBr.ReturnSchedulePeriodicityList();
                    ddl.DataBind();
                }
            }
        }

        /// <summary>
        /// Reads or writes one setting for every session in MeldaNexBr.gSessionList, where pType 1
        /// reads the config file into controls and any other value writes the controls back.
        /// pPrefix picks the control kind and is also the start of its ID, so the ID is prefix +
        /// session + suffix, except that drop-downs leave out the suffix.
        /// </summary>
        private void WriteReadConfiguration(string pConfigLocation, string pSettings,
                                            int pType, string pPrefix, string pSuffix)
        {
            // Opens the external file
            ExeConfigurationFileMap fileMap = new ExeConfigurationFileMap();

            string configPath = pConfigLocation;
            fileMap.ExeConfigFilename = configPath;

            // Opens configuration file
            System.Configuration.AppSettingsSection appSettings;
            // ConfigurationUserLevel.None opens just the mapped file, with no per-user overlay.
            Configuration config = ConfigurationManager.OpenMappedExeConfiguration(fileMap, ConfigurationUserLevel.None);

            CheckBox cb;
            Label lbl;
            DropDownList ddl;
            TextBox txt;
            DateTime dt;

            foreach (string Session in MeldaNexBr.gSessionList)
            {
                // config file route changes depending on the section sessionName
                appSettings = (System.Configuration.AppSettingsSection)config.GetSection(Session);

                if (appSettings != null)
                {
                    if (pPrefix == "cb")
                    {
                        cb = (CheckBox)fdsFilterArea.FindControl(pPrefix + Session + pSuffix);

                        if (cb != null)
                        {
                            // Boolean.Parse accepts only "True" or "False", in any case; any other
                            // text throws FormatException. A missing key gives a null setting, so
                            // .Value throws. Either exception goes to the caller's catch.
                            if (pType == 1)     // 1 = Read
                                cb.Checked = Boolean.Parse(appSettings.Settings[pSettings].Value);
                            else                // 2 = Write
                                appSettings.Settings[pSettings].Value = cb.Checked.ToString();
                        }
                    }
                    else if (pPrefix == "lbl")
                    {
                        lbl = (Label)fdsFilterArea.FindControl(pPrefix + Session + pSuffix);

                        if (lbl != null)
                        {
                            // Labels have no write branch: the last-process value is only ever
                            // shown, never saved. An empty value leaves the label's text as it
                            // was.
                            if (!string.IsNullOrEmpty(appSettings.Settings[pSettings].Value))
                            {
                                lbl.Width = 135;

                                try
                                {
                                    // The stored value must match "yyyy/MM/dd HH:mm:ss" exactly.
                                    // It is then shown in the format named by DateTimeOutPutConfig
                                    // in the web application's own config, not in the mapped file.
                                    dt = DateTime.ParseExact(appSettings.Settings[pSettings].Value, "yyyy/MM/dd HH:mm:ss", null);
                                    lbl.Text = dt.ToString(ConfigurationManager.AppSettings["DateTimeOutPutConfig"].ToString());
                                }
                                catch
                                {
                                    // se nao for data mantem o valor atual
                                }
                            }
                        }
                    }
                    else if (pPrefix == "txt")
                    {
                        txt = (TextBox)fdsFilterArea.FindControl(pPrefix + Session + pSuffix);

                        if (txt != null)
                        {
                            // The max-quantity box gets width 100 and every other text box gets
                            // 50. The check compares the suffix, which the caller sets equal to
                            // the setting name.
                            if (pSuffix != MeldaNexBr.gMaxQtyExport)
                                txt.Width = 50;
                            else
                                txt.Width = 100;

                            if (pType == 1)     // 1 = Read
                                txt.Text = appSettings.Settings[pSettings].Value;
                            else                // 2 = Write
                                appSettings.Settings[pSettings].Value = txt.Text.ToString();
                        }
                    }
                    else if (pPrefix == "ddl")
                    {
                        // The drop-down ID leaves out pSuffix, so drop-downs are always named
                        // "ddl" + session.
                        ddl = (DropDownList)fdsFilterArea.FindControl(pPrefix + Session);

                        if (ddl != null)
                        {
                            ddl.Width = 115;

                            if (pType == 1)     // 1 = Read
                                ddl.SelectedValue = appSettings.Settings[pSettings].Value;
                            else                // 2 = Write
                                appSettings.Settings[pSettings].Value = ddl.SelectedValue;
                        }
                    }
                }
            }

            // Changes are made in memory for all sessions and written in one Save, and only on
            // write. A read never touches the file. Each call opens the file again, so btnSave's
            // four calls save four times.
            if (pType == 2)     // 2 = Write
                config.Save();
        }
        #endregion

        #region Métodos - rotinas

        /// <summary>
        /// Loads the page script, turns on the validation window and the header, and fills the
        /// controls only on the first request. Any error is shown as an alert instead of breaking
        /// the page.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                ((BaseMaster)this.MasterPage).AddJavaScript(@"Pages/frmExecuteGarvaRo.js");

                // visualizar a janela de mensagens de validação
                base.HasValidation = true;

                // chama o método base para o Buttons e Título da Página do SELTEFEN
                base.LoadHeader();

                // On a postback the controls keep the values the user posted. Skipping the reload
                // lets btnSave write the edited values instead of values just re-read from the
                // file.
                if (!Page.IsPostBack)
                {
                    // alterações baseadas nos arquivos de configuração dos serviços
                    LoadComboScheduleType();

                    // Serviço GarvaRo
                    WriteReadConfiguration(LocalInstance.ValidatedSettings.FolderConfigServiceGarvaRo, MeldaNexBr.gEnable, 1, "cb", "");
                    // The drop-downs were bound just above, so the stored periodicity can be
                    // selected.
                    WriteReadConfiguration(LocalInstance.ValidatedSettings.FolderConfigServiceGarvaRo, MeldaNexBr.gSchedulePeriodicity, 1, "ddl", "");
                    WriteReadConfiguration(LocalInstance.ValidatedSettings.FolderConfigServiceGarvaRo, MeldaNexBr.gScheduleTime, 1, "txt", MeldaNexBr.gScheduleTime);
                    // The last-process time is read into a label, so it is only displayed.
                    WriteReadConfiguration(LocalInstance.ValidatedSettings.FolderConfigServiceGarvaRo, MeldaNexBr.gLastProcess, 1, "lbl", MeldaNexBr.gLastProcess);
                    WriteReadConfiguration(LocalInstance.ValidatedSettings.FolderConfigServiceGarvaRo, MeldaNexBr.gMaxQtyExport, 1, "txt", MeldaNexBr.gMaxQtyExport);
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message, (byte)TypeMsg.ERROR);
            }
        }

        #endregion

        /// <summary>
        /// Starts pCmd with pArgs. When pShow is false it runs with no window and without the
        /// shell. If start fails, the exception is passed on to the caller.
        /// </summary>
        public static Process StartProcess(string pCmd, string pArgs, bool pShow, bool pWaitForExit)
        {
            // Runs pCmd with pArgs and returns the Process object. With pWaitForExit true, the
            // calling thread blocks until the process ends.
            ProcessStartInfo procStartInfo = null;
            Process proc = null;

            try
            {
                procStartInfo = new ProcessStartInfo(pCmd, pArgs);
                proc = new Process();

                // CreateNoWindow has effect only when UseShellExecute is false, so both are set
                // together. When pShow is true, the ProcessStartInfo defaults are kept.
                if (!pShow)
                {
                    procStartInfo.CreateNoWindow = true;
                    procStartInfo.UseShellExecute = false;
                }

                proc.StartInfo = procStartInfo;
                proc.Start();

                if (pWaitForExit)
                    proc.WaitForExit();
            }
            catch (Exception)
            {
                throw;
            }

            return proc;
        }

        protected void btnExecute_Click(object sender, EventArgs e)
        {
            // FolderExeServiceGarvaRo is passed to StartProcess as the command, so it must be the
            // path of the executable.
            string folderService = LocalInstance.ValidatedSettings.FolderExeServiceGarvaRo;
            string folderReidrect;

            try
            {
                // Saving first means the started executable reads the values now on screen.
                btnSave_Click(sender, e);

                // pWaitForExit is false, so the request does not wait for the service run to
                // finish. The returned Process is not kept.
                StartProcess(folderService, "now web", false, false);

                ((BaseMaster)this.MasterPage).JavaScriptAlert("Processo iniciado com sucesso.", (byte)TypeMsg.ERROR);

                // After the start, the user is sent to the import list page, where the results of
                // the run are listed.
                folderReidrect = ((BaseMaster)this.MasterPage).BaseURL + @"Seltefen/IntegrZalriTro/frmExternalFileImportMtList.aspx";

                Response.Redirect(folderReidrect);
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert("Erro ao executar o serviço GarvaRo. [" + ex.Message + "]", (byte)TypeMsg.ERROR);
            }

            folderReidrect = string.Empty;
        }

        /// <summary>
        /// Writes the enable flag, periodicity, schedule time and max quantity back, in that order.
        /// The last-process label is never written. Each call saves on its own, so if one throws,
        /// the earlier settings are already saved and the later ones are not.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Serviço GarvaRo
                WriteReadConfiguration(LocalInstance.ValidatedSettings.FolderConfigServiceGarvaRo, MeldaNexBr.gEnable, 2, "cb", "");
                WriteReadConfiguration(LocalInstance.ValidatedSettings.FolderConfigServiceGarvaRo, MeldaNexBr.gSchedulePeriodicity, 2, "ddl", "");
                WriteReadConfiguration(LocalInstance.ValidatedSettings.FolderConfigServiceGarvaRo, MeldaNexBr.gScheduleTime, 2, "txt", MeldaNexBr.gScheduleTime);
                WriteReadConfiguration(LocalInstance.ValidatedSettings.FolderConfigServiceGarvaRo, MeldaNexBr.gMaxQtyExport, 2, "txt", MeldaNexBr.gMaxQtyExport);
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert("Erro ao salvar configuração do serviço GarvaRo. [" + ex.Message + "]", (byte)TypeMsg.ERROR);
            }
        }
    }
}
