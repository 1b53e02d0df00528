/*
 * Lists product conditions in a paged grid, with filters on code and description, and links to
 * create, edit or delete them. Each load builds the filter from the inputs that have text, asks
 * PosProductsConditions.List for one page, binds the grid and updates the paging control. The
 * first request shows page 1 unfiltered. Filter and delete return to page 1, and page changes
 * reuse the current inputs as the filter.
 */
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    using System;
    using System.Collections.Generic;
    using System.Web;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    using CYREVIA.Mercury.DataObjects;
    using CYREVIA.Framework.DataBase;
    using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
    using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;
    using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;

    public class Pos_ProductsConditions_List : BaseSeltefenPage, IPaging
    {
        #region Controls

        protected Button btnInsertPosProductsConditions;
        protected Literal litID;
        protected TextBox txtID;
        protected Literal litDescription;
        protected TextBox txtDescription;
        protected Button btnFilter;
        protected GridView grdPos_ProductsConditions;
        protected uc_Paging Wuc_Paginacao1;
        protected HtmlGenericControl fdsFilterArea;

        #endregion

        #region MyProperties

        /// <summary>
        /// Hides the inherited Profile with a typed view of the request profile; the explicit cast
        /// throws InvalidCastException if the profile is some other type.
        /// </summary>
        protected new DefaultProfile Profile
        {
            get
            {
                return ((DefaultProfile)this.Context.Profile);
            }
        }

        protected new HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }

        #endregion

        #region Interface

        private void Interface_LoadPos_ProductsConditionsList()
        {
            Interface_LoadPos_ProductsConditionsList(1);
        }

        /// <summary>
        /// pPage is the page to fetch, where 1 is the first page, and the page size comes from the
        /// validated settings. Blank or whitespace-only inputs add no filter, but any other text is
        /// passed untrimmed.
        /// </summary>
        private void Interface_LoadPos_ProductsConditionsList(int pPage)
        {
            OperationResult lrOpResult = new OperationResult();
            DataFieldCollection ldfTemp = new DataFieldCollection();

            Data ldtPos_ProductsConditions;

            if (!string.IsNullOrEmpty(txtID.Text.Trim()))
                ldfTemp.Add(TableDefinitions.PosProductsConditionsTd._PPC_CODE, txtID.Text);

            if (!string.IsNullOrEmpty(txtDescription.Text.Trim()))
                ldfTemp.Add(TableDefinitions.PosProductsConditionsTd._PPC_DESCRIPTION, txtDescription.Text);

            lrOpResult = PosProductsConditions.List(LocalInstance.ConnectionInfo, ldfTemp, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

            if (lrOpResult.IsValid)
            {
                ldtPos_ProductsConditions = ((Data)lrOpResult.ReturnObject);

                grdPos_ProductsConditions.DataSource = ldtPos_ProductsConditions.dataTable;
                grdPos_ProductsConditions.DataBind();

                // The paging control is reset from this result so its page links match the filter
                // and page just loaded.
                Wuc_Paginacao1.Paging(ldtPos_ProductsConditions.paging);
            }
            else
                MasterPage.JavaScriptAlert(global::Extensions.GetErrorMessages(lrOpResult), MasterPages.BaseMaster.JavaScriptAlertType.Error);
        }

        private void Interface_LoadPage()
        {
            try
            {
                HasGrid = true;

                base.LoadHeader();

                // The grid is filled only on the first request. Postbacks keep the bound rows
                // until a filter, delete or page change reloads them.
                if (!Page.IsPostBack)
                {

                    Interface_LoadPos_ProductsConditionsList();
                }
            }
            catch (Exception lException)
            {
                MasterPage.JavaScriptAlert(lException.Message, MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }

        }
        #endregion        

        #region Events

        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        protected void btnFilter_Click(object sender, EventArgs e)
        {
            Interface_LoadPos_ProductsConditionsList();
        }

        protected void btnInsertPosProductsConditions_Click(object sender, EventArgs e)
        {
            Response.Redirect("Pos_ProductsConditions_Form.aspx");
        }

        /// <summary>
        /// Runs for every row type, header included, so the hidden first column stays aligned
        /// between the header and the data rows.
        /// </summary>
        protected void grdPos_ProductsConditions_DataBound(object sender, GridViewRowEventArgs e)
        {
            e.Row.Cells[0].Visible = false;
        }

        protected void grdPos_ProductsConditions_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // CommandArgument is the row's index within the current grid page. The record id is
            // read from that row's hidRowId hidden field and passed as RowEditId to the form.
            if (e.CommandName == "Edit")
            {
                int ldtPosition = Convert.ToInt32(e.CommandArgument);

                GridViewRow lkRow = grdPos_ProductsConditions.Rows[ldtPosition];

                HiddenField lrHidRowId = (HiddenField)lkRow.FindControl("hidRowId");

                var lsURL = this.MasterPage.BaseURL + "Seltefen/POSSys/Pos_ProductsConditions_Form.aspx?RowEditId=" + lrHidRowId.Value;

                Response.Redirect(lsURL);
            }
            else if (e.CommandName == "DeleteRow")
            {
                OperationResult lrOpResult = new OperationResult();
                DataFieldCollection ldfTemp;                

                decimal piCode;

                // A non-numeric argument never reaches Delete. Instead, a REGISTER_NON_EXISTS
                // exception is stored on the result.
                if (decimal.TryParse(e.CommandArgument.ToString(), out piCode))
                {
                    ldfTemp = new DataFieldCollection();

                    ldfTemp.Add(TableDefinitions.PosProductsConditionsTd._PPC_CODE, piCode);

                    lrOpResult = PosProductsConditions.Delete(LocalInstance.ConnectionInfo, ldfTemp);
                }
                else
                    lrOpResult.OperationException = new SerializableException(new Exception("REGISTER_NON_EXISTS"));

                if (lrOpResult.IsValid)
                {
                    // After a delete the list reloads at page 1 with the current filter, so the
                    // removed row and the page count are updated.
                    Interface_LoadPos_ProductsConditionsList();

                    MasterPage.JavaScriptAlert(global::Extensions.GetOperationMessages(lrOpResult), MasterPages.BaseMaster.JavaScriptAlertType.Success);
                }
                else
                    MasterPage.JavaScriptAlert(global::Extensions.GetErrorMessages(lrOpResult), MasterPages.BaseMaster.JavaScriptAlertType.Error);
            }
        }


        protected void btnBack_Click(object sender, EventArgs e)
        {
            GoBackPage();
        }

        #endregion

        #region IPaging

        /// <summary>
        /// The paging argument is not used. The page number is read from the paging control's
        /// atualpage, and the filter comes from the current inputs.
        /// </summary>
        public void PopulateSource(Data.Paging paging)
        {
            Interface_LoadPos_ProductsConditionsList(this.Wuc_Paginacao1.atualpage);
        }
        #endregion
    }
}
