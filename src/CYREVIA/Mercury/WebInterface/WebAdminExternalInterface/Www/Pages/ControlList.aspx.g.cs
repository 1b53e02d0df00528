using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;
using CYREVIA.Mercury.DataObjects;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public class ControlList : BaseSeltefenPage, System.Web.SessionState.IRequiresSessionState, IPaging
    {
        protected Button btnInsert;
        protected Literal litPeriod;
        protected DropDownList ddlPeriod;
        protected Literal litStatus;
        protected DropDownList ddlStatus;
        protected Button btnFilter;
        protected GridView grdControls;
        protected uc_Paging Wuc_Paginacao1;
        protected HtmlGenericControl fdsFilterArea;

        protected System.Web.Profile.DefaultProfile Profile { get { return (System.Web.Profile.DefaultProfile)Context.Profile; } }
        protected System.Web.HttpApplication ApplicationInstance { get { return this.Context.ApplicationInstance; } }

        #region MANAGE INTERFACES
        private void LoadComboPeriod()
        {
            // Limpa combo
            ddlPeriod.Items.Clear();
            ddlPeriod.AppendDataBoundItems = true;

            // Propriedades do combo
            ddlPeriod.DataTextField = TableDefinitions.ClrControlTd._CLRC_PERIOD.Name;
            ddlPeriod.DataValueField = TableDefinitions.ClrControlTd._CLRC_ID.Name;

            // Item destacado
            ddlPeriod.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));

            OperationResult oResult = DataObjects.WebAdminExternalInterfaces.ClrControl.LoadComboPeriod(LocalInstance.ConnectionInfo);

            // Campos comboBox
            ddlPeriod.DataSource = (DataTable)oResult.ReturnObject;
            ddlPeriod.DataBind();
        }

        private void LoadComboStatus()
        {
            // Limpa a dropdownlist
            ddlStatus.Items.Clear();

            // Adiciona o primeiro registro
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("status_O").ToString(), ((char)TableDefinitions.ClrControlTd.Status.Open).ToString()));
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("status_P").ToString(), ((char)TableDefinitions.ClrControlTd.Status.InProcess).ToString()));
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("status_X").ToString(), ((char)TableDefinitions.ClrControlTd.Status.PartialClosed).ToString()));
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("status_Z").ToString(), ((char)TableDefinitions.ClrControlTd.Status.Closed).ToString()));
        }

        private void Interface_LoadControlList()
        {
            Interface_LoadControlList(Wuc_Paginacao1.atualpage);
        }

        private void Interface_LoadControlList(Int32 pPage)
        {
            OperationResult oResult = new OperationResult();
            DataFieldCollection fields = new DataFieldCollection();

            if (ddlPeriod.SelectedValue != "-1")
                fields.Add(TableDefinitions.ClrControlTd._CLRC_ID, ddlPeriod.SelectedValue);

            if (ddlStatus.SelectedValue != "-1")
                fields.Add(TableDefinitions.ClrControlTd._CLRC_STATUS, ddlStatus.SelectedValue);
            
            oResult = DataObjects.WebAdminExternalInterfaces.ClrControl.List(
                LocalInstance.ConnectionInfo,
                fields,
                pPage,
                Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

            if (oResult.IsValid)
            {
                Data oData = (Data)oResult.ReturnObject;

                grdControls.DataSource = oData.dataTable;
                grdControls.DataBind();
                
                Wuc_Paginacao1.Paging(oData.paging);
            }
            else
                this.MasterPage.JavaScriptAlert(oResult.GetErrorMessages(), BaseMaster.JavaScriptAlertType.Error);
        }

        private void Interface_LoadPage()
        {
            try
            {
                HasGrid = true;

                LoadHeader();

                if (!Page.IsPostBack)
                {
                    LoadComboPeriod();
                    LoadComboStatus();
                    Interface_LoadControlList();
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }     
        #endregion

        #region OBJECT EVENTS
        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        protected void btnFilter_Click(object sender, EventArgs e)
        {
            Interface_LoadControlList();
        }

        protected void btnInsert_Click(object sender, EventArgs e)
        {
            Response.Redirect("ControlForm.aspx");
        }

         protected void grdControls_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "Edit")
            {
                int RowIdex = Convert.ToInt32(e.CommandArgument);
                GridViewRow row = grdControls.Rows[RowIdex];

                string PageURL = MasterPage.BaseURL + "Seltefen/Admin/ClrControl/ControlForm.aspx?RowEditId=" + row.Cells[0].Text;
                
                Response.Redirect(PageURL);                
            }
        }

        protected void grdControls_RowDataBound(object sender, GridViewRowEventArgs e)
        {    
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                e.Row.Cells[2].Text = Convert.ToDateTime(e.Row.Cells[2].Text).ToString(LocalInstance.ValidatedSettings.DateOutPut);
                e.Row.Cells[3].Text = Convert.ToDateTime(e.Row.Cells[3].Text).ToString(LocalInstance.ValidatedSettings.DateOutPut);
                e.Row.Cells[5].Text = Convert.ToDateTime(e.Row.Cells[5].Text).ToString(LocalInstance.ValidatedSettings.DateTimeOutPut);

                TableDefinitions.ClrControlTd.Status status = (TableDefinitions.ClrControlTd.Status)Convert.ToChar(e.Row.Cells[4].Text);

                switch (status)
                {
                    case TableDefinitions.ClrControlTd.Status.Open:
                        e.Row.Cells[4].Text = GetLocalResourceObject("status_O").ToString();
                        break;
                    case TableDefinitions.ClrControlTd.Status.InProcess:
                        e.Row.Cells[4].Text = GetLocalResourceObject("status_P").ToString();                        
                        break;
                    case TableDefinitions.ClrControlTd.Status.Closed:
                        e.Row.Cells[4].Text = GetLocalResourceObject("status_Z").ToString();                        
                        break;
                    case TableDefinitions.ClrControlTd.Status.PartialClosed:
                        e.Row.Cells[4].Text = GetLocalResourceObject("status_X").ToString();
                        break;
                }
            }      
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            GoBackPage();
        }
        #endregion

        #region INTERFACE EVENTS
        public void PopulateSource(Data.Paging paging)
        {
            Interface_LoadControlList(Wuc_Paginacao1.atualpage);
        }
        #endregion        
    }
}
