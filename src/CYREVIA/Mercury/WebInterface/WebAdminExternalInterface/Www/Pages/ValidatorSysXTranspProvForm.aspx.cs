/*
 * Renders an editable grid that maps each active transport provider of validator system 0 to a
 * destination provider code for every other active validator system, and saves the grid back.
 * Page_Load runs LoadForm on every request, which loads three lists and builds one text box per
 * provider/system cell. The ID of each box encodes the keys needed to save it. On postback the
 * table is rebuilt before btnSave_Click runs, so the click handler reads the posted values from
 * the same boxes, turns each ID into an insert, update or deactivate record, and sends them all in
 * one Save call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;

using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.WebSales;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    /// <summary>
    /// Matrix editor page. The table is built in code rather than markup, and the save handler
    /// walks that same table.
    /// </summary>
    public class ValidatorSysXTranspProvForm : BaseSeltefenPage, System.Web.SessionState.IRequiresSessionState
    {
        /// <summary>
        /// Table that LoadForm fills with the matrix and btnSave_Click reads back; header cells and
        /// provider-name cells hold no controls, so only the input boxes carry IDs.
        /// </summary>
        protected HtmlTable tabMain;
        protected Button btnSave;
        protected HtmlGenericControl fdsMainForm;

        /// <summary>
        /// Exposes the request's profile cast to DefaultProfile; the cast throws if Context.Profile
        /// is of another type.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return (System.Web.Profile.DefaultProfile)Context.Profile;
            }
        }

        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return Context.ApplicationInstance;
            }
        }

        #region Metodi privati

        /// <summary>
        /// Entry point for building the page: turns on masked input, loads the header, then the
        /// matrix. Any exception, including one from an empty lookup in LoadForm, is shown to the
        /// user as an error alert instead of failing the request.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                this.HasMaskedInput = true;
                this.LoadHeader();
                this.LoadForm();
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// Builds the matrix from three lists fetched in order: validator systems, origin
        /// providers, and existing mappings. Each fetch runs only if the previous one succeeded. If
        /// any fetch fails, retVal stays false and the table is left as it was.
        /// </summary>
        private void LoadForm()
        {
            OperationResult operationResult;
            DataTable dtSource = null;
            DataTable dtDest = null;
            DataTable dtMatrix = null;

            HtmlTableRow trRow;
            HtmlTableCell tdCell;

            String script = String.Empty;
            String fieldList = String.Empty;
            String matrixFilter;

            DataRow[] selection;

            DataFieldCollection filter;
            Boolean retVal = true;

            filter = new DataFieldCollection();
            filter.Add(TableDefinitions.ValidatorSysTd._VST_STATUS, RegStatus.Active.ToString());
            operationResult = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.ValidatorSys.List(WebAdminExternalInterface.Www.LocalInstance.ConnectionInfo, filter);
            if (operationResult.IsValid) dtSource = (DataTable)operationResult.ReturnObject;
            retVal = operationResult.IsValid;

            if (retVal)
            {
                filter = new DataFieldCollection();
                // Only providers belonging to validator system 0 are fetched; they become the row
                // (origin) side of the matrix, which is why the save code writes VST_ID_ORIG as 0.
                filter.Add(TableDefinitions.TransportProvidersTd._VST_ID, 0M);
                filter.Add(TableDefinitions.TransportProvidersTd._TP_STATUS, RegStatus.Active.ToString());
                operationResult = CYREVIA.Mercury.DataObjects.TransportProvider.List(WebAdminExternalInterface.Www.LocalInstance.ConnectionInfo, filter);
                if (operationResult.IsValid) dtDest = (DataTable)operationResult.ReturnObject;
                retVal = operationResult.IsValid;
            }

            if (retVal)
            {
                filter = new DataFieldCollection();
                filter.Add(TableDefinitions.ValidatorSysXTranspProvTd._VSTTP_STATUS, RegStatus.Active.ToString());
                operationResult = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.ValidatorSysXTranspProv.List(WebAdminExternalInterface.Www.LocalInstance.ConnectionInfo, filter);
                if (operationResult.IsValid) dtMatrix = (DataTable)operationResult.ReturnObject;
                retVal = operationResult.IsValid;
            }

            if (retVal)
            {
                // Clearing first matters because LoadForm runs again after a successful save;
                // without it the rebuilt rows would be appended to the old ones.
                this.tabMain.Rows.Clear();

                // The corner header cell shows the description of validator system 0. If no active
                // system with ID 0 exists, selection[0] throws, and Interface_LoadPage catches it.
                selection = dtSource.Select(TableDefinitions.ValidatorSysTd._VST_ID.Name + " = 0");
                trRow = new HtmlTableRow();
                tdCell = new HtmlTableCell();
                tdCell.InnerText = selection[0][TableDefinitions.ValidatorSysTd._VST_DESC.Name].ToString();
                tdCell.Attributes.Add("class", "Header");
                tdCell.Style.Add("width", "auto");

                trRow.Cells.Add(tdCell);
                // selection now holds the non-zero systems. It stays in use below as the column
                // list, so header order and input order match.
                selection = dtSource.Select(TableDefinitions.ValidatorSysTd._VST_ID.Name + " <> 0");

                foreach (DataRow row in selection)
                {
                    tdCell = new HtmlTableCell();
                    tdCell.InnerText = row[TableDefinitions.ValidatorSysTd._VST_DESC.Name].ToString();
                    tdCell.Attributes.Add("class", "Header");

                    trRow.Cells.Add(tdCell);
                }
                this.tabMain.Rows.Add(trRow);
                // Width is 150px per header cell. For example, system 0 plus three other systems
                // gives 4 cells, so the table is 600px wide.
                this.tabMain.Style.Add("width", (trRow.Cells.Count * 150).ToString() + "px");

                foreach (DataRow rowOrig in dtDest.Rows)
                {
                    trRow = new HtmlTableRow();
                    tdCell = new HtmlTableCell();
                    tdCell.InnerText = rowOrig[TableDefinitions.TransportProvidersTd._TP_DESC.Name].ToString();
                    tdCell.Style.Add("background-color", "#F4F4F4");
                    tdCell.Style.Add("padding-right", "15px");
                    trRow.Cells.Add(tdCell);

                    // One input per destination system. The cell value is the TP_ID_DEST of an
                    // existing mapping row that has this origin provider and destination system,
                    // if one exists.
                    foreach (DataRow rowDest in selection)
                    {
                        tdCell = new HtmlTableCell();

                        HtmlInputText txtField = new HtmlInputText();
                        txtField.Style.Add("width", "100px");
                        txtField.Style.Add("margin-left", "12px");
                        txtField.Style.Add("margin-right", "12px");
                        txtField.Style.Add("text-align", "center");

                        matrixFilter = String.Concat(TableDefinitions.ValidatorSysXTranspProvTd._TP_ID_ORIG.Name, " = ", rowOrig[TableDefinitions.TransportProvidersTd._TP_ID.Name].ToString(),
                                               " AND ", TableDefinitions.ValidatorSysXTranspProvTd._VST_ID_DEST.Name, " = ", rowDest[TableDefinitions.ValidatorSysTd._VST_ID.Name].ToString());

                        DataRow[] values = dtMatrix.Select(matrixFilter);
                        // The ID shape records whether a mapping already exists. With a mapping it
                        // is TXT_{VSTTP_ID}_{origin TP_ID}_{dest VST_ID}, for example TXT_7_12_3.
                        // Without one it is TXT_{origin TP_ID}_{dest VST_ID}, for example
                        // TXT_12_3. btnSave_Click tells the two cases apart by the number of
                        // parts.
                        if (values.Length > 0)
                        {
                            txtField.Value = values[0][TableDefinitions.ValidatorSysXTranspProvTd._TP_ID_DEST.Name].ToString();
                            txtField.ID = String.Concat("TXT", "_", values[0][TableDefinitions.ValidatorSysXTranspProvTd._VSTTP_ID.Name].ToString(), "_",
                                                        rowOrig[TableDefinitions.TransportProvidersTd._TP_ID.Name].ToString(), "_",
                                                        rowDest[TableDefinitions.ValidatorSysTd._VST_ID.Name].ToString());
                        }
                        else
                        {
                            txtField.ID = String.Concat("TXT", "_", rowOrig[TableDefinitions.TransportProvidersTd._TP_ID.Name].ToString(), "_",
                                                        rowDest[TableDefinitions.ValidatorSysTd._VST_ID.Name].ToString());
                        }

                        // Limits the value to five characters. The keydown handler added next
                        // restricts input through FormatNumericField.
                        txtField.MaxLength = 5;
                        // The selector assumes the rendered client ID is the control ID prefixed
                        // by ctl00_ContentPlaceHolder1_. If the naming containers differ, the
                        // handler binds to nothing.
                        fieldList = String.Concat(fieldList, "jQuery('#ctl00_ContentPlaceHolder1_", txtField.ID, "').keydown(function (pKey) {FormatNumericField(pKey)});", Environment.NewLine);

                        tdCell.Controls.Add(txtField);

                        tdCell.Style.Add("width", "120px");

                        trRow.Cells.Add(tdCell);
                    }

                    this.tabMain.Rows.Add(trRow);
                }

                // The {FIELDS} placeholder is replaced with one keydown binding per input, all run
                // on document ready.
                script = "<script type='text/javascript'>\r\n                                    jQuery(document).ready(function()\r\n                                           {    \r\n                                             {FIELDS}\r\n                                           });\r\n                                 </script>";

                script = script.Replace("{FIELDS}", fieldList);

                // The script is registered under a fixed key, so it is added only once per
                // response, even when LoadForm runs twice during a save postback.
                ClientScript.RegisterClientScriptBlock(this.GetType(), "NumericFields", script);
            }
        }

        private void Interface_SaveRegister()
        {
        }

        #endregion

        #region Eventi

        /// <summary>
        /// Runs on postbacks too, so the dynamic inputs exist again with the same deterministic IDs
        /// before the click handler reads their posted values.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            this.Interface_LoadPage();
        }

        /// <summary>
        /// Collects one field set per input and saves them together. A 3-part ID with a value
        /// becomes a new active mapping; a 3-part ID left empty is skipped. A 4-part ID with a
        /// value updates mapping VSTTP_ID with FL_UPDONLYSTATUS 0. A 4-part ID left empty
        /// deactivates that mapping, setting only status, date and user with FL_UPDONLYSTATUS 1.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            IList<DataFieldCollection> saveFilter = new List<DataFieldCollection>();
            DataFieldCollection values;
            String[] ctrlID;
            String textValue;

            foreach (HtmlTableRow row in this.tabMain.Rows)
            {
                foreach (HtmlTableCell cel in row.Cells)
                {
                    foreach (Control ctrl in cel.Controls)
                    {
                        // Only controls with an ID are examined. In this table those are the
                        // HtmlInputText boxes, so the cast holds.
                        if (ctrl.ID != null)
                        {
                            textValue = ((HtmlInputText)ctrl).Value;
                            if (ctrl.ID.StartsWith("TXT_"))
                            {
                                // Splitting on '_' yields "TXT" plus the numeric keys. For
                                // example, TXT_12_3 gives three parts (origin 12, destination
                                // system 3), and TXT_7_12_3 gives four parts (mapping 7, origin
                                // 12, destination system 3).
                                ctrlID = ctrl.ID.Split('_');
                                values = new DataFieldCollection();

                                if (ctrlID.Length == 3 && !String.IsNullOrEmpty(textValue))
                                {
                                    values.Add(TableDefinitions.ValidatorSysXTranspProvTd._TP_ID_ORIG, ctrlID[1]);
                                    values.Add(TableDefinitions.ValidatorSysXTranspProvTd._VST_ID_DEST, ctrlID[2]);
                                    values.Add(TableDefinitions.ValidatorSysXTranspProvTd._TP_ID_DEST, textValue);
                                    // The origin validator system is always 0, matching the
                                    // providers fetched for the rows.
                                    values.Add(TableDefinitions.ValidatorSysXTranspProvTd._VST_ID_ORIG, 0);
                                    values.Add(TableDefinitions.ValidatorSysXTranspProvTd._VSTTP_STATUS, RegStatus.Active.ToString());
                                    values.Add(TableDefinitions.ValidatorSysXTranspProvTd._VSTTP_REGDATE, DateTime.Now);
                                    values.Add(TableDefinitions.ValidatorSysXTranspProvTd._VSTTP_REGUSER, this.SessionUser.TruncName);

                                    saveFilter.Add(values);

                                }
                                else if(ctrlID.Length == 4)
                                {
                                    if (!String.IsNullOrEmpty(textValue))
                                    {
                                        values.Add(TableDefinitions.ValidatorSysXTranspProvTd._VSTTP_ID, ctrlID[1]);
                                        values.Add(TableDefinitions.ValidatorSysXTranspProvTd._TP_ID_ORIG, ctrlID[2]);
                                        values.Add(TableDefinitions.ValidatorSysXTranspProvTd._VST_ID_DEST, ctrlID[3]);
                                        values.Add(TableDefinitions.ValidatorSysXTranspProvTd._TP_ID_DEST, textValue);
                                        values.Add(TableDefinitions.ValidatorSysXTranspProvTd._VST_ID_ORIG, 0);
                                        values.Add(TableDefinitions.ValidatorSysXTranspProvTd._VSTTP_STATUS, RegStatus.Active.ToString());
                                        values.Add(TableDefinitions.ValidatorSysXTranspProvTd._VSTTP_REGDATE, DateTime.Now);
                                        values.Add(TableDefinitions.ValidatorSysXTranspProvTd._VSTTP_REGUSER, this.SessionUser.TruncName);
                                        values.Add(TableDefinitions.ValidatorSysXTranspProvTd._FL_UPDONLYSTATUS, 0);
                                    }
                                    else
                                    {
                                        values.Add(TableDefinitions.ValidatorSysXTranspProvTd._VSTTP_ID, ctrlID[1]);
                                        values.Add(TableDefinitions.ValidatorSysXTranspProvTd._VSTTP_STATUS, RegStatus.Inactive.ToString());
                                        values.Add(TableDefinitions.ValidatorSysXTranspProvTd._VSTTP_REGDATE, DateTime.Now);
                                        values.Add(TableDefinitions.ValidatorSysXTranspProvTd._VSTTP_REGUSER, this.SessionUser.TruncName);
                                        values.Add(TableDefinitions.ValidatorSysXTranspProvTd._FL_UPDONLYSTATUS, 1);
                                    }

                                    saveFilter.Add(values);
                                }
                            }

                        }
                    }
                }
            }

            // The whole list goes to Save in a single call; an empty list is passed through
            // unchanged when nothing was entered.
            OperationResult operationResult = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.ValidatorSysXTranspProv.Save(WebAdminExternalInterface.Www.LocalInstance.ConnectionInfo, saveFilter);
            if (operationResult.IsValid)
            {
                // Rebuilds the table after a successful save, so newly inserted mappings get
                // 4-part IDs carrying their VSTTP_ID, and deactivated ones drop out of the active
                // list.
                LoadForm();
                // A successful save still shows its operation messages, as a warning-type alert.
                this.MasterPage.JavaScriptAlert(operationResult.GetOperationMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Warning);
            }
            else
            {
                this.MasterPage.JavaScriptAlert(operationResult.GetErrorMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }

        }

        #endregion


    }
}
