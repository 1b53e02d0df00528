/*
 * Inserts or edits one device type, holding a description and an Active/Inactive status. A
 * non-empty RowEditId in the query string opens the record for editing. Otherwise the form is
 * cleared for a new record, with its status locked to Active. The record id is kept in the
 * hidRowEditId hidden field because gRowEditId is an ordinary field and starts at zero on each
 * request. On save, a hidden id above zero means update, and any other value means insert. After
 * an insert, the form switches to edit mode on the new record. After an update, the user is sent
 * to the device type list.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class Scm_DeviceTypes_Form : BaseSeltefenPage, IRequiresSessionState
    {
        #region Properties

        protected global::System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        protected global::System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return ((global::System.Web.HttpApplication)(this.Context.ApplicationInstance));
            }
        }
        #endregion

       
        #region ComboBoxFill
        /// <summary>
        /// Three entries: "-1" for all, then "A" and "I"; the index 1 chosen in PrepareToInsert
        /// relies on this order.
        /// </summary>
        private void LoadComboStatus()
        {
            ddlStatus.Items.Clear();
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("StatusAll").ToString(), "-1"));
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("StatusActive").ToString(), "A"));
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("StatusInactive").ToString(), "I"));
        }

        /// <summary>
        /// The edit-mode list has no "-1" entry, so an edited record always holds A or I.
        /// </summary>
        private void LoadComboStatusUpdate()
        {
            ddlStatus.Items.Clear();
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("StatusActive").ToString(), "A"));
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("StatusInactive").ToString(), "I"));
        }
        #endregion



        #region Carrega Pagina
        private void Interface_LoadPage()
        {
            try
            {
                LoadHeader();  // Carrega Informaçoes do Header da Pagina

                if (!this.Page.IsPostBack)
                {
                    // The three-item list must be loaded before LoadEditMode, because
                    // PrepareToInsert selects by index; PrepareToUpdate replaces it with the
                    // two-item list.
                    LoadComboStatus();
                    LoadEditMode();

                }
            }
            catch (Exception ex)
            {
                ((MasterPages.BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message, MasterPages.AlertService.Types.Error);
            }
        }
        #endregion


        #region Carrega Modo de Edição
        private void LoadEditMode()
        {
            bool loadRegister;

            // Both a missing key and an empty value mean insert mode.
            if (Request.QueryString["RowEditId"] != null && !(string.IsNullOrEmpty(Request.QueryString["RowEditId"].ToString())))
            {
                loadRegister = true;
                // The id is stored in the hidden field as well, since gRowEditId does not survive
                // to the save postback.
                gRowEditId = DataObjects.Extensions.DBToDecimal(Request.QueryString["RowEditId"]);
                hidRowEditId.Value = gRowEditId.ToString();
            }
            else
            {
                loadRegister = false;
                // Zero in the hidden field is what makes Interface_SaveRegister choose Insert.
                hidRowEditId.Value = (new decimal(0)).ToString();
            }

            if (loadRegister)
            {
                PrepareToUpdate();
            }
            else
            {
                PrepareToInsert();
            }

        }
        #endregion

        #region PREPARE INSERT
        private void PrepareToInsert()
        {
            btnSave.Text = GetLocalResourceObject("btnSave.Insert.Text").ToString();
            txtId.Text = string.Empty;
            txtDescription.Text = string.Empty;
            ddlStatus.ClearSelection();
            ddlStatus.Enabled = true;
            // Index 1 is "A", so a new record is always created as Active, and the list is then
            // disabled so it cannot be changed.
            ddlStatus.SelectedIndex = 1;
            ddlStatus.Enabled = false;

        }

        #endregion


        #region  Consulta um registro para edição

        private void PrepareToUpdate()
        {
            
            btnSave.Text = GetLocalResourceObject("btnSave.Update.Text").ToString();

            // Replaces the combo before the record's status is selected; the selection below must
            // match one of these two values.
            LoadComboStatusUpdate();


            DataObjects.DataFieldCollection fieldCollection = new DataObjects.DataFieldCollection();
            fieldCollection.Add(DataObjects.TableDefinitions.ScmDeviceTypesTd._SDT_ID, gRowEditId);
            // This List overload takes no paging, and its ReturnObject is a plain DataTable.
            DataObjects.OperationResult Oresult = CYREVIA.Mercury.DataObjects.ScmDeviceTypes.List(LocalInstance.ConnectionInfo,fieldCollection);

            if (Oresult.IsValid)
            {
                System.Data.DataTable tbl = (System.Data.DataTable)Oresult.ReturnObject;
                if (tbl.Rows.Count > 0)
                {

                    txtId.Text = tbl.Rows[0][DataObjects.TableDefinitions.ScmDeviceTypesTd._SDT_ID.Name].ToString();
                    txtDescription.Text = tbl.Rows[0][DataObjects.TableDefinitions.ScmDeviceTypesTd._SDT_DESC.Name].ToString();
                    ddlStatus.SelectedValue = tbl.Rows[0][DataObjects.TableDefinitions.ScmDeviceTypesTd._SDT_STATUS.Name].ToString();
                }
                else
                {
                    // A valid query with no row leaves the form empty except for the button text
                    // and the two-item status list.
                    MasterPage.JavaScriptAlert(GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), MasterPages.AlertService.Types.Information);
                }
            }
            else
            {
                MasterPage.JavaScriptAlert(Extensions.GetErrorMessages(Oresult), MasterPages.AlertService.Types.Error);
            }
        }

        #endregion

        #region INTERFACE_SAVE
        /// <summary>
        /// Insere e atualiza os registros
        /// </summary>
        private void Interface_SaveRegister()
        {
           
                DataObjects.OperationResult operationresult;
                DataObjects.DataFieldCollection fieldCollection;
                bool UpdateRegister = false;

                fieldCollection = new DataObjects.DataFieldCollection();
                   
                fieldCollection.Add(DataObjects.TableDefinitions.ScmDeviceTypesTd._SDT_DESC,txtDescription.Text);

                // The "-1" entry is saved as a null status; it can only be chosen when the list is
                // enabled.
                if (ddlStatus.SelectedValue.ToString() != "-1")
	           	{
                    fieldCollection.Add(DataObjects.TableDefinitions.ScmDeviceTypesTd._SDT_STATUS, ddlStatus.SelectedValue.ToString());
	           	}
                else
	           	{
                    fieldCollection.Add(DataObjects.TableDefinitions.ScmDeviceTypesTd._SDT_STATUS, null);		 
	           	} 
                                
                // Registration date and user are written on updates as well as inserts.
                fieldCollection.Add(DataObjects.TableDefinitions.ScmDeviceTypesTd._SDT_REGDATE, System.DateTime.Now);

                fieldCollection.Add(DataObjects.TableDefinitions.ScmDeviceTypesTd._SDT_REGUSER, SessionUser.TruncName);

                // The hidden field decides the mode: for example "0" leads to Insert, "12" leads
                // to Update of id 12.
                if (DataObjects.Extensions.DBToDecimal(hidRowEditId.Value) > new decimal(0))
                {
                    fieldCollection.Add(DataObjects.TableDefinitions.ScmDeviceTypesTd._SDT_ID, DataObjects.Extensions.DBToDecimal(hidRowEditId.Value));
                    operationresult = DataObjects.ScmDeviceTypes.Update(LocalInstance.ConnectionInfo, fieldCollection);
                    UpdateRegister = true;
                }

                else
                {
                    operationresult = DataObjects.ScmDeviceTypes.Insert(LocalInstance.ConnectionInfo, fieldCollection);
                }


                if (operationresult.IsValid)
                {
                    if (UpdateRegister == false)
                    {
                        MasterPage.JavaScriptAlert(GetLocalResourceObject("InsertSucessfuly").ToString(), MasterPages.AlertService.Types.Information);
                        // The new id is read from the first child result's ReturnObject; it is
                        // stored in the hidden field too, so the next save updates this record
                        // instead of inserting again.
                        gRowEditId = DataObjects.Extensions.DBToDecimal(operationresult.ChildOperationResults[0].ReturnObject);
                        hidRowEditId.Value = gRowEditId.ToString();
                        // Reloads the saved record from the database and switches the button and
                        // status list to edit mode.
                        PrepareToUpdate();
                    }
                    else
                    {
                        // After an update the user returns to the list rather than staying on the
                        // form.
                        Response.Redirect("Scm_DeviceTypes_List.aspx");
                    }
                   

                }
                else
                {
                    MasterPage.JavaScriptAlert(Extensions.GetErrorMessages(operationresult), MasterPages.AlertService.Types.Error);
                }
           
        }
        #endregion

       
      
        #region Events
        protected void Page_Load(object sender, EventArgs e)
        {
            this.Interface_LoadPage();
        }

       
        protected void btnSave_Click(object sender, System.EventArgs e)
        {
            Interface_SaveRegister();
        }

        /// <summary>
        /// Set only by LoadEditMode or by a successful insert in the same request; on other
        /// postbacks it is 0.
        /// </summary>
        decimal gRowEditId;
        protected void btnBack_Click(object sender, EventArgs e)
        {
            GoBackPage();
        }

        #endregion
    }
}
