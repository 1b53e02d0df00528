/*
 * Serves a pop-up search page that lists applications in a grid, optionally filtered by code and
 * name text boxes, and hands a chosen row back to the window that opened it. On the first request
 * the full list is loaded. The Filter button reloads it with the current box contents, and Clear
 * empties the boxes before reloading. Every load builds a filter collection from the boxes, binds
 * the returned table to the grid, and shows a JavaScript alert when the listing fails. A SelectRow
 * grid command writes the row's first two cells into a text box on the opener page and closes the
 * pop-up.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.DataObjects;
using System.Data;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public class ApplicationsList : BaseSeltefenPage
    {
        #region Controles
        protected Literal litCode;
        protected TextBox txtCode;
        protected Literal litName;
        protected TextBox txtName;
        protected Button btnFilter;
        protected Button btnClear;
        protected DataGrid grdApplications;
        protected HtmlGenericControl fdsSearchList;
        #endregion

        #region Page_Load
        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }
        #endregion

        #region Métodos da Interface

        private void Interface_ClearFilter()
        {
            txtCode.Text = String.Empty;
            txtName.Text = String.Empty;
            txtCode.Focus();
        }

        /// <summary>
        /// Sets the page up as a hidden-master grid page before LoadHeader runs. Any exception
        /// here, including one from the first load, is shown as an alert instead of failing the
        /// request.
        /// </summary>
        private void Interface_LoadPage()
        {
            try
            {
                this.MasterPage.AddJavaScript("Pages/SearchPopUp.js");
                this.HasMasterPageHidden = true;
                this.HasGrid = true;
                base.LoadHeader();
                // On postbacks the grid is not reloaded here, so the button handlers decide when
                // to query.
                if (!IsPostBack)
                {
                    Interface_LoadApplications();
                }
            }
            catch (Exception ex)
            {
                this.MasterPage.JavaScriptAlert(ex.Message, 0);
            }
        }
        #endregion

        #region Botões
        protected void btnFilter_Click(object sender, EventArgs e)
        {
            Interface_LoadApplications();
        }

        private void Interface_LoadApplications()
        {
            OperationResult res = new OperationResult();
            DataFieldCollection DFC = new DataFieldCollection();

            // A criterion is added only for a non-blank box. With both boxes empty the collection
            // stays empty and the unfiltered list is requested.
            if (!String.IsNullOrEmpty(txtCode.Text.Trim()))
            {
                DFC.Add(TableDefinitions.ApplicationTd._APP_ID, txtCode.Text);
            }

            if (!String.IsNullOrEmpty(txtName.Text))
            {
                DFC.Add(TableDefinitions.ApplicationTd._APP_DESCSHORT, txtName.Text);
            }

            res = CYREVIA.Mercury.DataObjects.Applications.List(DFC, LocalInstance.ConnectionInfo, false);
            if (res.IsValid)
            {
                System.Data.DataTable dt = (System.Data.DataTable)res.ReturnObject;
                grdApplications.DataSource = dt;
                grdApplications.DataBind();
            }
            else
            {
                this.MasterPage.JavaScriptAlert(Extensions.GetErrorMessages(res), 0);
            }
        }

        #endregion

        #region Eventos do Grid

        protected void grdApplications_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            if (e.CommandName == "SelectRow")
            {
                // Builds an inline script for the pop-up. For a first cell "A1" and a second cell
                // "Payroll", the opener's field receives "A1 - Payroll", escaped for a
                // single-quoted JavaScript string, and then the window closes itself.
                string script = "<script type='text/javascript'>var page = window.opener;";
                script += "page.document.getElementById('ctl00_ContentPlaceHolder1_txtApplication').value = '" + HttpUtility.JavaScriptStringEncode(e.Item.Cells[0].Text + " - " + e.Item.Cells[1].Text) + "';";
                script += "window.close();";
                script += "</script>";
                Page.ClientScript.RegisterClientScriptBlock(Page.GetType(), "Close", script);
            }
        }

        #endregion

        #region Propriedades
        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return (System.Web.Profile.DefaultProfile)Context.Profile;
            }
        }

        protected HttpApplication ApplicationInstance
        {
            get { return Context.ApplicationInstance; }
        }
        #endregion

        protected void btnClear_Click(object sender, EventArgs e)
        {
            // Clearing happens first so the reload sees empty boxes and lists every application.
            Interface_ClearFilter();
            Interface_LoadApplications();
        }


    }
}
