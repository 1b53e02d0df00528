/*
 * Shows a paged grid of the incomplete pending entries of one file, chosen by the "CEDID" query
 * string value, which holds two pipe-separated IDs. Page_Load binds page 1 only on the first
 * request that carries that value, and later page changes arrive through PopulateSource from the
 * IPaging contract. PopulateFileGrid turns the two IDs into filters, asks
 * GetFilePendenciesIncomplete for one page of gPageSize rows, binds the table and shows or hides
 * the grid and the pager. As rows bind, RowDataBound rewrites the sixth column from the
 * pipe-separated DESCRIPTION value.
 */
#region references

using System;
using System.Web;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using System.Data;
using CYREVIA.Mercury.DataObjects;
using System.Web.UI.WebControls;
using CYREVIA.Framework.DataBase;
using System.Linq;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;

#endregion

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class BankStatementPendingIncomplete : BaseSeltefenPage, IPaging
    {
        protected System.Web.Profile.DefaultProfile Profile
        {
            get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
        }

        protected HttpApplication ApplicationInstance
        {
            get { return this.Context.ApplicationInstance; }
        }


        #region Events

        /// <summary>
        /// Read from the validated settings once for each page instance, and sent with every page
        /// request so all pages have the same size.
        /// </summary>
        int gPageSize = Convert.ToInt32(CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.LocalInstance.ValidatedSettings.PageSize);

        protected void Page_Load(object sender, EventArgs e)
        {
            this.HasGrid = true;
            this.LoadHeader();

            // Postbacks skip this, so the pager path through PopulateSource does the rebinding
            // instead.
            if (!IsPostBack && !string.IsNullOrEmpty(Request.QueryString["CEDID"]))
            {
                PopulateFileGrid(1);
            }
        }

        protected void grdScheduledPaymentsInfo_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                DataRowView drv = (DataRowView)e.Row.DataItem;
                // Index 5 is the sixth column; for example, a DESCRIPTION of "a||b|" gives the
                // parts "a", "", "b", "", and the empty ones are dropped, so the text becomes "a,
                // b".
                TableCell TableCellError = e.Row.Cells[5];
                string sSeparator = ", ";
                string sString = drv["DESCRIPTION"].ToString();
                string[] arrayOfStrings = sString.Split(new char[] { '|' });

                TableCellError.Text = String.Join(sSeparator, arrayOfStrings.Where(x => !String.IsNullOrEmpty(x)).ToArray());
            }
        }

        /// <summary>
        /// The page number comes from Wuc_PaginacaoSPI.atualpage, not from the paging argument.
        /// </summary>
        public void PopulateSource(Data.Paging paging)
        {
            this.PopulateFileGrid(Wuc_PaginacaoSPI.atualpage);
        }
        #endregion

        #region Methods

        private void PopulateFileGrid(int pPage)
        {
            // For example, "12|34" gives BK_ID 12 and CED_ID 34; any value that does not split
            // into exactly two parts returns without binding anything.
            String[] IDs = Request.QueryString["CEDID"].Split(new char[] { '|' });
            if (IDs == null || IDs.Length != 2)
                return;

            DataFieldCollection Filters = new DataFieldCollection();
            Filters.Add(TableDefinitions.ScheduledPaymentsFileMtTd._BK_ID, IDs[0]);
            Filters.Add(TableDefinitions.ScheduledPaymentsFileMtTd._CED_ID, IDs[1]);

            OperationResult OpResult = Mercury.DataObjects.ScheduledPayments.GetFilePendenciesIncomplete(Filters, LocalInstance.ConnectionInfo, pPage, gPageSize);
            // When the call fails, the NoData alert is shown and the grid keeps whatever it showed
            // before.
            if (!OpResult.IsValid)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(this.GetLocalResourceObject("NoData").ToString(), 0);
                return;
            }

            Data data = (Data)OpResult.ReturnObject;
            this.grdScheduledPaymentsInfo.DataSource = data.dataTable;
            this.grdScheduledPaymentsInfo.DataBind();

            // The pager gets its state only when the page has rows; an empty page hides both
            // controls and shows the same NoData alert as a failed query.
            if (data.dataTable.Rows.Count > 0)
            {
                this.grdScheduledPaymentsInfo.Visible = true;
                this.Wuc_PaginacaoSPI.Visible = true;
                this.Wuc_PaginacaoSPI.Paging(data.paging);
            }
            else
            {
                this.Wuc_PaginacaoSPI.Visible = false;
                this.grdScheduledPaymentsInfo.Visible = false;
                ((BaseMaster)this.MasterPage).JavaScriptAlert(this.GetLocalResourceObject("NoData").ToString(), 0);
            }
        }
        #endregion
    }
}
