/*
 * Creates or edits one condominium record, depending on whether the query string carries a
 * RowEditId. On the first request LoadEditMode picks the mode: insert clears the description, and
 * update loads it through Condo.GetRow. On save, Interface_SaveRegister builds a
 * DataFieldCollection and passes it to Condo.Save. The hidden field hidRowEditId holds the record
 * id across postbacks, and a value above 0 makes a save an update. After an update the page
 * redirects to the list; after an insert it stores the new id and stays, now in update mode.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CYREVIA.Mercury.DataObjects;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
using WebAdminExternalInterfaces = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using WuAppConfig = CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.LocalInstance;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class CondomínioForm : BaseSeltefenPage
    {
        #region Variables

        /// <summary>
        /// Holds the id only for the current request, so hidRowEditId is what carries the id
        /// between postbacks.
        /// </summary>
        private Int32 gRowEditId;

        #endregion

        #region Methods

        #region Interface

        private void Interface_LoadPage()
        {
            try
            {

                HasMaskedInput = true;

                this.LoadHeader();

                // The mode is chosen only on the first GET, because reloading on a postback would
                // overwrite the description the user typed.
                if (!Page.IsPostBack)
                {
                    LoadEditMode();
                }
            }
            catch (Exception err)
            {
                // Exceptions are shown to the user as an error alert and not rethrown.
                this.MasterPage.JavaScriptAlert(err.Message, MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }

        }
        private void LoadEditMode()
        {

            bool loadPage = false;

            //--Load Edit Mode

            if (Request.QueryString["RowEditId"] == null || string.IsNullOrEmpty(Request.QueryString["RowEditId"].ToString()))
            {
                loadPage = false;
                hidRowEditId.Value = 0.ToString();
            }
            else
            {
                loadPage = true;
                // Convert.ToInt32 throws on a non-numeric value such as "abc", and
                // Interface_LoadPage's catch shows that as an alert.
                gRowEditId = Convert.ToInt32(Request.QueryString["RowEditId"]);
                hidRowEditId.Value = gRowEditId.ToString();
            }

            if (loadPage == true)
            {
                // Passing false makes PrepareToUpdate fetch the row, since nothing has been loaded
                // yet.
                PrepareToUpdate(false);
                return;
            }

            PrepareToInsert();
        }
        private void PrepareToInsert()
        {

            try
            {

                //--Reset button

                btnSave.Text = GetLocalResourceObject("btnSave.Insert.Text").ToString();

                //--Reset Fields

                this.txtDescription.Text = string.Empty;

            }
            catch (Exception err)
            {
                this.MasterPage.JavaScriptAlert(err.Message, MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }

        }
        private void PrepareToUpdate(Boolean pAfterInsert)
        {

            try
            {

                // The update label is set before the fetch, so the button shows it even when
                // loading fails.
                btnSave.Text = GetLocalResourceObject("btnSave.Update.Text").ToString();

                // After an insert the text box already holds the saved description, so the
                // database read is skipped.
                if (!pAfterInsert)
                {


                    // gRowEditId must be assigned before this call; LoadEditMode and
                    // Interface_SaveRegister both set it first.
                    var operationResult = WebAdminExternalInterfaces.Condo.GetRow(WuAppConfig.ConnectionInfo, gRowEditId);

                    if (operationResult.IsValid)
                    {

                        // A null row means GetRow succeeded but found no record with that id.
                        var row = (System.Data.DataRow)operationResult.ReturnObject;

                        if (row != null)
                        {

                            this.txtDescription.Text = row[TableDefinitions.CondoTd._CND_DESC.Name].ToString();
                        }
                        else
                        {
                            this.MasterPage.JavaScriptAlert(GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), MasterPages.BaseMaster.JavaScriptAlertType.Error);
                        }

                    }
                    else
                    {
                        this.MasterPage.JavaScriptAlert(operationResult.GetErrorMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Error);
                    }

                }
            }
            catch (Exception err)
            {
                this.MasterPage.JavaScriptAlert(err.Message, MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }

        }

        #endregion

        #region Method's

        private void Interface_SaveRegister()
        {

            try
            {

                OperationResult operationResult;

                Boolean isUpdate = false;

                //--Create dictionary collection with database fields
                var data = new DataFieldCollection();


                // A blank or whitespace-only description is left out of the collection. The stored
                // value is uppercased but not trimmed, so " abc " is saved as " ABC ".
                if (this.txtDescription.Text.Trim() != string.Empty)
                {
                    data.Add(TableDefinitions.CondoTd._CND_DESC, this.txtDescription.Text.ToUpper());
                }

                // A hidden id above 0 marks an update and adds _CND_ID; the 0 set in insert mode
                // leaves the id out.
                if (hidRowEditId.Value.DBToDecimal() > 0)
                {
                    data.Add(TableDefinitions.CondoTd._CND_ID, hidRowEditId.Value.DBToDecimal());
                    isUpdate = true;
                }
                
                // The registration date and user are stamped again on every save, whether it is an
                // insert or an update.
                data.Add(TableDefinitions.CondoTd._CND_REGDATE, DateTime.Now);
                data.Add(TableDefinitions.CondoTd._CND_REGUSER, SessionUser.TruncName);
                // Form saves always set the status to Active and send 0 for _FL_UPDONLYSTATUS; the
                // list page's status toggle sends "1".
                data.Add(TableDefinitions.CondoTd._CND_STATUS, RegStatus.Active.ToString());
                data.Add(TableDefinitions.CondoTd._FL_UPDONLYSTATUS,0);

                //--Execute operation

                operationResult = WebAdminExternalInterfaces.Condo.Save(WuAppConfig.ConnectionInfo, data);

                //--Process operation result

                if (operationResult.IsValid)
                {

                    this.MasterPage.JavaScriptAlert(operationResult.GetOperationMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Success);

                    if (isUpdate == true)
                    {
                       
                        var url = this.MasterPage.BaseURL + "Seltefen/Admin/Condomínio/CondomínioList.aspx";

                        Response.Redirect(url);
                    }
                    else
                    {
                        // The new id comes from the first child result. For example, a return of
                        // 42 sets the hidden id to "42", so the next save includes _CND_ID 42 and
                        // counts as an update.
                        hidRowEditId.Value = operationResult.ChildOperationResults[0].ReturnObject.ToString();
                       gRowEditId = Convert.ToInt32(hidRowEditId.Value);
                        // Passing true changes only the button label and leaves the text box as it
                        // was saved.
                        PrepareToUpdate(true);
                    }

                }
                else
                {
                    this.MasterPage.JavaScriptAlert(operationResult.GetErrorMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Error);
                }

            }
            catch (Exception err)
            {
                this.MasterPage.JavaScriptAlert(err.Message, MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }

        }

        #endregion

        #region Events

        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }
        protected void btnSave_Click(object sender, EventArgs e)
        {
            Interface_SaveRegister();
        }
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            // Cancel goes back to the list without saving anything.
            var url = this.MasterPage.BaseURL + "Seltefen/Admin/Condomínio/CondomínioList.aspx";

            Response.Redirect(url);
        }


        #endregion
        #endregion

    }
}
