/*
 * Shows a paged, sortable grid of usage data file records, filtered by a date range or a filename
 * plus optional device, provider, depot, location, serial, status and error-type criteria.
 * Page_Load fills the dropdowns and lists on the first request, and it runs the search at once
 * when a DATE query string is given. The filter button, column sorting and the pager's
 * PopulateSource callback all end in the three-argument Interface_LoadFileStatusList. That method
 * gathers the filled-in filters into a DataFieldCollection, calls UsageDataFile.List, and binds
 * the grid and pager. The sort column and direction are kept in ViewState between postbacks, and
 * grdUsageDataFile_RowDataBound turns status codes, error codes and byte sizes into display text.
 */
using CYREVIA.Framework.DataBase;
using System;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    /// <summary>
    /// Classe FileStatusList.
    /// </summary>
    public class FileStatusList : BasePage, System.Web.SessionState.IRequiresSessionState, IPaging
    {
        protected Literal litStartDate;
        protected TextBox txtStartDate;
        protected Literal litEndDate;
        protected TextBox txtEndDate;
        protected Literal litFileName;
        protected TextBox txtFilename;
        protected Literal litDeviceType;
        protected DropDownList ddlDeviceType;
        protected Literal litDevice;
        protected TextBox txtDevice;
        protected Literal litTransportProvider;
        protected DropDownList ddlTransportProvider;
        protected Literal litDepot;
        protected TextBox txtDepot;
        protected Literal litLocation;
        protected TextBox txtLocation;
        protected Literal Literal1;
        protected DropDownList lstStatus;
        protected Literal Literal2;
        protected ListBox lstErrors;
        protected Literal litSerial;
        protected TextBox txtSerial;
        protected Button btnFilter;
        protected Button btnClear;
        protected GridView grdUsageDataFile;
        /// <summary>
        /// The four rqd* elements are warning markers that the search shows or hides when a full
        /// date range or a filename is missing.
        /// </summary>
        protected HtmlGenericControl rqdInitDate;
        protected HtmlGenericControl rqdEndDate;
        protected HtmlGenericControl rqdFileName;
        protected HtmlGenericControl rqdAllEmpty;
        /// <summary>
        /// Pager control; its atualpage gives the page number for every reload, and it calls back
        /// into PopulateSource.
        /// </summary>
        protected uc_Paging Wuc_Paginacao1;
        protected Button btnBack;
        protected HtmlGenericControl fdsFilterArea;

        /// <summary>
        /// Hides the inherited Profile and returns Context.Profile cast to DefaultProfile.
        /// </summary>
        protected new System.Web.Profile.DefaultProfile Profile
        {
            get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
        }

        protected new System.Web.HttpApplication ApplicationInstance
        {
            get { return Context.ApplicationInstance; }
        }

#region DropDownList

        /// <summary>
        /// Rebuilds the device type dropdown. The localized placeholder with value -1 is added
        /// before DataBind, and AppendDataBoundItems keeps it at index 0, so the search treats
        /// SelectedIndex 0 as no filter.
        /// </summary>
        private void LoadComboDeviceTypes()
        {
            ddlDeviceType.Items.Clear();
            ddlDeviceType.AppendDataBoundItems = true;
            ddlDeviceType.DataTextField = DeviceTypesTd._DVT_DESC.Name;
            // Nome do Valor
            ddlDeviceType.DataValueField = DeviceTypesTd._DVT_ID.Name;
            ddlDeviceType.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            var deviceTypes = DeviceTypes.LoadCombo(LocalInstance.ConnectionInfo);
            ddlDeviceType.DataSource = deviceTypes.ReturnObject;
            ddlDeviceType.DataBind();
        }

        /// <summary>
        /// Same pattern as the device type combo: placeholder -1 first, then provider rows bound
        /// with the name-on-card column as text. The same column is also passed to LoadCombo.
        /// </summary>
        private void LoadComboTransportProvider()
        {
            ddlTransportProvider.Items.Clear();
            ddlTransportProvider.AppendDataBoundItems = true;
            ddlTransportProvider.DataTextField = TransportProvidersTd._TP_NAMEONCARD.Name;
            // Nome do Valor
            ddlTransportProvider.DataValueField = TransportProvidersTd._TP_ID.Name;
            ddlTransportProvider.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            var TransportProviders = DataObjects.TransportProviders.LoadCombo(LocalInstance.ConnectionInfo, TransportProvidersTd._TP_NAMEONCARD);
            ddlTransportProvider.DataSource = TransportProviders.ReturnObject;
            ddlTransportProvider.DataBind();
        }

        /// <summary>
        /// Fixed error-type choices. Their values match the codes translated in
        /// grdUsageDataFile_RowDataBound, and when selected they are sent to the search wrapped as
        /// UPPER('value').
        /// </summary>
        private void LoadListError()
        {
            lstErrors.Items.Clear();
            lstErrors.AppendDataBoundItems = true;
            lstErrors.Items.Add(new ListItem("Regra de negócio", "Rule"));
            lstErrors.Items.Add(new ListItem("Geral", "General"));
            lstErrors.Items.Add(new ListItem("Sintáxe SQL", "SQL"));
            lstErrors.Items.Add(new ListItem("Estrutura", "Structural"));
            lstErrors.Items.Add(new ListItem("Arquivo já existente", "FileAlreadyExists"));
        }

        /// <summary>
        /// Status choices: C, E and -1 for all. With no placeholder, C is the first item and so the
        /// default, which matches the value Interface_Clear restores.
        /// </summary>
        private void LoadListStatus()
        {
            lstStatus.Items.Clear();
            lstStatus.AppendDataBoundItems = true;
            lstStatus.Items.Add(new ListItem(GetLocalResourceObject("StatusC").ToString(), "C"));
            lstStatus.Items.Add(new ListItem(GetLocalResourceObject("StatusNull").ToString(), "E"));
            lstStatus.Items.Add(new ListItem("Todos", "-1"));
            
        }
        /// <summary>
        /// Server-side toggle of the error list: it is shown for status E or -1 and hidden for C,
        /// because error types only mean something when errored files can be part of the result.
        /// </summary>
        protected void onChangeProcessStatus(object sender, EventArgs e)
        {
            if (lstStatus.SelectedValue.ToString() == "E" || lstStatus.SelectedValue.ToString() == "-1")
            {
                lstErrors.Visible = true;
            }
            else
            {
                lstErrors.Visible = false;
            }
        }

#endregion DropDownList

#region Carrega Arquivos

        /// <summary>
        /// Reloads the current pager page with no sort expression; the filter button uses this
        /// overload.
        /// </summary>
        private void Interface_LoadFileStatusList()
        {
            Interface_LoadFileStatusList(Wuc_Paginacao1.atualpage, string.Empty);
        }

        /// <summary>
        /// Reloads the current pager page with the given "column direction" sort string; the
        /// sorting handler uses this overload.
        /// </summary>
        private void Interface_LoadFileStatusList(string pSortExpression)
        {
            this.Interface_LoadFileStatusList(Wuc_Paginacao1.atualpage, pSortExpression);
        }

        /// <summary>
        /// Core search. pDate, when given, is copied into both date boxes, so a link for a single
        /// day passes the date-range check below as a one-day range.
        /// </summary>
        private void Interface_LoadFileStatusList(int pPage, string pSortExpression, string pDate = null)
        {
            OperationResult o_opResult; //Variável de guardo o resultado geral da operação.       
            DataFieldCollection o_dataParam = new DataFieldCollection(); // Variável de parâmetro pra consulta
            
            Data o_Data; // Variável de guarda do conjunto de dados
            string vsSelectedError = string.Empty;

            #region variaveis carregamentoLink
            if (!string.IsNullOrEmpty(pDate))
            {
                txtStartDate.Text = pDate;
                txtEndDate.Text = pDate;
            }
            #endregion variaveis carregamentoLink

            // Every warning is hidden first, so only the ones set by this run stay visible.
            rqdFileName.Visible = false;
            rqdEndDate.Visible = false;
            rqdInitDate.Visible = false;
            rqdAllEmpty.Visible = false;

            // The search runs only when both dates are filled or a filename is filled. For
            // example, a start date alone with no filename goes to the else branch and shows the
            // end-date warning.
            if ((!string.IsNullOrEmpty(this.txtStartDate.Text) && !string.IsNullOrEmpty(this.txtEndDate.Text)) || !string.IsNullOrEmpty(this.txtFilename.Text))
            {
                grdUsageDataFile.Visible = true;
                this.Wuc_Paginacao1.Visible = true;

                // The emptiness checks use trimmed text, but the untrimmed text box value is what
                // goes into the parameters.
                if (!string.IsNullOrEmpty(this.txtStartDate.Text.Trim()))
                {
                    o_dataParam.Add(UsageDataFileTd._UDF_FILEDATE_START, this.txtStartDate.Text);
                }

                if (!string.IsNullOrEmpty(this.txtEndDate.Text.Trim()))
                {
                    o_dataParam.Add(UsageDataFileTd._UDF_FILEDATE_END, this.txtEndDate.Text);
                }

                if (!string.IsNullOrEmpty(this.txtFilename.Text.Trim()))
                {
                    o_dataParam.Add(UsageDataFileTd._UDF_FILENAME, this.txtFilename.Text);
                }

                // Index 0 is the -1 placeholder, so only a real device type adds a filter; the
                // transport provider check below works the same way.
                if (this.ddlDeviceType.SelectedIndex > 0)
                {
                    o_dataParam.Add(UsageDataFileTd._DVT_ID, this.ddlDeviceType.SelectedValue);
                }

                if (!string.IsNullOrEmpty(this.txtDevice.Text.Trim()))
                {
                    o_dataParam.Add(UsageDataFileTd._DV_ID, this.txtDevice.Text);
                }

                if (this.ddlTransportProvider.SelectedIndex > 0)
                {
                    o_dataParam.Add(UsageDataFileTd._TP_ID, this.ddlTransportProvider.SelectedValue);
                }

                if (!string.IsNullOrEmpty(this.txtDepot.Text.Trim()))
                {
                    o_dataParam.Add(UsageDataFileTd._DP_ID, this.txtDepot.Text);
                }

                if (!string.IsNullOrEmpty(this.txtLocation.Text.Trim()))
                {
                    o_dataParam.Add(UsageDataFileTd._VEH_ID, this.txtLocation.Text);
                }

                if (!string.IsNullOrEmpty(this.txtSerial.Text.Trim()))
                {
                    o_dataParam.Add(DevicesTd._DV_SERIAL, this.txtSerial.Text);
                }

                // The status value, including -1 for all, is always passed as a filter whenever
                // the dropdown has a selection.
                if (!string.IsNullOrEmpty(this.lstStatus.SelectedValue.Trim()))
                {
                    o_dataParam.Add(UsageDataFileTd._UDF_STATUS, this.lstStatus.SelectedValue);

                    // Builds a comma-separated list of UPPER('…') fragments for the error-type
                    // filter. With status -1 and Rule and SQL selected, the result is
                    // "UPPER('NoError'), UPPER('Rule'), UPPER('SQL')". With status E and no errors
                    // selected it stays empty.
                    if (this.lstStatus.SelectedValue.ToString() == "E" || lstStatus.SelectedValue.ToString() == "-1" ) // Erro
                    {
                        if (this.lstStatus.SelectedValue.ToString() == "-1")
                        {
                            vsSelectedError += "UPPER('NoError')";
                        }
                        
                        foreach (System.Web.UI.WebControls.ListItem li in lstErrors.Items)
                        {
                            if (li.Selected)
                            {
                                // The first fragment has no leading comma; each later one is
                                // appended after ", ".
                                vsSelectedError = vsSelectedError == string.Empty ? "UPPER('" + li.Value + "')" : vsSelectedError + ", UPPER('" + li.Value + "')";
                            }
                        }
                    }
                }


                // The error-type parameter is sent only when at least one fragment was built.
                if (vsSelectedError != string.Empty)
                {
                    o_dataParam.Add(UsageDataFileTd._UDF_ERRORTYPE, vsSelectedError);
                }

                // Page size comes from settings, converted to int. The sort expression is either
                // empty or a string such as "X DESC" from Interface_SortingGrid.
                o_opResult = WebAdminExternalInterfaces.UsageDataFile.List(LocalInstance.ConnectionInfo, o_dataParam,
                pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize),
                pSortExpression);

                if (o_opResult.IsValid)
                {
                    o_Data = (Data)o_opResult.ReturnObject;
                    grdUsageDataFile.DataSource = o_Data.dataTable;
                    grdUsageDataFile.DataBind();
                    this.Wuc_Paginacao1.Paging(o_Data.paging);

                    // The pager is hidden when the page returned no rows, so an empty result shows
                    // no paging links.
                    if (o_Data.dataTable.Rows.Count > 0)
                        Wuc_Paginacao1.Visible = true;
                    else
                        Wuc_Paginacao1.Visible = false;


                }
                else
                {
                    // If the query fails, its error messages are shown in an error modal instead
                    // of rebinding the grid.
                    this.MasterPage.JavaScriptAlert(o_opResult.GetErrorMessages(), EnumTypeModal.Erro);
                }
            }
            else
            {
                // No valid search criteria: the grid and pager are hidden and the matching warning
                // is shown.
                Wuc_Paginacao1.Visible = false;
                grdUsageDataFile.Visible = false;
                // In this branch the filename is always empty, so the all-empty warning appears
                // exactly when both dates are empty. Otherwise exactly one date was given, and the
                // inner branch marks the missing one.
                if (!string.IsNullOrEmpty(this.txtFilename.Text) || (string.IsNullOrEmpty(this.txtStartDate.Text) && string.IsNullOrEmpty(this.txtEndDate.Text)))
                {
                    rqdAllEmpty.Visible = true;
                    rqdEndDate.Visible = false;
                    rqdInitDate.Visible = false;
                    rqdFileName.Visible = false;
                }
                else
                {
                    rqdAllEmpty.Visible = false;
                    if (string.IsNullOrEmpty(this.txtStartDate.Text))
                    {
                        rqdInitDate.Visible = true;
                    }
                    if (string.IsNullOrEmpty(this.txtEndDate.Text))
                    {
                        rqdEndDate.Visible = true;
                    }

                    if (!string.IsNullOrEmpty(this.txtFilename.Text) || (string.IsNullOrEmpty(this.txtStartDate.Text) && string.IsNullOrEmpty(this.txtEndDate.Text)))
                    {
                        rqdFileName.Visible = true;
                    }
                }
            }
        }

        /// <summary>
        /// Métdo para implementar ordenação de colunas.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Interface_SortingGrid(object sender, GridViewSortEventArgs e)
        {
            // Sort direction toggles per column. Clicking column A gives ASC, clicking A again
            // gives DESC, and clicking B afterwards resets to ASC. ViewState keeps the last column
            // and direction across postbacks.
            var sortDirection = "ASC";
            if (ViewState["SortExpression"] != null && ViewState["SortExpression"].ToString() == e.SortExpression)
            {
                //Se está ordenado por tal campo, inverte a classificação: de ascendente para descendente ou vice-e-versa
                if ((SortDirection)ViewState["SortDirection"] == SortDirection.Ascending)
                {
                    sortDirection = "DESC";
                    ViewState["SortDirection"] = SortDirection.Descending;
                }
                else
                {
                    sortDirection = "ASC";
                    ViewState["SortDirection"] = SortDirection.Ascending;
                }

            }
            else
            //Caso seja a primeira vez que vai ser ordenado por este campo. A ordem de classificação será ascendente
            {
                ViewState["SortDirection"] = SortDirection.Ascending;
            }

            // The clicked column is stored after the comparison above, so the next click on it is
            // seen as a repeat.
            ViewState["SortExpression"] = e.SortExpression;

            // Produces the string passed to the search, e.g. "X ASC" for column X.
            var sortExpression = e.SortExpression + " " + sortDirection;

            this.Interface_LoadFileStatusList(sortExpression);
        }
        #endregion Carrega Arquivos

        #region Eventos dos objetos
        /// <summary>
        /// Resets every filter field and warning but does not rerun the search or hide the current
        /// grid. Setting SelectedIndex to -1 clears the dropdown selection so the first item, the
        /// placeholder, shows again.
        /// </summary>
        private void Interface_Clear()
        {
            this.txtStartDate.Text = string.Empty;
            this.txtEndDate.Text = string.Empty;
            this.txtFilename.Text = string.Empty;
            this.ddlDeviceType.SelectedIndex = -1;
            this.ddlTransportProvider.SelectedIndex = -1;
            this.txtDevice.Text = string.Empty;
            this.txtDepot.Text = string.Empty;
            this.lstStatus.SelectedValue = "C";
            this.txtSerial.Text = string.Empty;
            this.txtLocation.Text = string.Empty;
            rqdFileName.Visible = false;
            rqdEndDate.Visible = false;
            rqdInitDate.Visible = false;
            rqdAllEmpty.Visible = false;

        }
        #endregion Eventos dos objetos

        #region Eventos da página
        /// <summary>
        /// Evento de Carregamento da página
        /// </summary>
        private void Interface_LoadPage()
        {
            // Any exception raised while loading is caught below and shown as an error modal
            // instead of an error page.
            try
            {
                // With no session user, a SystemUserSession built from the web admin logon
                // settings is stored in Session under "_SessionUser".
                if (this.SessionUser == null) // se não estiver logado
                {
                    var autenticado = new SystemUserSession(LocalInstance.ConnectionInfo, LocalInstance.ValidatedSettings.WebAdminLogonSettings);
                    Session["_SessionUser"] = autenticado;
                }
                // These flags are set on every request, before LoadHeader runs.
                this.HasGrid = true;
                this.HasMaskedInput = true;
                this.HasCalendar = true;

                this.LoadHeader();

                // Lists are built only on the first request; on postbacks their items and
                // selections come back from postback state, so rebuilding them would lose the
                // user's choices.
                if (Page.IsPostBack == false)
                {
                    LoadComboDeviceTypes();
                    LoadComboTransportProvider();
                    LoadListStatus();
                    LoadListError();
                    // When opened from a link carrying DATE, the back button is hidden and that
                    // day's files are searched at once. Otherwise the empty pager is hidden until
                    // a search runs.
                    if (Request.QueryString["DATE"] != null) // existiu link de carregamento
                    {
                        this.btnBack.Visible = false;
                        this.Interface_LoadFileStatusList(Wuc_Paginacao1.atualpage, string.Empty, Request.QueryString["DATE"]);
                    }
                    else
                    {
                        Wuc_Paginacao1.Visible = false;
                    }
                }
                // Registered on every request, postbacks included, so the client-side status/error
                // field handling runs after each render.
                Page.ClientScript.RegisterStartupScript(this.GetType(), "Javascript", "javascript:handleProcessStatusField();", true);
                
            }
            catch (Exception e)
            {
                this.MasterPage.JavaScriptAlert(e.Message, EnumTypeModal.Erro);
            }
        }

        /// <summary>
        /// Page_Load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {  
            Interface_LoadPage(); 
        }

        /// <summary>
        /// Evento do botão Filtrar
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnFilter_Click(object sender, EventArgs e)
        {
            // Filters using the current pager page and no sort expression.
            this.Interface_LoadFileStatusList();
        }

        /// <summary>
        /// Rewrites cells by fixed position: status in cell 2, error type in cell 4 and size in
        /// cell 5. Changing the grid's column order needs matching index changes here.
        /// </summary>
        protected void grdUsageDataFile_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                string FileSize;
                var row = (System.Data.DataRowView)e.Row.DataItem;

                // Only C and E are translated; any other status value keeps the text the grid
                // bound.
                switch (row[UsageDataFileTd._UDF_STATUS.Name].ToString())
                {
                    case "C": // Sucesso
                        e.Row.Cells[2].Text = GetLocalResourceObject("StatusC").ToString();
                        break;
                    case "E": // Erro
                        e.Row.Cells[2].Text = GetLocalResourceObject("StatusNull").ToString();
                        break;
                }

                // Error codes map to Portuguese labels. NOERROR is matched in upper case, while
                // the filter list sends 'NoError' through UPPER. Unknown codes keep their bound
                // text.
                switch (row[UsageDataFileTd._UDF_ERRORTYPE.Name].ToString())
                {
                    case "Rule":
                        e.Row.Cells[4].Text = "Regras de negócio";
                        break;
                    case "General":
                        e.Row.Cells[4].Text = "Geral";
                        break;
                    case "SQL":
                        e.Row.Cells[4].Text = "Sintáxe SQL";
                        break;
                    case "Structural":
                        e.Row.Cells[4].Text = "Estrutura";
                        break;
                    case "FileAlreadyExists":
                        e.Row.Cells[4].Text = "Arquivo já existente";
                        break;
                    case "NOERROR":
                        e.Row.Cells[4].Text = "Sem erro";
                        break;
                }
                // Converts bytes to kilobytes with one decimal; for example, 2560 bytes gives
                // "2.5", shown as "2.5 Kb". The format follows the current culture, so the decimal
                // separator may differ.
                FileSize = string.Format("{0:0.0}", row[UsageDataFileTd._UDF_FILESIZE.Name].DBToDecimal() / 1024);
                e.Row.Cells[5].Text = FileSize + " Kb";
                
               
            }
        }

        protected void btnClear_Click(object sender, EventArgs e)
        {
            this.Interface_Clear();    
        }

        /// <summary>
        /// Returns to the page whose URL is held in the UrlUDPFileStatus app setting.
        /// </summary>
        protected void btnBack_Click(object sender, EventArgs e)
        {
            Response.Redirect(System.Configuration.ConfigurationSettings.AppSettings["UrlUDPFileStatus"].ToString());
        }
        #endregion Eventos da página

        #region Implementação de Interfaces
        /// <summary>
        /// IPaging callback from the pager. The paging argument is not read: the page comes from
        /// atualpage, and no sort expression is passed.
        /// </summary>
        public void PopulateSource(CYREVIA.Framework.DataBase.Data.Paging paging)
        {
            this.Interface_LoadFileStatusList(Wuc_Paginacao1.atualpage, string.Empty);
        }
        #endregion

    }
}
