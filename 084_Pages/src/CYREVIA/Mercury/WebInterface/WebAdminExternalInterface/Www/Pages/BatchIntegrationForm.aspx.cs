/*
 * Code-behind for a Web Forms page that searches line integrations in batch by filter and shows
 * the results in an editable grid. Page_Load runs InterfaceLoadPage on every request. On the first
 * load only, it fills the filter combos and reads the RequestGroup query value, which picks the
 * origin and destination kinds and hides the panels that do not apply. The Execute button runs
 * GetBatchIntegration, which builds a DataFieldCollection from the filter controls and calls
 * LineIntegration.GetBatchIntegration. It maps each returned row to an IntegrationMatrixItemJSON,
 * writes all items as JSON keyed by SeqId into a hidden field, and binds the same list to the
 * grid. While binding, RowCreated regroups the header cells and RowDataBound fills each row's
 * dropdowns from the gTimeGroups and gValueType tables, which must be loaded before the grid is
 * bound.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using System.Web.Script.Serialization;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class BatchIntegrationForm : BaseIntegrationForm
    {
        /// <summary>
        /// tabela de grupos de tempo
        /// </summary>
        private System.Data.DataTable gTimeGroups;

        /// <summary>
        /// tabela de tipos de tarifas para integração
        /// </summary>
        private System.Data.DataTable gValueType;


        #region Eventos

        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, postbacks included, so the lookup setup and the application
            // list are rebuilt before any button handler runs.
            InterfaceLoadPage();
        }


        protected void btnExecute_Click(object sender, EventArgs e)
        {
            // Each click queries the data again and rebinds the grid; earlier results are not kept
            // on the server between requests.
            GetBatchIntegration();
        }

        protected void btnClear_Click(object sender, EventArgs e)
        {
            // Resets the filter controls and hides the grid along with the JSON data behind it.
            ClearForm();
        }


        /// <summary>
        /// Configura as linhas da grid e preenche as colunas ddl  
        /// </summary>
        /// <param name="sender">Controle que gera o evento</param> 
        /// <param name="e">GridViewRowEventArgs</param> 
        protected void grdBatchIntegrations_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            //Header Grid
            if (e.Row.RowType == DataControlRowType.Header)
            {
                // The header template must contain a CheckBox with the id chkAll, or the cast
                // fails; the box starts checked on every bind.
                CheckBox chkAll = (CheckBox)e.Row.FindControl("chkAll");

                // The grid's rendered ClientID is passed so the client function ChangeStatusAll
                // can find the grid's rows whatever naming container wraps it.
                chkAll.Attributes.Add("onclick", "ChangeStatusAll(this, '" + grdBatchIntegrations.ClientID + "')");

                chkAll.Checked = true;
            }

            //Body Grid
            if (e.Row.RowType == DataControlRowType.DataRow && e.Row.DataItem != null)
            {
                // Data rows keep all their cells, because only the header row loses cells in
                // RowCreated, so index 13 here is still the 14th column from the markup.
                e.Row.Cells[13].Style.Add("width", "40px");

                // DataItem is an IntegrationMatrixItemJSON because GetBatchIntegration binds a
                // List of them. The seqid attribute on the row is the same SeqId that keys the
                // dictionary serialized into hidIntegrationMatrixItemJSONList, which lets a row be
                // paired with its JSON entry.
                IntegrationMatrixItemJSON lNewInsert = (IntegrationMatrixItemJSON)e.Row.DataItem;
                e.Row.Attributes.Add("seqid", lNewInsert.SeqId.ToString());
                e.Row.Attributes.Add("editstatus", lNewInsert.EditStatus.ToString());

                // This local variable hides the page field of the same name, so in this block
                // ddlTimeGroups is the row's own dropdown, not the filter combo. gTimeGroups must
                // already be filled, which GetBatchIntegration does before DataBind. Once the list
                // is bound, setting SelectedValue to a LITG_ID missing from the active time groups
                // throws ArgumentOutOfRangeException.
                DropDownList ddlTimeGroups = (DropDownList)e.Row.FindControl("grd_ddlTimeGroups");
                ddlTimeGroups.DataValueField = LineIntegTimeGroupsTd._LITG_ID.Name;
                ddlTimeGroups.DataTextField = LineIntegTimeGroupsTd._LITG_DESC.Name;
                ddlTimeGroups.DataSource = gTimeGroups;
                ddlTimeGroups.DataBind();
                ddlTimeGroups.SelectedValue = lNewInsert.LITG_ID;

                // The same local variable is reused for the row's fare-type dropdown, bound to
                // gValueType; the row's LIVT_ID must be among the active value types.
                ddlTimeGroups = (DropDownList)e.Row.FindControl("grd_ddlTypeFare");
                ddlTimeGroups.DataValueField = LineIntegrationValueTypeTd._LIVT_ID.Name;
                ddlTimeGroups.DataTextField = LineIntegrationValueTypeTd._LIVT_DESC.Name;
                ddlTimeGroups.DataSource = gValueType;
                ddlTimeGroups.DataBind();
                ddlTimeGroups.SelectedValue = lNewInsert.LIVT_ID;

                // Shows id and description together, for example id 10 with description "North"
                // gives "10 | North".
                e.Row.Cells[0].Text = lNewInsert.LI_ORIG_ID + " | " + lNewInsert.LI_ORIG_DESC;
                e.Row.Cells[1].Text = lNewInsert.LI_DEST_ID + " | " + lNewInsert.LI_DEST_DESC;
                // Direction codes other than "0", "1" or "2" make GetDirectionDesc return an empty
                // string, so the cell is left blank.
                e.Row.Cells[2].Text = GetDirectionDesc(lNewInsert.LI_ORIG_DIR);
                e.Row.Cells[3].Text = GetDirectionDesc(lNewInsert.LI_DEST_DIR);
                // Integration type codes other than "0" and "1" give an empty cell.
                e.Row.Cells[8].Text = GetIntegrationTypeDesc(lNewInsert.LI_INTEG_TYPE);
                // LID_DATE is already a dd/MM/yyyy string built in GetBatchIntegration.
                // Convert.ToDateTime parses it with the current thread culture, so the round trip
                // depends on that culture reading the day before the month.
                e.Row.Cells[12].Text = Convert.ToDateTime(lNewInsert.LID_DATE).ToString("dd/MM/yyyy");
            }
        }

        /// <summary>
        /// Configura as colunas da grid e seta seus respectivos tooltips  
        /// </summary>
        /// <param name="sender">Controle que gera o evento</param> 
        /// <param name="e">GridViewRowEventArgs</param> 
        protected void grdBatchIntegrations_RowCreated(object sender, GridViewRowEventArgs e)
        {
            // RowCreated runs each time rows are created, including when the grid is rebuilt on a
            // postback, so the header is regrouped on every rebuild. The cells at indexes 4 and 6
            // become two-column group headers, and the cells they now cover (5 and 7) are removed.
            if (e.Row.RowType == DataControlRowType.Header)
            {
                // The cell's own header text is cleared so that only the three labels added below
                // render in it.
                e.Row.Cells[4].Text = string.Empty;

                // The first label spans the full width as the group title. The next two, each 49%
                // wide, sit side by side under it: the SE label floats right and the SS label
                // floats left. Tooltips come from the Title attribute, upper-cased.
                Label lLabelHeader = new Label();
                lLabelHeader.Text = GetLocalResourceObject("HeaderColumnLI_ORIG_SECTION.HeaderText").ToString();
                lLabelHeader.Attributes.Add("Title", GetLocalResourceObject("HeaderColumnLI_ORIG_SECTION_Title").ToString().ToUpper());
                lLabelHeader.Style.Add("width", "100%");
                lLabelHeader.Style.Add("float", "left");
                e.Row.Cells[4].Controls.Add(lLabelHeader);

                lLabelHeader = new Label();
                lLabelHeader.Text = GetLocalResourceObject("HeaderColumnLI_ORIG_SECTION_SE").ToString();
                lLabelHeader.Attributes.Add("Title", GetLocalResourceObject("HeaderColumnLI_ORIG_SECTION_SE_Title").ToString().ToUpper());
                lLabelHeader.Style.Add("width", "49%");
                lLabelHeader.Style.Add("float", "right");
                e.Row.Cells[4].Controls.Add(lLabelHeader);

                lLabelHeader = new Label();
                lLabelHeader.Text = GetLocalResourceObject("HeaderColumnLI_ORIG_SECTION_SS").ToString();
                lLabelHeader.Attributes.Add("Title", GetLocalResourceObject("HeaderColumnLI_ORIG_SECTION_SS_Title").ToString().ToUpper());
                lLabelHeader.Style.Add("width", "49%");
                lLabelHeader.Style.Add("float", "left");
                e.Row.Cells[4].Controls.Add(lLabelHeader);

                // With a span of 2, this header cell sits over data columns 4 and 5, so original
                // header cell 5 has to go.
                e.Row.Cells[4].ColumnSpan = 2;

                // Same layout for the second group, which sits over data columns 6 and 7.
                e.Row.Cells[6].Text = string.Empty;

                lLabelHeader = new Label();
                lLabelHeader.Text = GetLocalResourceObject("HeaderColumnLI_DEST_SECTION.HeaderText").ToString();
                lLabelHeader.Attributes.Add("Title", GetLocalResourceObject("HeaderColumnLI_DEST_SECTION_Title").ToString().ToUpper());
                lLabelHeader.Style.Add("width", "100%");
                lLabelHeader.Style.Add("float", "left");
                e.Row.Cells[6].Controls.Add(lLabelHeader);

                lLabelHeader = new Label();
                lLabelHeader.Text = GetLocalResourceObject("HeaderColumnLI_DEST_SECTION_SE").ToString();
                lLabelHeader.Attributes.Add("Title", GetLocalResourceObject("HeaderColumnLI_DEST_SECTION_SE_Title").ToString().ToUpper());
                lLabelHeader.Style.Add("width", "49%");
                lLabelHeader.Style.Add("float", "right");
                e.Row.Cells[6].Controls.Add(lLabelHeader);

                lLabelHeader = new Label();
                lLabelHeader.Text = GetLocalResourceObject("HeaderColumnLI_DEST_SECTION_SS").ToString();
                lLabelHeader.Attributes.Add("Title", GetLocalResourceObject("HeaderColumnLI_DEST_SECTION_SS_Title").ToString().ToUpper());
                lLabelHeader.Style.Add("width", "49%");
                lLabelHeader.Style.Add("float", "left");
                e.Row.Cells[6].Controls.Add(lLabelHeader);

                e.Row.Cells[6].ColumnSpan = 2;

                // Cell 7 is removed before cell 5 on purpose. Removing 5 first would shift the old
                // cell 7 to index 6, and RemoveAt(7) would then delete the old cell 8. After both
                // removals, every old index n of 8 or more becomes n - 2.
                e.Row.Cells.RemoveAt(7);
                e.Row.Cells.RemoveAt(5);

                // The indexes from here on are the shifted ones. For example, header index 6 is
                // old cell 8, which lines up with data cell 8, filled with the integration type in
                // RowDataBound. Header index 10 is old cell 12, the date column.
                e.Row.Cells[0].Attributes.Add("Title", GetLocalResourceObject("HeaderColumnLI_ORIG_LIID_Title").ToString().ToUpper());
                e.Row.Cells[1].Attributes.Add("Title", GetLocalResourceObject("HeaderColumnLI_DEST_LIID_Title").ToString().ToUpper());
                e.Row.Cells[2].Attributes.Add("Title", GetLocalResourceObject("HeaderColumnLI_ORIG_DIR_Title").ToString().ToUpper());
                e.Row.Cells[3].Attributes.Add("Title", GetLocalResourceObject("HeaderColumnLI_DEST_DIR_Title").ToString().ToUpper());

                e.Row.Cells[6].Attributes.Add("Title", GetLocalResourceObject("HeaderColumnLI_INTEG_TYPE_Title").ToString().ToUpper());
                e.Row.Cells[7].Attributes.Add("Title", GetLocalResourceObject("HeaderColumnLIVT_ID_Title").ToString().ToUpper());
                e.Row.Cells[8].Attributes.Add("Title", GetLocalResourceObject("HeaderColumnLITG_ID_Title").ToString().ToUpper());
                e.Row.Cells[9].Attributes.Add("Title", GetLocalResourceObject("HeaderColumnLI_INTEG_TIME_Title").ToString().ToUpper());
                e.Row.Cells[10].Attributes.Add("Title", GetLocalResourceObject("HeaderColumnLID_DATE_Title").ToString().ToUpper());
                e.Row.Cells[11].Attributes.Add("Title", GetLocalResourceObject("HeaderColumnLI_INTEG_TIME_Title").ToString().ToUpper());
                e.Row.Cells[12].Attributes.Add("Title", GetLocalResourceObject("HeaderColumnAPP_ISS_ID_Title").ToString().ToUpper());
                e.Row.Cells[13].Attributes.Add("Title", GetLocalResourceObject("HeaderColumnAPP_ID_Title").ToString().ToUpper());
                e.Row.Cells[14].Attributes.Add("Title", GetLocalResourceObject("HeaderColumnLI_INTEG_VALUE_Title").ToString().ToUpper());
            }
        }
        #endregion Eventos

        /// <summary>
        /// Preenche os combos e demais informações da página.
        /// Configura layout da página de acordo com o tipo de integração.
        /// </summary>
        private void InterfaceLoadPage()
        {
            this.HasCalendar = true;
            this.HasMaskedInput = true;
            this.HasLookup = true;
            this.HasGrid = true;
            this.HasJQueryAlert = true;

            //Carregar Header
            this.LoadHeader();

            //Adicionar nosso próprio JavaScript           
            MasterPage.AddJavaScript("IntegrationForm/BatchIntegrationForm.js");
            MasterPage.AddJavaScript("jquery/js/jquery.price_format.1.3.js");

            //Adicionar nosso próprio CSS
            MasterPage.AddCSS(MasterPage.SkinFolder + "/BatchIntegrationForm.css");

            #region Parametrização dos Lookup Controls

            //Parametrização da linha destino origem.
            srcDestinyLine._Description = "Linha Destino";
            // These lookup settings are applied on every request, before the postback branch below
            // calls LoadFilter or Clear on the same controls.
            srcDestinyLine._Enabled = true;
            srcDestinyLine._Class = "LineMT";
            srcDestinyLine._Method = "Search";
            srcDestinyLine._Namespace = "CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces";
            srcDestinyLine._AssemblyName = "WebAdminExternalInterfaces";
            srcDestinyLine._ClassHidId = "hidDestinyLine";
            srcDestinyLine._ClassTxtSearch = "txtDestinyLine";

            //Parametrização da linha origem.
            srcOriginLine._Description = "Linha";
            srcOriginLine._Enabled = true;
            srcOriginLine._Class = "LineMT";
            srcOriginLine._Method = "Search";
            srcOriginLine._Namespace = "CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces";
            srcOriginLine._AssemblyName = "WebAdminExternalInterfaces";
            srcOriginLine._ClassHidId = "hidLine";
            srcOriginLine._ClassTxtSearch = "txtLine";

            #endregion

            #region Carregar combo's

            //Parametros para listagem de grupos
            DataFieldCollection lParams;
            // Only active line groups are listed. The one table feeds both the origin and
            // destination group combos.
            lParams = new DataFieldCollection();
            lParams.Add(LineGroupsTd._LG_STATUS, RegStatus.Active);

            System.Data.DataTable gdtLineGroups = (DataTable)LineGroups.List(LocalInstance.ConnectionInfo, lParams).ReturnObject;

            // This runs outside the IsPostBack check. ListItem attributes are not kept in view
            // state, so refilling the hidden combo on every request keeps the iss_id attribute on
            // each option after a postback.
            LoadComboApplications();

            if (!IsPostBack)
            {
                // The four section boxes start disabled. They are enabled only further down, when
                // the ENABLE_SECTION_INTEG parameter equals "1". The Enabled state then carries
                // over postbacks through view state.
                txtDestinySection.Enabled = false;
                txtDestinySectionExit.Enabled = false;
                txtOriginSection.Enabled = false;
                txtOriginSectionExit.Enabled = false;

                // ConfigElements must run before the search: it stores RequestGroup in
                // hidRequestGroup, which GetBatchIntegration later splits. The panels it hides
                // stay hidden on postbacks through view state.
                ConfigElements();
                LoadComboIssuer();
                LoadComboTransportProvider();
                LoadComboLineGroups(ddlOriginLineGroups, gdtLineGroups);
                LoadComboLineGroups(ddlDestinyLineGroups, gdtLineGroups);
                LoadComboIntegrationGroups();
                LoadComboIntegrationType();
                LoadComboTimeGroups();
                LoadComboValueType();
                LoadComboDirection(this.ddlDestinyDirection);
                LoadComboDirection(this.ddlOriginDirection);

                // These hidden fields pass localized texts to the page's client script.
                hidMessageNoRecords.Value = GetLocalResourceObject("MessageNoRecords").ToString();
                hidDescMessageAll.Value = GetLocalResourceObject("MessageAll").ToString();

                OperationResult lResult = Select.SystemParameter("VTWEB", "ENABLE_SECTION_INTEG", LocalInstance.ConnectionInfo);

                // ReturnObject is read only when IsValid is true. A failed lookup or any value
                // other than "1" leaves the section boxes disabled.
                if (lResult.IsValid && lResult.ReturnObject.ToString() == "1")
                {
                    txtDestinySection.Enabled = true;
                    txtDestinySectionExit.Enabled = true;
                    txtOriginSection.Enabled = true;
                    txtOriginSectionExit.Enabled = true;
                }
            }
            else
            {
                // On a postback, each lookup reloads its filter for the selected id, or resets
                // when nothing is selected.
                if (!String.IsNullOrEmpty(srcDestinyLine._IdSelected))
                {
                    srcDestinyLine.LoadFilter();
                }
                else
                {
                    srcDestinyLine.Clear();
                }

                if (!String.IsNullOrEmpty(srcOriginLine._IdSelected))
                {
                    srcOriginLine.LoadFilter();
                }
                else
                {
                    srcOriginLine.Clear();
                }
            }

            #endregion Carregar combos

            divInstruct.InnerHtml = GetLocalResourceObject("divInstructContent").ToString();
        }

        /// <summary>
        /// Converte o Dictionary<string, IntegrationMatrixItemJSON> recebido em string e seta a informação no campo hidIntegrationMatrixItemJSONList.
        /// Para referência: http://msdn.microsoft.com/en-us/library/bb412178(v=vs.85).aspx
        /// </summary>
        /// <param name="pDictIntegrationMatrixItemJSON">Dictionary para ser convertido</param>
        private void LoadIntegrationListHidden(Dictionary<string, IntegrationMatrixItemJSON> pDictIntegrationMatrixItemJSON)
        {
            // The dictionary is keyed by SeqId, so the JSON is an object whose property names are
            // the SeqIds, for example {"1":{...},"2":{...}}. JavaScriptSerializer refuses output
            // longer than its MaxJsonLength, which defaults to 2097152 characters. That error is
            // caught below and shown as an alert, and the hidden field keeps its previous value.
            string lIntegrationMatrixItemJSON = string.Empty;

            try
            {
                JavaScriptSerializer js = new JavaScriptSerializer();

                lIntegrationMatrixItemJSON = js.Serialize(pDictIntegrationMatrixItemJSON);

                //Hidden com a lista de Itens de Integração
                hidIntegrationMatrixItemJSONList.Value = lIntegrationMatrixItemJSON;
            }
            catch (Exception e)
            {
                // Serialization errors are reported to the user instead of being thrown, and the
                // caller goes on to bind the grid anyway.
                MasterPage.JavaScriptAlert(e.Message);
            }
        }

        /// <summary>
        /// Realiza busca das integrações possíveis e preenche a grade com o resultado.
        /// </summary>
        private void GetBatchIntegration()
        {
            OperationResult lResult;
            DataFieldCollection lParams;
            List<IntegrationMatrixItemJSON> lIntegrationMatrixItem;
            Dictionary<string, IntegrationMatrixItemJSON> lDictIntegrationMatrixItemJSON;
            System.Data.DataTable gdtBatchIntegration;

            int lOrigSectionStart = 0;
            int lOrigSectionStop = 0;
            int lDestSectionStart = 0;
            int lDestSectionStop = 0;

            string[] lRequestGroupCode;
            string lOriginCode;
            string lDestinyCode;

            try
            {
                #region Preenche a tabela de grupos tempos

                // Both tables are loaded before the grid is bound, because DataBind raises
                // RowDataBound, which binds each row's dropdowns to gTimeGroups and gValueType.
                // The fields start out empty on each request, since each request gets a new page
                // instance.
                lParams = new DataFieldCollection();
                lParams.Add(LineIntegTimeGroupsTd._LITG_STATUS, RegStatus.Active.ToString());

                gTimeGroups = (System.Data.DataTable)LineIntegTimeGroups.List(LocalInstance.ConnectionInfo, lParams).ReturnObject;
                #endregion

                #region Preenche a tabela de tipos de tarifas

                lParams = new DataFieldCollection();
                lParams.Add(LineIntegrationValueTypeTd._LIVT_STATUS, RegStatus.Active.ToString());

                gValueType = (System.Data.DataTable)LineIntegrationValueType.List(LocalInstance.ConnectionInfo, lParams).ReturnObject;
                #endregion

                // hidRequestGroup holds a code such as "INXGL": splitting on 'X' gives "IN" as the
                // origin code and "GL" as the destination code. If the value is empty, the split
                // gives one element and reading index 1 throws, which the catch below turns into
                // an alert.
                lRequestGroupCode = hidRequestGroup.Value.Split('X');
                lOriginCode = lRequestGroupCode[0];
                lDestinyCode = lRequestGroupCode[1];

                #region Geração da tabela de itens com base no filtro
                lParams = new DataFieldCollection();

                // The line range is sent only when both bounds are filled; a single bound on its
                // own is ignored.
                if (!string.IsNullOrEmpty(txtLineFrom.Text) && !string.IsNullOrEmpty(txtLineTo.Text))
                {
                    lParams.Add(LineIntegrationTd._ORIG_START_ID, txtLineFrom.Text);
                    lParams.Add(LineIntegrationTd._ORIG_END_ID, txtLineTo.Text);
                }
                // "-1" is the value of the placeholder item that the LoadCombo methods add, and it
                // means no filter on that field.
                if (ddlTransportProvider.SelectedValue != "-1")
                {
                    lParams.Add(LineIntegrationTd._ORIG_TP_ID, ddlTransportProvider.SelectedValue);
                }
                // An empty id, when the matching panel's control has no selection, means no origin
                // filter is sent.
                if (!string.IsNullOrEmpty(GetOriginId(lOriginCode)))
                {
                    lParams.Add(LineIntegrationTd._ORIG_ID, GetOriginId(lOriginCode));
                }
                if (!string.IsNullOrEmpty(GetDestinyId(lDestinyCode)))
                {
                    lParams.Add(LineIntegrationTd._DEST_ID, GetDestinyId(lDestinyCode));
                }
                if (ddlOriginDirection.SelectedValue != "-1")
                {
                    lParams.Add(LineIntegrationTd._LI_ORIG_DIR, ddlOriginDirection.SelectedValue);
                }
                if (ddlDestinyDirection.SelectedValue != "-1")
                {
                    lParams.Add(LineIntegrationTd._LI_DEST_DIR, ddlDestinyDirection.SelectedValue);
                }
                // A section box that is empty or not an integer sends 0. For example, "abc" fails
                // TryParse and sends 0, while "3" sends 3. The result rows show 0 as the
                // MessageAll text.
                if (!string.IsNullOrEmpty(txtOriginSection.Text) && int.TryParse(txtOriginSection.Text, out lOrigSectionStart))
                {
                    lParams.Add(LineIntegrationTd._LI_ORIG_SECTION, lOrigSectionStart);
                }
                else
                {
                    lParams.Add(LineIntegrationTd._LI_ORIG_SECTION, 0);
                }
                if (!string.IsNullOrEmpty(txtOriginSectionExit.Text) && int.TryParse(txtOriginSectionExit.Text, out lOrigSectionStop))
                {
                    lParams.Add(LineIntegrationTd._LI_ORIG_SECTIONEXIT, lOrigSectionStop);
                }
                else
                {
                    lParams.Add(LineIntegrationTd._LI_ORIG_SECTIONEXIT, 0);
                }
                if (!string.IsNullOrEmpty(txtDestinySection.Text) && int.TryParse(txtDestinySection.Text, out lDestSectionStart))
                {
                    lParams.Add(LineIntegrationTd._LI_DEST_SECTION, lDestSectionStart);
                }
                else
                {
                    lParams.Add(LineIntegrationTd._LI_DEST_SECTION, 0);
                }
                if (!string.IsNullOrEmpty(txtDestinySectionExit.Text) && int.TryParse(txtDestinySectionExit.Text, out lDestSectionStop))
                {
                    lParams.Add(LineIntegrationTd._LI_DEST_SECTIONEXIT, lDestSectionStop);
                }
                else
                {
                    lParams.Add(LineIntegrationTd._LI_DEST_SECTIONEXIT, 0);
                }
                if (ddlIssuer.SelectedValue != "-1")
                {
                    lParams.Add(LineIntegrationTd._ISS_ID, ddlIssuer.SelectedValue);
                }
                // The application filter comes from the hidden field, not from ddlApplications, so
                // only what the client wrote there is used.
                if (!string.IsNullOrEmpty(hidSelectedApplication.Value))
                {
                    lParams.Add(LineIntegrationTd._APP_ID, hidSelectedApplication.Value);
                }
                if (ddlIntegrationType.SelectedValue != "-1")
                {
                    lParams.Add(LineIntegrationTd._LI_INTEG_TYPE, ddlIntegrationType.SelectedValue);
                }
                if (ddlIntegrationTypeFare.SelectedValue != "-1")
                {
                    lParams.Add(LineIntegrationTd._LIVT_ID, ddlIntegrationTypeFare.SelectedValue);
                }
                // The date, time and value are passed on as the raw text typed in the boxes, with
                // no parsing here.
                if (!string.IsNullOrEmpty(txtIntegrationTerm.Text))
                {
                    lParams.Add(LineIntegrationTd._LID_DATE, txtIntegrationTerm.Text);
                }
                if (ddlTimeGroups.SelectedValue != "-1")
                {
                    lParams.Add(LineIntegTimeGroupsTd._LITG_ID, ddlTimeGroups.SelectedValue);
                }
                if (!string.IsNullOrEmpty(txtTime.Text))
                {
                    lParams.Add(LineIntegrationTd._LI_INTEG_TIME, txtTime.Text);
                }
                // An empty value box sends "0", just as ClearForm resets the box to "0".
                if (!string.IsNullOrEmpty(txtValue.Text))
                {
                    lParams.Add(LineIntegrationTd._LI_INTEG_VALUE, txtValue.Text);
                }
                else
                {
                    lParams.Add(LineIntegrationTd._LI_INTEG_VALUE, "0");
                }
                // The whole request code, for example "GLXLI", is also sent, next to the origin
                // and destination ids taken from it.
                lParams.Add(LineIntegrationTd._INTEG_CODE, hidRequestGroup.Value);

                lResult = LineIntegration.GetBatchIntegration(LocalInstance.ConnectionInfo, lParams);

                if (lResult.IsValid)
                {
                    gdtBatchIntegration = (System.Data.DataTable)lResult.ReturnObject;

                    #region Geração da List que vai ser usada para popular a Grid.
                    // Each DataRow becomes one item, in table order. A section value that is empty
                    // or "0" is replaced by the MessageAll text, so 0 shows as that text and 5
                    // stays "5". Direction and integration type descriptions come from resource
                    // keys built from the code, such as Direction_1. LITG_DESC is taken from the
                    // filter combo's current selection for every row, not from the row's own time
                    // group. SEQID and EDITSTATUS are read by literal column name.
                    lIntegrationMatrixItem = gdtBatchIntegration.AsEnumerable().ToList().ConvertAll<IntegrationMatrixItemJSON>(delegate(DataRow lTable)
                    {
                        return new IntegrationMatrixItemJSON
                        {
                            LI_ORIG_ID = lTable[LineIntegrationTd._ORIG_ID.Name].ToString(),
                            LI_ORIG_DESC = lTable[LineIntegrationTd._ORIG_DESC.Name].ToString(),
                            LI_ORIG_TYPE = lTable[LineIntegrationTd._LI_ORIG_TYPE.Name].ToString(),
                            LI_DEST_ID = lTable[LineIntegrationTd._DEST_ID.Name].ToString(),
                            LI_DEST_DESC = lTable[LineIntegrationTd._DEST_DESC.Name].ToString(),
                            LI_DEST_TYPE = lTable[LineIntegrationTd._LI_DEST_TYPE.Name].ToString(),
                            LI_ORIG_DIR = lTable[LineIntegrationTd._LI_ORIG_DIR.Name].ToString(),
                            LI_ORIG_DIR_DESC = GetLocalResourceObject("Direction_" + lTable[LineIntegrationTd._LI_ORIG_DIR.Name].ToString()).ToString(),
                            LI_DEST_DIR = lTable[LineIntegrationTd._LI_DEST_DIR.Name].ToString(),
                            LI_DEST_DIR_DESC = GetLocalResourceObject("Direction_" + lTable[LineIntegrationTd._LI_DEST_DIR.Name].ToString()).ToString(),
                            LI_ORIG_SECTION = ((lTable[LineIntegrationTd._LI_ORIG_SECTION.Name].ToString() == string.Empty) || (lTable[LineIntegrationTd._LI_ORIG_SECTION.Name].ToString() == "0")) ? GetLocalResourceObject("MessageAll").ToString() : lTable[LineIntegrationTd._LI_ORIG_SECTION.Name].ToString(),
                            LI_ORIG_SECTIONEXIT = ((lTable[LineIntegrationTd._LI_ORIG_SECTIONEXIT.Name].ToString() == string.Empty) || (lTable[LineIntegrationTd._LI_ORIG_SECTIONEXIT.Name].ToString() == "0")) ? GetLocalResourceObject("MessageAll").ToString() : lTable[LineIntegrationTd._LI_ORIG_SECTIONEXIT.Name].ToString(),
                            LI_DEST_SECTION = ((lTable[LineIntegrationTd._LI_DEST_SECTION.Name].ToString() == string.Empty) || (lTable[LineIntegrationTd._LI_DEST_SECTION.Name].ToString() == "0")) ? GetLocalResourceObject("MessageAll").ToString() : lTable[LineIntegrationTd._LI_DEST_SECTION.Name].ToString(),
                            LI_DEST_SECTIONEXIT = ((lTable[LineIntegrationTd._LI_DEST_SECTIONEXIT.Name].ToString() == string.Empty) || (lTable[LineIntegrationTd._LI_DEST_SECTIONEXIT.Name].ToString() == "0")) ? GetLocalResourceObject("MessageAll").ToString() : lTable[LineIntegrationTd._LI_DEST_SECTIONEXIT.Name].ToString(),
                            APP_ISS_ID = lTable[LineIntegrationTd._ISS_ID.Name].ToString(),
                            APP_ISS_DESC = lTable[IssuerTd._ISS_DESCSHORT.Name].ToString(),
                            APP_ID = lTable[LineIntegrationTd._APP_ID.Name].ToString(),
                            APP_DESC = lTable[ApplicationTd._APP_DESCSHORT.Name].ToString(),
                            LI_INTEG_TYPE = lTable[LineIntegrationTd._LI_INTEG_TYPE.Name].ToString(),
                            LI_INTEG_TYPE_DESC = GetLocalResourceObject("IntegrationType_" + lTable[LineIntegrationTd._LI_INTEG_TYPE.Name].ToString()).ToString(),
                            LIVT_ID = lTable[LineIntegrationTd._LIVT_ID.Name].ToString(),
                            LID_DATE = ((DateTime)lTable[LineIntegrationTd._LID_DATE.Name].DBToDateTime()).ToString("dd/MM/yyyy"),
                            LITG_ID = lTable[LineIntegTimeGroupsTd._LITG_ID.Name].ToString(),
                            LITG_DESC = ddlTimeGroups.SelectedItem.Text,
                            LI_INTEG_TIME = lTable[LineIntegrationTd._LI_INTEG_TIME.Name].ToString(),
                            LI_INTEG_VALUE = lTable[LineIntegrationTd._LI_INTEG_VALUE.Name].ToString(),

                            SeqId = lTable["SEQID"].ToString(),
                            EditStatus = Convert.ToInt32(lTable["EDITSTATUS"])
                        };
                    });

                    // ToDictionary throws ArgumentException if two rows share a SeqId. The catch
                    // below then shows the message, and neither the hidden JSON nor the grid is
                    // updated.
                    lDictIntegrationMatrixItemJSON = lIntegrationMatrixItem.AsEnumerable().ToDictionary(lSeqId => lSeqId.SeqId, lIntegrationMatrixItemJSON => lIntegrationMatrixItemJSON);
                    LoadIntegrationListHidden(lDictIntegrationMatrixItemJSON);
                    #endregion

                    // The list is bound rather than the DataTable, so RowDataBound receives
                    // IntegrationMatrixItemJSON items; binding raises RowCreated and RowDataBound
                    // for each row.
                    grdBatchIntegrations.DataSource = lIntegrationMatrixItem;
                    grdBatchIntegrations.DataBind();
                    grdBatchIntegrations.Visible = true;
                }
                else
                {
                    // On an invalid result the grid keeps whatever it showed before.
                    MasterPage.JavaScriptAlert(lResult.GetErrorMessages());
                }
                #endregion
            }
            catch (Exception e)
            {
                MasterPage.JavaScriptAlert(e.Message);
            }
        }

        /// <summary>
        /// Obtém o DestId de acordo com o código da operação : LI ou GL
        /// </summary>
        /// <param name="pDestCode">Código da operação</param>
        /// <returns>DestId a ser utilizado</returns>
        private string GetDestinyId(string pDestCode)
        {
            string lDestId = string.Empty;

            // Only "LI" (a single line from the lookup) and "GL" (a line group) give a destination
            // id. Any other code returns an empty string, so no destination filter is sent.
            switch (pDestCode)
            {
                case "LI":
                    if (!string.IsNullOrEmpty(srcDestinyLine._IdSelected))
                    {
                        lDestId = srcDestinyLine._IdSelected;
                    }
                    break;
                case "GL":
                    if (ddlDestinyLineGroups.SelectedValue != "-1")
                    {
                        lDestId = ddlDestinyLineGroups.SelectedValue;
                    }
                    break;
            }

            return lDestId;
        }

        /// <summary>
        /// Obtém o OrigId de acordo com o código da operação : LI, GL, IN e GI
        /// </summary>
        /// <param name="pOrigCode">Código de operação</param>
        /// <returns>OrigId a ser utilizado</returns>
        private string GetOriginId(string pOrigCode)
        {
            string lOrigId = string.Empty;

            // The four origin kinds each read the control that ConfigElements left visible for
            // that code: the line lookup, the line group combo, the free-text integration line box
            // or the integration group combo. Unknown codes return an empty string.
            switch (pOrigCode)
            {
                case "LI":
                    if (!string.IsNullOrEmpty(srcOriginLine._IdSelected))
                    {
                        lOrigId = srcOriginLine._IdSelected;
                    }
                    break;
                case "GL":
                    if (ddlOriginLineGroups.SelectedValue != "-1")
                    {
                        lOrigId = ddlOriginLineGroups.SelectedValue;
                    }
                    break;
                case "IN":
                    if (!string.IsNullOrEmpty(txtOriginLineIntegration.Text))
                    {
                        lOrigId = txtOriginLineIntegration.Text;
                    }
                    break;
                case "GI":
                    if (ddlOriginLineIntegrationGroups.SelectedValue != "-1")
                    {
                        lOrigId = ddlOriginLineIntegrationGroups.SelectedValue;
                    }
                    break;

            }

            return lOrigId;
        }

        /// <summary>
        /// Obtém a descrição do campo Direção.
        /// </summary>
        /// <param name="pDirection">Direção a ser utilizada.</param>
        /// <returns>Descrição do campo direção.</returns>
        private string GetDirectionDesc(string pDirection)
        {
            string lResult = string.Empty;

            // Uses the same "0", "1" and "2" keys that LoadComboDirection puts in the direction
            // combos. Any other value returns an empty string.
            switch (pDirection)
            {
                case "0":
                    lResult = GetLocalResourceObject("Direction_0").ToString();
                    break;
                case "1":
                    lResult = GetLocalResourceObject("Direction_1").ToString();
                    break;
                case "2":
                    lResult = GetLocalResourceObject("Direction_2").ToString();
                    break;
            }

            return lResult;
        }

        /// <summary>
        /// Obtém a descrição do campo Tipo de Integração.
        /// </summary>
        /// <param name="pIntegrationType">Tipo de integração a ser utilizada.</param>
        /// <returns>Descrição do campo Tipo de Integração.</returns>
        private string GetIntegrationTypeDesc(string pIntegrationType)
        {
            string lResult = string.Empty;

            // Only "0" and "1" have descriptions, the same keys as in LoadComboIntegrationType.
            // Other values give an empty string.
            switch (pIntegrationType)
            {
                case "0":
                    lResult = GetLocalResourceObject("IntegrationType_0").ToString();
                    break;
                case "1":
                    lResult = GetLocalResourceObject("IntegrationType_1").ToString();
                    break;
            }

            return lResult;
        }

        /// <summary>
        /// Limpa os campos do formulário.
        /// </summary>
        private void ClearForm()
        {
            srcDestinyLine.Clear();
            srcOriginLine.Clear();
            // The direction combos hold only the keys 0, 1 and 2, with no "-1" item, so they are
            // reset to the first direction.
            ddlDestinyDirection.SelectedValue = "0";
            ddlOriginDirection.SelectedValue = "0";
            ddlTransportProvider.SelectedValue = "-1";
            ddlIssuer.SelectedValue = "-1";
            ddlApplications.SelectedValue = "-1";
            ddlIntegrationType.SelectedValue = "0";
            ddlTimeGroups.SelectedValue = "-1";
            // The section boxes are set to "0", which GetBatchIntegration sends as 0, the same as
            // an empty box.
            txtDestinySection.Text = "0";
            txtDestinySectionExit.Text = "0";
            txtOriginSection.Text = "0";
            txtOriginSectionExit.Text = "0";
            txtLineFrom.Text = string.Empty;
            txtLineTo.Text = string.Empty;
            txtIntegrationTerm.Text = string.Empty;
            txtTime.Text = string.Empty;
            txtValue.Text = "0";

            //Daqui para baixo os comandos são necessários para fazer o rebuild do UpdatePanel.
            hidIntegrationMatrixItemJSONList.Value = string.Empty;
            hidSelectedApplication.Value = string.Empty;
            // Binding a null source empties the grid's rows. Clearing the JSON hidden field as
            // well leaves no data from the previous search on the client.
            grdBatchIntegrations.DataSource = null;
            grdBatchIntegrations.Visible = false;

            grdBatchIntegrations.DataBind();
        }

        #region LoadCombo

        /// <summary>
        /// Faz a carga do combo de Administradoras
        /// </summary>
        private void LoadComboIssuer()
        {
            System.Data.DataTable lIssuers;

            DataFieldCollection lParams = new DataFieldCollection();
            lParams.Add(IssuerTd._ISS_STATUS, RegStatus.Active.ToString());
            lIssuers = (DataTable)Issuer.List(lParams, LocalInstance.ConnectionInfo).ReturnObject;

            // Items are cleared first, and AppendDataBoundItems keeps the "-1" placeholder added
            // before DataBind. The placeholder stays at index 0, with the active issuers after it.
            ddlIssuer.Items.Clear();
            ddlIssuer.AppendDataBoundItems = true;
            ddlIssuer.DataTextField = IssuerTd._ISS_DESCSHORT.Name;
            ddlIssuer.DataValueField = IssuerTd._ISS_ID.Name;

            ddlIssuer.Items.Add(new ListItem(GetLocalResourceObject("OptionSelectEmpty").ToString(), "-1"));

            ddlIssuer.DataSource = lIssuers;
            ddlIssuer.DataBind();
        }

        /// <summary>
        /// Utiliza o DataTable com todas as aplicações para preencher um combo escondido.
        /// </summary>
        private void LoadComboApplications()
        {
            // The hidden combo is cleared and refilled on every call, because Page_Load calls this
            // on each request and AppendDataBoundItems would otherwise let items build up.
            ddlHiddenApplications.Items.Clear();
            ddlHiddenApplications.AppendDataBoundItems = true;
            ddlHiddenApplications.DataTextField = ApplicationTd._APP_DESCSHORT.Name;
            ddlHiddenApplications.DataValueField = ApplicationTd._APP_ID.Name;
            ListItem liItem;

            DataFieldCollection lParams = new DataFieldCollection();
            lParams.Add(ApplicationTd._APP_STATUS, RegStatus.Active.ToString());
            DataTable lTable = (DataTable)Applications.ListApplications(LocalInstance.ConnectionInfo, lParams).ReturnObject;

            foreach (DataRow lLine in lTable.Rows)
            {
                // Each option carries its application's issuer id in an iss_id attribute, pairing
                // every application with its issuer in the rendered markup.
                liItem = new ListItem(lLine[ApplicationTd._APP_DESCSHORT.Name].ToString(), lLine[ApplicationTd._APP_ID.Name].ToString());
                liItem.Attributes.Add("iss_id", lLine[ApplicationTd._ISS_ID.Name].ToString());
                ddlHiddenApplications.Items.Add(liItem);
            }
        }

        /// <summary>
        /// Fazer a carga do combo de Empresa de Operação
        /// </summary>
        private void LoadComboTransportProvider()
        {
            // Unlike the other combos, the provider list is read without a status filter
            // parameter.
            System.Data.DataTable lTransportProviders = (DataTable)TransportProviders.LoadCombo(LocalInstance.ConnectionInfo).ReturnObject;

            ddlTransportProvider.Items.Clear();
            ddlTransportProvider.AppendDataBoundItems = true;
            ddlTransportProvider.DataTextField = TransportProvidersTd._TP_NAMEONCARD.Name;
            ddlTransportProvider.DataValueField = TransportProvidersTd._TP_ID.Name;

            ddlTransportProvider.Items.Add(new ListItem(GetLocalResourceObject("OptionSelectEmpty").ToString(), "-1"));

            ddlTransportProvider.DataSource = lTransportProviders;
            ddlTransportProvider.DataBind();
        }

        /// <summary>
        /// Fazer a carga do combo de Grupo de Integração
        /// </summary>
        private void LoadComboIntegrationGroups()
        {
            System.Data.DataTable lIntegrationGroups;
            DataFieldCollection lParams = new DataFieldCollection();

            lParams.Add(LineIntegrationGroupsTd._LIG_STATUS, RegStatus.Active.ToString());
            lIntegrationGroups = (DataTable)LineIntegrationGroups.List(LocalInstance.ConnectionInfo, lParams).ReturnObject;

            // Only the origin side has an integration group combo, which matches the "GI" case
            // that exists only in GetOriginId.
            ddlOriginLineIntegrationGroups.Items.Clear();
            ddlOriginLineIntegrationGroups.AppendDataBoundItems = true;
            ddlOriginLineIntegrationGroups.DataTextField = LineIntegrationGroupsTd._LIG_DESC.Name;
            ddlOriginLineIntegrationGroups.DataValueField = LineIntegrationGroupsTd._LIG_ID.Name;

            ddlOriginLineIntegrationGroups.Items.Add(new ListItem(GetLocalResourceObject("OptionSelectEmpty").ToString(), "-1"));

            ddlOriginLineIntegrationGroups.DataSource = lIntegrationGroups;
            ddlOriginLineIntegrationGroups.DataBind();
        }

        /// <summary>
        /// Faz a carga do combo de Grupos de Linha
        /// </summary>
        /// <param name="pDropDownList">Combo a ser preenchido.</param>        
        /// <param name="pDataTable">Datatable de onde deve ser consultado o preenchimento do combo.</param> 
        private void LoadComboLineGroups(DropDownList pDropDownList, System.Data.DataTable pDataTable)
        {
            // Called once for each of the two group combos with the same table; clearing first
            // keeps the placeholder and rows from being duplicated.
            pDropDownList.Items.Clear();
            pDropDownList.AppendDataBoundItems = true;
            pDropDownList.DataTextField = LineGroupsTd._LG_DESC.Name;
            pDropDownList.DataValueField = LineGroupsTd._LG_ID.Name;

            pDropDownList.Items.Add(new ListItem(GetLocalResourceObject("OptionSelectEmpty").ToString(), "-1"));

            pDropDownList.DataSource = pDataTable;
            pDropDownList.DataBind();
        }

        /// <summary>
        /// Fazer a carga do combo de Grupo de Tempo
        /// </summary>
        private void LoadComboTimeGroups()
        {
            System.Data.DataTable lTimeGroups;
            DataFieldCollection lParams = new DataFieldCollection();
            lParams.Add(LineIntegTimeGroupsTd._LITG_STATUS, RegStatus.Active.ToString());

            lTimeGroups = (DataTable)LineIntegTimeGroups.List(LocalInstance.ConnectionInfo, lParams).ReturnObject;

            ddlTimeGroups.Items.Clear();
            ddlTimeGroups.AppendDataBoundItems = true;
            ddlTimeGroups.DataTextField = LineIntegTimeGroupsTd._LITG_DESC.Name;
            ddlTimeGroups.DataValueField = LineIntegTimeGroupsTd._LITG_ID.Name;

            // The "-1" placeholder uses the select-all text; GetBatchIntegration treats "-1" as no
            // time group filter.
            ddlTimeGroups.Items.Add(new ListItem(GetLocalResourceObject("OptionSelectAll_GroupTI").ToString(), "-1"));

            ddlTimeGroups.DataSource = lTimeGroups;
            ddlTimeGroups.DataBind();
        }

        /// <summary>
        /// Fazer a carga do combo de Tipo de Tarifa
        /// </summary>
        private void LoadComboValueType()
        {
            System.Data.DataTable lValueType;
            DataFieldCollection lParams = new DataFieldCollection();
            lParams.Add(LineIntegrationValueTypeTd._LIVT_STATUS, RegStatus.Active.ToString());

            lValueType = (DataTable)LineIntegrationValueType.List(LocalInstance.ConnectionInfo, lParams).ReturnObject;

            // No "-1" placeholder is added here and AppendDataBoundItems is not set, so DataBind
            // replaces the items and the first active fare type starts out selected.
            ddlIntegrationTypeFare.Items.Clear();
            ddlIntegrationTypeFare.DataTextField = LineIntegrationValueTypeTd._LIVT_DESC.Name;
            ddlIntegrationTypeFare.DataValueField = LineIntegrationValueTypeTd._LIVT_ID.Name;

            ddlIntegrationTypeFare.DataSource = lValueType;
            ddlIntegrationTypeFare.DataBind();
        }

        /// <summary>
        /// Preenche o combo Tipo de Integração.
        /// </summary>
        private void LoadComboIntegrationType()
        {
            // The Dictionary entries are KeyValuePair values, so "Key" becomes each option's value
            // and "Value" its text. This runs only on the first load, so AppendDataBoundItems does
            // not add duplicate entries.
            ddlIntegrationType.DataTextField = "Value";
            ddlIntegrationType.DataValueField = "Key";
            Dictionary<string, string> lDictionary = new Dictionary<string, string>();

            ddlIntegrationType.AppendDataBoundItems = true;
            lDictionary.Add("0", GetLocalResourceObject("IntegrationType_0").ToString());
            lDictionary.Add("1", GetLocalResourceObject("IntegrationType_1").ToString());

            ddlIntegrationType.DataSource = lDictionary;
            ddlIntegrationType.DataBind();
        }

        /// <summary>
        /// Fills a direction combo with the keys 0, 1 and 2 and their resource texts, the same keys
        /// GetDirectionDesc maps; no placeholder is added.
        /// </summary>
        private void LoadComboDirection(DropDownList pDropDownList)
        {
            pDropDownList.DataTextField = "Value";
            pDropDownList.DataValueField = "Key";
            Dictionary<string, string> lDictionary = new Dictionary<string, string>();

            lDictionary.Add("0", GetLocalResourceObject("Direction_0").ToString());
            lDictionary.Add("1", GetLocalResourceObject("Direction_1").ToString());
            lDictionary.Add("2", GetLocalResourceObject("Direction_2").ToString());

            pDropDownList.DataSource = lDictionary;
            pDropDownList.DataBind();
        }

        #endregion

        #region Config Elements

        /// <summary>
        /// Configura os campos da página de acordo com o tipo da integração em questão.
        /// </summary>
        private void ConfigElements()
        {
            try
            {
                // RequestGroup is required. It is copied into hidRequestGroup so that later
                // postbacks, which no longer go through this method, still know the integration
                // kind. If it is missing, only an alert is shown and hidRequestGroup stays empty.
                if ((Request.QueryString["RequestGroup"] != null) && (!String.IsNullOrEmpty(Request.QueryString["RequestGroup"].ToString())))
                {
                    hidRequestGroup.Value = Request.QueryString["RequestGroup"].ToString();

                    // Each known code hides four of the six origin and destination panels, leaving
                    // one origin panel and one destination panel. An unknown code matches no case,
                    // so every panel stays visible while the code is still stored.
                    switch (hidRequestGroup.Value)
                    {
                        case "LIXLI":
                            ConfigureLIXLI();
                            break;
                        case "LIXGL":
                            ConfigureLIXGL();
                            break;
                        case "GLXGL":
                            ConfigureGLXGL();
                            break;
                        case "GLXLI":
                            ConfigureGLXLI();
                            break;
                        case "INXLI":
                            ConfigureINXLI();
                            break;
                        case "INXGL":
                            ConfigureINXGL();
                            break;
                        case "GIXLI":
                            ConfigureGIXLI();
                            break;
                        case "GIXGL":
                            ConfigureGIXGL();
                            break;
                    }
                }
                else
                {
                    MasterPage.JavaScriptAlert("A página não foi chamada corretamente. Parâmetro RequestGroup é obrigatório");
                }
            }
            catch (Exception e)
            {
                MasterPage.JavaScriptAlert(e.Message);
            }
        }

        /// <summary>
        /// Linha x Linha
        /// </summary>
        private void ConfigureLIXLI()
        {
            // Leaves divOriginLine and divDestinyLine visible, the controls GetOriginId and
            // GetDestinyId read for "LI".
            divDestinyGroupLine.Visible = false;
            divOriginLineGroup.Visible = false;
            divOriginLineIntegrationGroup.Visible = false;
            divOriginLineIntegration.Visible = false;
        }

        /// <summary>
        /// Linha x Grupo de Linha
        /// </summary>
        private void ConfigureLIXGL()
        {
            // Leaves divOriginLine and divDestinyGroupLine visible.
            divDestinyLine.Visible = false;
            divOriginLineGroup.Visible = false;
            divOriginLineIntegrationGroup.Visible = false;
            divOriginLineIntegration.Visible = false;
        }

        /// <summary>
        /// Grupo de Linha x Grupo de Linha
        /// </summary>
        private void ConfigureGLXGL()
        {
            // Leaves divOriginLineGroup and divDestinyGroupLine visible.
            divDestinyLine.Visible = false;
            divOriginLine.Visible = false;
            divOriginLineIntegrationGroup.Visible = false;
            divOriginLineIntegration.Visible = false;
        }

        /// <summary>
        /// Grupo de Linha x Linha
        /// </summary>
        private void ConfigureGLXLI()
        {
            // Leaves divOriginLineGroup and divDestinyLine visible.
            divDestinyGroupLine.Visible = false;
            divOriginLine.Visible = false;
            divOriginLineIntegrationGroup.Visible = false;
            divOriginLineIntegration.Visible = false;
        }

        /// <summary>
        /// Linha da Integração x Linha
        /// </summary>
        private void ConfigureINXLI()
        {
            // Leaves divOriginLineIntegration, the text box read for "IN", and divDestinyLine
            // visible.
            divDestinyGroupLine.Visible = false;
            divOriginLine.Visible = false;
            divOriginLineGroup.Visible = false;
            divOriginLineIntegrationGroup.Visible = false;
        }

        /// <summary>
        /// Linha da Integração x Grupo de Linha
        /// </summary>
        private void ConfigureINXGL()
        {
            // Leaves divOriginLineIntegration and divDestinyGroupLine visible.
            divDestinyLine.Visible = false;
            divOriginLine.Visible = false;
            divOriginLineGroup.Visible = false;
            divOriginLineIntegrationGroup.Visible = false;
        }

        /// <summary>
        /// Grupo de Integração x Linha
        /// </summary>
        private void ConfigureGIXLI()
        {
            // Leaves divOriginLineIntegrationGroup, the combo read for "GI", and divDestinyLine
            // visible.
            divDestinyGroupLine.Visible = false;
            divOriginLine.Visible = false;
            divOriginLineGroup.Visible = false;
            divOriginLineIntegration.Visible = false;
        }

        /// <summary>
        /// Grupo de Integração x Grupo de Linha
        /// </summary>
        private void ConfigureGIXGL()
        {
            // Leaves divOriginLineIntegrationGroup and divDestinyGroupLine visible.
            divDestinyLine.Visible = false;
            divOriginLine.Visible = false;
            divOriginLineGroup.Visible = false;
            divOriginLineIntegration.Visible = false;
        }

        #endregion
    }

}
