/*
 * Edits one fingerprint accuracy master record and lists its active detail rows. On first load,
 * the "fpamid" query value picks the mode. "NEW" stores 0 in the hidden field hdnIsUpdate; any
 * other value is stored as is, and the record and its grid are loaded from it. That hidden field
 * carries the master id across postbacks, and most handlers read it. Saving inserts when the id is
 * 0 and updates otherwise, then writes the resulting id back and reloads. Detail rows are added or
 * edited on FingerAccuracyDetails.aspx, reached by redirect with both ids, and are deleted in
 * place from the grid.
 */
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    #region return - using statements
    using System;
    using System.Collections.Generic;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.Profile;
    using System.Data;

    using CYREVIA.Framework;
    using CYREVIA.Framework.Encryption;
    using CYREVIA.Framework.DataBase;
    using CYREVIA.Mercury.DataObjects;

    using CYREVIA.Mercury.DataObjects.WebSales;
    using W = CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
    using O = CYREVIA.Mercury.DataObjects;
    #endregion

    public partial class FingerAccuracy : BaseSeltefenPage, System.Web.SessionState.IRequiresSessionState
    {
        #region Main Form Events
        /// <summary>
        /// Method for page loading actions.
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            this.HasGrid = true;

            this.LoadHeader();

            if (!this.IsPostBack)
            {

                // When the query value is missing or empty, neither branch runs and the hidden
                // field keeps whatever the markup gives it.
                if (!String.IsNullOrEmpty(Request.QueryString["fpamid"]))
                {
                    if (Request.QueryString["fpamid"].ToString() == "NEW")
                    {
                        this.hdnIsUpdate.Value = "0";
                        this.PrepareToInsert();
                    }
                    else
                    {
                        // The value is stored unchecked; PrepareToUpdate converts it with
                        // Convert.ToDecimal, so a non-numeric fpamid throws there.
                        this.hdnIsUpdate.Value = Request.QueryString["fpamid"].ToString();
                        this.PrepareToUpdate();
                    }
                
                }

            }

        }
        #endregion

        #region ControlMethods
        /// <summary>
        /// The id box is read-only in both modes. In insert mode the add-detail button stays off
        /// because there is no master id yet to hand to the details page.
        /// </summary>
        private void PrepareToInsert()
        {
            this.txtId.Enabled = false;
            this.btnInsertPrecision.Enabled = false;
        }
        private void PrepareToUpdate()
        {
            this.txtId.Enabled = false;
            this.btnInsertPrecision.Enabled = true;
            // The id is read back from the hidden field, so any caller must set hdnIsUpdate first;
            // the save and delete handlers do this before calling here.
            this.LoadFingerAccuracy(System.Convert.ToDecimal(this.hdnIsUpdate.Value));
        }
        private void LoadFingerAccuracy(decimal pFingerAccuracyId)
        {
            OperationResult operationResult = new OperationResult();
            DataFieldCollection fields = new DataFieldCollection();
            Transaction transaction = new Transaction(O.Instance.CreateDatabase(W.LocalInstance.ConnectionInfo)); 
         
            fields.Add(O.TableDefinitions.FingerPrintAccuracyMtTd._FPAM_ID, pFingerAccuracyId);
           
            // The list is filtered by master id only, so at most the first returned row is used
            // below.
            operationResult = O.DataObjects.FingerPrintAccuracyMt.List(fields, W.LocalInstance.ConnectionInfo, transaction);


            if (operationResult.IsValid)
            {

                DataTable dtbFingerAccuracyMt = ((DataTable)(object)operationResult.ReturnObject);

                // If the result is invalid or no row matches, the form fields and grid are left
                // untouched and no message is shown.
                if (dtbFingerAccuracyMt.Rows.Count > 0)
                {

                    this.txtId.Text = dtbFingerAccuracyMt.Rows[0][O.TableDefinitions.FingerPrintAccuracyMtTd._FPAM_ID.Name].ToString();
                    this.txtDescription.Text  = dtbFingerAccuracyMt.Rows[0][O.TableDefinitions.FingerPrintAccuracyMtTd._FPAM_DESC.Name].ToString();
                    this.txtQtyMinAttempts.Text  = dtbFingerAccuracyMt.Rows[0][O.TableDefinitions.FingerPrintAccuracyMtTd._FPAM_QTYMINRETRY.Name].ToString();

                    // Any positive stored value checks the box: 1 gives checked, 0 gives
                    // unchecked. This mirrors the 1/0 written on save.
                    if (System.Convert.ToDecimal(dtbFingerAccuracyMt.Rows[0][O.TableDefinitions.FingerPrintAccuracyMtTd._FPAM_ALLOWSYSTEMUPDATE.Name]) > 0)
                        this.chkAllowSystemAlter.Checked = true;
                    else
                        this.chkAllowSystemAlter.Checked = false;

                    this.LoadFingerAccuraccyDetailsGrid();
                }

            }
   
        }
        private void LoadFingerAccuraccyDetailsGrid()
        {
            OperationResult operationResult;
            decimal fpaddID = 0;
            Transaction transaction;
            DataFieldCollection fields;

            // In insert mode the hidden value is "0", so fpaddID stays 0 and the grid is not
            // bound.
            if (Convert.ToDecimal(hdnIsUpdate.Value) > 0)
                fpaddID = Convert.ToDecimal(hdnIsUpdate.Value);


            if (fpaddID > 0)
            {
                transaction = new Transaction(O.Instance.CreateDatabase(W.LocalInstance.ConnectionInfo));
                fields = new DataFieldCollection();
                operationResult = new OperationResult();


                fields.Add(O.TableDefinitions.FingerPrintAccuracyDtTd._FPAM_ID, fpaddID);
                // Only detail rows with status "A" are listed, so rows with any other status are
                // hidden from the grid.
                fields.Add(O.TableDefinitions.FingerPrintAccuracyDtTd._FPAD_STATUS, "A");
                operationResult = O.DataObjects.FingerPrintAccuracyDt.List(fields, W.LocalInstance.ConnectionInfo, transaction);

                if (operationResult.IsValid)
                {
                    this.grdDetails.DataSource = (DataTable)(object)operationResult.ReturnObject;
                    this.grdDetails.DataBind();
                }

            }

        }

        protected void grdDetails_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // CommandArgument holds the detail row id; the master id is passed alongside it in the
            // query string.
            if (e.CommandName == "EditCommand")
            {
                //Redireciona para o FingerAccuracyDetails.aspx passando o Id detalhe a ser editado como parametro.
                Response.Redirect(string.Format("FingerAccuracyDetails.aspx?fpadid={0}&fpamid={1}", e.CommandArgument.ToString(),this.hdnIsUpdate.Value));
            }
            if (e.CommandName == "DeleteRow")
            {
                OperationResult operationResult = new OperationResult();
                // The row is deleted at once with no transaction. The only confirmation is the
                // client-side prompt attached in grdDetails_RowDataBound.
                decimal fpaddID = O.Extensions.DBToDecimal(e.CommandArgument);
                operationResult = O.DataObjects.FingerPrintAccuracyDt.Delete(fpaddID , W.LocalInstance.ConnectionInfo, (Transaction)null);
                if (operationResult.IsValid)
                {
                    // Reloading rebinds the grid so the deleted row disappears. The first
                    // operation message is then used as a local resource key for the alert text.
                    PrepareToUpdate();
                    ((W.MasterPages.BaseMaster)(this.MasterPage)).JavaScriptAlert(GetLocalResourceObject(operationResult.OperationMessages[0]).ToString(), 1);

                }
                else
                {
                    ((W.MasterPages.BaseMaster)(this.MasterPage)).JavaScriptAlert(global::Extensions.GetErrorMessages(operationResult), 0);

                }
            }

        }
        /// <summary>
        /// The literal "NEW" goes in the fpadid slot with the current master id. This button is
        /// enabled only once a master id exists.
        /// </summary>
        protected void btnInsertPrecision_Click(object sender, EventArgs e)
        {
            //Redireciona para o FingerAccuracyDetails.aspx passando o Id pai.
            Response.Redirect(string.Format("FingerAccuracyDetails.aspx?fpadid={0}&fpamid={1}", "NEW", this.hdnIsUpdate.Value));

        }

        #endregion

        #region MainFormButtonLogic
        protected void btnSave_Click(object sender, EventArgs e)
        {
            OperationResult operationResult = new OperationResult();
            // If validation fails, the save block is skipped and the same result reaches the error
            // branch below, which shows every collected message.
            operationResult = ValidateFieds(); 
            if (operationResult.IsValid)
            {
                // An id of 0 (insert mode) selects Insert below; a positive id selects Update.
                decimal fpamid = O.Extensions.DBToDecimal(this.hdnIsUpdate.Value);
                DataFieldCollection fields = new DataFieldCollection();
                fields.Add(O.TableDefinitions.FingerPrintAccuracyMtTd._FPAM_DESC, txtDescription.Text);
                fields.Add(O.TableDefinitions.FingerPrintAccuracyMtTd._FPAM_QTYMINRETRY , O.Extensions.DBToDecimal(txtQtyMinAttempts.Text));
                fields.Add(O.TableDefinitions.FingerPrintAccuracyMtTd._FPAM_STATUS, "A");
                fields.Add(O.TableDefinitions.FingerPrintAccuracyMtTd._FPAM_REGUSER, SessionUser.TruncName);
                // Every save, including an update, rewrites the registering user and date with the
                // current session user and time.
                fields.Add(O.TableDefinitions.FingerPrintAccuracyMtTd._FPAM_REGDATE, O.Extensions.DBToDateTime(DateTime.Now));
                if (chkAllowSystemAlter.Checked)
                    fields.Add(O.TableDefinitions.FingerPrintAccuracyMtTd._FPAM_ALLOWSYSTEMUPDATE, 1);
                else
                    fields.Add(O.TableDefinitions.FingerPrintAccuracyMtTd._FPAM_ALLOWSYSTEMUPDATE, 0);

                if (fpamid > 0)
                {
                    fields.Add(O.TableDefinitions.FingerPrintAccuracyMtTd._FPAM_ID, fpamid);
                    operationResult = O.DataObjects.FingerPrintAccuracyMt.Update(fields, W.LocalInstance.ConnectionInfo, (Transaction)null);
                    // Update's ReturnObject is replaced with the known id so that the success
                    // branch can treat both paths alike. For an insert, that branch takes Insert's
                    // ReturnObject as the new id.
                    operationResult.ReturnObject = fpamid;

                }
                else
                    operationResult = O.DataObjects.FingerPrintAccuracyMt.Insert(fields, W.LocalInstance.ConnectionInfo, (Transaction)null);

                             
            }

            if (operationResult.IsValid)
            {
                // For example, an insert returning 15 sets the hidden field to "15".
                // PrepareToUpdate then loads record 15, switching the page to update mode and
                // enabling the add-detail button.
                hdnIsUpdate.Value = operationResult.ReturnObject.ToString();
                PrepareToUpdate();
                ((W.MasterPages.BaseMaster)(this.MasterPage)).JavaScriptAlert(GetLocalResourceObject(operationResult.OperationMessages[0]).ToString(), 1);

            }
            else
            {
                ((W.MasterPages.BaseMaster)(this.MasterPage)).JavaScriptAlert(global::Extensions.GetErrorMessages(operationResult), 0);
            }
        }
        /// <summary>
        /// Only checks that description and quantity are non-empty, collecting both errors in one
        /// result so the user sees them together.
        /// </summary>
        private OperationResult ValidateFieds()
        {
            OperationResult operationResult = new OperationResult();
            if (string.IsNullOrEmpty(txtDescription.Text))
                operationResult.AddErrorMessage(this.GetLocalResourceObject("DescriptionNotNull").ToString());
            if (string.IsNullOrEmpty(txtQtyMinAttempts.Text))
                operationResult.AddErrorMessage(this.GetLocalResourceObject("QtyNotNull").ToString());
            
            return operationResult;
        }

        protected void grdDetails_RowDataBound(object sender, GridViewRowEventArgs e)
        {


            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                DataRowView drView = (DataRowView)e.Row.DataItem;
                ImageButton del = (ImageButton)e.Row.FindControl("imgDelete");

                // If the browser confirm returns false, the click is cancelled before postback, so
                // the DeleteRow command never reaches grdDetails_RowCommand.
                del.OnClientClick = "return confirm('" + GetLocalResourceObject("DeleteMessageConfirm") + "');";

            }

        }
        protected void btnBack_Click(object sender, EventArgs e)
        {
            // Leaves for FingerConfigForm.aspx without saving; unsaved edits on this form are
            // discarded.
            Response.Redirect("FingerConfigForm.aspx");

        }
        #endregion
    }
}
