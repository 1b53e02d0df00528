/*
 * Creates a new receipt type or edits an existing one chosen by the RowEditId query string. On the
 * first request, LoadEditMode stores the edited code in the hidden field hidRowEditId (0 for a new
 * record) and then calls PrepareToInsert or PrepareToUpdate. Saving reads the hidden field rather
 * than gRowEditId, because a private field of the page does not survive between requests while the
 * hidden field is posted back. After a successful insert the form switches to update mode for the
 * new code. After a successful update it redirects to the list page.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class Pos_ReceiptTypes_Form : BaseSeltefenPage
    {
        /// <summary>
        /// Code of the record being edited. It is set in LoadEditMode or after an insert, and
        /// PrepareToUpdate reads it only within the same request.
        /// </summary>
        private decimal gRowEditId;

        #region Methods

        #region LoadComboStatus
        /// <summary>
        /// The options are added in a fixed order, index 0 "A" and index 1 "I", and PrepareToInsert
        /// depends on that order.
        /// </summary>
        private void LoadComboStatus()
        {
            ddlStatus.Items.Clear();
            ddlStatus.Items.Add(new ListItem("Ativo", "A"));
            ddlStatus.Items.Add(new ListItem("Inativo", "I"));
        }
        #endregion

        #region Interface_LoadPage
        private void Interface_LoadPage()
        {
            try
            {
                this.LoadHeader();

                if (!this.Page.IsPostBack)
                {
                    this.LoadComboStatus();
                    this.LoadEditMode();
                }
            }
            catch (Exception exception)
            {
                this.BaseMaster.JavaScriptAlert(exception.Message, Snd.Error);
            }
        }
        #endregion

        #region LoadEditMode
        private void LoadEditMode()
        {
            bool wRowState;

            // A missing or empty RowEditId means insert mode, and the hidden field gets "0", which
            // Interface_SaveRegister treats as no record.
            if (Request.QueryString["RowEditId"] == null || string.IsNullOrEmpty(Request.QueryString["RowEditId"].ToString()))
            {
                wRowState = false;
                hidRowEditId.Value = new decimal().ToString();
            }
            else
            {
                wRowState = true;
                // DBToDecimal converts the query value into the code that PrepareToUpdate looks
                // up.
                gRowEditId = Request.QueryString["RowEditId"].DBToDecimal();
                hidRowEditId.Value = gRowEditId.ToString();
            }

            if (wRowState)
                PrepareToUpdate();
            else
                PrepareToInsert();
        }
        #endregion

        #region PrepareToInsert
        /// <summary>
        /// This method handles the Form behaviord for inserting a new register 
        /// </summary>
        private void PrepareToInsert()
        {
            this.btnSave.Text = GetLocalResourceObject("btnSave.Insert.Text").ToString();

            this.txtID.Text = string.Empty;
            this.txtShortDescription.Text = string.Empty;
            this.txtLongDescription.Text = string.Empty;

            this.ddlStatus.ClearSelection();
            this.ddlStatus.Enabled = true;
            // Index 1 selects "I" from LoadComboStatus, and the list ends disabled so the user
            // cannot change the status of a new record.
            this.ddlStatus.SelectedIndex = 1;
            this.ddlStatus.Enabled = false;
        }
        #endregion

        #region PrepareToUpdate 
        /// <summary>
        /// This method handles the Form behaviord for editing a register 
        /// </summary>
        private void PrepareToUpdate()
        {
            this.btnSave.Text = GetLocalResourceObject("btnSave.Update.Text").ToString();

            OperationResult wOperationResult;
            DataFieldCollection wDataFieldCollection = new DataFieldCollection();
            DataTable wResultDataTable;

            wDataFieldCollection.Add(TableDefinitions.PosReceiptTypesTd._PRT_CODE, gRowEditId);

            // The query is filtered by PRT_CODE, and only the first row of the result is read.
            wOperationResult = PosReceiptTypes.List(LocalInstance.ConnectionInfo, wDataFieldCollection);

            if (wOperationResult.IsValid)
            {
                wResultDataTable = (DataTable)wOperationResult.ReturnObject;

                if (wResultDataTable.Rows.Count > 0)
                {
                    this.txtID.Text = wResultDataTable.Rows[0][TableDefinitions.PosReceiptTypesTd._PRT_CODE.Name].ToString();
                    this.txtShortDescription.Text = wResultDataTable.Rows[0][TableDefinitions.PosReceiptTypesTd._PRT_SHORTDESC.Name].ToString();
                    this.txtLongDescription.Text = wResultDataTable.Rows[0][TableDefinitions.PosReceiptTypesTd._PRT_LONGDESC.Name].ToString();
                    // The stored status must match one of the values added by LoadComboStatus for
                    // this assignment to select an item.
                    this.ddlStatus.SelectedValue = wResultDataTable.Rows[0][TableDefinitions.PosReceiptTypesTd._PRT_STATUS.Name].ToString();

                }
                else
                {
                    // A valid query that returns no rows means no record has this code.
                    this.BaseMaster.JavaScriptAlert(GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), Snd.Info);
                }
            }
            else
            {
                this.BaseMaster.JavaScriptAlert(wOperationResult.GetErrorMessages(), Snd.Error);
            }
        }
        #endregion

        #region Interface_SaveRegister
        private void Interface_SaveRegister()
        {
            OperationResult wOperationResult;
            DataFieldCollection wDataFieldCollection;
            bool wEditRegister = false;
            wDataFieldCollection = new DataFieldCollection();

            wDataFieldCollection.Add(TableDefinitions.PosReceiptTypesTd._PRT_SHORTDESC, this.txtShortDescription.Text);
            wDataFieldCollection.Add(TableDefinitions.PosReceiptTypesTd._PRT_LONGDESC, this.txtLongDescription.Text);

            if (ddlStatus.SelectedValue.ToString() != "-1")
                wDataFieldCollection.Add(TableDefinitions.PosReceiptTypesTd._PRT_STATUS, this.ddlStatus.SelectedValue.ToString());
            else
                wDataFieldCollection.Add(TableDefinitions.PosReceiptTypesTd._PRT_STATUS, null);

            // Registration date and user are set on every save, so an update overwrites them with
            // the current time and the session user.
            wDataFieldCollection.Add(TableDefinitions.PosReceiptTypesTd._PRT_REGDATE, DateTime.Now);
            wDataFieldCollection.Add(TableDefinitions.PosReceiptTypesTd._PRT_REGUSER, SessionUser.TruncName);

            // A hidden value above 0 selects update, and "0" from LoadEditMode selects insert. For
            // RowEditId=15, the collection gets PRT_CODE 15 and Update is called.
            if (DataObjects.Extensions.DBToDecimal(hidRowEditId.Value) > 0)
            {
                //UPDATE
                wDataFieldCollection.Add(TableDefinitions.PosReceiptTypesTd._PRT_CODE, DataObjects.Extensions.DBToDecimal(hidRowEditId.Value));
                wOperationResult = PosReceiptTypes.Update(LocalInstance.ConnectionInfo, wDataFieldCollection);
                wEditRegister = true;
            }
            else
            {
                //INSERT
                wOperationResult = PosReceiptTypes.Insert(LocalInstance.ConnectionInfo, wDataFieldCollection);
            }

            if (wOperationResult.IsValid)
            {
                if (!wEditRegister)
                {
                    this.BaseMaster.JavaScriptAlert(wOperationResult.GetOperationMessages(), Snd.Info);
                    // The first child result of the insert carries the new code. Storing it in
                    // gRowEditId and the hidden field makes PrepareToUpdate reload the new record
                    // and makes the next save an update.
                    gRowEditId = DataObjects.Extensions.DBToDecimal(wOperationResult.ChildOperationResults[0].ReturnObject);
                    hidRowEditId.Value = gRowEditId.ToString();
                    PrepareToUpdate();
                }
                else
                {
                    // Only the insert path shows the operation messages; an update goes straight
                    // to the list page.
                    Response.Redirect("Pos_ReceiptTypes_List.aspx");
                }
            }
            else
            {
                this.BaseMaster.JavaScriptAlert(wOperationResult.GetErrorMessages(), Snd.Error);
            }
        }

        #endregion

        #endregion

        #region Page Events
        protected void Page_Load(object sender, EventArgs e)
        {
            this.Interface_LoadPage();
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            this.Interface_SaveRegister();
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            this.GoBackPage();
        }
        #endregion
    }
}
