/*
 * A popup search page lists records returned by a data method named in the query string, then
 * hands the chosen row back to the window that opened it. Interface_LoadPage parses an optional
 * CustomStatus request value into the status list, and on first load fills the status combo and
 * loads page 1. LoadGrid reads the assembly, namespace, class and method names from the query
 * string. It passes them to Reflection.InvokeStringMethod along with the code, description,
 * status, page and page size, binds the returned table and drives the pager. Row binding packs
 * each row's fields into its select button, and the row command turns them into a call on the
 * opener's LoadItemSelected before closing the popup.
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
using System.Collections.Generic;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using System.Web.SessionState;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;

public partial class SearchPopup : BaseSeltefenPage, IRequiresSessionState, IPaging
{
    /// <summary>
    /// Maps status code to display text and is refilled from the request on every load, because
    /// each request gets a new page instance. When it stays empty, the combo falls back to the two
    /// fixed entries.
    /// </summary>
    private Dictionary<string, string> CustomStatus = new Dictionary<string, string>();

    protected void Page_Load(object sender, EventArgs e)
    {
       Interface_LoadPage();
    }

    private void LoadGridProvider()
    {
       LoadGrid(Wuc_Paginacao1.atualpage);
    }

    private void LoadComboStatus()
    {
        try
        {
            // Keys become item values and values the shown text, so an entry parsed from "X|Label"
            // shows "Label" with value "X".
            if (CustomStatus.Count == 0)
            {
                ddlStatus.Items.Add(new ListItem("Ativo", "A"));
                ddlStatus.Items.Add(new ListItem("Inativo", "I"));
            }
            else
            {
                foreach (KeyValuePair<string, string> item in CustomStatus)
                {
                    ddlStatus.Items.Add(new ListItem(item.Value, item.Key));
                }
            }
        }
        catch (Exception ex)
        {
            ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message, BaseMaster.JavaScriptMessageType.ExceptionMessage);
        }
    }
    
    private void LoadGrid(int pPage)
    {
       // Sent as the code filter when the code box is blank.
       int id = -1; 
       OperationResult lResult = new OperationResult();
       
        try
        {
            // Every one of these parameters, including AditionalFilter, must be in the query
            // string; a missing one is null, ToString throws, and the catch below shows it as an
            // alert.
            string lClass = Page.Request.QueryString["Class"].ToString();
            string lMethod = Page.Request.QueryString["Method"].ToString();
            string lNamespace = Page.Request.QueryString["Namespace"].ToString();
            string lAssemblyName = Page.Request.QueryString["AssemblyName"].ToString();
            string lAditionalFilter = Page.Request.QueryString["AditionalFilter"].ToString();
            // Kept in ViewState so grdProvider_RowCommand can build the callback name on the
            // postback caused by a row click.
            ViewState["CallBackLoadItemMethodSufix"] = Page.Request.QueryString["CallBackLoadItemMethodSufix"].ToString();

            // Non-numeric text makes Convert.ToInt32 throw, so the whole load ends in an alert and
            // the grid is not rebound.
            if (!String.IsNullOrEmpty(txtCode.Text.Trim())) id = Convert.ToInt32(txtCode.Text);

            Data lDtGrid;

            // Without a filter, the description is sent upper-cased. With a filter, it is sent as
            // typed (trimmed), and the filter is inserted just before the connection info;
            // argument order must match the target method's parameters.
            if (String.IsNullOrEmpty(lAditionalFilter))
            {
                lResult = Reflection.InvokeStringMethod(lAssemblyName, lNamespace, lClass, lMethod, 
                             id,
                             txtDescription.Text.Trim().ToUpper(),
                             ddlStatus.SelectedValue,
                             pPage,
                             Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize),
                             LocalInstance.ConnectionInfo);
            }
            else
            {
                lResult = Reflection.InvokeStringMethod(lAssemblyName, lNamespace, lClass, lMethod, 
                             id,
                             txtDescription.Text.Trim(),
                             ddlStatus.SelectedValue,
                             pPage,
                             Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize),
                             lAditionalFilter,
                             LocalInstance.ConnectionInfo);
            }

            if (lResult.IsValid)
            {
                lDtGrid = (Data)lResult.ReturnObject;
                
                // Grid column 2 is only ever switched on here, when the result carries
                // DESCRIPTION_SHORT.
                if (lDtGrid.dataTable.Columns.Contains("DESCRIPTION_SHORT"))
                {
                    grdProvider.Columns[2].Visible = true;
                }

                grdProvider.DataSource = lDtGrid.dataTable;
                grdProvider.DataBind();
            
                // An empty result hides the pager instead of showing an empty page range.
                if (lDtGrid.dataTable.Rows.Count > 0)
                {
                    Wuc_Paginacao1.Paging(lDtGrid.paging);
                    Wuc_Paginacao1.Visible = true;
                }
                else
                {
                    Wuc_Paginacao1.Visible = false;
                }
            }
            else
            {
                ((BaseMaster)MasterPage).JavaScriptAlert(lResult.GetErrorMessages(), BaseMaster.JavaScriptMessageType.ExceptionMessage);
            }
        }
        catch (Exception ex)
        {
            ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message, BaseMaster.JavaScriptMessageType.ExceptionMessage);
        }
    }

    /// <summary>
    /// Pager callback for IPaging; it ignores the paging argument and reloads from the pager's
    /// current page.
    /// </summary>
    public void PopulateSource(Data.Paging paging)
    {
        LoadGrid(Wuc_Paginacao1.atualpage);
    }
    
    /// <summary>
    /// Resets the filters only; the grid keeps its rows until the next search.
    /// </summary>
    private void Interface_ClearPage()
    {
        try
        {

            txtCode.Text = String.Empty;
            ddlStatus.SelectedIndex = 0;
            txtDescription.Text = String.Empty;
           
        }
        catch (Exception ex)
        {
            ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message, BaseMaster.JavaScriptMessageType.ExceptionMessage);
        }   
    }
   
    private void Interface_LoadPage()
    {
        try
        {
            // Expected as "code|text,code|text". Empty entries and entries without exactly one '|'
            // are skipped. A repeated code makes Dictionary.Add throw, which jumps to the alert
            // and skips the header and grid load.
            string customStatus = Page.Request["CustomStatus"];
            string[] customStatusArray;

            if (customStatus != null && customStatus.Length > 0)
            {
                customStatusArray = customStatus.Split(',');

                foreach (string item in customStatusArray)
                {
                   if(item.Length > 0)
                   {
                      string[] itemArray = item.Split('|');
                      if (itemArray.Length == 2)
                      {
                          CustomStatus.Add(itemArray[0], itemArray[1]);
                      }
                   }
                }
            }

           base.HasMaskedInput = true;

           base.HasGrid = true;

           LoadHeader();

           // On postbacks, the combo and grid come back from view state; only the search button
           // and the pager reload data.
           if (!IsPostBack)
           {
              LoadComboStatus();
              Wuc_Paginacao1.Visible = false;
              LoadGrid(1);
           }
        }
        catch (Exception ex)
        {
            ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message, BaseMaster.JavaScriptMessageType.ExceptionMessage);
        }
    }
    
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        // A new search restarts at page 1 regardless of the pager's current page.
        LoadGrid(1);
    }

    protected void btnClear_Click(object sender, EventArgs e)
    {
       Interface_ClearPage();
    }
    
    protected void btnClose_Click(object sender, EventArgs e)
    {
        try
        {
            // Registered as a script block so it runs when the response renders in the popup.
            string script = "<script type='text/javascript'>window.close();</script>";
            Page.ClientScript.RegisterClientScriptBlock(Page.GetType(), "Close", script);
        }
        catch (Exception ex)
        {
            ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message, BaseMaster.JavaScriptMessageType.ExceptionMessage);
        }
    }

    protected void grdProvider_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Header and footer rows have no DataItem, so only data rows get a select button set up.
        if (e.Row.DataItem != null)
        {
            ImageButton btnSelect = (ImageButton)e.Row.FindControl("imgSelect");
            btnSelect.ImageUrl = "../Images/check.gif";
            btnSelect.Style.Add("width", "auto");
            btnSelect.Style.Add("heigth", "auto");
            btnSelect.Style.Add("float", "none");

            DataRow lDr = ((DataRowView)e.Row.DataItem).Row;

            if (lDr.Table.Columns.Contains("DESCRIPTION_SHORT"))
            {
                // Fields are joined with '|' as ID|DESCRIPTION or
                // ID|DESCRIPTION|DESCRIPTION_SHORT; grdProvider_RowCommand splits them in that
                // order.
                btnSelect.CommandArgument = lDr["ID"].ToString() + "|" + lDr["DESCRIPTION"].ToString() + "|" + lDr["DESCRIPTION_SHORT"].ToString();
            }
            else
                btnSelect.CommandArgument = lDr["ID"].ToString() + "|" + lDr["DESCRIPTION"].ToString();
        }
    }

    protected void grdProvider_RowCommand(object sender, GridViewCommandEventArgs e)
    {
       try
       {
          if (e.CommandName == "SelectRow")
          {              
             // For example, "15|STEEL|ST" gives id 15, desc "STEEL" and a third part "ST",
             // producing LoadItemSelected('LoadItemSelected_<sufix>','15','STEEL','ST') on the
             // opener.
             string[] args = e.CommandArgument.ToString().Split('|');
             Int32 id      = Convert.ToInt32(args[0]);
             // JavaScript-encoding keeps quotes or backslashes in descriptions from breaking the
             // single-quoted literals in the script.
             string desc   = HttpUtility.JavaScriptStringEncode(args[1]);
             string sufix  = HttpUtility.JavaScriptStringEncode(ViewState["CallBackLoadItemMethodSufix"].ToString());
             string script;
             
             // A third part exists only when the result had DESCRIPTION_SHORT, so the opener
             // receives a fourth argument only in that case.
             if (args.Length == 3)
             {
                 string shortDesc = HttpUtility.JavaScriptStringEncode(args[2]);
                 script = "<script type='text/javascript'>var page = window.opener;" +
                          "page.LoadItemSelected('LoadItemSelected_" + sufix + "','" + id + "','" + desc + "','" + shortDesc + "');" + 
                          "</script>";
             }
             else
                 script = "<script type='text/javascript'>var page = window.opener;" +
                          "page.LoadItemSelected('LoadItemSelected_" + sufix + "','" + id + "','" + desc + "');" + 
                          "</script>";
             
             // Added before the close script, under a different key, so both blocks are emitted
             // and the opener receives the item before the popup closes.
             Page.ClientScript.RegisterClientScriptBlock(Page.GetType(), "SelectItem", script);
             script = "<script type='text/javascript'>window.close();</script>";
             Page.ClientScript.RegisterClientScriptBlock(Page.GetType(), "Close", script);
          }
       }
       catch (Exception ex)
       {
           ((BaseMaster)MasterPage).JavaScriptAlert(ex.Message, BaseMaster.JavaScriptMessageType.ExceptionMessage);
       }   
    }
}
