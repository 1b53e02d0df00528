/*
 * Searches POS terminals by code and description and opens a chosen terminal for editing. The
 * search button loads page one of the grid with whichever filters were filled in, and the pager
 * calls PopulateSource to load other pages. The "Editar" row command stores the current path in
 * the session under "_PageBack" and redirects to the edit page with the first two cells of the
 * row. The back button redirects to the "_PageBack" query value only when IsLocalUrl accepts it.
 */
using System;
using System.Data;
using System.Configuration;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
  public partial class Pos_DevicexLine_Maintenance : BaseSeltefenPage, IPaging
  {

      protected void Page_Load(object sender, EventArgs e)
      {
          Interface_LoadPage();
      }

      #region Events

      #region button
      protected void btnSearch_Click(object sender, EventArgs e)
      {

          Populate_grdTerminal(1);

      }
      protected void btnBack_Click(object sender, EventArgs e)
      {
          string _PageBack = Request.QueryString["_PageBack"];
          // When the value is missing or rejected, the handler does nothing and the page stays
          // where it is.
          if (IsLocalUrl(_PageBack))
          {
              Response.Redirect(_PageBack);
          }

      }

      private static bool IsLocalUrl(string pUrl)
      {
          if (string.IsNullOrEmpty(pUrl))
              return false;
          if (pUrl.StartsWith("//") || pUrl.StartsWith("/\\") || pUrl.StartsWith("\\"))
              return false;
          Uri _Uri;
          return Uri.TryCreate(pUrl, UriKind.Relative, out _Uri);
      }
      #endregion

      #region grid
      protected void grdTerminal_RowCommand(object sender, GridViewCommandEventArgs e)
      {
          if (e.CommandName != "Page")
          {
              // Same index calculation as on the line list page: PageSize times
              // grdTerminal.PageIndex plus the clicked row; with PageIndex 0 and argument 4 it
              // gives 4.
              int _Index = (Int32.Parse(System.Configuration.ConfigurationManager.AppSettings["PageSize"]) * grdTerminal.PageIndex + Convert.ToInt32(e.CommandArgument));
              if (e.CommandName.Equals("Editar"))
              {
                  string _Key1 = grdTerminal.Rows[_Index].Cells[0].Text;
                  string _Key2 = grdTerminal.Rows[_Index].Cells[1].Text;
                  // The edit page can read this session entry to return to this list.
                  Session["_PageBack"] = Request.Path;
                  Response.Redirect("Pos_DeviceXLine_MainTenance_Edit.aspx?value1=" + _Key1 + "&value2=" + _Key2);
              }
          }
      }
      #endregion

      #endregion

      #region Private Methods

      
      private void Interface_LoadPage()
      {
          try
          {
              this.MasterPage.AddJavaScript("Pages/SearchPopUp.js");
              HasGrid = true;
              LoadHeader();

              if (!Page.IsPostBack)
              {
                  // Unlike the line list page, this page clears "_TABLESECTION" only on the first
                  // request.
                  Session.Remove("_TABLESECTION");
              }

          }
          catch (Exception ex)
          {
              this.MasterPage.JavaScriptAlert(ex.Message);
          }
      }


      private void Populate_grdTerminal(int pPage)
      {
          DataFieldCollection _FieldCollection = new DataFieldCollection();
          // Each filter is added only when its box has text, so with both boxes empty every
          // terminal is listed; the code is passed as text rather than as a number.
          if (txtCode.Text.Length > 0)
              _FieldCollection.Add(TableDefinitions.PosDeviceTd._PD_CODE, txtCode.Text);

          if (txtDescription.Text.Length > 0)
              _FieldCollection.Add(TableDefinitions.PosDeviceTd._PD_DESC, txtDescription.Text);

          OperationResult _Result = CYREVIA.Mercury.DataObjects.PosDevice.List(LocalInstance.ConnectionInfo,
           _FieldCollection,
           pPage, Int32.Parse(System.Configuration.ConfigurationManager.AppSettings["PageSize"].ToString()));


          DataTable dataSource = ((Data)_Result.ReturnObject).dataTable;
          grdTerminal.DataSource = dataSource;
          grdTerminal.DataBind();
          Wuc_Paginacao1.Paging(((Data)_Result.ReturnObject).paging);

          // The pager is hidden when the chosen page has no rows.
          if (dataSource.Rows.Count > 0)
              Wuc_Paginacao1.Visible = true;
          else
              Wuc_Paginacao1.Visible = false;

      }
      public void PopulateSource(Data.Paging paging)
      {
          Populate_grdTerminal(Wuc_Paginacao1.atualpage);
      }
      #endregion
 
  }
}
