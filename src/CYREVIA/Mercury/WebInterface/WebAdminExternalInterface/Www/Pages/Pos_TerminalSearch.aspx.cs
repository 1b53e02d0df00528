/*
 * A popup page for picking one or more POS terminals. It searches devices by code and description
 * and shows them in a checkbox grid. It then hands the selection back to the window that opened
 * it. FunctionsCheckAll emits a client-side CheckAll function listing every row checkbox by client
 * ID, and the header checkbox calls it. On Select, the checked rows are written into the opener's
 * txtTerminal field, saved to session, and the popup closes itself.
 */
using System;
using System.Data;
using System.Configuration;
using CYREVIA.Mercury.DataObjects;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using System.Web.UI.WebControls;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class Pos_TerminalSearch : BaseSeltefenPage
    {
        #region Events

        protected void Page_Load(object sender, EventArgs e)
        {
            this.Interface_LoadPage();
        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            Populate_grdTerminalSearch(1);
        }

        /// <summary>
        /// Attaches the header select-all checkbox to the client CheckAll function, passing its
        /// checked state.
        /// </summary>
        protected void grdTerminalSearch_DataBound(object sender, GridViewRowEventArgs e)
        {
            string ClientID = string.Empty;
            if (e.Row.RowType == DataControlRowType.Header)
            {
                ((CheckBox)e.Row.FindControl("chkSelectAll")).Attributes.Add("onclick", "javascript:CheckAll(this.checked,'" + ClientID + "');");
            }
        }

        /// <summary>
        /// Each checked row adds "cell1:cell2|" to lTerminal and "cell2|" to lStrValue. Rows (10,
        /// T1) and (11, T2) give lTerminal "10:T1|11:T2" after the last pipe is trimmed. They give
        /// lStrValue "T1|T2|", which keeps its trailing pipe.
        /// </summary>
        protected void btnSelect_Click(object sender, EventArgs e)
        {
            CheckBox Checkbox = null;
            string lTerminal = string.Empty;
            string lStrValue = string.Empty;
            string vScript;

            foreach (GridViewRow Row in grdTerminalSearch.Rows)
            {
                Checkbox = (CheckBox)Row.FindControl("chkSelect");
                if (Checkbox.Checked)
                {
                    lTerminal += Row.Cells[1].Text + ":" + Row.Cells[2].Text + "|";
                    lStrValue += Row.Cells[2].Text + "|";
                }
            }

            if (lTerminal.Length > 0)
            {
                lTerminal = lTerminal.Substring(0, lTerminal.Length - 1);

                vScript = "var lPage = window.opener;";
                // The opener's field is re-enabled, filled and disabled again, so the value can be
                // set while staying read-only for the user.
                vScript += "lPage.document.getElementById('ctl00_ContentPlaceHolder1_txtTerminal').removeAttribute('disabled');";
                vScript += "lPage.document.getElementById('ctl00_ContentPlaceHolder1_txtTerminal').value = '" + lStrValue + "';";
                vScript += "lPage.document.getElementById('ctl00_ContentPlaceHolder1_txtTerminal').setAttribute('disabled','disabled');";
                vScript += "window.close();";                

                // The code:value pairs are stored in session under "_TerminalValue"; only the
                // values go into the opener's text box.
                Session["_TerminalValue"] = lTerminal;

                System.Web.UI.ScriptManager.RegisterClientScriptBlock(this, GetType(), "", vScript, true);

            }
            else
            {
                MasterPage.JavaScriptAlert("Selecione pelo menos um item", BaseMaster.JavaScriptAlertType.Error);
            }
        }

        #endregion

        #region Private Methods

        private void Interface_LoadPage()
        {
            try
            {
                // Hides the master page chrome, since this page runs inside a popup.
                base.HasMasterPageHidden = true;
                base.HasGrid = true;
                base.LoadHeader();

                if (!Page.IsPostBack)
                {
                    // The page size is read from AppSettings once, on the first request; int.Parse
                    // throws if the setting is missing or not numeric, which the catch turns into
                    // an alert.
                    grdTerminalSearch.PageSize = int.Parse(ConfigurationManager.AppSettings["PageSize"].ToString());
                }

                // CheckAll is re-registered on every postback while rows exist, so the header
                // checkbox keeps working after the grid is restored from view state.
                if (grdTerminalSearch.Rows.Count > 0)
                {
                    FunctionsCheckAll();
                }
            }
            catch (Exception Err)
            {
                MasterPage.JavaScriptAlert(Err.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }

        /// <summary>
        /// The code filter is added only when text is entered, but the description filter is always
        /// added, even when empty. The Select button appears only when the search finds rows.
        /// </summary>
        private void Populate_grdTerminalSearch(int pPage)
        {
            DataFieldCollection mColumns = new DataFieldCollection();
            OperationResult mOrList;
            DataTable mDataTable;
          
            if (txtCode.Text.Length > 0)
                mColumns.Add(TableDefinitions.PosDeviceTd._PD_CODE, txtCode.Text);

            mColumns.Add(TableDefinitions.PosDeviceTd._PD_DESC, txtDescription.Text);

            mOrList = DataObjects.PosDevice.List(LocalInstance.ConnectionInfo, mColumns);
            mDataTable = (DataTable)mOrList.ReturnObject;

            grdTerminalSearch.DataSource = mDataTable;
            grdTerminalSearch.DataBind();

            if (mDataTable.Rows.Count > 0)
            {
                btnSelect.Visible = true;
                FunctionsCheckAll();
            }
            else
            {
                btnSelect.Visible = false;
            }
        }

        /// <summary>
        /// Builds one script whose CheckAll function sets each data row's checkbox by its client
        /// ID, so it must be rebuilt whenever the grid rows change. The "CheckAll" key registers it
        /// once per page.
        /// </summary>
        private void FunctionsCheckAll()
        {
            string Script = "<script language=javascript>function CheckAll(checktype, pSeleciona){";

            foreach (GridViewRow Row in grdTerminalSearch.Rows)
            {
                if (Row.RowType == DataControlRowType.DataRow)
                {
                    Script += "document.getElementById('" + ((CheckBox)Row.FindControl("chkSelect")).ClientID + "').checked = checktype;lReceipt=pSeleciona;";
                }
            }

            Script += "}</script>";
            Page.ClientScript.RegisterClientScriptBlock(Page.GetType(), "CheckAll", Script);
        }

        #endregion
    }
}
