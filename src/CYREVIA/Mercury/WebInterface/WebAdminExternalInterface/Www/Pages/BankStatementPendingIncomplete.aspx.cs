/*
 * Lists pending and incomplete scheduled-payment file entries for one bank and one party pair
 * passed in the CEDID query string as "bank|id". On first load with a CEDID the page binds page 1;
 * later pages come through the IPaging callback PopulateSource, which reads the current page from
 * the Wuc_PaginacaoSPI pager control. PopulateFileGrid queries
 * ScheduledPayments.GetFilePendenciesIncomplete with gPageSize rows per page and binds the grid.
 * It then shows or hides the grid and pager depending on whether rows came back. RowDataBound
 * rewrites the message cell of each row.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class BankStatementPendingIncomplete : BaseSeltefenPage, CYREVIA.Framework.DataBase.IPaging
    {
        #region ( Properties )

        /// <summary>
        /// Runs once per page instance, so each request reads the configured page size fresh; a
        /// non-numeric setting makes Convert.ToInt32 throw while the page is being constructed.
        /// </summary>
        int gPageSize = Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize);

        #endregion ( /Properties )

        #region ( Event Methods )

        protected void Page_Load(object sender, EventArgs e)
        {
            HasGrid = true;
            LoadHeader();
            // Only the first GET triggers the query; postbacks rely on the pager calling
            // PopulateSource, and without a CEDID nothing is bound.
            if (!Page.IsPostBack)
            {
                if (!string.IsNullOrEmpty(Request.QueryString["CEDID"]))
                {
                    PopulateFileGrid(1);
                }
            }
        }

        protected void grdScheduledPaymentsInfo_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                DataRowView dr = (DataRowView)e.Row.DataItem;
                // Cell index 5 is the message column by position, so reordering the grid's columns
                // requires changing this index.
                TableCell tcMessage = e.Row.Cells[5];
                String sSeparatorTemp = ", ";
                String[] sTemp = dr["DESCRIPTION"].ToString().Split(new char[] { '|' });
                // Empty segments are dropped before joining, so "A||B|" displays as "A, B".
                tcMessage.Text = String.Join(sSeparatorTemp, sTemp.Where<String>(x => !String.IsNullOrEmpty(x)).ToArray());
            }
        }
        #endregion ( /Event Methods )

        #region( IPaging Methods )
        /// <summary>
        /// The paging argument is not used; the page number comes from the pager control's
        /// atualpage field.
        /// </summary>
        public void PopulateSource(CYREVIA.Framework.DataBase.Data.Paging paging)
        {
            PopulateFileGrid(Wuc_PaginacaoSPI.atualpage);
        }
        #endregion( /IPaging Methods )

        #region (Methods)

        private void PopulateFileGrid(Int32 pPage)
        {
            // "12|345" yields BK_ID 12 and CED_ID 345; a value without exactly one '|' (such as
            // "12" or "1|2|3") returns without binding or any alert.
            String[] sTempField = Request.QueryString["CEDID"].Split(new Char[] { '|' });
            if (sTempField == null || sTempField.Length != 2) return;

            DataFieldCollection df = new DataFieldCollection();
            df.Add(TableDefinitions.ScheduledPaymentsFileMtTd._BK_ID, sTempField[0]);
            df.Add(TableDefinitions.ScheduledPaymentsFileMtTd._CED_ID, sTempField[1]);
            OperationResult oResultSpiFile = ScheduledPayments.GetFilePendenciesIncomplete(df, LocalInstance.ConnectionInfo, pPage, gPageSize);

            // On a failed query the alert is shown, but the grid and pager keep whatever
            // visibility and data they had before.
            if (oResultSpiFile.IsValid == false)
            {
                MasterPage.JavaScriptAlert(GetLocalResourceObject("NoData").ToString(), 0);
                return;
            }

            CYREVIA.Framework.DataBase.Data oDataFileOrder = (CYREVIA.Framework.DataBase.Data)oResultSpiFile.ReturnObject;
            grdScheduledPaymentsInfo.DataSource = oDataFileOrder.dataTable;
            grdScheduledPaymentsInfo.DataBind();

            // Pager state is updated only when rows exist; an empty page hides both controls and
            // shows the NoData alert.
            if (oDataFileOrder.dataTable.Rows.Count > 0)
            {
                grdScheduledPaymentsInfo.Visible = true;
                Wuc_PaginacaoSPI.Visible = true;
                Wuc_PaginacaoSPI.Paging(oDataFileOrder.paging);
            }
            else
            {
                Wuc_PaginacaoSPI.Visible = false;
                grdScheduledPaymentsInfo.Visible = false;
                MasterPage.JavaScriptAlert(GetLocalResourceObject("NoData").ToString(), 0);
                return;
            }
        }

        #endregion(/Methods)

    }

    }
