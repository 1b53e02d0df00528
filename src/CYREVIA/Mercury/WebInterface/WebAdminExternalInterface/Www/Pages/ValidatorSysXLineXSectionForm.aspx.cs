/*
 * Renders and saves an admin grid that maps each line and line section to a destination line and
 * section for each active validator system. FormatForm runs four list queries in a chain. It then
 * builds an HTML table with one column per validator system, one row per line and a hidden row per
 * section of that line. Each section row holds two text boxes per validator, filled from existing
 * active mappings. On save, Interface_Save reads colon- and semicolon-separated entries from
 * hidLSInputs and sends them in one SaveRegister call, then redraws the grid. Errors from any step
 * are shown through the master page's JavaScript alert instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
using WebAdminExternalInterfaces = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;



namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class ValidatorSysXLineXSectionForm : BaseSeltefenPage
    {
        /// <summary>
        /// Holds the entries that Interface_Save parses: colon-separated records, each with
        /// semicolon-separated fields in the order record id, origin line, origin section,
        /// destination validator system, destination line, destination section.
        /// </summary>
        protected HtmlInputHidden hidLSInputs;
        protected HtmlInputHidden hidIdLineVisible;
        /// <summary>
        /// Rebuilt completely by each FormatForm call; every row and cell is created in code.
        /// </summary>
        protected HtmlTable tabMain;
        protected Button btnSave;
        protected HtmlGenericControl fdsMainForm;

        #region Private Methods
        /// <summary>
        /// Loads
        /// </summary>
        private void Interface_LoadPage()
        {
            // Any exception from the header load or grid build becomes an error alert, so the page
            // still renders.
            try
            {
                // Sets a flag on the base page before LoadHeader runs.
                HasMaskedInput = true;
                LoadHeader();

                // Runs on postbacks as well, so a save request builds the grid here and again
                // after a successful save.
                FormatForm();
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Salva os dados fornecidos.
        /// </summary>
        private void Interface_Save()
        {
            try
            {
                // Collects one field collection per entry that produces a change, so all changes
                // go to SaveRegister in one call.
                List<DataFieldCollection> lstDataFieldRelacionamento = new List<DataFieldCollection>();
                DataFieldCollection drfDataFieldRelacao;

                OperationResult objOperationResult = new OperationResult();

                string[] hidFieldInputs = hidLSInputs.Value.Split(Convert.ToChar(":"));

                foreach (string hidLSInput in hidFieldInputs)
                {
                    drfDataFieldRelacao = new DataFieldCollection();

                    // Each entry needs at least six fields. Fewer causes an index exception, which
                    // the catch turns into an error alert.
                    string[] hidLSFields = hidLSInput.Split(Convert.ToChar(";"));
                    // Only emptiness is tested here, so a destination of "0" (the value FormatForm
                    // puts in boxes with no mapping) still counts as filled and is saved as an
                    // active record.
                    if ((!string.IsNullOrEmpty(hidLSFields[4])) && (!string.IsNullOrEmpty(hidLSFields[5])))
                    {
                        // With an id above zero the existing record is updated. Without one, no id
                        // is sent and SaveRegister receives a new record.
                        if (hidLSFields[0].DBToDecimal() > 0)
                            drfDataFieldRelacao.Add(TableDefinitions.ValidatorSysXLineXSectionTd._VSLS_ID, hidLSFields[0].DBToDecimal());

                        // The origin validator system is always stored as 0; only the destination
                        // side carries a validator system id.
                        drfDataFieldRelacao.Add(TableDefinitions.ValidatorSysXLineXSectionTd._VST_ID_ORIG, 0);
                        drfDataFieldRelacao.Add(TableDefinitions.ValidatorSysXLineXSectionTd._LD_ID_ORIG, hidLSFields[1]);
                        drfDataFieldRelacao.Add(TableDefinitions.ValidatorSysXLineXSectionTd._LS_ID_ORIG, hidLSFields[2]);
                        drfDataFieldRelacao.Add(TableDefinitions.ValidatorSysXLineXSectionTd._VST_ID_DEST, hidLSFields[3]);
                        drfDataFieldRelacao.Add(TableDefinitions.ValidatorSysXLineXSectionTd._LD_ID_DEST, hidLSFields[4]);
                        drfDataFieldRelacao.Add(TableDefinitions.ValidatorSysXLineXSectionTd._LS_ID_DEST, hidLSFields[5]);
                        drfDataFieldRelacao.Add(TableDefinitions.ValidatorSysXLineXSectionTd._VSLS_STATUS, RegStatus.Active);
                        drfDataFieldRelacao.Add(TableDefinitions.ValidatorSysXLineXSectionTd._VSLS_REGDATE, DateTime.Now);
                        drfDataFieldRelacao.Add(TableDefinitions.ValidatorSysXLineXSectionTd._VSLS_REGUSER, this.SessionUser.TruncName);
                        drfDataFieldRelacao.Add(TableDefinitions.ValidatorSysXLineXSectionTd._FL_UPDONLYSTATUS, 0);
                    }
                    else
                    {
                        // A blank destination with an existing id deactivates that record, for
                        // example "12;305;2;4;;". With id 0 nothing is added, and the entry is
                        // dropped by the count check below.
                        if (hidLSFields[0].DBToDecimal() > 0)
                        {
                            drfDataFieldRelacao.Add(TableDefinitions.ValidatorSysXLineXSectionTd._VSLS_ID, hidLSFields[0].DBToDecimal());
                            drfDataFieldRelacao.Add(TableDefinitions.ValidatorSysXLineXSectionTd._VSLS_STATUS, RegStatus.Inactive);
                            drfDataFieldRelacao.Add(TableDefinitions.ValidatorSysXLineXSectionTd._VSLS_REGDATE, DateTime.Now);
                            drfDataFieldRelacao.Add(TableDefinitions.ValidatorSysXLineXSectionTd._VSLS_REGUSER, this.SessionUser.TruncName);
                            // Deactivation sends 1 for this flag (status only), while active saves
                            // send 0 (every field). Keep the pairing if either branch changes.
                            drfDataFieldRelacao.Add(TableDefinitions.ValidatorSysXLineXSectionTd._FL_UPDONLYSTATUS, 1);
                        }
                    }

                    // Entries that added no fields (blank destination, no existing id) are skipped
                    // so SaveRegister never sees empty records.
                    if (drfDataFieldRelacao.Count > 0)
                        lstDataFieldRelacionamento.Add(drfDataFieldRelacao);
                }

                // When no entry produced a change, nothing is saved and no message is shown.
                if (lstDataFieldRelacionamento.Count > 0)
                {
                    objOperationResult = WebAdminExternalInterfaces.ValidatorSysXLineXSection.SaveRegister(LocalInstance.ConnectionInfo, lstDataFieldRelacionamento);

                    if (objOperationResult.IsValid)
                    {
                        // On success the operation messages are shown and the grid is redrawn from
                        // the database, so the boxes reflect the saved state.
                        this.MasterPage.JavaScriptAlert(objOperationResult.GetOperationMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Information);

                        FormatForm();
                    }
                    else
                        this.MasterPage.JavaScriptAlert(objOperationResult.GetErrorMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Error);
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }
        /// <summary>
        /// Builds the mapping grid in tabMain from four lists loaded in a fixed order. Each query
        /// runs only if the one before it succeeded, and objOptRes keeps the last result, so one
        /// error alert at the end covers whichever step failed.
        /// </summary>
        private void FormatForm()
        {
            #region Local variables
            OperationResult objOptRes;
            DataTable dtbValidatorSys = null;
            DataTable dtbTranspProvider = null;
            DataTable dtbLineDetails = null;
            DataTable dtbValidatorSysXLineXSection = null;

            DataRow[] arrLines;
            DataRow[] arrValidatorSys;

            DataFieldCollection drfListFilter;
            #endregion

            #region HTML table rows and cells
            //HTML
            HtmlTableRow rowTable;
            HtmlTableCell cellHTable;
            #endregion

            //Variáveis para controle de exibição das linhas dos provedores x linhas x trechos.
            string strVisibleLineOrigin = string.Empty;
            string strVisibleLineDest = string.Empty;
            // Counts lines rendered so far. It is compared with the provider row count to find the
            // last line.
            decimal dcmLineCounter = 0;
            // Counts section rows within the current line. It resets for each line.
            decimal dcmLineSectionCounter = 0;

            try
            {
                // FormatForm can run twice in one request (page load, then after a save), so the
                // old rows must be cleared or the grid would be duplicated.
                tabMain.Rows.Clear();

                #region Create the header with the destination transport providers name
                drfListFilter = new DataFieldCollection();
                // Only active validator systems are listed; they become the destination columns.
                drfListFilter.Add(TableDefinitions.ValidatorSysTd._VST_STATUS, RegStatus.Active.ToString());

                objOptRes = WebAdminExternalInterfaces.ValidatorSys.List(LocalInstance.ConnectionInfo, drfListFilter);
                if (objOptRes.IsValid)
                    dtbValidatorSys = (DataTable)objOptRes.ReturnObject;
                #endregion

                #region Transport Providers x Trechos
                if (objOptRes.IsValid)
                {
                    drfListFilter = new DataFieldCollection();

                    // Each row of this list is one line, with its id, external code and short
                    // description.
                    objOptRes = TransportProviders.ListTranspProviderXLineSection(LocalInstance.ConnectionInfo);
                    if (objOptRes.IsValid)
                        dtbTranspProvider = (DataTable)objOptRes.ReturnObject;
                }
                #endregion

                #region Lines - detail
                if (objOptRes.IsValid)
                {
                    drfListFilter = new DataFieldCollection();

                    // Section rows, matched to each line by line id further down.
                    objOptRes = WebAdminExternalInterfaces.LineDetails.ListLineXSection(LocalInstance.ConnectionInfo);
                    if (objOptRes.IsValid)
                        dtbLineDetails = (DataTable)objOptRes.ReturnObject;
                }
                #endregion
                
                #region Validator Sys x Lines - details x Line Sections
                if (objOptRes.IsValid)
                {
                    drfListFilter = new DataFieldCollection();
                    // Only active mappings are loaded, so deactivated records never pre-fill the
                    // text boxes.
                    drfListFilter.Add(TableDefinitions.ValidatorSysXLineXSectionTd._VSLS_STATUS, RegStatus.Active.ToString());

                    objOptRes = WebAdminExternalInterfaces.ValidatorSysXLineXSection.List(LocalInstance.ConnectionInfo, drfListFilter);                    
                    if (objOptRes.IsValid)
                        dtbValidatorSysXLineXSection = (DataTable)objOptRes.ReturnObject;
                }
                #endregion

                // Drawing happens only when all four lists loaded; otherwise the table stays empty
                // and the error alert below is shown.
                if (objOptRes.IsValid)
                {
                    #region Create the header with the destination transport providers name
                    rowTable = new HtmlTableRow();

                    cellHTable = new HtmlTableCell();
                    // Column captions come from the page's local resources.
                    cellHTable.InnerText = GetLocalResourceObject("DS_COL_EXTERNAL_CODE").ToString();
                    cellHTable.Attributes.Add("class", "Header");
                    cellHTable.Style.Add("width", "150px");
                    rowTable.Cells.Add(cellHTable);

                    cellHTable = new HtmlTableCell();
                    cellHTable.InnerText = GetLocalResourceObject("DS_COL_LINE_SECTION").ToString();
                    cellHTable.Attributes.Add("class", "Header");
                    cellHTable.Style.Add("width", "200px");
                    rowTable.Cells.Add(cellHTable);

                    //Descrição dos tipos de provedor no cabeçalho
                    arrValidatorSys = dtbValidatorSys.Select(TableDefinitions.ValidatorSysTd._VST_ID.Name + " > 0");

                    // Adds one header cell per validator system. The same array sets the column
                    // order for every row below, so header and body cells line up.
                    foreach (DataRow rowLinh in arrValidatorSys)
                    {
                        cellHTable = new HtmlTableCell();
                        cellHTable.InnerText = rowLinh[TableDefinitions.ValidatorSysTd._VST_DESC.Name].ToString();
                        cellHTable.Attributes.Add("class", "Header");
                        cellHTable.Style.Add("width", "120px");
                        rowTable.Cells.Add(cellHTable);
                    }

                    tabMain.Rows.Add(rowTable);
                    #endregion

                    #region Format the items for the table.
                    // Each pass draws one visible line row followed by that line's hidden section
                    // rows.
                    foreach (DataRow rowTranspProv in dtbTranspProvider.Rows)
                    {
                        rowTable = new HtmlTableRow();
                        dcmLineCounter++;

                        // Picks the section rows that belong to this line. An empty result means
                        // the line has no sections to show.
                        arrLines = dtbLineDetails.Select(TableDefinitions.LineDetailsTd._LD_ID.Name + " = " + rowTranspProv[TableDefinitions.LineDetailsTd._LD_ID.Name].ToString());

                        #region Format the LINE's code and its description.
                        cellHTable = new HtmlTableCell();
                        cellHTable.InnerText = rowTranspProv[TableDefinitions.LineDetailsTd._LD_ID.Name].ToString() + " - " + rowTranspProv[TableDefinitions.LineDetailsTd._LD_EXTCODE.Name].ToString();
                        cellHTable.Style.Add("text-align", "center");
                        cellHTable.Style.Add("background-color", "#F4F4F4");
                        cellHTable.Style.Add("width", "150px");

                        rowTable.Cells.Add(cellHTable);

                        cellHTable = new HtmlTableCell();
                        cellHTable.Style.Add("background-color", "#F4F4F4");
                        cellHTable.Style.Add("width", "200px");

                        // The image carries the line id in its idline attribute. It also carries
                        // tpimg "0" with a pointer cursor when sections exist, or "1" when there
                        // are none.
                        HtmlImage imgVisible = new HtmlImage();
                        HtmlGenericControl divContainer = new HtmlGenericControl("div");
                        divContainer.Style.Add("width", "20px");
                        divContainer.Style.Add("float", "left");
                        imgVisible.Style.Add("width", "15px");
                        imgVisible.Src = "../../../Images/add_correction_16x16_black.gif";
                        imgVisible.Attributes.Add("idline", rowTranspProv[TableDefinitions.LineDetailsTd._LD_ID.Name].ToString());
                        if (arrLines.Length > 0)
                        {
                            imgVisible.Style.Add("cursor", "pointer");
                            imgVisible.Attributes.Add("tpimg", "0");
                        }
                        else
                        {
                            imgVisible.Attributes.Add("tpimg", "1");
                        }
                        divContainer.Controls.Add(imgVisible);
                        cellHTable.Controls.Add(divContainer);

                        //Cria o label e relaciona com o componente.
                        HtmlGenericControl divLabel = new HtmlGenericControl("div");
                        divLabel.Style.Add("width", "160px");
                        divContainer.Style.Add("float", "left");
                        divLabel.InnerText = rowTranspProv[TableDefinitions.LineDetailsTd._LD_DESCSHORT.Name].ToString();

                        cellHTable.Controls.Add(divLabel);

                        rowTable.Cells.Add(cellHTable);
                        #endregion

                        #region Format the validator for the destinations - LINEs.

                        // The line row gets empty cells under each validator column so it spans
                        // the full table width; inputs sit only on section rows.
                        foreach (DataRow rowLinh in arrValidatorSys)
                        {
                            cellHTable = new HtmlTableCell();
                            cellHTable.Style.Add("width", "120px");
                            cellHTable.Style.Add("background-color", "#F4F4F4");
                            rowTable.Cells.Add(cellHTable);
                        }

                        tabMain.Rows.Add(rowTable);
                        #endregion

                        #region Format the sections and the inputs that define the controls for each LINE/Validator system.

                        //SECTIONs
                        dcmLineSectionCounter = 0;
                        foreach (DataRow rowLineSections in arrLines)
                        {
                            rowTable = new HtmlTableRow();
                            // Section rows start hidden and carry the same idline value as their
                            // line's image, which ties them to that line.
                            rowTable.Attributes.Add("idline", rowTranspProv[TableDefinitions.LineDetailsTd._LD_ID.Name].ToString());
                            rowTable.Style.Add("display", "none");

                            dcmLineSectionCounter++;

                            rowTable.Cells.Add(new HtmlTableCell());
                            rowTable.Cells[rowTable.Cells.Count - 1].Style.Add("width", "150px");
                            rowTable.Cells[rowTable.Cells.Count - 1].Style.Add("border-top", "0px");
                            // The bottom border of the first cell is dropped on every section row
                            // except the last section of the last line. Example: with 3 lines and
                            // 2 sections on the third, section 1 gives 2 > 1 (dropped) and section
                            // 2 gives 3 > 3 and 2 > 2, both false (kept).
                            if ((dtbTranspProvider.Rows.Count > dcmLineCounter) || (arrLines.Length > dcmLineSectionCounter))
                                rowTable.Cells[rowTable.Cells.Count - 1].Style.Add("border-bottom", "0px");

                            cellHTable = new HtmlTableCell();
                            cellHTable.InnerText = rowLineSections[TableDefinitions.LineSectionsTd._LS_DESC.Name].ToString();
                            cellHTable.Style.Add("width", "200px");
                            cellHTable.Style.Add("padding-left", "23px");
                            rowTable.Cells.Add(cellHTable);

                            //ITEMs
                            foreach (DataRow rowType in arrValidatorSys)
                            {
                                cellHTable = new HtmlTableCell();

                                // Filters the active mappings by origin line, origin section and
                                // destination validator system. The ids are put into the
                                // expression as numbers.
                                strVisibleLineOrigin = TableDefinitions.ValidatorSysXLineXSectionTd._LD_ID_ORIG.Name + " = " + rowTranspProv[TableDefinitions.LineDetailsTd._LD_ID.Name].ToString() + " AND " +
                                                        TableDefinitions.ValidatorSysXLineXSectionTd._LS_ID_ORIG.Name + " = " + rowLineSections[TableDefinitions.LineSectionsTd._LS_ID.Name].ToString() + " AND " +
                                                        TableDefinitions.ValidatorSysXLineXSectionTd._VST_ID_DEST.Name + " = " + rowType[TableDefinitions.ValidatorSysTd._VST_ID.Name].ToString();

                                // If several mappings match, only the first one is used to fill
                                // the boxes.
                                DataRow[] arrValidatorSysLinks = dtbValidatorSysXLineXSection.Select(strVisibleLineOrigin);

                                HtmlGenericControl divLabelLD = new HtmlGenericControl("label");
                                divLabelLD.InnerText = "LN:";
                                divLabelLD.Style.Add("float", "left");
                                divLabelLD.Style.Add("width", "auto");
                                divLabelLD.Style.Add("margin-left", "0");
                                divLabelLD.Style.Add("margin-right", "0.1em");
                                divLabelLD.Style.Add("margin-top", "0.2em");
                                cellHTable.Controls.Add(divLabelLD);

                                HtmlInputText txtLDValue = new HtmlInputText();
                                txtLDValue.Style.Add("width", "36%");
                                txtLDValue.Style.Add("text-align", "center");
                                // The destination line box allows up to 5 characters; the section
                                // box below allows 2.
                                txtLDValue.Attributes.Add("maxlength", "5");
                                txtLDValue.Attributes.Add("title", GetLocalResourceObject("LineFieldTitle").ToString());

                                // With no mapping the box shows "0". Interface_Save then treats
                                // that as a filled value, not a blank one.
                                if (arrValidatorSysLinks.Length > 0)
                                    txtLDValue.Value = arrValidatorSysLinks[0][TableDefinitions.ValidatorSysXLineXSectionTd._LD_ID_DEST.Name].ToString();
                                else
                                    txtLDValue.Value = 0.ToString();

                                // The ldvalue attribute holds origin line, origin section and
                                // validator system for this box.
                                txtLDValue.Attributes.Add("ldvalue", rowTranspProv[TableDefinitions.LineSectionsTd._LD_ID.Name].ToString() + ";" + rowLineSections[TableDefinitions.LineSectionsTd._LS_ID.Name].ToString() + ";" + rowType[TableDefinitions.ValidatorSysTd._VST_ID.Name].ToString());
                                cellHTable.Controls.Add(txtLDValue);

                                HtmlGenericControl divLabelLS = new HtmlGenericControl("label");
                                divLabelLS.InnerText = "LS:";
                                divLabelLS.Style.Add("float", "left");
                                divLabelLS.Style.Add("width", "auto");
                                divLabelLS.Style.Add("margin-left", "0.85em");
                                divLabelLS.Style.Add("margin-right", "0.1em");
                                divLabelLS.Style.Add("margin-top", "0.2em");
                                cellHTable.Controls.Add(divLabelLS);

                                HtmlInputText txtLSValue = new HtmlInputText();
                                txtLSValue.Style.Add("width", "20%");
                                txtLSValue.Style.Add("text-align", "center");
                                txtLSValue.Attributes.Add("maxlength", "2");

                                string strHiddenValue;
                                if (arrValidatorSysLinks.Length > 0)
                                {
                                    txtLSValue.Value = arrValidatorSysLinks[0][TableDefinitions.ValidatorSysXLineXSectionTd._LS_ID_DEST.Name].ToString();
                                    // The existing record id goes first in lsvalue, so the
                                    // attribute matches the first four fields that Interface_Save
                                    // reads: id, origin line, origin section, validator system.
                                    strHiddenValue = arrValidatorSysLinks[0][TableDefinitions.ValidatorSysXLineXSectionTd._VSLS_ID.Name].ToString();
                                }
                                else
                                {
                                    txtLSValue.Value = 0.ToString();
                                    // Id 0 marks a cell with no stored mapping. On save that leads
                                    // to an insert, or to no change if the boxes are blank.
                                    strHiddenValue = "0";
                                }

                                txtLSValue.Attributes.Add("tpvalue", "LS");
                                txtLSValue.Attributes.Add("lsvalue", strHiddenValue + ";" + rowTranspProv[TableDefinitions.LineSectionsTd._LD_ID.Name].ToString() + ";" + rowLineSections[TableDefinitions.LineSectionsTd._LS_ID.Name].ToString() + ";" + rowType[TableDefinitions.ValidatorSysTd._VST_ID.Name].ToString());
                                txtLSValue.Attributes.Add("title", GetLocalResourceObject("SectionFieldTitle").ToString());
                                cellHTable.Controls.Add(txtLSValue);

                                cellHTable.Style.Add("width", "120px");
                                cellHTable.Style.Add("padding-left", "5px");
                                cellHTable.Style.Add("padding-right", "4px");
                                rowTable.Cells.Add(cellHTable);
                            }

                            tabMain.Rows.Add(rowTable);
                        }

                        #endregion
                    }

                    // Width is 370px for the two fixed columns plus 121px per validator column;
                    // for example, 3 validator systems give 370 + 363 = 733px.
                    tabMain.Style.Add("width", ((370) + (arrValidatorSys.Length * 121)).ToString() + "px");
                    #endregion
                }

                // objOptRes holds the first failed result, because later queries are skipped, so
                // this alert shows that step's errors.
                if (!objOptRes.IsValid)
                    this.MasterPage.JavaScriptAlert(objOptRes.GetErrorMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }
        #endregion
        
        #region Protected Methods
        /// <summary>
        /// Runs on every request, including the postback from btnSave, and before btnSave_Click.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            this.Interface_LoadPage();
        }

        /// <summary>
        /// Saves the grid entries and, on success, redraws the grid a second time in the same
        /// request.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            this.Interface_Save();
        }
        #endregion

    }
}
