/*
 * Lists POS products in a paged grid, filtered by code, status and description, with buttons to
 * insert, edit or delete rows. Each load builds a condition set from the filter controls and asks
 * PosProducts.List for one page. It binds the returned table to the grid and passes the paging
 * data to Wuc_Paginacao. Filtering and deleting reload from page 1, while PopulateSource reloads
 * the page that Wuc_Paginacao holds. Row commands either redirect to the product form with the row
 * key or delete the row and refresh the grid.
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
    public partial class Pos_Products_List : BaseSeltefenPage, CYREVIA.Framework.DataBase.IPaging
    {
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

        #region Methods

        /// <summary>
        /// Labels come from the page resources; "-1" stands for no status filter and is skipped
        /// when building conditions.
        /// </summary>
        private void LoadComboStatus()
        {
            ddlStatus.Items.Clear();
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectAll").ToString(), "-1"));
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectActive").ToString(), "A"));
            ddlStatus.Items.Add(new ListItem(GetLocalResourceObject("SelectInactive").ToString(), "I"));
        }
        /// <summary>
        /// Page 1 is used for the first load, for the filter button and after a delete.
        /// </summary>
        private void Interface_LoadPos_ProductsList()
        {
            Interface_LoadPos_ProductsList(1);
        }
        private void Interface_LoadPos_ProductsList(int pPage)
        {
            OperationResult lResult = new OperationResult();
            DataFieldCollection lConditions = new DataFieldCollection();
            
            // A blank or whitespace-only box adds no condition; the emptiness check trims, but the
            // untrimmed text is what gets passed.
            if (!(String.IsNullOrEmpty(txtID.Text.Trim())))
                lConditions.Add(DataObjects.TableDefinitions.PosProductsTd._PP_CODE, txtID.Text);
            if (ddlStatus.SelectedValue != ("-1"))
                lConditions.Add(DataObjects.TableDefinitions.PosProductsTd._PP_STATUS, ddlStatus.SelectedValue);
            if (!(String.IsNullOrEmpty(txtDescription.Text.Trim())))
                lConditions.Add(DataObjects.TableDefinitions.PosProductsTd._PP_LONGDESC, txtDescription.Text);
            
            // The page size setting is converted to int on every call; for example a value of "20"
            // with page 3 asks for the third block of 20 rows.
            lResult = DataObjects.PosProducts.List(LocalInstance.ConnectionInfo, lConditions, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

            if (lResult.IsValid)
            {
                // ReturnObject holds both the rows for the grid and the paging data the pager
                // control needs.
                CYREVIA.Framework.DataBase.Data lData = (CYREVIA.Framework.DataBase.Data)lResult.ReturnObject;
                grdPos_Products.DataSource = lData.dataTable;
                grdPos_Products.DataBind();
                Wuc_Paginacao.Paging(lData.paging);
            }
            else
            {
                MasterPage.JavaScriptAlert(lResult.GetErrorMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }

		/// <summary>
		/// HasGrid is set on every request, postbacks included; the combo and the first grid load
		/// happen only on the first request.
		/// </summary>
		private void Interface_LoadPage()
		{
			try
			{
				HasGrid = true;
				LoadHeader();
				if (!(Page.IsPostBack))
				{
					LoadComboStatus();
					Interface_LoadPos_ProductsList();
				}
			}
			catch (Exception ex)
			{
				MasterPage.JavaScriptAlert(ex.Message, MasterPages.BaseMaster.JavaScriptAlertType.Error);
			}
		}




        #region Grid Methods
        /// <summary>
        /// Replaces the raw status code in column 4 with its resource label; codes other than "A"
        /// and "I" are left as they are. The index depends on the grid's column order.
        /// </summary>
        private void Status_Description(GridViewRow lRow)
        {
            if (lRow.Cells[4].Text == ("A"))
                lRow.Cells[4].Text = GetLocalResourceObject("SelectActive").ToString();
            else if (lRow.Cells[4].Text == ("I"))
                lRow.Cells[4].Text = GetLocalResourceObject("SelectInactive").ToString();
        }

        #endregion
        #endregion

        #region "Events"
        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        protected void btnFilter_Click(object sender, EventArgs e)
        {
            Interface_LoadPos_ProductsList();
        }

        #region Grid Events
        /// <summary>
        /// Opens the product form with no RowEditId, which puts it in insert mode.
        /// </summary>
        protected void btnInsertPosProduct_Click(object sender, EventArgs e)
        {
            Response.Redirect("Pos_Products_Form.aspx");
        }
        /// <summary>
        /// "Edit" reads a row index from CommandArgument, while "DeleteRow" reads the product key
        /// directly from it.
        /// </summary>
        protected void grdPos_Products_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            string lUrl;
            int lRow;
            GridViewRow lGridRow;
            HiddenField hidRowIdentifier;
            if (e.CommandName == "Edit")
            {
                // The row index selects the grid row whose hidRowId hidden field holds the key
                // passed as RowEditId.
                lRow = Convert.ToInt32(e.CommandArgument);
                lGridRow = grdPos_Products.Rows[lRow];
                hidRowIdentifier = (HiddenField)lGridRow.FindControl("hidRowId");
                
                //Abre o form para edição!
                lUrl = MasterPage.BaseURL + "Seltefen/POSSys/Pos_Products_Form.aspx?RowEditId=" + hidRowIdentifier.Value;
                Response.Redirect(lUrl);
            }
            else if (e.CommandName == "DeleteRow")
            {
                OperationResult lResult = new OperationResult();
                decimal Id;

                // A CommandArgument that is not a number skips Delete and records a
                // REGISTER_NON_EXISTS exception on the result instead.
                if (decimal.TryParse(e.CommandArgument.ToString(), out Id))
                {
                    DataFieldCollection lParameters = new DataFieldCollection();
                    lParameters.Add(DataObjects.TableDefinitions.PosProductsTd._PP_CODE, Id);
                    lResult = DataObjects.PosProducts.Delete(LocalInstance.ConnectionInfo, lParameters);
                }
                else
                {
                    lResult.OperationException = new DataObjects.SerializableException(new Exception("REGISTER_NON_EXISTS"));
                }

                if (lResult.IsValid)
                {
                    // The grid reloads from page 1 before the message shows, so the deleted row is
                    // already gone.
                    Interface_LoadPos_ProductsList();
                    MasterPage.JavaScriptAlert(lResult.GetOperationMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Information);
                }
                else
                {
                    MasterPage.JavaScriptAlert(lResult.GetErrorMessages(), MasterPages.BaseMaster.JavaScriptAlertType.Error);
                }

            }
        }
        protected void grdPos_Products_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                Status_Description(e.Row);
            }
            // Column 0 is hidden for every row type, so header, data and footer cells stay
            // aligned.
            e.Row.Cells[0].Visible = false;
        }
        #endregion
        #endregion

        protected void btnBack_Click(object sender, EventArgs e)
        {
            GoBackPage();
        }
        #region IPaging Members
        /// <summary>
        /// The paging argument is not used; the page number is read from Wuc_Paginacao.atualpage.
        /// </summary>
        public void PopulateSource(CYREVIA.Framework.DataBase.Data.Paging paging)
        {
            Interface_LoadPos_ProductsList(Wuc_Paginacao.atualpage);
        }
        #endregion
    }
}
