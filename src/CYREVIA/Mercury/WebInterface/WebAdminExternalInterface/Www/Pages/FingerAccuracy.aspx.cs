/*
 * Edits one fingerprint accuracy master record and lists its active detail rows, choosing insert
 * or edit mode from the fpamid query-string value. The hidden field hdnIsUpdate carries the mode
 * across postbacks: "0" means the record has no id yet, and a positive number is the record id.
 * That id is used for loading, saving, filling the details grid and building links to the detail
 * editor. Saving checks the two required boxes, then inserts or updates and, on success, stores
 * the resulting id and reloads the page in edit mode. Grid commands either open the detail editor
 * or delete a detail row and reload.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.DataObjects;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public class FingerAccuracy : BaseSeltefenPage
    {
        #region Controles
        protected Literal litId;
        protected TextBox txtId;
        protected Literal litDescription;
        protected TextBox txtDescription;
        protected Literal litQtyMinAttempts;
        protected TextBox txtQtyMinAttempts;
        protected HtmlInputCheckBox chkAllowSystemAlter;
        protected Literal litAlterPrecision;
        protected Button btnSave;
        protected Button btnInsertPrecision;
        protected GridView grdDetails;
        protected Button btnBack;
        protected HiddenField hdnIsUpdate;
        protected HtmlGenericControl Fieldset1;
        #endregion

        #region Page_Load
        protected void Page_Load(object sender, EventArgs e)
        {
            this.HasGrid = true;
            base.LoadHeader();
            //Verfica se esta no PostBack
            if (!IsPostBack && !String.IsNullOrEmpty(Request.QueryString["fpamid"]))
            {
                // The mode is read only on the first request and only when fpamid is present.
                // "NEW" starts insert mode, and any other value is stored as the record id in
                // hdnIsUpdate for later postbacks.
                if (Request.QueryString["fpamid"].ToString() == "NEW")
                {
                    //Não é para atualizar
                    hdnIsUpdate.Value = "0";
                    PrepareToInsert();
                }
                else
                {
                    hdnIsUpdate.Value = Request.QueryString["fpamid"].ToString();
                    PrepareToUpdate();
                }
            }

        }

        /// <summary>
        /// Adding details stays disabled until a save gives the record an id. The id box is
        /// read-only in both modes.
        /// </summary>
        private void PrepareToInsert()
        {
            txtId.Enabled = false;
            btnInsertPrecision.Enabled = false;
        }

        /// <summary>
        /// Runs on the first load in edit mode and again after every successful save or detail
        /// delete, so the form and grid are refreshed from the database. hdnIsUpdate must already
        /// hold a number here because it goes through Convert.ToDecimal.
        /// </summary>
        private void PrepareToUpdate()
        {
            txtId.Enabled = false;
            btnInsertPrecision.Enabled = true;
            //Carrega a Acurácia
            LoadFingerAccuracy(Convert.ToDecimal(hdnIsUpdate.Value));
        }

        /// <summary>
        /// Fills the form from the first row returned for this id. When the call fails or returns
        /// no rows, the boxes are left as they are and the details grid is not reloaded.
        /// </summary>
        private void LoadFingerAccuracy(Decimal pFingerAccuracyId)
        {

            OperationResult Result = new OperationResult();

            DataFieldCollection DFC = new DataFieldCollection();
            Transaction StartTransaction = new Transaction(Instance.CreateDatabase(LocalInstance.ConnectionInfo));

            DFC.Add(TableDefinitions.FingerPrintAccuracyMtTd._FPAM_ID, pFingerAccuracyId);

            Result = CYREVIA.Mercury.DataObjects.DataObjects.FingerPrintAccuracyMt.List(DFC, LocalInstance.ConnectionInfo, StartTransaction);

            if (Result.IsValid)
            {
                System.Data.DataTable dtFingerAccuracy = (System.Data.DataTable)Result.ReturnObject;
                if (dtFingerAccuracy.Rows.Count > 0)
                {
                    txtId.Text = dtFingerAccuracy.Rows[0][TableDefinitions.FingerPrintAccuracyMtTd._FPAM_ID.Name].ToString();
                    txtDescription.Text = dtFingerAccuracy.Rows[0][TableDefinitions.FingerPrintAccuracyMtTd._FPAM_DESC.Name].ToString();
                    txtQtyMinAttempts.Text = dtFingerAccuracy.Rows[0][TableDefinitions.FingerPrintAccuracyMtTd._FPAM_QTYMINRETRY.Name].ToString();
                    // The allow-system-update column is read as a flag: a value above zero checks
                    // the box, and zero or less clears it.
                    if (Convert.ToDecimal(dtFingerAccuracy.Rows[0][TableDefinitions.FingerPrintAccuracyMtTd._FPAM_ALLOWSYSTEMUPDATE.Name]) > 0)
                    {
                        chkAllowSystemAlter.Checked = true;
                    }
                    else
                    {
                        chkAllowSystemAlter.Checked = false;
                    }

                    LoadFingerAccuraccyDetailsGrid();
                }
            }
        }

        /// <summary>
        /// Binds only the detail rows of this master whose status is "A". While hdnIsUpdate is "0",
        /// nothing is queried or bound.
        /// </summary>
        private void LoadFingerAccuraccyDetailsGrid()
        {
            //Devem aparecer apenas as Acurácias que estão Ativas
            OperationResult Result;
            Decimal fingerAccuraccyId = 0;

            if (Convert.ToDecimal(hdnIsUpdate.Value) > 0)
            {
                fingerAccuraccyId = Convert.ToDecimal(hdnIsUpdate.Value);
            }

            if (fingerAccuraccyId > 0)
            {
                Transaction StartTransaction = new Transaction(Instance.CreateDatabase(LocalInstance.ConnectionInfo));
                DataFieldCollection DFCData = new DataFieldCollection();
                Result = new OperationResult();

                DFCData.Add(TableDefinitions.FingerPrintAccuracyDtTd._FPAM_ID, fingerAccuraccyId);
                DFCData.Add(TableDefinitions.FingerPrintAccuracyDtTd._FPAD_STATUS, "A");

                Result = CYREVIA.Mercury.DataObjects.DataObjects.FingerPrintAccuracyDt.List(DFCData, LocalInstance.ConnectionInfo, StartTransaction);

                if (Result.IsValid)
                {
                    grdDetails.DataSource = (System.Data.DataTable)Result.ReturnObject;
                    grdDetails.DataBind();
                }
            }
        }


        #endregion

        #region Botões da Página
        /// <summary>
        /// Both commands take the detail id from CommandArgument. Editing redirects with it and the
        /// current master id, for example fpadid=7&amp;fpamid=12.
        /// </summary>
        protected void grdDetails_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "EditCommand")
            {
                Response.Redirect(String.Format("FingerAccuracyDetails.aspx?fpadid={0}&fpamid={1}", e.CommandArgument.ToString(), hdnIsUpdate.Value));
            }
            if (e.CommandName == "DeleteRow")
            {
                OperationResult Result = new OperationResult();

                decimal pID = e.CommandArgument.DBToDecimal();

                // Deletes with no transaction. On success the form and grid are reloaded, and the
                // first operation message serves as a local resource key for the confirmation
                // text.
                Result = CYREVIA.Mercury.DataObjects.DataObjects.FingerPrintAccuracyDt.Delete(pID, LocalInstance.ConnectionInfo, null);

                if (Result.IsValid)
                {
                    PrepareToUpdate();
                    this.MasterPage.JavaScriptAlert(GetLocalResourceObject(Result.OperationMessages[0]).ToString(), 1);
                }
                else this.MasterPage.JavaScriptAlert(Extensions.GetErrorMessages(Result), 0);

            }
        }

        protected void btnInsertPrecision_Click(object sender, EventArgs e)
        {
            // Opens the detail editor in insert mode ("NEW") for the current master id.
            Response.Redirect(String.Format("FingerAccuracyDetails.aspx?fpadid={0}&fpamid={1}", "NEW", hdnIsUpdate.Value));
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            OperationResult Result = new OperationResult();

            // Validation runs first. If it fails, Result stays invalid, no write is attempted, and
            // the collected messages reach the alert in the final branch.
            Result = ValidateFieds();

            if (Result.IsValid)
            {
                // This value is the mode switch: "0" leads to Insert and a positive id leads to
                // Update.
                decimal id = CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(hdnIsUpdate.Value);

                DataFieldCollection Data = new DataFieldCollection();
                Data.Add(TableDefinitions.FingerPrintAccuracyMtTd._FPAM_DESC, txtDescription.Text);
                Data.Add(TableDefinitions.FingerPrintAccuracyMtTd._FPAM_QTYMINRETRY, CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(txtQtyMinAttempts.Text));
                Data.Add(TableDefinitions.FingerPrintAccuracyMtTd._FPAM_STATUS, "A");
                Data.Add(TableDefinitions.FingerPrintAccuracyMtTd._FPAM_REGUSER, SessionUser.TruncName);
                // Every save marks the record active ("A") and stamps it with the session user and
                // the current time.
                Data.Add(TableDefinitions.FingerPrintAccuracyMtTd._FPAM_REGDATE, DateTime.Now.DBToDateTime());

                if (chkAllowSystemAlter.Checked)
                {
                    Data.Add(TableDefinitions.FingerPrintAccuracyMtTd._FPAM_ALLOWSYSTEMUPDATE, 1);
                }
                else
                {
                    Data.Add(TableDefinitions.FingerPrintAccuracyMtTd._FPAM_ALLOWSYSTEMUPDATE, 0);
                }

                if (id > 0)
                {
                    //É Update
                    Data.Add(TableDefinitions.FingerPrintAccuracyMtTd._FPAM_ID, id);
                    Result = CYREVIA.Mercury.DataObjects.DataObjects.FingerPrintAccuracyMt.Update(Data, LocalInstance.ConnectionInfo, null);
                    // The update result's ReturnObject is set to the known id, so the code after
                    // this branch handles inserts and updates the same way.
                    Result.ReturnObject = id;
                }
                else
                {
                    //É Insert
                    Result = CYREVIA.Mercury.DataObjects.DataObjects.FingerPrintAccuracyMt.Insert(Data, LocalInstance.ConnectionInfo, null);
                }
            }

            if (Result.IsValid)
            {
                // For an insert this stores whatever Insert put in ReturnObject, which
                // PrepareToUpdate then converts to a decimal and loads as the record id.
                hdnIsUpdate.Value = Result.ReturnObject.ToString();
                PrepareToUpdate();

                this.MasterPage.JavaScriptAlert(GetLocalResourceObject(Result.OperationMessages[0]).ToString(), 1);
            }
            else
            {
                this.MasterPage.JavaScriptAlert(Extensions.GetErrorMessages(Result), 0);
            }

        }
        #endregion

        #region Validações
        /// <summary>
        /// Adds one localized message for each required box left empty. Result is valid only when
        /// both description and minimum attempts have text.
        /// </summary>
        private OperationResult ValidateFieds()
        {
            OperationResult Result = new OperationResult();

            if (string.IsNullOrEmpty(txtDescription.Text))
            {
                Result.AddErrorMessage(GetLocalResourceObject("DescriptionNotNull").ToString());
            }
            if (string.IsNullOrEmpty(txtQtyMinAttempts.Text))
            {
                Result.AddErrorMessage(GetLocalResourceObject("QtyNotNull").ToString());
            }

            return Result;
        }
        #endregion


        #region Eventos
        /// <summary>
        /// Attaches a localized confirm dialog to each data row's delete button. Returning the
        /// dialog's answer cancels the postback when the user declines.
        /// </summary>
        protected void grdDetails_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                DataRowView drv = (DataRowView)e.Row.DataItem;
                ImageButton imbDelete = (ImageButton)e.Row.FindControl("imgDelete");
                imbDelete.OnClientClick = "return confirm('" + base.GetLocalResourceObject("DeleteMessageConfirm") + "');";
            }
        }
        #endregion

        #region Back
        protected void btnBack_Click(object sender, EventArgs e)
        {
            // Goes back to the configuration list without calling any save.
            Response.Redirect("FingerConfigForm.aspx");
        }
        #endregion

        #region Propriedades
        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return (System.Web.Profile.DefaultProfile)Context.Profile;
            }
        }

        protected HttpApplication ApplicationInstance
        {
            get { return Context.ApplicationInstance; }
        }
        #endregion
    }
}
