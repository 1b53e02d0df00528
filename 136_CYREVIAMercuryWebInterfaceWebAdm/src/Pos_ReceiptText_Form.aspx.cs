/*
 * Drives an admin form that creates or edits one receipt text line, using query-string keys to
 * pick insert or update mode. On the first request Interface_LoadPage fills the status list and
 * calls LoadEditMode, which chooses PrepareToInsert or PrepareToUpdate. PrepareToUpdate loads the
 * stored line into the controls. The hidden field hidRowEditId carries the line key between
 * postbacks. btnSave_Click runs Interface_SaveRegister, which reads that hidden value to choose
 * between Update and Insert, and on success puts the form back into insert mode.
 */
using System;
using System.Web;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class Pos_ReceiptText_Form : BaseSeltefenPage
    {
        /// <summary>
        /// Line key parsed from the query string during the first request only. On a postback a new
        /// page instance starts with it at zero, so later requests read the key from hidRowEditId
        /// instead.
        /// </summary>
        private decimal gRowEditId;
        #region Accessors
        protected new System.Web.Profile.DefaultProfile Profile
        {
            get { return (System.Web.Profile.DefaultProfile)base.Context.Profile; }
        }
        protected new System.Web.HttpApplication ApplicationInstance
        {
            get { return base.Context.ApplicationInstance; }
        }
        #endregion

        /// <summary>
        /// Values "-1", "A" and "I" sit at indexes 0, 1 and 2; PrepareToInsert relies on index 1
        /// being "A".
        /// </summary>
        private void LoadComboStatus()
        {
            ddlStatus.Items.Clear();
            ddlStatus.Items.Add(new ListItem("Todos","-1"));
            ddlStatus.Items.Add(new ListItem("Ativo", "A"));
            ddlStatus.Items.Add(new ListItem("Inativo", "I"));
        }
        #region Methods

        #region Interface
        /// <summary>
        /// The header loads on every request, but the combo and the edit-mode setup run only on the
        /// first one, so postbacks keep what the user typed. Any exception here becomes an error
        /// alert instead of an error page.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                LoadHeader();
                if (!Page.IsPostBack)
                {
                    LoadComboStatus();
                    LoadEditMode();
                }
            }
            catch (Exception ex)
            {
                ((MasterPages.BaseMaster)MasterPage).JavaScriptAlert(ex.Message, CYREVIA.Mercury.DataObjects.MsgBoxIcons.Error);
            }
        }
        #endregion

        private void LoadEditMode()
        {
            bool isEditMode;
            // A missing or empty RowEditId means insert mode with "0" in the hidden field; for
            // example "RowEditId=3" stores 3 in both gRowEditId and the hidden field and opens
            // update mode.
            if ((Request.QueryString["RowEditId"] == null) || String.IsNullOrEmpty(Request.QueryString["RowEditId"].ToString()))
            {
                isEditMode = false;
                hidRowEditId.Value = Convert.ToDecimal(0).ToString();
            }
            else
            {
                isEditMode = true;
                gRowEditId = Request.QueryString["RowEditId"].DBToDecimal();
                hidRowEditId.Value = gRowEditId.ToString();
            }
            if (isEditMode)
                PrepareToUpdate();
            else
                PrepareToInsert();
        }
        /// <summary>
        /// Runs on first load without a key and again after every successful save, so it must fully
        /// blank the form.
        /// </summary>
        private void PrepareToInsert()
        {
            //Coloca nome do botão para modo de "novo"
            btnSave.Text = GetLocalResourceObject("btnSave.Insert.Text").ToString();
            txtID.Text = String.Empty;
            txtText.Text = String.Empty;
            ddlStatus.ClearSelection();
            // The list is enabled before selecting index 1 ("A") and disabled afterwards, so a new
            // line starts as "Ativo" and the user cannot change it.
            ddlStatus.Enabled = true;
            rblHeaderFooterFlag.ClearSelection();
            ddlStatus.SelectedIndex = 1;
            ddlStatus.Enabled = false;
        }
        /// <summary>
        /// Loads the line matching both the PosReceiptID query value and gRowEditId. If
        /// PosReceiptID is missing, the ToString call throws, and Interface_LoadPage's catch shows
        /// that as an error alert.
        /// </summary>
        private void PrepareToUpdate()
        {
            OperationResult lResul;
            DataFieldCollection lConditions;
            DataTable lData;
            //Coloca nome do botão para modo de "atualização"
            decimal PrId = Convert.ToDecimal(Request.QueryString["PosReceiptID"].ToString());
            btnSave.Text = GetLocalResourceObject("btnSave.Update.Text").ToString();

            // Both keys are needed because a line number is matched together with its receipt
            // code.
            lConditions = new DataFieldCollection();
            lConditions.Add(DataObjects.TableDefinitions.PosReceiptTd._PR_CODE, PrId);
            lConditions.Add(DataObjects.TableDefinitions.PosReceiptTextTd._PRT_LINENBR, gRowEditId);

            lResul = DataObjects.PosReceiptText.List(LocalInstance.ConnectionInfo, lConditions);

            if (lResul.IsValid)
            {
                lData = (DataTable)lResul.ReturnObject;
                // An empty result leaves the blank controls in place and only shows the
                // REGISTER_NON_EXISTS message.
                if (lData.Rows.Count > 0)
                {
                    txtID.Text = lData.Rows[0][DataObjects.TableDefinitions.PosReceiptTextTd._PRT_LINENBR.Name].ToString();
                    txtText.Text = lData.Rows[0][DataObjects.TableDefinitions.PosReceiptTextTd._PRT_TEXT.Name].ToString();
                    ddlStatus.SelectedValue = lData.Rows[0][DataObjects.TableDefinitions.PosReceiptTextTd._PRT_STATUS.Name].ToString();
                    // The two stored flags map onto one radio list. If both are "1", the footer
                    // check runs second and "Footer" wins.
                    if (lData.Rows[0][DataObjects.TableDefinitions.PosReceiptTextTd._PRT_HEADERFLAG.Name].ToString() == "1")
                        rblHeaderFooterFlag.SelectedValue = "Header";
                    if (lData.Rows[0][DataObjects.TableDefinitions.PosReceiptTextTd._PRT_FOOTERFLAG.Name].ToString() == "1")
                        rblHeaderFooterFlag.SelectedValue = "Footer";
                }
                else
                {
                    ((MasterPages.BaseMaster)MasterPage).JavaScriptAlert(GetLocalResourceObject("REGISTER_NON_EXISTS").ToString(), CYREVIA.Mercury.DataObjects.MsgBoxIcons.Info);
                }
            }
            else
            {
                ((MasterPages.BaseMaster)MasterPage).JavaScriptAlert(lResul.GetErrorMessages(), CYREVIA.Mercury.DataObjects.MsgBoxIcons.Error);
            }
        }

        /// <summary>
        /// Builds one parameter set shared by insert and update, then adds the line key only for an
        /// update.
        /// </summary>
        private void Interface_SaveRegister()
        {
            OperationResult lResult;
            DataFieldCollection lParameters = new DataFieldCollection();
            //Adiciona parametros para qualquer tipo (Update,insert)            
            lParameters.Add(DataObjects.TableDefinitions.PosReceiptTextTd._PRT_TEXT, txtText.Text);
            if (ddlStatus.SelectedValue.ToString() != ("-1"))
                lParameters.Add(DataObjects.TableDefinitions.PosReceiptTextTd._PRT_STATUS, ddlStatus.SelectedValue.ToString());
            else
                lParameters.Add(DataObjects.TableDefinitions.PosReceiptTextTd._PRT_STATUS, null);
            // Only one radio item can be selected, so at most one flag is 1: "Header" gives header
            // 1 and footer 0, "Footer" gives 0 and 1, and no selection gives 0 and 0.
            if (rblHeaderFooterFlag.SelectedValue.ToString() == "Header")
                lParameters.Add(DataObjects.TableDefinitions.PosReceiptTextTd._PRT_HEADERFLAG, 1);
            else
                lParameters.Add(DataObjects.TableDefinitions.PosReceiptTextTd._PRT_HEADERFLAG, 0);
            if (rblHeaderFooterFlag.SelectedValue == "Footer")
                lParameters.Add(DataObjects.TableDefinitions.PosReceiptTextTd._PRT_FOOTERFLAG, 1);
            else
                lParameters.Add(DataObjects.TableDefinitions.PosReceiptTextTd._PRT_FOOTERFLAG, 0);
            
            // The registration date and user are refreshed on every save, updates included.
            lParameters.Add(DataObjects.TableDefinitions.PosReceiptTextTd._PRT_REGDATE, DateTime.Now);
            lParameters.Add(DataObjects.TableDefinitions.PosReceiptTextTd._PRT_REGUSER, this.SessionUser.TruncName);

            // Caso seja update da informação
            if (hidRowEditId.Value.DBToDecimal() > 0)
            {
                // The key comes from the hidden field because gRowEditId is zero on a postback; a
                // value above zero is what selects Update.
                lParameters.Add(DataObjects.TableDefinitions.PosReceiptTextTd._PRT_LINENBR, hidRowEditId.Value.DBToDecimal());

                lResult = DataObjects.PosReceiptText.Update(LocalInstance.ConnectionInfo, lParameters);
            }
            // Caso seja novo registro
            else
            {
                lResult = DataObjects.PosReceiptText.Insert(LocalInstance.ConnectionInfo, lParameters);
            }
            if (lResult.IsValid)
            {
                ((MasterPages.BaseMaster)MasterPage).JavaScriptAlert(lResult.GetOperationMessages(), CYREVIA.Mercury.DataObjects.MsgBoxIcons.Info);
                // Resetting the key to "0" makes the next save an insert; on failure the key and
                // the typed values are left as they were.
                hidRowEditId.Value = Convert.ToDecimal(0).ToString();
                PrepareToInsert();
            }
            else
            {
                ((MasterPages.BaseMaster)MasterPage).JavaScriptAlert(lResult.GetErrorMessages(), CYREVIA.Mercury.DataObjects.MsgBoxIcons.Error);
            }
        }
        #endregion

        #region "Events"
        /// <summary>
        /// Every request goes through Interface_LoadPage, which skips the data setup on postbacks.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            Interface_SaveRegister();
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            GoBackPage();
        }
        #endregion
    }
}
