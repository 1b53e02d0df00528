/*
 * Searches devices by code and description and lists them in a paged grid. Nothing is listed until
 * the search button loads page 1. The paging control calls back through PopulateSource with its
 * current page, reusing whatever filters are still in the text boxes. Choosing Editar stores this
 * page's path in Session["_PageBack"] and opens the line-maintenance edit page with the device
 * code and description in the query string. The back button follows a _PageBack query value only
 * when IsLocalUrl accepts it; otherwise it goes back through GoBackPage.
 */
using System;
using System.Configuration;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using CYREVIA.Mercury.DataObjects;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class Pos_DevicexLine_Maintenance : BaseSeltefenPage, IPaging
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            this.Interface_LoadPage();
        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            this.Populate_grdTerminal(1);
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            string wPageBack = Request.QueryString["_PageBack"];

            if (IsLocalUrl(wPageBack))
                Response.Redirect(wPageBack);
            else
                this.GoBackPage();
        }

        private static bool IsLocalUrl(string url)
        {
            if (string.IsNullOrEmpty(url))
                return false;

            foreach (char c in url)
            {
                if (char.IsControl(c))
                    return false;
            }

            if (url.StartsWith("~/"))
                url = url.Substring(1);

            if (url.StartsWith("//") || url.StartsWith("/\\") || url.StartsWith("\\"))
                return false;

            Uri wUri;
            return Uri.TryCreate(url, UriKind.Relative, out wUri);
        }

        protected void grdTerminal_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            //Para paginação
            if (e.CommandName != "Page")
            {
                int rowIndex = int.Parse(ConfigurationManager.AppSettings["PageSize"]) * grdTerminal.PageIndex + Convert.ToInt32(e.CommandArgument);

                if (e.CommandName.Equals("Editar"))
                {
                    // The code and description are read from the rendered cell text, so they are
                    // HTML-encoded values; they are decoded and then URL-encoded for the query
                    // string.
                    string wPD_CODE = grdTerminal.Rows[rowIndex].Cells[0].Text;
                    string wPD_DESC = grdTerminal.Rows[rowIndex].Cells[1].Text;
                    Session["_PageBack"] = Request.Path;
                    Response.Redirect("Pos_DeviceXLine_MainTenance_Edit.aspx?value1=" + HttpUtility.UrlEncode(HttpUtility.HtmlDecode(wPD_CODE)) + "&value2=" + HttpUtility.UrlEncode(HttpUtility.HtmlDecode(wPD_DESC)));
                }
            }
        }

        #region Métodos e funções

        #region Interface_LoadPage
        private void Interface_LoadPage()
        {
            try
            {
                // The search pop-up script is added on every request, postbacks included.
                this.BaseMaster.AddJavaScript("Pages/SearchPopUp.js");

                this.HasGrid = true;
                this.LoadHeader();

                if (!this.Page.IsPostBack)
                {
                    //Limpar Table Section
                    Session.Remove("_TABLESECTION");
                }

            }
            catch (Exception ex)
            {
                this.BaseMaster.JavaScriptAlert(ex.Message, BaseMaster.JavaScriptAlertType.Error);
            }
        }
        #endregion

        #region Populate_grdTerminal
        private void Populate_grdTerminal(int pPage)
        {
            DataFieldCollection wDataFieldCollection = new DataFieldCollection();
            OperationResult wOperationResult;
            DataTable wDataTable;

            // Each filter is added only when its text box is not empty, so an empty box adds no
            // condition for that column.
            if (txtCode.Text.Length > 0)
                wDataFieldCollection.Add(TableDefinitions.PosDeviceTd._PD_CODE, txtCode.Text);

            if (txtDescription.Text.Length > 0)
                wDataFieldCollection.Add(TableDefinitions.PosDeviceTd._PD_DESC, txtDescription.Text);

            // The page size comes from the PageSize app setting, and int.Parse throws if that
            // setting is not an integer.
            wOperationResult = PosDevice.List(LocalInstance.ConnectionInfo, wDataFieldCollection, pPage, int.Parse(ConfigurationManager.AppSettings["PageSize"].ToString()));

            wDataTable = ((CYREVIA.Framework.DataBase.Data)wOperationResult.ReturnObject).dataTable;

            grdTerminal.DataSource = wDataTable;
            grdTerminal.DataBind();

            Wuc_Paginacao1.Paging(((CYREVIA.Framework.DataBase.Data)wOperationResult.ReturnObject).paging);

            // The pager is hidden when the returned page has no rows.
            if (wDataTable.Rows.Count > 0)
            {
                this.Wuc_Paginacao1.Visible = true;
            }
            else
                this.Wuc_Paginacao1.Visible = false;
        }
        #endregion

        #endregion

        #region IPaging
        public void PopulateSource(Data.Paging paging)
        {
            // The paging argument is not read; the current page comes from the paging control, and
            // the filters from the text boxes as they are now.
            this.Populate_grdTerminal(Wuc_Paginacao1.atualpage);
        }
        #endregion

    }

}
