/*
 * Lists image records in a filterable, paged grid with a status toggle per row. Page_Load runs
 * Interface_LoadPage, which on the first request fills the two combos, sets the status filter to
 * Active and loads page 1. Every list load reads the filter controls afresh. Filter and Clear
 * reload from page 1. The paging control calls PopulateSource through IPaging to reload the page
 * it holds in atualpage. Grid row commands either redirect to the edit form or flip the row's
 * status and reload the current page.
 */
using System;
using System.Web.UI.WebControls;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public class ImagesList : BaseSeltefenPage, System.Web.SessionState.IRequiresSessionState, CYREVIA.Framework.DataBase.IPaging
    {
        #region Controles

        protected Literal litID;
        protected TextBox txtID;
        protected Literal litStatus;
        protected DropDownList ddlStatus;
        protected Literal litDescription;
        protected TextBox txtDescription;
        protected Literal litImageType;
        protected DropDownList ddlImageType;
        protected Button btnFilter;
        protected Button btnClear;
        protected Button btnInsert;
        protected GridView grdImages;
        protected UserControls.uc_Paging Wuc_Paginacao1;
        protected System.Web.UI.HtmlControls.HtmlGenericControl fdsFilterArea;

        #endregion

        #region Métodos Privados

        #region LoadComboStatus()
        /// <summary>
        /// Rebuilds the status filter list with a "-1" placeholder, which Interface_LoadImagesList
        /// treats as no status filter, followed by the Active and Inactive values.
        /// </summary>
        private void LoadComboStatus()
        {
            ddlStatus.Items.Clear();
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("status_A").ToString(), RegStatus.Active.ToString()));
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("status_I").ToString(), RegStatus.Inactive.ToString()));
        }


        #endregion

        #region LoadComboImageType()
        /// <summary>
        /// Fills the image type filter from ImagesMT.ListImageTypes, using IMGT_DESC as the text
        /// and IMGT_ID as the value. Failures from the result or from exceptions are shown as an
        /// error alert instead of being thrown.
        /// </summary>
        private void LoadComboImageType()
        {            
            OperationResult pResultado = new OperationResult();            
            try
            {
                pResultado = ImagesMT.ListImageTypes(LocalInstance.ConnectionInfo);
                if (pResultado.IsValid)
                {
                    ddlImageType.Items.Clear();
                    // AppendDataBoundItems keeps the "-1" placeholder added below when DataBind
                    // runs; without it the bound rows would replace that item.
                    ddlImageType.AppendDataBoundItems = true;
                    ddlImageType.DataTextField = "IMGT_DESC";
                    ddlImageType.DataValueField = "IMGT_ID";
                    ddlImageType.Items.Add(new ListItem(GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
                    ddlImageType.DataSource = (System.Data.DataTable)pResultado.ReturnObject;
                    ddlImageType.DataBind();
                }
                else
                {
                    MasterPage.JavaScriptAlert(pResultado.GetErrorMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Error);
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }
        #endregion

        #region LoadImagesList()

        private void Interface_LoadImagesList()
        {
            Interface_LoadImagesList(1);
        }

        /// <summary>
        /// Builds the search criteria from the filter controls, then binds the requested page
        /// (1-based) to the grid and passes the returned paging data to the pager. A failed result
        /// only raises an alert and leaves the grid as it was.
        /// </summary>
        private void Interface_LoadImagesList(int pPage)
        {
            OperationResult oResultado = new OperationResult();

            DataFieldCollection dfcParametros = new DataFieldCollection();

            // Preenche coleção com campo para pesquisa
            if (!string.IsNullOrEmpty(txtID.Text.Trim()))
                dfcParametros.Add(ImagesMTTd._IMGMT_ID, txtID.Text);
            // A filter is added only when it has a value, so a blank or whitespace-only text box
            // does not narrow the search.
            if (!string.IsNullOrEmpty(txtDescription.Text.Trim()))
                dfcParametros.Add(ImagesMTTd._IMGMT_DESC, txtDescription.Text);
            // The "-1" placeholder in either combo means no filter; for example, Status Active
            // with Type "-1" sends only the status field.
            if (ddlStatus.SelectedValue != "-1")
                dfcParametros.Add(ImagesMTTd._IMGMT_STATUS, ddlStatus.SelectedValue);
            if (ddlImageType.SelectedValue != "-1")
                dfcParametros.Add(ImagesMTTd._IMGT_ID, ddlImageType.SelectedValue);

            // Invoca o método que retorna os registros conforme os parâmetros
            oResultado = ImagesMT.List(LocalInstance.ConnectionInfo,
                dfcParametros,
                pPage, //pagina
                Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));//quantidade por pagina
            // The page size comes from settings on every call, so each page request uses the
            // current configured size.
            if (oResultado.IsValid)
            {
                CYREVIA.Framework.DataBase.Data dadosGrid = (CYREVIA.Framework.DataBase.Data)oResultado.ReturnObject;

                grdImages.DataSource = dadosGrid.dataTable;
                grdImages.DataBind();

                Wuc_Paginacao1.Paging(dadosGrid.paging);
                // The pager is hidden when the requested page returns no rows.
                Wuc_Paginacao1.Visible = (dadosGrid.dataTable.Rows.Count > 0);
            }
            else
            {
                MasterPage.JavaScriptAlert(oResultado.GetErrorMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

        #endregion 

        #region ClearPage()
        /// <summary>
        /// Resets the filters to the same defaults as the first load: status Active, not the "-1"
        /// placeholder. It then lists page 1.
        /// </summary>
        private void Interface_ClearPage()
        {
            try
            {
                txtID.Text = String.Empty;
                ddlStatus.SelectedValue = RegStatus.Active.ToString();
                txtDescription.Text = String.Empty;
                // Index 0 is the "-1" placeholder added by LoadComboImageType, so this removes the
                // type filter.
                ddlImageType.SelectedIndex = 0;
                Interface_LoadImagesList();
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }
        #endregion

        #endregion
        #region Métodos de Interface

        #region Interface_LoadPage()
        /// <summary>
        /// Seta as configurações iniciais da página
        /// (idêntico ao load da página)
        /// </summary>
        private void Interface_LoadPage()
        {
            // Header loading runs on every request. Combo filling and the first listing happen
            // only on the first GET, so a postback does not clear the user's filter choices before
            // the button handlers read them.
            try
            {
                HasMaskedInput = true;
                HasGrid = true;
                LoadHeader();
                if (!Page.IsPostBack)
                {
                    LoadComboStatus();
                    LoadComboImageType();
                    Wuc_Paginacao1.Visible = false;
                    // This must run after LoadComboStatus so that the Active item exists to be
                    // selected.
                    ddlStatus.SelectedValue = RegStatus.Active.ToString();
                    Interface_LoadImagesList();
                }                
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message, MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }
        #endregion

        #endregion

        #region Eventos da Página

        #region Page_Load()
        /// <summary>
        /// Evento Load da página
        /// </summary>
        /// <param name="sender">Objeto que chamou o evento</param>
        /// <param name="e">Argumentos do evento</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }
        #endregion

        #region btnFilter_Click()
        /// <summary>
        /// A new filter always starts at page 1, because the previous page number may not exist
        /// under the new criteria.
        /// </summary>
        protected void btnFilter_Click(object sender, EventArgs e)
        {
            Interface_LoadImagesList();
        }

        #endregion

        #region btnClear_Click()
        protected void btnClear_Click(object sender, EventArgs e)
        {
            Interface_ClearPage();
        }
        #endregion

        #region btnInsert_Click
        protected void btnInsert_Click(object sender, EventArgs e)
        {
            Response.Redirect("ImagesForm.aspx");
        }
        #endregion
        #region grdImages_RowCommand()
        /// <summary>
        /// Both commands locate the row through the row index in CommandArgument. Edit takes the
        /// record id from the first cell's text. UpdateStatus reads the id and the current status
        /// from the row's hidden fields.
        /// </summary>
        protected void grdImages_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            String url;
            int _rowIndex;
            GridViewRow grdImagesRow;

            if (e.CommandName == "Edit")
            {
                _rowIndex = Convert.ToInt32(e.CommandArgument);// get row index from command argument
                grdImagesRow = grdImages.Rows[_rowIndex];
                // The edit form is reached through MasterPage.BaseURL, while btnInsert_Click uses
                // a relative path to the same form.
                url = MasterPage.BaseURL + "Seltefen/Admin/Images/ImagesForm.aspx?RowEditId=" + grdImagesRow.Cells[0].Text;
                Response.Redirect(url);
            }
            else if (e.CommandName == "UpdateStatus")
            {
                OperationResult oResultado = new OperationResult();
                DataFieldCollection dfcParametros = new DataFieldCollection();
                _rowIndex = Convert.ToInt32(e.CommandArgument);
                grdImagesRow = grdImages.Rows[_rowIndex];
                HiddenField strID = (HiddenField)grdImagesRow.FindControl("hidRowId");
                dfcParametros.Add(ImagesMTTd._IMGMT_ID, strID.Value.ToString());
                HiddenField strStatus = (HiddenField)grdImagesRow.FindControl("hidStatus");
                // Flips the status: a row holding the Active value is saved as Inactive, and any
                // other value is saved as Active.
                dfcParametros.Add(ImagesMTTd._IMGMT_STATUS, (strStatus.Value.ToString() == RegStatus.Active.ToString() ? RegStatus.Inactive.ToString() : RegStatus.Active.ToString()));
                // The change is stamped with the current server time and the session user's
                // TruncName.
                dfcParametros.Add(ImagesMTTd._IMGMT_REGDATE, DateTime.Now);
                dfcParametros.Add(ImagesMTTd._IMGMT_REGUSER, SessionUser.TruncName);
                dfcParametros.Add(ImagesMTTd._FL_UPDONLYSTATUS, "1");
                //ao salvar, será mostrado se ocorreu erro na operação
                oResultado = ImagesMT.SaveRegister(LocalInstance.ConnectionInfo, dfcParametros);
                if (oResultado.IsValid)
                {
                    // Reloads the page the pager is on, so the user stays on the same page with
                    // the same filters after the toggle.
                    Interface_LoadImagesList(Wuc_Paginacao1.atualpage);
                    MasterPage.JavaScriptAlert(oResultado.GetOperationMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Information);
                }
                else
                {
                    MasterPage.JavaScriptAlert(oResultado.GetErrorMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Error);
                }

            }
        }
        #endregion

        #region grdImages_RowDataBound()
        /// <summary>
        /// Styles each data row's status button for the row's current state. Header and footer rows
        /// are skipped because they have no DataItem.
        /// </summary>
        protected void grdImages_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                System.Data.DataRowView drv = (System.Data.DataRowView)e.Row.DataItem;
                ImageButton imbStatus = (ImageButton)e.Row.FindControl("imbStatus");
                imbStatus.Attributes.Add("style", "width:auto;height:auto;text-align:center;float:none;");
                // An inactive row is drawn in grey, and its button offers activation with a check
                // icon. An active row gets a delete icon to inactivate it. If the user cancels the
                // confirm dialog, the onclick returns false and no UpdateStatus postback is sent.
                if (drv[ImagesMTTd._IMGMT_STATUS.Name].ToString() == RegStatus.Inactive.ToString())
                {
                    e.Row.ForeColor = System.Drawing.Color.FromArgb(157, 157, 157);
                    imbStatus.ToolTip = GetLocalResourceObject("Status_I").ToString();
                    imbStatus.ImageUrl = "~/Images/check.gif";
                    // The confirmation text from the resource file is placed between single quotes
                    // in the script, so the text itself cannot contain an unescaped single quote.
                    imbStatus.Attributes.Add("onclick", "return window.confirm('" + GetLocalResourceObject("ActivateConfirmation").ToString() + "');");
                }
                else
                {
                    imbStatus.ToolTip = GetLocalResourceObject("Status_A").ToString();
                    imbStatus.ImageUrl = "~/Images/icon-delete.gif";
                    imbStatus.Attributes.Add("onclick", "return window.confirm('" + GetLocalResourceObject("InactivateConfirmation").ToString() + "');");
                }
            }         
        }
        #endregion

        #region btnBack_Click
        protected void btnBack_Click(object sender, EventArgs e)
        {
            this.GoBackPage();
        }

        #endregion
        #endregion

        #region PopulateSource(DataBase.Data.Paging paging)
        /// <summary>
        /// IPaging callback from the pager. The paging argument is ignored, and the page number is
        /// read from Wuc_Paginacao1.atualpage instead.
        /// </summary>
        public void PopulateSource(CYREVIA.Framework.DataBase.Data.Paging paging)
        {
            Interface_LoadImagesList(Wuc_Paginacao1.atualpage);
        }
        #endregion
    }
}
