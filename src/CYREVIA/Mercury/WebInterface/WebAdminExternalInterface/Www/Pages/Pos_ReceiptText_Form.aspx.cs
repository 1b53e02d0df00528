/*
 * Inserts or edits one text line of a receipt, including whether it is printed as header or
 * footer. The receipt is identified by the PosReceiptID query value in every load and save. The
 * line is identified by RowEditId on edit, or by the number typed in txtID on insert. The line
 * being edited is tracked in hidRowEditId, because gRowEditId is reset on each request. After any
 * successful save, the form is cleared back to insert mode, so each further save inserts a new
 * line. The header/footer radio list maps to two separate 0/1 flag columns.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class Pos_ReceiptText_Form : BaseSeltefenPage, IRequiresSessionState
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
                // Context.ApplicationInstance is already typed HttpApplication, so no cast is
                // needed.
                return this.Context.ApplicationInstance;
            }
        }
        #endregion

       

        #region ComboBoxFill
        private void LoadComboStatus()
        {
            ddlStatus.Items.Clear();

            // Labels are fixed text rather than resources; "-1" stands for all.
            ddlStatus.Items.Add(new ListItem("Todos", "-1"));
            ddlStatus.Items.Add(new ListItem("Ativo", "A"));
            ddlStatus.Items.Add(new ListItem("Inativo", "I"));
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
                    LoadComboStatus();
                    // The status list must be filled before LoadEditMode, because both the insert
                    // and the edit paths select within it.
                    LoadEditMode();
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }
        #endregion


        #region Carrega Modo de Edição
        private void LoadEditMode()
        {
            bool loadRegister;

            // A missing or empty RowEditId means insert mode.
            if (Request.QueryString["RowEditId"] != null && !(string.IsNullOrEmpty(Request.QueryString["RowEditId"].ToString())))
            {
                loadRegister = true;
                gRowEditId = DataObjects.Extensions.DBToDecimal(Request.QueryString["RowEditId"]);
                // Kept in the hidden field so the save postback knows which line is being edited.
                hidRowEditId.Value = gRowEditId.ToString();
            }
            else
            {
                loadRegister = false;
                // Zero in the hidden field makes Interface_SaveRegister insert.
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
            txtID.Text = string.Empty;
            txtText.Text = string.Empty;
            ddlStatus.ClearSelection();
            ddlStatus.Enabled = true;
            rblHeaderFooterFlag.ClearSelection();

            // Index 1 is "Ativo" ("A"), so new lines start Active and the list is locked.
            ddlStatus.SelectedIndex = 1;
            ddlStatus.Enabled = false;

        }

        #endregion

        #region  Consulta um registro para edição

        private void PrepareToUpdate()
        {
            // The line is looked up by receipt code plus line number, so PosReceiptID must be
            // present and numeric when editing.
            decimal Cod = Convert.ToDecimal(Request.QueryString["PosReceiptID"].ToString());
            btnSave.Text = GetLocalResourceObject("btnSave.Update.Text").ToString();

            DataObjects.DataFieldCollection fieldCollection = new DataObjects.DataFieldCollection();
            fieldCollection.Add(DataObjects.TableDefinitions.PosReceiptTd._PR_CODE, Cod);
            fieldCollection.Add(DataObjects.TableDefinitions.PosReceiptTextTd._PRT_LINENBR, gRowEditId);
            // This List overload is unpaged, and its ReturnObject is a plain DataTable.
            DataObjects.OperationResult Oresult = CYREVIA.Mercury.DataObjects.PosReceiptText.List(LocalInstance.ConnectionInfo, fieldCollection);

            if (Oresult.IsValid)
            {
                System.Data.DataTable tbl = (System.Data.DataTable)Oresult.ReturnObject;
                if (tbl.Rows.Count > 0)
                {

                    txtID.Text = tbl.Rows[0][DataObjects.TableDefinitions.PosReceiptTextTd._PRT_LINENBR.Name].ToString();
                    txtText.Text = tbl.Rows[0][DataObjects.TableDefinitions.PosReceiptTextTd._PRT_TEXT.Name].ToString();
                    ddlStatus.SelectedValue = tbl.Rows[0][DataObjects.TableDefinitions.PosReceiptTextTd._PRT_STATUS.Name].ToString();
 
                    // If both flags are "1", Footer wins because it is set last; if neither is, no
                    // radio item is selected.
                    if (tbl.Rows[0][DataObjects.TableDefinitions.PosReceiptTextTd._PRT_HEADERFLAG.Name].ToString() == "1")
                    {
                        rblHeaderFooterFlag.SelectedValue = "Header";
                    }

                    if (tbl.Rows[0][DataObjects.TableDefinitions.PosReceiptTextTd._PRT_FOOTERFLAG.Name].ToString() == "1")
                    {
                        rblHeaderFooterFlag.SelectedValue = "Footer";
                    }
                }
                else
                {
                    MasterPage.JavaScriptAlert(GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), MasterPages.BaseMaster.JavaScriptAlertType.Information);
                }
            }
            else
            {
                MasterPage.JavaScriptAlert(Extensions.GetErrorMessages(Oresult), MasterPages.BaseMaster.JavaScriptAlertType.Error);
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
                DataObjects.DataFieldCollection fieldCollection = new DataObjects.DataFieldCollection();
   
                // Builds the full set of columns for both insert and update, for the receipt the list
                // passed (PosReceiptID). The line number is the one typed on insert, the edited one on update.
                fieldCollection.Add(DataObjects.TableDefinitions.PosReceiptTextTd._PR_CODE, DataObjects.Extensions.DBToDecimal(Request.QueryString["PosReceiptID"]));
                fieldCollection.Add(DataObjects.TableDefinitions.PosReceiptTextTd._PRT_TEXT, txtText.Text); 
                       
                if (ddlStatus.SelectedValue.ToString() != "-1")
                {
                    fieldCollection.Add(DataObjects.TableDefinitions.PosReceiptTextTd._PRT_STATUS, ddlStatus.SelectedValue.ToString());
                }
                else
                {
                    fieldCollection.Add(DataObjects.TableDefinitions.PosReceiptTextTd._PRT_STATUS, null);     
                }

                // Exactly one flag is set or none: "Header" gives 1/0, "Footer" gives 0/1, and no
                // selection gives 0/0.
                if (rblHeaderFooterFlag.SelectedValue.ToString() == "Header")
                {
                    fieldCollection.Add(DataObjects.TableDefinitions.PosReceiptTextTd._PRT_HEADERFLAG, 1);
                }
                else
                {
                    fieldCollection.Add(DataObjects.TableDefinitions.PosReceiptTextTd._PRT_HEADERFLAG, 0);
                }

                if (rblHeaderFooterFlag.SelectedValue == "Footer")
                {
                    fieldCollection.Add(DataObjects.TableDefinitions.PosReceiptTextTd._PRT_FOOTERFLAG, 1);
                }
                else
                {
                    fieldCollection.Add(DataObjects.TableDefinitions.PosReceiptTextTd._PRT_FOOTERFLAG, 0);
                }
               
                
                                
                // Registration date and user are stamped on every save, for updates as well as
                // inserts.
                fieldCollection.Add(DataObjects.TableDefinitions.PosReceiptTextTd._PRT_REGDATE, System.DateTime.Now);


                fieldCollection.Add(DataObjects.TableDefinitions.PosReceiptTextTd._PRT_REGUSER, SessionUser.TruncName);

                if (DataObjects.Extensions.DBToDecimal(hidRowEditId.Value) > new decimal(0))
                {
                    fieldCollection.Add(DataObjects.TableDefinitions.PosReceiptTextTd._PRT_LINENBR, DataObjects.Extensions.DBToDecimal(hidRowEditId.Value));
                    operationresult = DataObjects.PosReceiptText.Update(LocalInstance.ConnectionInfo, fieldCollection);

                }
                else
                {
                    // On insert the line number is the one typed in txtID and converted with
                    // DBToDecimal.
                    fieldCollection.Add(DataObjects.TableDefinitions.PosReceiptTextTd._PRT_LINENBR, DataObjects.Extensions.DBToDecimal(txtID.Text));
                    operationresult = DataObjects.PosReceiptText.Insert(LocalInstance.ConnectionInfo, fieldCollection);

                }

                if (operationresult.IsValid)
                {
                    MasterPage.JavaScriptAlert(Extensions.GetOperationMessages(operationresult), MasterPages.BaseMaster.JavaScriptAlertType.Information);
                    // PrepareToInsert clears the fields but not the hidden id, so the next line
                    // resets it to zero; even after an update, the following save inserts.
                    PrepareToInsert();
                    hidRowEditId.Value = (new decimal(0)).ToString();
                }
                else
                {
                    MasterPage.JavaScriptAlert(Extensions.GetErrorMessages(operationresult), MasterPages.BaseMaster.JavaScriptAlertType.Error);
                }
           
        }
        #endregion

       

        #region Events
        protected void Page_Load(object sender, System.EventArgs e)
        {
            Interface_LoadPage();
        }

       
        protected void btnSave_Click(object sender, System.EventArgs e)
        {
            Interface_SaveRegister();
        }

        /// <summary>
        /// Set only by LoadEditMode in the same request; on save postbacks it is 0, and the hidden
        /// field is used instead.
        /// </summary>
        decimal gRowEditId;
        protected void btnBack_Click(object sender, EventArgs e)
        {
            GoBackPage();
        }

        #endregion

       
    }

}
