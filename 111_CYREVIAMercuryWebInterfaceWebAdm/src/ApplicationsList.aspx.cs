/*
 * Pop-up search page that lists applications matching a code and short-description filter, and
 * sends the chosen row back to the window that opened it. On the first request, and again after
 * Filter or Clear, Interface_LoadApplications builds a field collection from the non-empty text
 * boxes, calls Applications.List and binds the returned DataTable to the grid. If the call fails,
 * the errors are shown as an alert. Selecting a row emits a script that writes "code - name" into
 * the opener's application box and closes the pop-up.
 */
using System;
using System.Collections.Generic;
using System.Data;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using System.Web;
using System.Web.UI.WebControls;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class ApplicationsList : BaseSeltefenPage
    {
        #region Page register

        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }


        private void Interface_ClearFilter()
        {
            txtCode.Text = String.Empty;
            txtName.Text = String.Empty;
            txtCode.Focus();
        }

        private void Interface_LoadPage()
        {
            try
            {
                ((MasterPages.BaseMaster)(MasterPage)).AddJavaScript("Pages/SearchPopUp.js");
                base.HasMasterPageHidden = true;
                base.HasGrid = true;
                base.LoadHeader();
                // The grid is bound here only on the first request, because on postbacks the
                // Filter and Clear handlers reload it themselves.
                if (!(IsPostBack))
                {
                    Interface_LoadApplications();
                }
            }
            catch (Exception ex)
            {
                ((MasterPages.BaseMaster)(MasterPage)).JavaScriptAlert(ex.Message, OperationResultType.Error);
            }
        }
        #endregion
        

  
        

        /// <summary>
        /// Load the filter to the user pass the code and descriptionShort property
        /// </summary>		
        protected void btnFilter_Click(object sender, EventArgs e)
        {
            Interface_LoadApplications();
        }

        /// <summary>
        /// Create the List of applications where return by search properties
        /// </summary>   
        private void Interface_LoadApplications()
        {
            OperationResult result = new OperationResult();
            DataFieldCollection lstDataField = new DataFieldCollection();
            DataTable dataTableDataSource;
            // A filter is added only when its box holds text, so a blank box adds no condition;
            // the code box is trimmed for this check but is passed on untrimmed.
            if (!(String.IsNullOrEmpty(txtCode.Text.Trim()))) lstDataField.Add(ApplicationTd._APP_ID, txtCode.Text);
            if (!(String.IsNullOrEmpty(txtName.Text))) lstDataField.Add(ApplicationTd._APP_DESCSHORT, txtName.Text);

            result = Applications.List(lstDataField, LocalInstance.ConnectionInfo, false);
            if (result.IsValid)
            {
                // A valid result is assumed to carry a DataTable in ReturnObject.
                dataTableDataSource = (DataTable)result.ReturnObject;
                grdApplications.DataSource = dataTableDataSource;
                grdApplications.DataBind();
            }
            else
            {
                ((MasterPages.BaseMaster) (MasterPage)).JavaScriptAlert(result.GetErrorMessages(), OperationResultType.Error);
            }
        }
    
        #region Select the applications

        /// <summary>
        /// Return the code of selected application to the page that called
        /// </summary>      
        protected void grdApplications_ItemCommand(object source, DataGridCommandEventArgs e)
        {
            if (e.CommandName == "SelectRow")
            {
                String javaScript = "<script type='text/javascript'>var page = window.opener;";
                // The first two cells are joined, so a code of "AB1" and a name of "Billing" give
                // "AB1 - Billing". The text is JavaScript-string-encoded so that a quote inside it
                // cannot end the string literal.
                javaScript += "page.document.getElementById('ctl00_ContentPlaceHolder1_txtApplication').value = '" + HttpUtility.JavaScriptStringEncode(e.Item.Cells[0].Text + " - " + e.Item.Cells[1].Text) + "';";
                javaScript += "window.close();";
                javaScript += "</script>";

                // The block is registered under the key "Close", so it is added to the page only
                // once per request.
                Page.ClientScript.RegisterClientScriptBlock(Page.GetType(), "Close", javaScript);

            }
        }
        #endregion

        protected void btnClear_Click(object sender, EventArgs e)
        {
            // The filters are cleared first so that the reload that follows runs with no filter.
            Interface_ClearFilter();
            Interface_LoadApplications();
        }

    }
}
