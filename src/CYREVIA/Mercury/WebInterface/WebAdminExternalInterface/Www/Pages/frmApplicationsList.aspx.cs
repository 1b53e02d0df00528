/*
 * Lists applications in a grid that can be filtered and paged. On the first request the page fills
 * the status and issuer drop-downs. The Filter button reloads the grid from page 1, and the paging
 * user control calls back through IPaging.PopulateSource to reload the grid at its current page.
 * Each load builds a field collection from the filter controls and asks
 * Applications.ListApplications for one page, sized by the validated PageSize setting. The insert
 * button and the grid's edit command both redirect to frmApplicationsForm.aspx, and errors are
 * shown as a JavaScript alert through the master page instead of being propagated.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
using WebAdminExternalInterfaces = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    /// <summary>
    /// Implements IPaging so the pager control can ask the page to query again when the user moves
    /// to another page.
    /// </summary>
    public class frmApplicationsList : BaseSeltefenPage, IRequiresSessionState, IPaging
    {
        #region "  Controles "

        protected Button bntInsert;
        protected Literal litApp;
        protected TextBox txtApp;
        protected Literal litIssuer;
        protected DropDownList ddlIssuer;
        protected Literal litDescShort;
        protected TextBox txtDescShort;
        protected Literal litDescLong;
        protected TextBox txtDescLong;
        protected Literal litStatus;
        protected DropDownList ddlStatus;
        protected Button btnFilter;
        protected GridView grdApplications;
        protected uc_Paging Wuc_Paginacao1;
        protected HtmlGenericControl fdsFilterArea;

        #endregion

        #region "  Propriedades "

        /// <summary>
        /// Casts the request's profile to DefaultProfile, and the cast throws if the configured
        /// profile is of another type.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return (System.Web.Profile.DefaultProfile)(this.Context.Profile);
            }
        }

        protected HttpApplication ApplicationInstance
        {
            get { return this.Context.ApplicationInstance; }
        }

        #endregion

        #region "   Eventos "

        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }


        protected void btnFilter_Click(object sender, EventArgs e)
        {
            Interface_LoadGridApplications();
        }

        #endregion

        #region "Button"

        protected void bntInsert_Click(object sender, EventArgs e)
        {
            // Redirects relative to the current page, without the APP and ISS query parameters
            // that the edit path adds.
            Response.Redirect("frmApplicationsForm.aspx");
        }

        #endregion

        #region "   Metodos "

        /// <summary>
        /// Carrega o formulário.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                // These base-page flags are set on every request, postbacks included.
                HasMaskedInput = true;
                HasGrid = true;

                LoadHeader();

                /* Carregando o formulário para a primeira vez. */
                if (!Page.IsPostBack)
                {
                    // The combos are filled only on the first request, and on postbacks their
                    // items come back from view state; LoadComboStatus only appends, so running it
                    // on a postback would duplicate its three entries.
                    LoadComboStatus();
                    LoadComboIssuer();
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message);
            }
        }

        /// <summary>
        /// Carrega o combo com os status
        /// </summary>
        private void LoadComboStatus()
        {
            try
            {
                // "-1" is the value that Interface_LoadGridApplications reads as no status filter,
                // while "A" and "I" are sent as the status filter value itself.
                ddlStatus.Items.Add(new ListItem(base.GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
                ddlStatus.Items.Add(new ListItem(base.GetLocalResourceObject("ActiveStatusItemDropDownList").ToString(), "A"));
                ddlStatus.Items.Add(new ListItem(base.GetLocalResourceObject("InactiveStatusItemDropDownList").ToString(), "I"));
                ddlStatus.SelectedValue = "-1";
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message);
            }
        }

        /// <summary>
        /// Carrega o combo com os isssuers
        /// </summary>
        private void LoadComboIssuer()
        {
            DataFieldCollection ldataCollection = new DataFieldCollection();
            OperationResult loperationResult = new OperationResult();

            try
            {
                // Only issuers whose status is Active are requested for the drop-down.
                ldataCollection.Add(TableDefinitions.IssuerTd._ISS_STATUS, RegStatus.Active.ToString());

                loperationResult = WebAdminExternalInterfaces.Issuer.List(ldataCollection, LocalInstance.ConnectionInfo);

                if (loperationResult.IsValid)
                {
                    ddlIssuer.Items.Clear();
                    // AppendDataBoundItems keeps the "-1" select item added below in front of the
                    // bound rows, where DataBind would otherwise replace it; the Clear above makes
                    // repeated calls start from an empty list.
                    ddlIssuer.AppendDataBoundItems = true;
                    ddlIssuer.DataTextField = TableDefinitions.IssuerTd._ISS_DESCSHORT.Name;
                    ddlIssuer.DataValueField = TableDefinitions.IssuerTd._ISS_ID.Name;
                    ddlIssuer.Items.Add(new ListItem(base.GetLocalResourceObject("SelectItemDropDownList").ToString(), "-1"));
                    // ReturnObject is cast to DataTable, and any other type throws and ends in the
                    // catch alert.
                    ddlIssuer.DataSource = ((System.Data.DataTable)loperationResult.ReturnObject);
                    ddlIssuer.DataBind();
                }
                else
                {
                    MasterPage.JavaScriptAlert(loperationResult.GetErrorMessages());
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message);
            }
        }

        /// <summary>
        /// Carrega grid.
        /// </summary>
        private void Interface_LoadGridApplications()
        {
            // The parameterless overload is the one the Filter button uses, so every filter click
            // starts at page 1.
            Interface_LoadGridApplications(1);
        }

        private void Interface_LoadGridApplications(int pPage)
        {
            try
            {
                /* Recupera as Informações do filtro. */
                Data ldata;

                OperationResult loperationResult = new OperationResult();

                DataFieldCollection ldatafields = new DataFieldCollection();
                // A filter field is added only when it is set: "-1" in a drop-down and blank or
                // whitespace-only text both mean no filter. For example, status "A" with issuer
                // "-1" and empty text boxes yields a single APP_STATUS field.
                if (ddlStatus.SelectedValue != "-1") ldatafields.Add(TableDefinitions.ApplicationTd._APP_STATUS, ddlStatus.SelectedValue);
                if (ddlIssuer.SelectedValue != "-1") ldatafields.Add(TableDefinitions.ApplicationTd._ISS_ID, ddlIssuer.SelectedValue);
                // Emptiness is tested on the trimmed text, but the untrimmed text is what gets
                // sent, so " X " goes out with its spaces.
                if (!string.IsNullOrEmpty(txtApp.Text.Trim())) ldatafields.Add(TableDefinitions.ApplicationTd._APP_ID, txtApp.Text);
                if (!string.IsNullOrEmpty(txtDescShort.Text.Trim())) ldatafields.Add(TableDefinitions.ApplicationTd._APP_DESCSHORT, txtDescShort.Text);
                if (!string.IsNullOrEmpty(txtDescLong.Text.Trim())) ldatafields.Add(TableDefinitions.ApplicationTd._APP_DESCLONG, txtDescLong.Text);

                // PageSize is converted with Convert.ToInt32, so a non-numeric setting throws and
                // reaches the user as an alert.
                loperationResult = WebAdminExternalInterfaces.Applications.ListApplications(LocalInstance.ConnectionInfo,
                                                                                        ldatafields,
                                                                                        pPage,
                                                                                        Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize));

                if (loperationResult.IsValid)
                {

                    // For this call, ReturnObject carries both the rows and the paging state.
                    ldata = ((Data)loperationResult.ReturnObject);

                    grdApplications.DataSource = ldata.dataTable;

                    //Bind the DataTable with the GridView
                    grdApplications.DataBind();

                    // The pager receives the new paging state even when it is about to be hidden,
                    // so it stays in step with the latest query.
                    Wuc_Paginacao1.Paging(ldata.paging);

                    // The pager is hidden when a query returns no rows and shown again on the next
                    // query that does return rows.
                    if (ldata.dataTable.Rows.Count == 0)
                        Wuc_Paginacao1.Visible = false;
                    else
                        Wuc_Paginacao1.Visible = true;
                }
                else
                {
                    MasterPage.JavaScriptAlert(loperationResult.GetErrorMessages());
                }
            }
            catch (Exception ex)
            {
                // On any exception the grid keeps whatever it showed before, and the message is
                // shown as an alert.
                MasterPage.JavaScriptAlert(ex.Message);
            }
        }

        /// <summary>
        /// Evento do grid
        /// </summary>
        protected void grdApplications_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                // Only the "Edit" command is handled, and any other command name is ignored.
                if (e.CommandName == "Edit")
                {
                    // CommandArgument is read as an index into the Rows of the grid page now
                    // shown, not into the full result.
                    int index = Convert.ToInt32(e.CommandArgument);
                    GridViewRow selectedRow = grdApplications.Rows[index];
                    // Cells 0 and 1 are read as the application and the issuer, so those two grid
                    // columns must stay first; their rendered cell text is joined into the query
                    // string as it stands.
                    string lapp = selectedRow.Cells[0].Text;
                    string liss = selectedRow.Cells[1].Text;

                    string strQueryString = MasterPage.BaseURL + "Seltefen/Admin/Application/frmApplicationsForm.aspx?APP=" + lapp + "&ISS=" + liss;
                    Response.Redirect(strQueryString);
                }
            }
            catch (Exception ex)
            {
                MasterPage.JavaScriptAlert(ex.Message);
            }
        }



        #endregion

        #region "  INTERFACE - IPaging "

        public void PopulateSource(CYREVIA.Framework.DataBase.Data.Paging paging)
        {
            // The paging argument is not used. The page number comes from the pager's atualpage,
            // and the filter controls as they now stand are applied again.
            Interface_LoadGridApplications(Wuc_Paginacao1.atualpage);
        }
        #endregion
    }
}
