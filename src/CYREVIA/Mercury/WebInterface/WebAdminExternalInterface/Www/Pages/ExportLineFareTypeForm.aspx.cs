/*
 * Drives a web form that creates or edits one export line fare type record. Page_Load calls
 * Interface_LoadPage. On the first request, LoadEditMode reads an optional RowEditId from the
 * query string, fills the line, line-group and status drop-downs, and then either loads the stored
 * row into the controls or sets the insert captions. The record id crosses postbacks in
 * hidRowEditId. On save, Interface_SaveRegister builds a DataFieldCollection from the controls,
 * passes it to ExportLineFareType.Save, and on success redirects to the list page. Failures are
 * caught and shown as JavaScript alerts.
 */
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Web;
    using System.Web.Profile;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using CYREVIA.Mercury.DataObjects;
    using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
    using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
    using Extensions = CYREVIA.Mercury.DataObjects.Extensions;
    using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;

    public class ExportLineFareTypeForm : BaseSeltefenPage, IRequiresSessionState
    {
        protected HiddenField hidRowEditId;
        protected HtmlInputHidden hidIntegrationOrigDrop;
        protected HtmlInputRadioButton rbNC;
        protected Label lblNotRegister;
        protected HtmlInputRadioButton rbLine;
        protected Label litLine;
        protected HtmlInputRadioButton rbLineGroups;
        protected Label litGroupLine;
        protected Literal litDestinationLine;
        protected DropDownList ddlDestinationLine;
        protected Label lblIntegrationOrig;
        protected DropDownList ddlIntegrationOriginLine;
        protected DropDownList ddlIntegrationOriginLineGroups;
        protected Literal litSessionIn;
        protected TextBox txtSessionIn;
        protected Literal litBilletType;
        protected TextBox txtBilletType;
        protected Literal litSessionOut;
        protected TextBox txtSessionOut;
        protected Literal litStatus;
        protected DropDownList ddlStatus;
        protected Button btnInsert;
        protected Button btnBack;
        protected HtmlGenericControl fdsMainForm;

        /// <summary>
        /// Set only in LoadEditMode on the first request. On a postback it keeps its default 0, so
        /// saving reads the id from hidRowEditId instead.
        /// </summary>
        private int gRowEditId;

        protected DefaultProfile Profile
        {
            get
            {
                return (DefaultProfile)this.Context.Profile;
            }
        }

        protected HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }

        /// <summary>
        /// LoadHeader and SetPageH3 run on every request. LoadEditMode runs only on the first
        /// request, because view state keeps the drop-down items and the entered values across
        /// postbacks; reloading them would overwrite what the user typed. Any exception from this
        /// chain is shown as an alert rather than rethrown.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                this.HasMaskedInput = true;
                this.LoadHeader();

                if (!Page.IsPostBack)
                {
                    this.LoadEditMode();
                }

                this.SetPageH3();
            }
            catch (Exception error)
            {
                this.MasterPage.JavaScriptAlert(error.Message);
            }
        }

        private void LoadEditMode()
        {
            bool lUpdateMode;
            // Example: ?RowEditId=12 gives update mode, gRowEditId 12 and hidden value "12". A
            // missing or empty parameter gives insert mode with "-1". A non-numeric value makes
            // Convert.ToInt32 throw, and the catch in Interface_LoadPage turns that into an alert.
            if (this.Request.QueryString["RowEditId"] != null && !string.IsNullOrEmpty(this.Request.QueryString["RowEditId"].ToString()))
            {
                lUpdateMode = true;
                this.gRowEditId = Convert.ToInt32(Request.QueryString["RowEditId"]);
                this.hidRowEditId.Value = this.gRowEditId.ToString();
            }
            else
            {
                lUpdateMode = false;
                this.hidRowEditId.Value = "-1";
            }

            // The lists are filled before PrepareToUpdate because its SelectedValue assignments
            // look for matching items. A stored id that is absent from these active-only lists
            // makes that assignment throw, and PrepareToUpdate's catch reports it as an alert.
            this.LoadComboLines();
            this.LoadComboIntegrationOriginLineGroups();
            // In update mode the status list offers "A" and "I". In insert mode it offers only
            // "A", so a record created here is always saved as "A".
            this.LoadComboStatus(lUpdateMode);

            if (lUpdateMode)
            {
                // Passing false makes PrepareToUpdate read the row from the database, not just set
                // the captions.
                this.PrepareToUpdate(false);
            }
            else
            {
                this.PrepareToInsert();
            }
        }

        private void PrepareToInsert()
        {
            try
            {
                this.MasterPage.PageH3 = GetLocalResourceObject("PageH3Insert").ToString();
                this.btnInsert.Text = GetLocalResourceObject("btnInsert").ToString();
            }
            catch (Exception error)
            {
                this.MasterPage.JavaScriptAlert(error.Message);
            }
        }

        /// <summary>
        /// When pAfterInsert is true, the method only switches the heading and button to edit
        /// captions. The single call here passes false, so the row is always loaded.
        /// </summary>
        private void PrepareToUpdate(bool pAfterInsert)
        {
            try
            {
                this.MasterPage.PageH3 = GetLocalResourceObject("PageH3Edit").ToString();
                this.btnInsert.Text = GetLocalResourceObject("btnUpdate").ToString();

                if (!pAfterInsert)
                {
                    OperationResult lReturn = ExportLineFareType.GetRow(LocalInstance.ConnectionInfo, this.gRowEditId);
                    if (lReturn.IsValid)
                    {
                        DataRow dr = (DataRow)lReturn.ReturnObject;
                        if (dr != null)
                        {
                            // An empty origin type is written to hidIntegrationOrigDrop as "N".
                            string origDrop = dr[TableDefinitions.ExportLineFareTypeTd._ELFT_ORIG_TYPE.Name].ToString();
                            if (!string.IsNullOrEmpty(origDrop))
                                this.hidIntegrationOrigDrop.Value = origDrop.ToString();
                            else
                                this.hidIntegrationOrigDrop.Value = "N";

                            this.txtSessionIn.Text = dr[TableDefinitions.ExportLineFareTypeTd._ELFT_DEST_SECENTRY.Name].ToString();
                            this.txtSessionOut.Text = dr[TableDefinitions.ExportLineFareTypeTd._ELFT_DEST_SECEXIT.Name].ToString();
                            this.txtBilletType.Text = dr[TableDefinitions.ExportLineFareTypeTd._ELFT_EXTCODE.Name].ToString();

                            string OrigType = string.Empty;
                            OrigType = dr[TableDefinitions.ExportLineFareTypeTd._ELFT_ORIG_TYPE.Name].ToString();

                            // "L" checks the line radio and selects ELFT_ORIG_ID in the line list.
                            // "G" does the same with the group list. Any other value, empty
                            // included, checks the "not registered" radio and selects neither
                            // list.
                            if (OrigType == "L")
                            {
                                this.rbLine.Checked = true;
                                if (!string.IsNullOrEmpty(dr[TableDefinitions.ExportLineFareTypeTd._ELFT_ORIG_ID.Name].ToString()))
                                    this.ddlIntegrationOriginLine.SelectedValue = dr[TableDefinitions.ExportLineFareTypeTd._ELFT_ORIG_ID.Name].ToString();
                            }
                            else if (OrigType == "G")
                            {
                                this.rbLineGroups.Checked = true;
                                if (!string.IsNullOrEmpty(dr[TableDefinitions.ExportLineFareTypeTd._ELFT_ORIG_ID.Name].ToString()))
                                    this.ddlIntegrationOriginLineGroups.SelectedValue = dr[TableDefinitions.ExportLineFareTypeTd._ELFT_ORIG_ID.Name].ToString();
                            }
                            else
                            {
                                this.rbNC.Checked = true;
                            }

                            // The stored status must be "A" or "I" to match an item in the list
                            // built in update mode.
                            this.ddlStatus.SelectedValue = dr[TableDefinitions.ExportLineFareTypeTd._ELFT_STATUS.Name].ToString();
                            // Before assigning, the destination is checked for emptiness, so a
                            // blank column leaves the placeholder selected.
                            if (!string.IsNullOrEmpty(dr[TableDefinitions.ExportLineFareTypeTd._LM_ID_DEST.Name].ToString()))
                                this.ddlDestinationLine.SelectedValue = dr[TableDefinitions.ExportLineFareTypeTd._LM_ID_DEST.Name].ToString();
                        }
                        else
                        {
                            this.MasterPage.JavaScriptAlert(GetLocalResourceObject("REGISTER_NON_EXISTS").ToString());
                        }
                    }
                    else
                    {
                        this.MasterPage.JavaScriptAlert(global::Extensions.GetErrorMessages(lReturn));
                    }
                }
            }
            catch (Exception error)
            {
                this.MasterPage.JavaScriptAlert(error.Message);
            }
        }

        /// <summary>
        /// The choice between insert and update comes from hidRowEditId: "-1" adds no ELFT_ID,
        /// while "12" adds ELFT_ID 12 and marks the save as an update. A blank text box or a list
        /// left on its placeholder adds no field at all.
        /// </summary>
        private void Interface_SaveRegister()
        {
            try
            {
                OperationResult lResult;
                bool isUpdating = false;

                DataFieldCollection DFCCity = new DataFieldCollection();

                if (Extensions.DBToDecimal(hidRowEditId.Value) > 0)
                {
                    DFCCity.Add(TableDefinitions.ExportLineFareTypeTd._ELFT_ID, Extensions.DBToDecimal(hidRowEditId.Value));
                    isUpdating = true;
                }

                // Index 0 is the "-1" placeholder, so only a real line is sent.
                if (this.ddlDestinationLine.SelectedIndex > 0)
                    DFCCity.Add(TableDefinitions.ExportLineFareTypeTd._LM_ID_DEST, ddlDestinationLine.SelectedValue);

                // If the NC radio is checked, no origin type is sent. Otherwise, the line radio
                // yields "L" and anything else yields "G".
                if (this.rbNC.Checked == false)
                {
                    if (this.rbLine.Checked == true)
                        DFCCity.Add(TableDefinitions.ExportLineFareTypeTd._ELFT_ORIG_TYPE, "L");
                    else
                        DFCCity.Add(TableDefinitions.ExportLineFareTypeTd._ELFT_ORIG_TYPE, "G");
                }

                // Only the origin list that matches the chosen type is read.
                // Index 0 is the "select" placeholder with value -1, so only a real choice is
                // sent. A choice left in the other list is not saved.
                if (this.rbNC.Checked == false && this.rbLine.Checked == true && this.ddlIntegrationOriginLine.SelectedIndex > 0)
                    DFCCity.Add(TableDefinitions.ExportLineFareTypeTd._LM_ID_ORIG, ddlIntegrationOriginLine.SelectedItem.Value);

                // This branch covers the case where neither NC nor line is checked, which means
                // groups are chosen. The group id goes to LG_ID_ORIG, not LM_ID_ORIG.
                if (this.rbNC.Checked == false && this.rbLine.Checked == false && this.ddlIntegrationOriginLineGroups.SelectedIndex > 0)
                    DFCCity.Add(TableDefinitions.ExportLineFareTypeTd._LG_ID_ORIG, ddlIntegrationOriginLineGroups.SelectedItem.Value);

                // Status is sent on every save, since the list always holds at least "A".
                DFCCity.Add(TableDefinitions.ExportLineFareTypeTd._ELFT_STATUS, this.ddlStatus.SelectedValue);                
                // Trim is used only for the emptiness test. The stored text is upper-cased but not
                // trimmed, so " ab " is saved as " AB ".
                if (!string.IsNullOrEmpty(this.txtSessionIn.Text.Trim()))
                    DFCCity.Add(TableDefinitions.ExportLineFareTypeTd._ELFT_DEST_SECENTRY, this.txtSessionIn.Text.ToUpper());

                if (!string.IsNullOrEmpty(this.txtBilletType.Text.Trim()))
                    DFCCity.Add(TableDefinitions.ExportLineFareTypeTd._ELFT_EXTCODE, this.txtBilletType.Text.ToUpper());

                if (!string.IsNullOrEmpty(this.txtSessionOut.Text.Trim()))
                    DFCCity.Add(TableDefinitions.ExportLineFareTypeTd._ELFT_DEST_SECEXIT, this.txtSessionOut.Text.ToUpper());

                // The registration date is the web server's local time. The user is the session
                // user's TruncName.
                DFCCity.Add(TableDefinitions.ExportLineFareTypeTd._ELFT_REGDATE, System.DateTime.Now);
                DFCCity.Add(TableDefinitions.ExportLineFareTypeTd._ELFT_REGUSER, this.SessionUser.TruncName);
                // This flag is sent as 0 on every save from this form.
                DFCCity.Add(TableDefinitions.ExportLineFareTypeTd._FL_UPDONLYSTATUS, 0);


                lResult = ExportLineFareType.Save(LocalInstance.ConnectionInfo, DFCCity);

                // Insert and update redirect to the same list URL. On failure the user stays on
                // the form with the entered values kept in view state.
                if (lResult.IsValid)
                {
                    this.MasterPage.JavaScriptAlert(global::Extensions.GetOperationMessages(lResult), 1);
                    if (isUpdating)
                    {
                        string lURLUpdateMode = this.MasterPage.BaseURL + "Seltefen/Admin/ExportLineFareType/ExportLineFareTypeList.aspx";
                        this.Response.Redirect(lURLUpdateMode);
                    }
                    else
                    {
                        string lURLPrepareToUpdateMode = this.MasterPage.BaseURL + "Seltefen/Admin/ExportLineFareType/ExportLineFareTypeList.aspx";
                        this.Response.Redirect(lURLPrepareToUpdateMode);
                    }
                }
                else
                {
                    this.MasterPage.JavaScriptAlert(global::Extensions.GetErrorMessages(lResult));
                }
            }
            catch (Exception pException)
            {
                this.MasterPage.JavaScriptAlert(pException.Message);
            }
        }

        /// <summary>
        /// A single query for active lines (LM_STATUS "A") fills both the destination list and the
        /// origin line list. Each list gets the "-1" placeholder first and then one item per row.
        /// Example: a row with id 5 and short description "North" becomes the text "5 - North" with
        /// the value "5".
        /// </summary>
        private void LoadComboLines()
        {
            try
            {
                OperationResult lReturn;

                DataFieldCollection DFCLineMt = new DataFieldCollection();
                DFCLineMt.Add(TableDefinitions.LineMtTd._LM_STATUS, "A");

                lReturn = Mercury.DataObjects.WebAdminExternalInterfaces.LineMT.List(LocalInstance.ConnectionInfo, DFCLineMt);

                if (lReturn.IsValid)
                {
                    DataTable resultDT = (DataTable)lReturn.ReturnObject;
                    List<DropDownList> lLstDll = new List<DropDownList>();
                    lLstDll.Add(this.ddlDestinationLine);                    
                    lLstDll.Add(this.ddlIntegrationOriginLine);

                    foreach (DropDownList ddlist in lLstDll)
                    {
                        // Clearing first keeps repeated calls from piling up duplicate items.
                        ddlist.Items.Clear();
                        ddlist.AppendDataBoundItems = true;
                        ddlist.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
                        foreach (DataRow item in resultDT.Rows)
                        {
                            ListItem oListItem = new ListItem();
                            oListItem.Text = item[TableDefinitions.LineMtTd._LM_ID.Name] + " - " + item[TableDefinitions.LineMtTd._LM_DESCSHORT.Name];
                            oListItem.Value = item[TableDefinitions.LineMtTd._LM_ID.Name].ToString();
                            ddlist.Items.Add(oListItem);
                        }
                    }
                }
                else
                {
                    // If the query fails, both lists are left unfilled, and a later SelectedValue
                    // assignment will have nothing to match.
                    this.MasterPage.JavaScriptAlert(global::Extensions.GetErrorMessages(lReturn));
                }
            }
            catch (Exception error)
            {
                this.MasterPage.JavaScriptAlert(error.Message);
            }
        }

        /// <summary>
        /// Each call clears the list first, so calling it twice gives no duplicates.
        /// </summary>
        private void LoadComboStatus(bool lUpdateMode)
        {
            if (lUpdateMode)
            {
                this.ddlStatus.Items.Clear();
                this.ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("ddlActive").ToString(), "A"));
                this.ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("ddlInactive").ToString(), "I"));
            }
            else
            {
                this.ddlStatus.Items.Clear();
                this.ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("ddlActive").ToString(), "A"));
            }
        }

        /// <summary>
        /// Follows the same pattern as LoadComboLines for active line groups (LG_STATUS "A"). Items
        /// show "id - description" and carry the group id as their value, after a "-1" placeholder.
        /// </summary>
        private void LoadComboIntegrationOriginLineGroups()
        {
            try
            {
                OperationResult lReturn;

                DataFieldCollection DFCLineMina = new DataFieldCollection();
                DFCLineMina.Add(TableDefinitions.LineGroupsTd._LG_STATUS, "A");

                lReturn = Mercury.DataObjects.WebAdminExternalInterfaces.LineGroups.List(LocalInstance.ConnectionInfo, DFCLineMina);

                if (lReturn.IsValid)
                {
                    DataTable resultDT = (DataTable)lReturn.ReturnObject;

                    this.ddlIntegrationOriginLineGroups.Items.Clear();
                    // The placeholder is added before the rows, so the save logic can treat index
                    // 0 as "nothing chosen".
                    this.ddlIntegrationOriginLineGroups.AppendDataBoundItems = true;
                    this.ddlIntegrationOriginLineGroups.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
                    foreach (DataRow item in resultDT.Rows)
                    {
                        ListItem oListItem = new ListItem();
                        oListItem.Text = item[TableDefinitions.LineGroupsTd._LG_ID.Name] + " - " + item[TableDefinitions.LineGroupsTd._LG_DESC.Name];
                        oListItem.Value = item[TableDefinitions.LineGroupsTd._LG_ID.Name].ToString();
                        ddlIntegrationOriginLineGroups.Items.Add(oListItem);
                    }                    
                }
                else
                {
                    this.MasterPage.JavaScriptAlert(global::Extensions.GetErrorMessages(lReturn));
                }
            }
            catch (Exception error)
            {
                this.MasterPage.JavaScriptAlert(error.Message);
            }
        }

        private void SetPageH3()
        {
            // This reads the hidden field, not gRowEditId, so the heading stays correct on
            // postbacks: "-1" gives the insert heading and any other value gives the edit heading.
            if (hidRowEditId.Value.ToString().Trim() != "-1")
                this.MasterPage.PageH3 = GetLocalResourceObject("PageH3Edit").ToString();
            else
                this.MasterPage.PageH3 = GetLocalResourceObject("PageH3Insert").ToString();
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            this.Interface_LoadPage();
        }

        /// <summary>
        /// The same button handles both insert and update; Interface_SaveRegister decides which
        /// from hidRowEditId.
        /// </summary>
        protected void btnInsert_Click(object sender, EventArgs e)
        {
            this.Interface_SaveRegister();
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            // Returns to the list without saving, discarding unsaved edits.
            string lURLUpdateMode = this.MasterPage.BaseURL + "Seltefen/Admin/ExportLineFareType/ExportLineFareTypeList.aspx";
            this.Response.Redirect(lURLUpdateMode);
        }        
    }
}
