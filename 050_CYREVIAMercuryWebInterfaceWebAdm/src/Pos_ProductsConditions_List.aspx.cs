/*
 * Lists product conditions in a paged grid, optionally filtered by the code and description text
 * boxes, and lets the user edit or delete a row. The grid is filled only on the first GET, by the
 * filter button, after a delete and when the pager calls PopulateSource. The first three start at
 * page 1, and the pager asks for its own current page. Edit sends the user to the form page with
 * the row's hidden id. DeleteRow reads the condition code straight from the command argument.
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
    public partial class Pos_ProductsConditions_List : BaseSeltefenPage, IRequiresSessionState, CYREVIA.Framework.DataBase.IPaging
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


        #region Metodos de Carga Grid
        #region LOAD List
        private void Interface_LoadPos_ProductsConditionsList()
        {
            // Always asks for page 1, so applying a new filter or reloading after a delete resets
            // paging.
            Interface_LoadPos_ProductsConditionsList(1);
        }

        private void Interface_LoadPos_ProductsConditionsList(int pPage)
        {
            DataObjects.OperationResult operationresult = new DataObjects.OperationResult();
            DataObjects.DataFieldCollection fieldCollection = new DataObjects.DataFieldCollection();

            // Trim is used only for the emptiness test: a box holding only spaces adds no filter,
            // but otherwise the untrimmed text is what goes into the filter.
            if (!(string.IsNullOrEmpty(txtID.Text.Trim())))
                fieldCollection.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.PosProductsConditionsTd._PPC_CODE, txtID.Text);
            if (!(string.IsNullOrEmpty(txtDescription.Text.Trim())))
                fieldCollection.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.PosProductsConditionsTd._PPC_DESCRIPTION, txtDescription.Text);

            // The page size comes from validated settings and is converted to int; on success
            // ReturnObject holds a Data object carrying both the rows and the paging state.
            operationresult = DataObjects.PosProductsConditions.List(LocalInstance.ConnectionInfo,
                                                              fieldCollection, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

            if (operationresult.IsValid)
            {
                CYREVIA.Framework.DataBase.Data tbl = (CYREVIA.Framework.DataBase.Data)operationresult.ReturnObject;
                grdPos_ProductsConditions.DataSource = tbl.dataTable;
                grdPos_ProductsConditions.DataBind();
                // Hands the paging state to the pager control, which later calls PopulateSource
                // when the user changes page.
                Wuc_Paginacao1.Paging(tbl.paging);
            }
            else
            {
                // On failure the grid keeps whatever it showed before and only an error alert is
                // raised.
                MasterPage.JavaScriptAlert(Extensions.GetErrorMessages(operationresult), MasterPages.AlertService.Types.Error);
            }
        }
        #endregion
        #endregion
        #region INTERFACE — LOAD PAGE
        /// <summary>
        ///     Carrega a página Baseado nos parametros passados
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                HasGrid = true;
                LoadHeader();  // Carrega Informaçoes do Header da Pagina
                // On postbacks the grid is not rebuilt here; the button, row-command and paging
                // handlers reload it when needed.
                if (!Page.IsPostBack)
                {
                    Interface_LoadPos_ProductsConditionsList();
                }
            }
            catch (Exception ex)
            {
                // Any exception from the header or the list load is shown as an alert instead of
                // breaking the page.
                MasterPage.JavaScriptAlert(ex.Message, MasterPages.AlertService.Types.Error);
            }


        }
        #endregion

        #region Events
        protected void Page_Load(object sender, System.EventArgs e)
        {
            Interface_LoadPage();
        }

        protected void btnFilter_Click(object sender, System.EventArgs e)
        {
            Interface_LoadPos_ProductsConditionsList();
        }

        protected void btnInsertPosProductsConditions_Click(object sender, System.EventArgs e)
        {
            Response.Redirect("Pos_ProductsConditions_Form.aspx");
        }

        protected void grdPos_ProductsConditions_DataBound(object sender, GridViewRowEventArgs e)
        {
            // Hides the first cell of each row passed in, so that column's value is not shown on
            // screen.
            e.Row.Cells[0].Visible = false;
        }

        protected void grdPos_ProductsConditions_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "Edit")
            {
                string BaseURL;

                // For Edit the command argument is the row index within the current grid page, not
                // the record key; the key is taken from the row's hidRowId field.
                int rowIndex = Convert.ToInt32((e.CommandArgument));

                GridViewRow selectedRow = grdPos_ProductsConditions.Rows[rowIndex];
                HiddenField hidRowId = (HiddenField)selectedRow.FindControl("hidRowId");

                // The edit URL is built from the master page's BaseURL, while the insert button
                // uses a relative address.
                BaseURL = MasterPage.BaseURL + "Seltefen/POSSys/Pos_ProductsConditions_Form.aspx?RowEditId=" + hidRowId.Value;

                Response.Redirect(BaseURL);


            }
            else if (e.CommandName == "DeleteRow")
            {

                decimal PPC_CODE;
                CYREVIA.Mercury.DataObjects.OperationResult Deletion_OperationResult = new CYREVIA.Mercury.DataObjects.OperationResult();

                // For DeleteRow the command argument is the condition code itself; text that does
                // not parse as decimal skips Delete.
                if (decimal.TryParse(e.CommandArgument.ToString(), out PPC_CODE))
                {
                    DataObjects.DataFieldCollection fieldCollection = new DataObjects.DataFieldCollection();
                    fieldCollection.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.PosProductsConditionsTd._PPC_CODE, PPC_CODE);
                    Deletion_OperationResult = CYREVIA.Mercury.DataObjects.PosProductsConditions.Delete(LocalInstance.ConnectionInfo,fieldCollection);
                }
                else
                {
                    // Records a REGISTER_NON_EXISTS exception on the result instead of calling
                    // Delete, and that result then goes through the same IsValid check below.
                    Deletion_OperationResult.OperationException = new DataObjects.SerializableException(new Exception("REGISTER_NON_EXISTS"));
                }

                if (Deletion_OperationResult.IsValid)
                {
                    // The list is reloaded from page 1 before the success alert so the deleted row
                    // disappears.
                    Interface_LoadPos_ProductsConditionsList();
                    MasterPage.JavaScriptAlert(Extensions.GetOperationMessages(Deletion_OperationResult), MasterPages.AlertService.Types.Information);
                }
                else
                {
                    MasterPage.JavaScriptAlert(Extensions.GetErrorMessages(Deletion_OperationResult), MasterPages.AlertService.Types.Error);
                }
            }
        }

        protected void btnBack_Click(object sender, System.EventArgs e)
        {
            GoBackPage();
        }

        #region PAGINACAO

        public void PopulateSource(CYREVIA.Framework.DataBase.Data.Paging paging)
        {
            // The paging argument is not used; the page number is read from the pager control.
            Interface_LoadPos_ProductsConditionsList(Wuc_Paginacao1.atualpage);
        }

        #endregion
        #endregion
    }
}
