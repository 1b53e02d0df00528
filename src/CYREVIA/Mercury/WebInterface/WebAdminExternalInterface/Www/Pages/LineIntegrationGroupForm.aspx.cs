/*
 * Drives a form page that creates or edits one line integration group and the set of line
 * integrations linked to it. On the first request it fills the list of active integrations and the
 * status combo, then reads RowEditId from the query string to choose insert or edit mode. Between
 * postbacks the group id travels in hidRowEditId and the chosen integration ids travel in
 * hidListIntegrationsSel. Saving a new group stores only its own fields and switches the page to
 * edit mode for the returned id. Integrations can therefore be attached only by a later save, and
 * that save returns to the list page.
 */
using System;
using System.Data;
using System.Collections.Generic;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using Global = CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{

    /// <summary>
    /// Description: Registro de Grupos de Integrações de Linhas
    /// </summary>
    /// 

    public class LineIntegrationGroupForm : BaseSeltefenPage, System.Web.SessionState.IRequiresSessionState
    {
        /// <summary>
        /// Carries the group id across postbacks: "0" means a new group, and any value above zero
        /// makes a save an update.
        /// </summary>
        protected System.Web.UI.WebControls.HiddenField hidRowEditId;
        /// <summary>
        /// Holds the ids of the integrations chosen for the group, separated by semicolons; it is
        /// filled from the stored links in edit mode and split again on save.
        /// </summary>
        protected System.Web.UI.WebControls.HiddenField hidListIntegrationsSel;
        protected System.Web.UI.WebControls.Literal litDescription;
        protected System.Web.UI.WebControls.TextBox txtDescription;
        protected System.Web.UI.WebControls.Literal litStatus;
        protected System.Web.UI.WebControls.DropDownList ddlStatus;
        protected System.Web.UI.WebControls.Button btnSave;
        protected System.Web.UI.WebControls.Button btnBack;
        protected System.Web.UI.WebControls.Literal litDescriptionLineDetails;
        protected System.Web.UI.WebControls.Literal litAvailableIntegration;
        /// <summary>
        /// Offers the integrations that can be attached to the group, each with a tooltip built by
        /// GetItemTooltip.
        /// </summary>
        protected System.Web.UI.WebControls.ListBox lstAllIntegrations;
        protected System.Web.UI.WebControls.Literal litSelectedIntegration;
        protected System.Web.UI.WebControls.Panel Panel1;
        protected System.Web.UI.HtmlControls.HtmlTable Table1;
        /// <summary>
        /// Wraps the integration selection area; it is hidden on insert and shown once the group's
        /// links have been read successfully.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlGenericControl tabs;
        protected System.Web.UI.HtmlControls.HtmlGenericControl fdsMainForm;

        /// <summary>
        /// Id of the group being edited, set from the query string or from the id returned by an
        /// insert; as an instance field it is not kept for the next request, so the save step reads
        /// hidRowEditId instead.
        /// </summary>
        private int gRowEditId;

        protected System.Web.Profile.DefaultProfile Profile { get { return ((System.Web.Profile.DefaultProfile)this.Context.Profile); } }

        protected System.Web.HttpApplication ApplicationInstance { get { return (this.Context.ApplicationInstance); } }
        
        /// <summary>
        /// Description: Controlar carregamento da página 
        /// </summary>
        private void Interface_LoadPage()
        {

            // Any exception from the loading steps, such as a non-numeric RowEditId, is shown as a
            // warning alert instead of failing the page.
            try
            {
                base.LoadHeader();

                // Loading runs only on the first request; lstAllIntegrations is not cleared before
                // it is filled, so loading again on a postback would duplicate its items and
                // overwrite the user's input.
                if (!this.Page.IsPostBack)
                {
                    LoadListIntegration();
                    // The status options must exist before LoadEditMode selects the stored status
                    // in ddlStatus.
                    LoadComboStatus();
                    LoadEditMode();
                }
            }
            catch (Exception ex)
            {
                ((MasterPages.BaseMaster)base.MasterPage).JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Warning);
            }
        }

        private void LoadEditMode()
        {
            bool flagLoadEdt = false;

            // A missing or empty RowEditId means a new group; for example "?RowEditId=7" opens
            // group 7 for editing.
            if ((Request.QueryString["RowEditId"] == null) || (String.IsNullOrEmpty(Request.QueryString["RowEditId"].ToString())))
            {
                flagLoadEdt = false;
                // Stores "0" so that the save step finds no id above zero and inserts.
                hidRowEditId.Value = ((decimal)0).ToString();
            }
            else
            {
                flagLoadEdt = true;
                // Convert.ToInt32 throws for a non-numeric value, and the exception reaches the
                // catch in Interface_LoadPage.
                this.gRowEditId = Convert.ToInt32(Request.QueryString["RowEditId"]);
                hidRowEditId.Value = this.gRowEditId.ToString();
            }

            if (flagLoadEdt)
            {
                // Passing false makes PrepareToUpdate read the stored row before it loads the
                // linked integrations.
                PrepareToUpdate(false);
            }
            else
            {
                PrepareToInsert();
            }
        }

        /// <summary>
        /// Description: Prepara file para inserir
        /// </summary>
        private void PrepareToInsert()
        {

            try
            {
                // Hides the integration area, because links can only be saved against an existing
                // group id.
                this.tabs.Attributes.CssStyle.Add("display", "none");
            }
            catch (Exception ex)
            {
                ((MasterPages.BaseMaster)base.MasterPage).JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Warning);
            }
        }

        /// <summary>
        /// Switches the form to edit mode by relabelling the save button. Unless pAfterInsert is
        /// true, it fills the description and status from the stored row; after an insert the
        /// fields already hold what was just saved. It then loads the linked integrations.
        /// </summary>
        private void PrepareToUpdate(bool pAfterInsert)
        {
            try
            {
                this.btnSave.Text = base.GetLocalResourceObject("btnSave.Update.Text").ToString();
               
                if (!pAfterInsert)
                {
                    OperationResult objOpRes = LineIntegrationGroups.GetRow(WebAdminExternalInterface.Www.LocalInstance.ConnectionInfo, gRowEditId);

                    if (objOpRes.IsValid)
                    {

                        //Verifica o registro retornado
                        DataRow drTask = (DataRow)objOpRes.ReturnObject;
                        // A null row means no group has that id; a warning is shown, but the
                        // linked integrations are still requested below.
                        if (drTask != null)
                        {
                            this.txtDescription.Text = drTask[Global.LineIntegrationGroupsTd._LIG_DESC.Name].ToString();
                            this.ddlStatus.SelectedValue = drTask[Global.LineIntegrationGroupsTd._LIG_STATUS.Name].ToString();
                        }
                        else
                        {
                            ((MasterPages.BaseMaster)base.MasterPage).JavaScriptAlert(base.GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), BaseMaster.JavaScriptAlertType.Warning);
                        }
                    }
                    else
                    {
                        ((MasterPages.BaseMaster)base.MasterPage).JavaScriptAlert(objOpRes.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Warning);
                    }
                }

                // Reads the id from the hidden field, which both the query-string path and the
                // post-insert path set before this call.
                LoadListSelectedIntegrations(hidRowEditId.Value);

            }
            catch (Exception ex)
            {
                ((MasterPages.BaseMaster)base.MasterPage).JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Warning);
            }
        }


        /// <summary>
        /// Description: Grava o registro na tabela
        /// </summary>
        private void Interface_SaveRegister()
        {

            OperationResult objOpRes = new OperationResult();
            bool flagisUpdatingMode = false;
            // Stays null for an insert, so a new group is saved without integration links.
            List<DataFieldCollection> lstIntegrations = null;

            try
            {

                DataFieldCollection dtFields = new DataFieldCollection();
                //Carrega os dados para inserir na tabela
                if (!String.IsNullOrEmpty(txtDescription.Text))
                {
                    // The description is saved uppercased, and it is left out of the fields when
                    // empty.
                    dtFields.Add(Global.LineIntegrationGroupsTd._LIG_DESC, txtDescription.Text.ToUpper());
                }
                dtFields.Add(Global.LineIntegrationGroupsTd._LIG_STATUS, ddlStatus.SelectedValue);
                // Every save stamps the current server time and the session user's name as the
                // registration data.
                dtFields.Add(Global.LineIntegrationGroupsTd._LIG_REGDATE, DateTime.Now);
                dtFields.Add(Global.LineIntegrationGroupsTd._LIG_REGUSER, base.SessionUser.TruncName);
                // This form always sends this flag as 0.
                dtFields.Add(Global.LineIntegrationGroupsTd._FL_UPDONLYSTATUS,0);                

                //Se encontrar o Código interno, é uma atualização
                if (hidRowEditId.Value.DBToDecimal() > 0)
                {
                    dtFields.Add(Global.LineIntegrationGroupsTd._LIG_ID, hidRowEditId.Value.DBToDecimal());
                    flagisUpdatingMode = true;

                    //Carrega as integrações selecionadas para o grupo
                    string[] arrIntegrations = hidListIntegrationsSel.Value.Split(';');
                    lstIntegrations = new List<DataFieldCollection>();
                    foreach (string integration in arrIntegrations)
                    {
                        if (!String.IsNullOrEmpty(integration))
                        {
                            DataFieldCollection dtIntegFields = new DataFieldCollection();
                            dtIntegFields.Add(Global.LineIntegXLineIntegGroupsTd._LIG_ID, hidRowEditId.Value);
                            dtIntegFields.Add(Global.LineIntegXLineIntegGroupsTd._LI_ID, integration);
                            lstIntegrations.Add(dtIntegFields);
                        }
                    }
                }

                //Grava na tabela
                objOpRes = LineIntegrationGroups.Save(WebAdminExternalInterface.Www.LocalInstance.ConnectionInfo, dtFields, lstIntegrations);


                // Save receives the group fields together with the link rows, which are null on
                // insert, and reports the outcome and its messages through the OperationResult.
                if (objOpRes.IsValid)
                {
                    //Exibe mensagem de operação realizada
                    ((MasterPages.BaseMaster)base.MasterPage).JavaScriptAlert(objOpRes.GetOperationMessages(), BaseMaster.JavaScriptAlertType.Success);

                    //Verifica a opção que deve ser realizada após a gravação
                    if (flagisUpdatingMode)
                    {
                        // After an update the page returns to the group list.
                        string url = ((MasterPages.BaseMaster)base.MasterPage).BaseURL + "Seltefen/Admin/LineIntegrationGroup/LineIntegrationGroupList.aspx";

                        Response.Redirect(url);
                    }
                    else
                    {

                        // On insert the new group id is read from the first child result and
                        // becomes the edit id, so the next save is an update.
                        hidRowEditId.Value = objOpRes.ChildOperationResults[0].ReturnObject.ToString();
                        this.gRowEditId = Convert.ToInt32(hidRowEditId.Value);

                        // Passing true skips rereading the row, since the fields already show what
                        // was saved; the call also reveals the integration area.
                        PrepareToUpdate(true);
                    }

                }
                else
                {
                    List<string> ErrroList = new List<string>(objOpRes.GetErrorMessages());

                    // The LINEINTEGRATION_HAS_GROUP error is recognised by comparing against its
                    // unformatted resource text. It is then shown formatted with the value from
                    // the second child result.
                    if (ErrroList.Contains(GetLocalResourceObject("LINEINTEGRATION_HAS_GROUP").ToString()))
                    {
                        string msg = string.Format(GetLocalResourceObject("LINEINTEGRATION_HAS_GROUP").ToString(), objOpRes.ChildOperationResults[1].ReturnObject);
                        ((MasterPages.BaseMaster)base.MasterPage).JavaScriptAlert(msg, BaseMaster.JavaScriptAlertType.Warning);
                    }
                    else
                    {
                        ((MasterPages.BaseMaster)base.MasterPage).JavaScriptAlert(objOpRes.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Warning);
                    }
                }

            }
            catch (Exception ex)
            {
                ((MasterPages.BaseMaster)base.MasterPage).JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Warning);
            }
        }

        private void LoadComboStatus()
        {

            try
            {
                // Clearing first keeps the options from being added twice. There is no empty
                // option, so a new group starts with the first status, Active, selected.
                ddlStatus.Items.Clear();
                this.ddlStatus.Items.Add(new System.Web.UI.WebControls.ListItem(base.GetLocalResourceObject("status_A").ToString(), RegStatus.Active.ToString()));
                this.ddlStatus.Items.Add(new System.Web.UI.WebControls.ListItem(base.GetLocalResourceObject("status_I").ToString(), RegStatus.Inactive.ToString()));
            }
            catch (Exception ex)
            {
                ((MasterPages.BaseMaster)base.MasterPage).JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Warning);
            }
        }

        /// <summary>
        /// Reads the integrations linked to group pLIG_ID as one string and stores it in
        /// hidListIntegrationsSel, which the save step splits on ';'. The integration area is shown
        /// only when the read succeeds.
        /// </summary>
        private void LoadListSelectedIntegrations(string pLIG_ID)
        {
            
            DataFieldCollection objDataInfo = new DataFieldCollection();
            DataObjects.OperationResult objOpRes = new DataObjects.OperationResult();

            try
            {
                objDataInfo.Add(Global.LineIntegXLineIntegGroupsTd._LIG_ID, pLIG_ID);

                objOpRes = DataObjects.DataObjects.LineIntegXLineIntegGroups.GetStringListStatus(WebAdminExternalInterface.Www.LocalInstance.ConnectionInfo, objDataInfo);

                if (objOpRes.IsValid)
                {
                    hidListIntegrationsSel.Value = objOpRes.ReturnObject.ToString();
                    this.tabs.Attributes.CssStyle.Add("display", "block");
                }
                else
                {
                    ((MasterPages.BaseMaster)base.MasterPage).JavaScriptAlert(objOpRes.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Warning);
                }
            }
            catch (Exception ex)
            {
                ((MasterPages.BaseMaster)base.MasterPage).JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Warning);
            }

        }

        private void LoadListIntegration()
        {
            try
            {

                DataObjects.OperationResult objOpRes;
                DataFieldCollection objDataInfo = new DataFieldCollection();
                // Only integrations with Active status and the integration code "INTEGRATION" are
                // requested.
                objDataInfo.Add(Global.LineIntegrationTd._LI_STATUS, RegStatus.Active.ToString());
                objDataInfo.Add(Global.LineIntegrationTd._INTEG_CODE, "INTEGRATION");

                objOpRes = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.LineIntegration.List(WebAdminExternalInterface.Www.LocalInstance.ConnectionInfo, objDataInfo);

                if (objOpRes.IsValid)
                {
                    System.Data.DataTable dtResult = (System.Data.DataTable)objOpRes.ReturnObject;

                    System.Web.UI.WebControls.ListItem item;
                    foreach (System.Data.DataRow row in dtResult.Rows)
                    {
                        item = new System.Web.UI.WebControls.ListItem();

                        // An active row shows its integration id as both text and value, so the
                        // selected items identify integrations by id.
                        if (row[Global.LineIntegrationTd._LI_STATUS.Name].ToString() == RegStatus.Active.ToString())
                        {
                            item.Text = row[Global.LineIntegrationTd._LI_ID.Name].ToString();
                            item.Value = row[Global.LineIntegrationTd._LI_ID.Name].ToString();
                        }

                        // The Title attribute holds the multi-line detail text from
                        // GetItemTooltip.
                        item.Attributes.Add("Title", GetItemTooltip(row));
                        this.lstAllIntegrations.Items.Add(item);
                    }
                }
                else
                {
                    ((MasterPages.BaseMaster)base.MasterPage).JavaScriptAlert(objOpRes.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Warning);
                }

            }
            catch (Exception ex)
            {
                ((MasterPages.BaseMaster)base.MasterPage).JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Warning);
            }
        }


        /// <summary>
        /// Builds a multi-line description of one integration row, one field per line: origin
        /// fields first, then destination fields, then status. Direction and section codes are
        /// turned into text by the helpers below.
        /// </summary>
        private string GetItemTooltip(System.Data.DataRow pRow)
        {
            string tooltip = string.Empty;

            tooltip = "Tipo da Origem: " + pRow[Global.LineIntegrationTd._LI_ORIG_TYPE.Name] + System.Environment.NewLine;
            tooltip += "Código da Origem: " + pRow[Global.LineIntegrationTd._ORIG_ID.Name] + System.Environment.NewLine;
            tooltip += "Direção da Origem: " + GetDirectionDescription(pRow[Global.LineIntegrationTd._LI_ORIG_DIR.Name].ToString())  + System.Environment.NewLine;
            tooltip += "Descrição da Origem: " + pRow[Global.LineIntegrationTd._ORIG_DESC.Name] + System.Environment.NewLine; 
            tooltip += "Seção de Entreda Origem: " + GetSectionDescription(pRow[Global.LineIntegrationTd._LI_ORIG_SECTION.Name].ToString()) + System.Environment.NewLine;
            tooltip += "Seção de Saída Origem: " + GetSectionDescription(pRow[Global.LineIntegrationTd._LI_ORIG_SECTIONEXIT.Name].ToString()) + System.Environment.NewLine;

            tooltip += "Tipo do Destino: " + pRow[Global.LineIntegrationTd._LI_DEST_TYPE.Name] + System.Environment.NewLine;
            tooltip += "Código do Destino: " + pRow[Global.LineIntegrationTd._DEST_ID.Name] + System.Environment.NewLine;
            tooltip += "Direção do Destino: " + GetDirectionDescription(pRow[Global.LineIntegrationTd._LI_DEST_DIR.Name].ToString()) + System.Environment.NewLine;
            tooltip += "Seção de Entrada Destino: " + GetSectionDescription(pRow[Global.LineIntegrationTd._LI_DEST_SECTION.Name].ToString()) + System.Environment.NewLine;
            tooltip += "Seção de Saída Destino: " + GetSectionDescription(pRow[Global.LineIntegrationTd._LI_DEST_SECTIONEXIT.Name].ToString()) + System.Environment.NewLine;

            tooltip += "Status da Integração: " + pRow[Global.LineIntegrationTd._LI_STATUS.Name]; 
   
            return tooltip;
        }


        private string GetSectionDescription(string pSection)
        {
            string sectionDesc = string.Empty;

            // Null, empty or "0" stand for every section and give "Todas"; any other value, such
            // as "3", is returned unchanged.
            if (String.IsNullOrEmpty(pSection) || (pSection == "0"))
            {
                sectionDesc = "Todas";
            }
            else
            {
                sectionDesc = pSection;
            }

            return sectionDesc;
        }


        private string GetDirectionDescription(string pDirection)
        {
            string dirDesc = string.Empty;

            // Codes "0", "1" and "2" map to their labels; any other code, including an empty one,
            // yields an empty string.
            switch (pDirection)
            { 
                case "0":
                    dirDesc = "Não Definido";
                    break;
                case "1":
                    dirDesc = "Ida";
                    break;
                case "2":
                    dirDesc = "Volta";
                    break;
            }

            return dirDesc;
        }

        /// <summary>
        /// Every request, whether first load or postback, goes through Interface_LoadPage, so the
        /// header is loaded each time.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Inserts or updates depending on the id held in hidRowEditId.
            Interface_SaveRegister();
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            // Returns to the group list without saving.
            string url = ((MasterPages.BaseMaster)base.MasterPage).BaseURL + "Seltefen/Admin/LineIntegrationGroup/LineIntegrationGroupList.aspx";

            Response.Redirect(url);

        }
    }
}
