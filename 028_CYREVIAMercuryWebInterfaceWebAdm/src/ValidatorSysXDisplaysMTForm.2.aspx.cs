/*
 * Lets a user set, for each active destination display and each active system, one or more cells
 * holding an app id and an origin display code, with all the grid's state kept in one hidden
 * string. FormatForm reads active systems, displays and mappings, draws one row per display with
 * two boxes per system column, and serializes stored mappings into hidVsDm as colon-separated
 * lines of the form "dest;system=app|origin;app|origin". On save, Interface_Save splits that
 * string, turns each line into field collections through GetValuesLine and GetValuesColumn, and
 * groups them by destination. A group is folded into one row without a system when its origin
 * checks and CoversAllSystems allow, and the full list goes to ValidatorSysXDisplaysMT.Save. After
 * any save attempt the grid is rebuilt, but the posted string is put back into the hidden field.
 */
using System;
using System.Data;
using System.Collections.Generic;

using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;

using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using System.Web.SessionState;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages {

    public partial class ValidatorSysXDisplaysMTForm : BaseSeltefenPage, IRequiresSessionState {

        #region Page events

        /// <summary>
        /// Delegates to Interface_LoadPage, which draws the grid only on the first request; on a
        /// postback the table is redrawn only where Interface_Save calls FormatForm.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e) {

            this.Interface_LoadPage();

        }

        /// <summary>
        /// Runs the whole parse, group and save sequence on the string the browser posted in
        /// hidVsDm.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e) {

            this.Interface_Save();

        }

        #endregion

        #region Form events

        /// <summary>
        /// Sets HasMaskedInput and loads the header on every request, and builds the grid and
        /// hidden string only on the first request; any exception becomes an error alert instead of
        /// propagating.
        /// </summary>
        private void Interface_LoadPage() {

            try {

                HasMaskedInput = true;

                LoadHeader();

                // SE NAO FOR POSTBACK
                if (!Page.IsPostBack) {

                    // FormatForm clears and refills hidVsDm, so running it on a postback here
                    // would replace the posted string before btnSave_Click reads it.
                    this.FormatForm();

                }

            }
            catch (Exception ex) {

                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);

            }
        }

        /// <summary>
        /// Turns the posted hidden string into the list of rows to save. Lines must arrive grouped
        /// by destination: a group is closed and checked only when the destination code changes,
        /// and the last group is closed after the loop. An invalid line stops parsing, and nothing
        /// is saved unless the last result is valid.
        /// </summary>
        private void Interface_Save() {

            // Collects the finished rows of every closed destination group; this is the list Save
            // receives.
            List<DataFieldCollection> sens = new List<DataFieldCollection>();

            string valuesAux = hidVsDm.Value;

            try {

                // Holds the result of the latest GetValuesLine call, which decides both the break
                // below and whether Save runs.
                OperationResult operationResult = new OperationResult();

                // cens holds the collections of the current line, conts those of the open
                // destination group, and vdmCodeDestAux the destination code of that group, empty
                // before the first line.
                List<DataFieldCollection> cens = new List<DataFieldCollection>();
                List<DataFieldCollection> conts = new List<DataFieldCollection>();
                string vdmCodeDestAux = string.Empty;

                if (valuesAux.Split(':').Length > 0) {

                    // Each line is "dest;system=cells" for one grid cell; empty pieces, such as
                    // from a leading, trailing or doubled colon, are skipped.
                    foreach (string line in hidVsDm.Value.Split(':')) {

                        if (string.IsNullOrEmpty(line))
                            continue;

                        // On an invalid line the loop stops, and the group still in conts is
                        // neither checked nor saved, since the closing block after the loop
                        // requires a valid result.
                        operationResult = this.GetValuesLine(line);
                        if (!operationResult.IsValid)
                            break;

                        cens = (List<DataFieldCollection>)operationResult.ReturnObject;

                        // A line whose destination differs, compared as text and read from its
                        // first collection, closes the previous group.
                        if (vdmCodeDestAux != cens[0][TableDefinitions.ValidatorSysXDisplaysMTTd._VDM_CODE_DEST].ToString()) {

                            // The empty-code test skips closing on the very first line, when no
                            // previous group exists yet.
                            if (conts.Count > 0 && !string.IsNullOrEmpty(vdmCodeDestAux)) {
                                string vdmCodeOrigAux = string.Empty;
                                bool isFind = true;

                                // Checks every collection of the group; isFind stays true only if
                                // no cell is blank and every cell has an origin display, no app,
                                // and the same origin as the cells before it.
                                for (int i = 0; i < conts.Count; i++) {

                                    // A cell with neither app nor origin is blank: it is dropped,
                                    // and i = -1 restarts the scan at index 0 after the increment,
                                    // since RemoveAt shifts later items down. Example: cells "|5",
                                    // "|", "|5" lose the middle one and the scan starts over on
                                    // two items.
                                    if (!conts[i].ContainsKey(TableDefinitions.ValidatorSysXDisplaysMTTd._VDM_CODE_ORIG) &&
                                        !conts[i].ContainsKey(TableDefinitions.ValidatorSysXDisplaysMTTd._APP_ID_ORIG))
                                    {
                                        isFind = false;
                                        conts.RemoveAt(i);
                                        i = -1;
                                    }
                                    else if (!conts[i].ContainsKey(TableDefinitions.ValidatorSysXDisplaysMTTd._VDM_CODE_ORIG) ||
                                             conts[i].ContainsKey(TableDefinitions.ValidatorSysXDisplaysMTTd._APP_ID_ORIG))
                                    {
                                        // Reached exactly when the cell has an app, because the
                                        // first test already took cells with neither, so a group
                                        // holding any app cell is saved per system.
                                        isFind = false;
                                    }
                                    else
                                    {

                                        // Compares with the origin of the previous valid cell; the
                                        // empty test lets the first cell set the value. Example:
                                        // origins 5, 5, 6 clear isFind at the third cell.
                                        if (vdmCodeOrigAux != conts[i][TableDefinitions.ValidatorSysXDisplaysMTTd._VDM_CODE_ORIG].ToString() &&
                                            !string.IsNullOrEmpty(vdmCodeOrigAux))
                                        {
                                            isFind = false;
                                        }

                                        // After the scan this is the last origin seen, which is
                                        // the shared origin whenever isFind is still true.
                                        vdmCodeOrigAux = conts[i][TableDefinitions.ValidatorSysXDisplaysMTTd._VDM_CODE_ORIG].ToString();

                                    }
                                }

                                // When every active system has cells for the destination and every
                                // cell carries the same origin display and no app, all its rows are
                                // replaced by one row without ISS_ID_ORIG, which applies to all
                                // systems. Example: dest 3 with
                                // cells "|5" under both systems becomes a single row dest 3,
                                // origin 5.
                                if (isFind && this.CoversAllSystems(conts)) {
                                    // The destination is read before conts is replaced, since the
                                    // new list no longer holds the old collections.
                                    decimal vdmCodeDestUpd = (decimal)conts[0][TableDefinitions.ValidatorSysXDisplaysMTTd._VDM_CODE_DEST].DBToDecimal();
                                    conts = new List<DataFieldCollection>();
                                    DataFieldCollection updCk = new DataFieldCollection();
                                    updCk.Add(TableDefinitions.ValidatorSysXDisplaysMTTd._VDM_CODE_DEST, vdmCodeDestUpd);
                                    updCk.Add(TableDefinitions.ValidatorSysXDisplaysMTTd._FL_UPDONLYSTATUS, 0);
                                    updCk.Add(TableDefinitions.ValidatorSysXDisplaysMTTd._VSDM_STATUS, RegStatus.Active.ToString());
                                    updCk.Add(TableDefinitions.ValidatorSysXDisplaysMTTd._VSDM_REGDATE, DateTime.Now);
                                    updCk.Add(TableDefinitions.ValidatorSysXDisplaysMTTd._VSDM_REGUSER, SessionUser.TruncName.Trim());
                                    updCk.Add(TableDefinitions.ValidatorSysXDisplaysMTTd._VDM_CODE_ORIG, vdmCodeOrigAux.DBToDecimal());
                                    conts.Add(updCk);
                                }

                                // Adds either the single folded row or the group's per-system rows
                                // with blank cells removed.
                                sens.AddRange(conts);

                                // Opens an empty group; the current line's collections are added
                                // right after this block.
                                conts = new List<DataFieldCollection>();

                            }

                            // Set only after the old group is closed, so the comparison above
                            // always sees the previous destination.
                            vdmCodeDestAux = cens[0][TableDefinitions.ValidatorSysXDisplaysMTTd._VDM_CODE_DEST].ToString();

                        }
                        // Every line's collections join the open group, whether or not the line
                        // began a new destination.
                        conts.AddRange((List<DataFieldCollection>)operationResult.ReturnObject);

                    }

                    // Closes the last group, which no destination change would close; after a
                    // break this is skipped and the error is shown below.
                    if (operationResult.IsValid && conts.Count > 0 && !string.IsNullOrEmpty(vdmCodeDestAux)) {

                        string vdmCodeOrigAux = string.Empty;
                        bool isFind = true;

                        // Same checks as inside the loop: blank cells are dropped, and an app cell
                        // or a differing origin clears isFind.
                        for (int i = 0; i < conts.Count; i++) {

                            if (!conts[i].ContainsKey(TableDefinitions.ValidatorSysXDisplaysMTTd._VDM_CODE_ORIG) &&
                                 !conts[i].ContainsKey(TableDefinitions.ValidatorSysXDisplaysMTTd._APP_ID_ORIG)) {

                                isFind = false;
                                conts.RemoveAt(i);
                                i = -1;
                            }
                            else if (!conts[i].ContainsKey(TableDefinitions.ValidatorSysXDisplaysMTTd._VDM_CODE_ORIG) ||
                                     conts[i].ContainsKey(TableDefinitions.ValidatorSysXDisplaysMTTd._APP_ID_ORIG)) {
                                isFind = false;
                            }
                            else {

                                if (vdmCodeOrigAux != conts[i][TableDefinitions.ValidatorSysXDisplaysMTTd._VDM_CODE_ORIG].ToString() &&
                                    !string.IsNullOrEmpty(vdmCodeOrigAux)) {

                                        isFind = false;
                                }

                                vdmCodeOrigAux = conts[i][TableDefinitions.ValidatorSysXDisplaysMTTd._VDM_CODE_ORIG].ToString();

                            }
                        }

                        // If any active system has no cell in this group, CoversAllSystems returns
                        // false and the per-system rows are kept as they are, even when their
                        // origins agree.
                        if (isFind && this.CoversAllSystems(conts)) {
                            decimal vdmCodeDestUpd = (decimal)conts[0][TableDefinitions.ValidatorSysXDisplaysMTTd._VDM_CODE_DEST].DBToDecimal();
                            conts = new List<DataFieldCollection>();
                            DataFieldCollection updCk = new DataFieldCollection();
                            updCk.Add(TableDefinitions.ValidatorSysXDisplaysMTTd._VDM_CODE_DEST, vdmCodeDestUpd);
                            updCk.Add(TableDefinitions.ValidatorSysXDisplaysMTTd._FL_UPDONLYSTATUS, 0);
                            updCk.Add(TableDefinitions.ValidatorSysXDisplaysMTTd._VSDM_STATUS, RegStatus.Active.ToString());
                            updCk.Add(TableDefinitions.ValidatorSysXDisplaysMTTd._VSDM_REGDATE, DateTime.Now);
                            updCk.Add(TableDefinitions.ValidatorSysXDisplaysMTTd._VSDM_REGUSER, SessionUser.TruncName.Trim());
                            updCk.Add(TableDefinitions.ValidatorSysXDisplaysMTTd._VDM_CODE_ORIG, vdmCodeOrigAux.DBToDecimal());
                            conts.Add(updCk);
                        }

                        sens.AddRange(conts);

                    }
                }
                else {
                    operationResult = this.GetValuesLine(hidVsDm.Value);

                    if (operationResult.IsValid) {

                        conts.AddRange((List<DataFieldCollection>)operationResult.ReturnObject);

                        if (conts.Count > 0) {

                            string vdmCodeOrigAux = string.Empty;
                            bool isFind = true;

                            for (int i = 0; i < conts.Count; i++) {

                                if (!conts[i].ContainsKey(TableDefinitions.ValidatorSysXDisplaysMTTd._VDM_CODE_ORIG) &&
                                    !conts[i].ContainsKey(TableDefinitions.ValidatorSysXDisplaysMTTd._APP_ID_ORIG)) {

                                    isFind = false;
                                    conts.RemoveAt(i);
                                    i = -1;
                                }
                                else if (!conts[i].ContainsKey(TableDefinitions.ValidatorSysXDisplaysMTTd._VDM_CODE_ORIG) ||
                                         conts[i].ContainsKey(TableDefinitions.ValidatorSysXDisplaysMTTd._APP_ID_ORIG)) {
                                    isFind = false;
                                }
                                else {

                                    if (vdmCodeOrigAux != conts[i][TableDefinitions.ValidatorSysXDisplaysMTTd._VDM_CODE_ORIG].ToString() &&
                                        !string.IsNullOrEmpty(vdmCodeOrigAux))
                                    {
                                        isFind = false;
                                    }

                                    vdmCodeOrigAux = conts[i][TableDefinitions.ValidatorSysXDisplaysMTTd._VDM_CODE_ORIG].ToString();

                                }
                            }

                            if (isFind) {
                                decimal vdmCodeDestUpd = (decimal)conts[0][TableDefinitions.ValidatorSysXDisplaysMTTd._VDM_CODE_DEST].DBToDecimal();
                                conts = new List<DataFieldCollection>();
                                DataFieldCollection updCk = new DataFieldCollection();
                                updCk.Add(TableDefinitions.ValidatorSysXDisplaysMTTd._VDM_CODE_DEST, vdmCodeDestUpd);
                                updCk.Add(TableDefinitions.ValidatorSysXDisplaysMTTd._FL_UPDONLYSTATUS, 0);
                                updCk.Add(TableDefinitions.ValidatorSysXDisplaysMTTd._VSDM_STATUS, RegStatus.Active.ToString());
                                updCk.Add(TableDefinitions.ValidatorSysXDisplaysMTTd._VSDM_REGDATE, DateTime.Now);
                                updCk.Add(TableDefinitions.ValidatorSysXDisplaysMTTd._VSDM_REGUSER, SessionUser.TruncName.Trim());
                                updCk.Add(TableDefinitions.ValidatorSysXDisplaysMTTd._VDM_CODE_ORIG, vdmCodeOrigAux.DBToDecimal());
                                conts.Add(updCk);
                            }

                            sens.AddRange(conts);
                        }
                    }
                    
                }

                // Save runs only if the last parsed line was valid; otherwise that line's error
                // messages are shown.
                if (operationResult.IsValid) {

                    // Sends the rows of every group in one call, in the order of the posted lines.
                    operationResult = ValidatorSysXDisplaysMT.Save(LocalInstance.ConnectionInfo, sens);
                    if (operationResult.IsValid) {

                        ((BaseMaster)MasterPage).JavaScriptAlert(operationResult.GetOperationMessages(), BaseMaster.JavaScriptAlertType.Information);

                        // Redraws the grid from the database after a successful save.
                        FormatForm();

                    }
                    else {

                        ((BaseMaster)MasterPage).JavaScriptAlert(operationResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);

                    }

                }
                else {

                    ((BaseMaster)MasterPage).JavaScriptAlert(operationResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);

                }

            }
            catch (Exception ex) {
                ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }

            // Whatever happened above, the grid is rebuilt, because rows added to tabMain in code
            // are not recreated on a postback; FormatForm overwrites hidVsDm with the stored
            // mappings, so the posted string is kept first and put back afterwards.
            string valuesAuxAux = hidVsDm.Value;
            this.FormatForm();
            hidVsDm.Value = valuesAuxAux;
            
        }

        /// <summary>
        /// Parses one line "dest;system=cells" with cells separated by ';'. Example: "3;2=7|5;|9"
        /// gives two collections for destination 3 and system 2, one with app 7 and origin 5, one
        /// with origin 9 only. Cells that fail are left out; the result returned is that of the
        /// last cell, with ReturnObject replaced by the list.
        /// </summary>
        private OperationResult GetValuesLine(string pLine) {

            OperationResult opResult = new OperationResult();
            List<DataFieldCollection> conts = new List<DataFieldCollection>();

            try {

                DataFieldCollection cens;

                // Both parts of the key are converted to decimals; a line without '=' or ';'
                // throws here and the exception is stored on the result.
                decimal pIdDisplayDest = pLine.Split('=')[0].Split(';')[0].DBToDecimal();
                decimal pIdValSys = pLine.Split('=')[0].Split(';')[1].DBToDecimal();
                string columns = pLine.Split('=')[1];

                if (columns.Split(';').Length > 0)
                {

                    foreach (string column in columns.Split(';'))
                    {

                        // Every cell receives the line's destination and system.
                        opResult = this.GetValuesColumn(pIdDisplayDest, pIdValSys, column);
                        if (opResult.IsValid)
                        {

                            cens = (DataFieldCollection)opResult.ReturnObject;
                            conts.Add(cens);

                        }

                    }

                }
                else {

                    opResult = this.GetValuesColumn(pIdDisplayDest, pIdValSys, columns);
                    if (opResult.IsValid) {

                        cens = (DataFieldCollection)opResult.ReturnObject;
                        conts.Add(cens);
                    }

                }

                opResult.ReturnObject = conts;

            }
            catch (Exception ex) {

                // The exception is stored on the result instead of being thrown, so the caller
                // sees it through the result it checks.
                opResult.OperationException = new SerializableException(ex);

            }
            
            return opResult;

        }

        /// <summary>
        /// Builds one row for a cell "app|origin": destination, system, active status, current time
        /// and trimmed session user name are set on every row, app and origin only when their part
        /// is not empty. Example: "7|" gives app 7 and no origin; "|" gives neither, which
        /// Interface_Save treats as blank. Text without '|' throws at index 1 and the exception
        /// goes onto the result.
        /// </summary>
        private OperationResult GetValuesColumn(decimal pIdDisplayDest, decimal pIdValSys, string pColumn) {

            OperationResult opResult = new OperationResult();

            try {

                DataFieldCollection vals = new DataFieldCollection();

                vals.Add(TableDefinitions.ValidatorSysXDisplaysMTTd._VDM_CODE_DEST, pIdDisplayDest);
                vals.Add(TableDefinitions.ValidatorSysXDisplaysMTTd._ISS_ID_ORIG, pIdValSys);
                vals.Add(TableDefinitions.ValidatorSysXDisplaysMTTd._FL_UPDONLYSTATUS, 0);
                vals.Add(TableDefinitions.ValidatorSysXDisplaysMTTd._VSDM_STATUS, RegStatus.Active.ToString());
                vals.Add(TableDefinitions.ValidatorSysXDisplaysMTTd._VSDM_REGDATE, DateTime.Now);
                vals.Add(TableDefinitions.ValidatorSysXDisplaysMTTd._VSDM_REGUSER, SessionUser.TruncName.Trim());

                if (!string.IsNullOrEmpty(pColumn.Split('|')[0]))
                    vals.Add(TableDefinitions.ValidatorSysXDisplaysMTTd._APP_ID_ORIG, pColumn.Split('|')[0].DBToDecimal());

                if (!string.IsNullOrEmpty(pColumn.Split('|')[1]))
                    vals.Add(TableDefinitions.ValidatorSysXDisplaysMTTd._VDM_CODE_ORIG, pColumn.Split('|')[1].DBToDecimal());

                opResult.ReturnObject = vals;

            }
            catch (Exception ex) {

                opResult.OperationException = new SerializableException(ex);

            }

            return opResult;

        }

        /// <summary>
        /// Tells whether every active system shown in the grid has at least one row in the list.
        /// </summary>
        private bool CoversAllSystems(List<DataFieldCollection> pConts) {

            // Uses the same active-status filter and VST_ID > 0 test as the grid columns in
            // FormatForm, so the check runs over the same set of systems.
            DataFieldCollection valLoc = new DataFieldCollection();
            valLoc.Add(TableDefinitions.ValidatorSysTd._VST_STATUS, RegStatus.Active.ToString());
            OperationResult opRes = ValidatorSys.List(LocalInstance.ConnectionInfo, valLoc);
            // A failed listing counts as not covered, so the group is kept per system.
            if (!opRes.IsValid)
                return false;

            // With no matching systems the loop does not run and the method returns true.
            foreach (DataRow rowSys in ((DataTable)opRes.ReturnObject).Select(TableDefinitions.ValidatorSysTd._VST_ID.Name + " > 0")) {

                bool found = false;
                foreach (DataFieldCollection cont in pConts) {
                    // A system is covered when any cell of the group was posted under its ISS_ID;
                    // the scan does not stop at the first match.
                    if (cont[TableDefinitions.ValidatorSysXDisplaysMTTd._ISS_ID_ORIG].ToString().DBToDecimal() == rowSys[TableDefinitions.ValidatorSysTd._ISS_ID.Name].ToString().DBToDecimal())
                        found = true;
                }

                if (!found)
                    return false;
            }

            return true;

        }

        /// <summary>
        /// Rebuilds the grid and the hidden string from the database. Three lists are read in turn,
        /// active systems, active displays and active mappings, each only if the one before
        /// succeeded; a failure skips drawing and shows an alert.
        /// </summary>
        private void FormatForm() {

            OperationResult operationRes;

            DataTable dtResultSys = null;
            DataTable dtResultDM = null;
            DataTable dtResultDMXS = null;

            // line is the hidden string being built, valuesLine the key of its current line, and
            // separatorLine the text written before the next cell.
            string line = string.Empty;
            string valuesLine = string.Empty;
            string separatorLine = string.Empty;

            DataRow[] resultSysActive;

            try {

                // Clearing both first means a failure leaves an empty grid and empty string rather
                // than stale ones.
                tabMain.Rows.Clear();
                hidVsDm.Value = string.Empty;
                 
                DataFieldCollection valLoc = new DataFieldCollection();
                valLoc.Add(TableDefinitions.ValidatorSysTd._VST_STATUS, RegStatus.Active.ToString());
                operationRes = ValidatorSys.List(LocalInstance.ConnectionInfo, valLoc);
                if (operationRes.IsValid)
                    dtResultSys = (DataTable)operationRes.ReturnObject;

                if (operationRes.IsValid) {

                    valLoc = new DataFieldCollection();
                    valLoc.Add(TableDefinitions.ValidatorDisplaysMTTd._VDM_STATUS, RegStatus.Active.ToString());
                    operationRes = ValidatorDisplaysMT.List(LocalInstance.ConnectionInfo, valLoc);
                    if (operationRes.IsValid)
                        dtResultDM = (DataTable)operationRes.ReturnObject;

                }

                if (operationRes.IsValid) {

                    valLoc = new DataFieldCollection();
                    valLoc.Add(TableDefinitions.ValidatorSysXDisplaysMTTd._VSDM_STATUS, RegStatus.Active.ToString());
                    operationRes = ValidatorSysXDisplaysMT.List(LocalInstance.ConnectionInfo, valLoc);
                    if (operationRes.IsValid)
                        dtResultDMXS = (DataTable)operationRes.ReturnObject;

                }

                if (operationRes.IsValid) {

                    HtmlTableRow row = new HtmlTableRow();

                    HtmlTableCell column = new HtmlTableCell();
                    column.InnerText = GetLocalResourceObject("DS_COL_VALIDATOR_DISPLAYS").ToString();
                    column.Attributes.Add("class", "Header");
                    column.Style.Add("width", "150px");
                    row.Cells.Add(column);

                    // Only systems with VST_ID > 0 get a column; this one array drives the header,
                    // each row's cells and the expansion of system-wide mappings, so their order
                    // matches.
                    resultSysActive = dtResultSys.Select(TableDefinitions.ValidatorSysTd._VST_ID.Name + " > 0");

                    foreach (DataRow rowSys in resultSysActive) {
                        column = new HtmlTableCell();
                        column.InnerText = rowSys[TableDefinitions.ValidatorSysTd._VST_DESC.Name].ToString();
                        column.Attributes.Add("class", "Header");
                        column.Style.Add("width", "120px");
                        row.Cells.Add(column);

                    }

                    tabMain.Rows.Add(row);

                    // One row per active display, in ascending code order.
                    foreach (DataRow rowVDM in dtResultDM.Select(string.Empty, TableDefinitions.ValidatorDisplaysMTTd._VDM_CODE.Name + " ASC ")) {

                        row = new HtmlTableRow();

                        column = new HtmlTableCell();
                        column.InnerText = rowVDM[TableDefinitions.ValidatorDisplaysMTTd._VDM_CODE.Name].ToString() + " - " + rowVDM[TableDefinitions.ValidatorDisplaysMTTd._VDM_DESC.Name].ToString();
                        column.Style.Add("text-align", "center");
                        column.Style.Add("background-color", "#F4F4F4");
                        column.Style.Add("width", "150px");
                        row.Cells.Add(column);

                        foreach (DataRow rowSys in resultSysActive) {

                            column = new HtmlTableCell();
                            HtmlImage addNewLine = new HtmlImage();

                            HtmlGenericControl divImg = new HtmlGenericControl("div");
                            divImg.Style.Add("width", "18px");
                            divImg.Style.Add("float", "left");
                            divImg.Style.Add("padding-top", "2px");

                            addNewLine.Style.Add("width", "15px");
                            addNewLine.Src = "../../../Images/add_correction_16x16.gif";
                            addNewLine.Style.Add("cursor", "pointer");
                            addNewLine.Attributes.Add("name", "AddNewLine");
                            // displayxsys ties the image and both text boxes of this cell to the
                            // key "displayCode;ISS_ID", the same form as the key of a line in
                            // hidVsDm.
                            addNewLine.Attributes.Add("displayxsys", rowVDM[TableDefinitions.ValidatorDisplaysMTTd._VDM_CODE.Name].ToString() + ";" + rowSys[TableDefinitions.ValidatorSysTd._ISS_ID.Name].ToString());

                            divImg.Controls.Add(addNewLine);
                            column.Controls.Add(divImg);

                            // Two boxes of at most four characters, tagged by tpvalue as "app" and
                            // "vdm", share the cell's displayxsys key.
                            HtmlInputText txtVPApp = new HtmlInputText();
                            txtVPApp.Style.Add("width", "38%");
                            txtVPApp.Style.Add("text-align", "center");
                            txtVPApp.Attributes.Add("maxlength", "4");
                            txtVPApp.Attributes.Add("tpvalue", "app");
                            txtVPApp.Attributes.Add("displayxsys", rowVDM[TableDefinitions.ValidatorDisplaysMTTd._VDM_CODE.Name].ToString() + ";" + rowSys[TableDefinitions.ValidatorSysTd._ISS_ID.Name].ToString());
                            column.Controls.Add(txtVPApp);

                            txtVPApp = new HtmlInputText();
                            txtVPApp.Style.Add("width", "38%");
                            txtVPApp.Style.Add("text-align", "center");
                            txtVPApp.Style.Add("margin-left", "4%");
                            txtVPApp.Attributes.Add("maxlength", "4");
                            txtVPApp.Attributes.Add("tpvalue", "vdm");
                            txtVPApp.Attributes.Add("displayxsys", rowVDM[TableDefinitions.ValidatorDisplaysMTTd._VDM_CODE.Name].ToString() + ";" + rowSys[TableDefinitions.ValidatorSysTd._ISS_ID.Name].ToString());
                            column.Controls.Add(txtVPApp);

                            column.Style.Add("width", "120px");
                            column.Style.Add("background-color", "#F4F4F4");
                            row.Cells.Add(column);

                        }

                        tabMain.Rows.Add(row);

                    }

                    // Width is 370px plus 121px per system column; with three systems that is 370
                    // + 363 = 733px.
                    tabMain.Style.Add("width", (370 + (resultSysActive.Length * 121)) + "px");

                    DataTable dtValDisplay = dtResultDMXS;
                    // First pass: mappings stored for a single system, with ISS_ID_ORIG set.
                    string strFilter = TableDefinitions.ValidatorSysXDisplaysMTTd._VDM_CODE_DEST.Name + " IS NOT NULL AND " +
                                       TableDefinitions.ValidatorSysXDisplaysMTTd._ISS_ID_ORIG.Name + " IS NOT NULL ";
                    // Sorting by destination and then system puts all rows of one key next to each
                    // other, which the line building here and the grouping in Interface_Save both
                    // rely on.
                    DataRow[] drDisplays = dtValDisplay.Select(strFilter, TableDefinitions.ValidatorSysXDisplaysMTTd._VDM_CODE_DEST.Name + " ASC, " +
                                                                          TableDefinitions.ValidatorSysXDisplaysMTTd._ISS_ID_ORIG.Name + " ASC, " +
                                                                          TableDefinitions.ValidatorSysXDisplaysMTTd._APP_ID_ORIG.Name + " ASC, " +
                                                                          TableDefinitions.ValidatorSysXDisplaysMTTd._VDM_CODE_ORIG.Name + " ASC ");
                    foreach (DataRow drDisplay in drDisplays) {

                        // A new "dest;system" key starts a new line, joined to earlier ones by
                        // ':', and sets the separator to '=' so the first cell follows the key.
                        // Example: rows (3,1,7,5), (3,1,8,5), (4,2,empty,6) give
                        // "3;1=7|5;8|5:4;2=|6".
                        if ((drDisplay[TableDefinitions.ValidatorSysXDisplaysMTTd._VDM_CODE_DEST.Name].ToString() + ";" + drDisplay[TableDefinitions.ValidatorSysXDisplaysMTTd._ISS_ID_ORIG.Name].ToString()) != valuesLine) {

                            valuesLine = drDisplay[TableDefinitions.ValidatorSysXDisplaysMTTd._VDM_CODE_DEST.Name].ToString() + ";" + drDisplay[TableDefinitions.ValidatorSysXDisplaysMTTd._ISS_ID_ORIG.Name].ToString();

                            if (string.IsNullOrEmpty(line)) {
                                line = valuesLine;
                            }
                            else {
                                line = line + ":" + valuesLine;
                            }

                            separatorLine = "=";

                        }

                        // A null app or origin becomes an empty part, so a cell can read "|6" or
                        // "7|".
                        line = line + separatorLine + drDisplay[TableDefinitions.ValidatorSysXDisplaysMTTd._APP_ID_ORIG.Name].ToString() + '|' + drDisplay[TableDefinitions.ValidatorSysXDisplaysMTTd._VDM_CODE_ORIG.Name].ToString();
                        separatorLine = ";";

                    }

                    hidVsDm.Value = line;

                    // Second pass: mappings with ISS_ID_ORIG null. Resetting valuesLine makes
                    // their first key start a new line even if the first pass ended on the same
                    // key.
                    valuesLine = string.Empty;
                    separatorLine = string.Empty;
                    strFilter = TableDefinitions.ValidatorSysXDisplaysMTTd._VDM_CODE_DEST.Name + " IS NOT NULL AND " +
                        TableDefinitions.ValidatorSysXDisplaysMTTd._ISS_ID_ORIG.Name + " IS NULL ";
                    DataRow[] drDisplaysSys = dtValDisplay.Select(strFilter, TableDefinitions.ValidatorSysXDisplaysMTTd._VDM_CODE_DEST.Name + " ASC, " +
                                                                              TableDefinitions.ValidatorSysXDisplaysMTTd._ISS_ID_ORIG.Name + " ASC, " +
                                                                              TableDefinitions.ValidatorSysXDisplaysMTTd._APP_ID_ORIG.Name + " ASC, " +
                                                                              TableDefinitions.ValidatorSysXDisplaysMTTd._VDM_CODE_ORIG.Name + " ASC ");
                    foreach (DataRow drDisplaysSy in drDisplaysSys) {

                        // Each such row is written once for every active system, with an empty app
                        // part. Example: destination 4, origin 6 and systems 1 and 2 append
                        // ":4;1=|6:4;2=|6", which Interface_Save can fold back into one row on the
                        // next save.
                        foreach (DataRow rowSys in resultSysActive) {
                            if ((drDisplaysSy[TableDefinitions.ValidatorSysXDisplaysMTTd._VDM_CODE_DEST.Name].ToString() + ";" + rowSys[TableDefinitions.ValidatorSysTd._ISS_ID.Name].ToString()) != valuesLine) {
                                
                                valuesLine = drDisplaysSy[TableDefinitions.ValidatorSysXDisplaysMTTd._VDM_CODE_DEST.Name].ToString() + ";" + rowSys[TableDefinitions.ValidatorSysTd._ISS_ID.Name].ToString();

                                if (string.IsNullOrEmpty(line))
                                {
                                    line = valuesLine;
                                }
                                else {
                                    line = line + ":" + valuesLine;
                                }

                                separatorLine = "=";

                            }
                            line = line + separatorLine + '|' + drDisplaysSy[TableDefinitions.ValidatorSysXDisplaysMTTd._VDM_CODE_ORIG.Name].ToString();
                            separatorLine = ";";
                        }

                        // Updated after each row; the value after the last row is what the page
                        // sends.
                        hidVsDm.Value = line;

                    }

                }

                // operationRes is the last list call attempted, so this reports whichever read
                // failed first.
                if (!operationRes.IsValid) {

                    ((BaseMaster)MasterPage).JavaScriptAlert(operationRes.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);

                }

            }
            catch (Exception ex) {
                
                ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);

            }
        }

        #endregion

    }
}
