/*
 * Runs a search popup whose results come from a query-string-named method called through the
 * Reflection helper, then hands the chosen row back to the opener window. Every request first
 * parses the optional CustomStatus list. The first load then fills the status combo and shows page
 * 1. Search, paging and row selection arrive as postbacks. The search method returns a Data object
 * whose table is bound to the grid and whose paging info drives the pager. A row click builds a
 * pipe-joined argument, which RowCommand turns into a script that calls the opener and closes the
 * popup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Web.UI.HtmlControls;

using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.UserControls;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;

/// <summary>
/// Implements IPaging so the paging user control can call PopulateSource when the user changes
/// page.
/// </summary>
public class SearchPopup : CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.BaseSeltefenPage, System.Web.SessionState.IRequiresSessionState, IPaging  
{
    protected Literal litTitle;
    protected Button btnSearch;
    protected Button btnClear;
    protected Button btnClose;
    protected Literal litCode;
    protected TextBox txtCode;
    protected Literal litDescription;
    protected TextBox txtDescription;
    protected Literal litStatus;
    protected DropDownList ddlStatus;
    protected GridView grdProvider;
    protected uc_Paging Wuc_Paginacao1;
    protected HtmlGenericControl Fieldset1;

    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
    }

    protected System.Web.HttpApplication ApplicationInstance
    {
        get { return Context.ApplicationInstance; }
    }   

    /// <summary>
    /// Rebuilt on every request from the CustomStatus parameter, because page fields do not survive
    /// postbacks; key is the list value, value is the display text.
    /// </summary>
    private Dictionary<string, string> CustomStatus = new Dictionary<string, string>();

    # region Events

    // Page Load
    protected void Page_Load(object sender, EventArgs e)
    {
        this.Interface_LoadPage();       
    }

    // Load Grid Provider
    private void LoadGridProvider()
    {
        // Reloads whatever page the pager currently holds rather than resetting to the first page.
        this.LoadGrid(Wuc_Paginacao1.atualpage);
    }

    // Load In Dropdowns
    private void LoadComboStatus()
    {
        try
        {
            // Without a CustomStatus parameter the combo gets two built-in items with values "A"
            // and "I". Otherwise it gets the custom pairs in the order they were parsed.
            if (this.CustomStatus.Count == 0)
            {
                this.ddlStatus.Items.Add(new ListItem("Ativo", "A"));
                this.ddlStatus.Items.Add(new ListItem("Inativo", "I"));
            }
            else
            {
                foreach (KeyValuePair<string, string> keyValue in CustomStatus)
                {
                    this.ddlStatus.Items.Add(new ListItem(keyValue.Value, keyValue.Key));
                }
            }         
        }
        catch (Exception exc)
        {
            this.MasterPage.JavaScriptAlert(exc.Message);
        }
    }

    // Load Grid - Search
    private void LoadGrid(int pPage)
    {
        // -1 is passed when the code box is empty. A non-numeric code makes Convert.ToInt32 throw,
        // and the catch below shows the message.
        int id = -1;

        OperationResult opResult = new OperationResult();

        try
        {
            // Parameters Send
            string assemblyName = Page.Request.QueryString["Class"].ToString();
            string method = Page.Request.QueryString["Method"].ToString();
            string space = Page.Request.QueryString["Namespace"].ToString();       
            string dll = Page.Request.QueryString["AssemblyName"].ToString();
            string aditionalFilter = Page.Request.QueryString["AditionalFilter"].ToString();
            // The suffix is stored in ViewState so that the later RowCommand postback, which runs
            // no search, can still build the opener callback name. Each query parameter read above
            // must be present, since ToString on a missing one throws and the search ends in an
            // alert.
            this.ViewState["CallBackLoadItemMethodSufix"] = Page.Request.QueryString["CallBackLoadItemMethodSufix"].ToString();

            if(!string.IsNullOrEmpty(this.txtCode.Text.Trim()))
                {id = Convert.ToInt32(this.txtCode.Text);}      
                                                                    
            Data dataResult;

            //Reflection            
            if (string.IsNullOrEmpty(aditionalFilter))
            {
                // Without an additional filter the description is upper-cased and the argument
                // list has no filter. The overload below keeps the user's casing and inserts the
                // filter before the connection info.
                opResult = Reflection.InvokeStringMethod(dll, space, assemblyName, method, id, this.txtDescription.Text.Trim().ToUpper(), this.ddlStatus.SelectedValue, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize), LocalInstance.ConnectionInfo); ;
            }
            else
            {
                opResult = Reflection.InvokeStringMethod(dll, space, assemblyName, method, id, this.txtDescription.Text.Trim(), this.ddlStatus.SelectedValue, pPage, Convert.ToInt32(LocalInstance.ValidatedSettings.PageSize), aditionalFilter, LocalInstance.ConnectionInfo); ;                
            }

            if (opResult.IsValid)
            {
               dataResult = (Data)opResult.ReturnObject;

               //If , configure visibility fields in grid.
               if (dataResult.dataTable.Columns.Contains("DESCRIPTION_SHORT"))
               {
                   // Column index 2 in the grid markup is shown only when the result table carries
                   // a short description.
                   this.grdProvider.Columns[2].Visible = true;
               }
               
              grdProvider.DataSource = dataResult.dataTable;
              grdProvider.DataBind();

              // An empty result hides the pager instead of showing paging for zero rows.
              if (dataResult.dataTable.Rows.Count > 0)
              {
                  this.Wuc_Paginacao1.Paging(dataResult.paging);
                  this.Wuc_Paginacao1.Visible = true;
              }
              else
                  this.Wuc_Paginacao1.Visible = false;

              

            }
            else
            {
                this.MasterPage.JavaScriptAlert(opResult.GetErrorMessages());              
            }
        }
        catch (Exception exc)
        {
            this.MasterPage.JavaScriptAlert(exc.Message);
        }
    }

    //postback pagination
    public void PopulateSource(Data.Paging paging)
    {
        // The paging argument is ignored; the page number is read from the pager control itself.
        this.LoadGrid(Wuc_Paginacao1.atualpage);
    }

    //clear
    private void Interface_ClearPage()
    {
        try
        {          
           
            this.txtCode.Text = string.Empty;
            // Resets the status to the first combo item. The grid is not reloaded until Search is
            // pressed.
            this.ddlStatus.SelectedIndex = 0;
            this.txtDescription.Text = string.Empty;
        }
        catch (Exception exc)
        {
            this.MasterPage.JavaScriptAlert(exc.Message);
        }
    }

    //Load Page
    private void Interface_LoadPage()
    {
        try
        {
            // Expected format is comma-separated "value|text" pairs. For example
            // "A|Active,I|Inactive" yields keys A and I. Empty items and items that don't split
            // into exactly two parts are skipped. A repeated key makes Dictionary.Add throw, and
            // the catch below then skips the rest of the load.
            string r_customStatus = Request["CustomStatus"];
            if (r_customStatus != null && r_customStatus.Length > 0)
            { 
                //Verify Parse
                string[] arr_customStatus = r_customStatus.Split(',');
                foreach (string item in arr_customStatus)
                {
                    if (item.Length > 0)
                    {
                        string[] CustomStatusValue = item.Split('|');
                        if(CustomStatusValue.Length == 2)
                            this.CustomStatus.Add(CustomStatusValue[0], CustomStatusValue[1]);
                    }
                }
            }
            
            this.HasMaskedInput = true;
            this.HasGrid = true;

            LoadHeader();

            // On postbacks the combo and grid keep their ViewState contents. Reloading them here
            // would duplicate combo items and reset the page.
            if (!Page.IsPostBack)
            {                
                LoadComboStatus();
                this.Wuc_Paginacao1.Visible = false;
                LoadGrid(1);
            }
        }
        catch (Exception exc)
        {
            this.MasterPage.JavaScriptAlert(exc.Message);
        }
    }

    //btnSearch Click
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        // A new search always starts again at page 1, since the filters may have changed the
        // result count.
        LoadGrid(1);
    }

    //btnClear Click
    protected void btnClear_Click(object sender, EventArgs e)
    {
        Interface_ClearPage();
    }

    //btnClose
    protected void btnClose_Click(object sender, EventArgs e)
    {
        try
        {
            string script = "<script type='text/javascript'>window.close();</script>";
            // The script is emitted into the postback response, so the window closes once the
            // browser renders it.
            this.Page.ClientScript.RegisterClientScriptBlock(this.Page.GetType(), "Close", script);
        }
        catch (Exception exc)
        {
            this.MasterPage.JavaScriptAlert(exc.Message);
        }
    }

    //grid - Datarowbond
    protected void grdProvider_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Header and footer rows have no DataItem, so only data rows get a select button.
        if (e.Row.DataItem != null)
        {
            ImageButton imgSelect = (ImageButton)e.Row.FindControl("imgSelect");
            imgSelect.ImageUrl = "../Images/check.gif";
            imgSelect.Style.Add("width", "auto");
            imgSelect.Style.Add("heigth", "auto");
            imgSelect.Style.Add("float", "none");

            DataRow source = ((DataRowView)e.Row.DataItem).Row;

            // Builds "ID|DESCRIPTION" or "ID|DESCRIPTION|DESCRIPTION_SHORT", for example
            // "12|Paper|PPR". RowCommand splits this string back apart by position.
            if (source.Table.Columns.Contains("DESCRIPTION_SHORT"))
            {
                imgSelect.CommandArgument = source["ID"].ToString() + "|" + source["DESCRIPTION"].ToString() + "|" + source["DESCRIPTION_SHORT"].ToString();
            }
            else
            {
                imgSelect.CommandArgument = source["ID"].ToString() + "|" + source["DESCRIPTION"].ToString();
            }
        }
    }

    //grid - CommandRow Select
    protected void grdProvider_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        try
        {
            if (e.CommandName == "SelectRow")
            {               

                // param[0] must parse as an int. The field count decides which callback signature
                // is used.
                string[] param = (e.CommandArgument.ToString()).Split('|');

                int id = Convert.ToInt32(param[0]);
                string description = HttpUtility.JavaScriptStringEncode(param[1]);
                string callBackSufix = HttpUtility.JavaScriptStringEncode(this.ViewState["CallBackLoadItemMethodSufix"].ToString());

                string script;

                // Three parts mean a short description was included, so the opener's
                // LoadItemSelected gets four arguments instead of three. The first argument names
                // the callback as "LoadItemSelected_" plus the stored suffix.
                if (param.Length == 3)
                {
                    string description_short = HttpUtility.JavaScriptStringEncode(param[2]);

                    script = "<script type='text/javascript'>var page = window.opener;" +
                    "page.LoadItemSelected('LoadItemSelected_" + callBackSufix + "','" + id.ToString() + "','" + description + "','" + description_short + "');" +
                    "</script>";
                }
                else
                {
                    script = "<script type='text/javascript'>var page = window.opener;" +
                    "page.LoadItemSelected('LoadItemSelected_" + callBackSufix + "','" + id.ToString() + "','" + description + "');" +
                    "</script>";
                }

                // The values are JavaScript-string-encoded above because they are placed inside
                // single-quoted literals in this script.
                this.Page.ClientScript.RegisterClientScriptBlock(this.Page.GetType(), "SelectItem" , script);
                
                // A different key from "SelectItem" is used so that both blocks are registered.
                // The close script comes after the opener call, so the selection is sent before
                // the window closes.
                script = "<script type='text/javascript'>window.close();</script>";
                this.Page.ClientScript.RegisterClientScriptBlock(this.Page.GetType(), "Close", script);
            }

        }
        catch (Exception exc)
        {
            this.MasterPage.JavaScriptAlert(exc.Message);
        }
    }
    # endregion 
}
