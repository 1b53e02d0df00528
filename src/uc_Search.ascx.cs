/*
 * A lookup control for picking one record by id, keeping the id in a hidden field and its text in
 * a text box. Page_Load writes a client callback that fills both fields after a pick. When the
 * hidden enabled flag is true, it also wires a popup search link and a clear link. Records come
 * from a method named by the assembly, namespace, class and method properties, called by
 * reflection: LoadAutoComplete builds a suggestion list from it and LoadFilter shows the text for
 * the current id. Set these properties before Page_Load or _IdSelected, since both read them at
 * once.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;

using CYREVIA.Mercury.DataObjects;
using WebAdminInterface = CYREVIA.Mercury.WebInterface.WebAdminExternalInterface;

public partial class Controls_uc_Search : System.Web.UI.UserControl
{
    #region [Variáveis]

    private string _searchButtonDescription;
    private string _description;
    /// <summary>
    /// Entries are serialized into the popup URL as Key|Value, each followed by a comma.
    /// </summary>
    private Dictionary<string, string> _customStatusList;
    private string _method;
    private string _class;
    private string _assemblyName;
    private string _namespace;
    /// <summary>
    /// Passed unchanged as the last query parameter of the popup URL.
    /// </summary>
    private string _aditionalFilter;
    /// <summary>
    /// CSS class that Page_Load appends to the hidden id field's class attribute.
    /// </summary>
    private string _classHidId;
    /// <summary>
    /// CSS class that Page_Load appends to the search text box's class attribute.
    /// </summary>
    private string _classTxtSearch;
    /// <summary>
    /// Chooses between an editable box with suggestions and pipe-separated display text, and a
    /// disabled box showing '[id] description'.
    /// </summary>
    private bool _enabledAutoComplete;
    #endregion

    #region [Propriedades]

    public string _SearchButtonDescription
    {
        get
        {
            return this._searchButtonDescription;
        }
        set
        {
            this._searchButtonDescription = value;
        }
    }

    public string _Description
    {
        get
        {
            return this._description;
        }
        set
        {
            this._description = value;
        }
    }

    public Dictionary<string, string> _CustomStatusList
    {
        get
        {
            return this._customStatusList;
        }
        set
        {
            this._customStatusList = value;
        }
    }

    public string _Method
    {
        get
        {
            return this._method;
        }
        set
        {
            this._method = value;
        }
    }

    public string _Class
    {
        get
        {
            return this._class;
        }
        set
        {
            this._class = value;
        }
    }

    public string _AssemblyName
    {
        get
        {
            return this._assemblyName;
        }
        set
        {
            this._assemblyName = value;
        }
    }

    public string _Namespace
    {
        get
        {
            return this._namespace;
        }
        set
        {
            this._namespace = value;
        }
    }

    public string _AditionalFilter
    {
        get
        {
            return this._aditionalFilter;
        }
        set
        {
            this._aditionalFilter = value;
        }
    }

    public string _ClassHidId
    {
        get
        {
            return this._classHidId;
        }
        set
        {
            this._classHidId = value;
        }
    }

    public string _ClassTxtSearch
    {
        get
        {
            return this._classTxtSearch;
        }
        set
        {
            this._classTxtSearch = value;
        }
    }

    public bool _EnabledAutoComplete
    {
        get
        {
            return this._enabledAutoComplete;
        }
        set
        {
            this._enabledAutoComplete = value;
        }
    }

    /// <summary>
    /// Backed by the hidEnabled hidden field instead of a member field, so the value travels with
    /// the form. Reading it needs the field to hold True or False, since Convert.ToBoolean raises a
    /// FormatException on an empty string.
    /// </summary>
    public bool _Enabled
    {
        get
        {
            return Convert.ToBoolean(this.hidEnabled.Value);
        }

        set
        {
            this.hidEnabled.Value = value.ToString();
        }
    }

    /// <summary>
    /// Setting an id runs LoadFilter right away, so the source properties must already be set and
    /// the id must convert to an Int32.
    /// </summary>
    public string _IdSelected
    {
        get
        {
            return hidId.Value;
        }
        set
        {
            hidId.Value = value;
            LoadFilter();
        }
    }

    /// <summary>
    /// Name of a client function that, when set, is called with the chosen id after a pick and with
    /// '-1' after the clear link.
    /// </summary>
    public string JsInvokeAfterLoad { get; set; }

    #endregion

    #region Métodos

    /// <summary>
    /// Writes a global function LoadItemSelected_&lt;suffix&gt;(pId, pDescription, pDescShort) into
    /// litText. Page_Load passes ClientID both here and as CallBackLoadItemMethodSufix in the popup
    /// URL, so the two names match.
    /// </summary>
    public void AddLoadItemFunction(String pFunctionNameSufix)
    {
        StringBuilder lScript = new StringBuilder();
        
        lScript.Append("\n<script type=\"text/javascript\">    \r\n\r\n");
        lScript.Append("function LoadItemSelected_" + pFunctionNameSufix + "(pId, pDescription, pDescShort) { \r\n");
        lScript.Append("jQuery('#" + this.hidId.ClientID + "').val(pId); \r\n");

        // Uses the same layout as the suggestion list. For example, pId 7, pDescShort 'AB' and
        // pDescription 'Alpha' give '7 | AB | Alpha', or '7 | Alpha' when the short text is empty
        // or undefined.
        if (this._EnabledAutoComplete)
        {

            lScript.Append(@" if (pDescShort != undefined &&
                                        pDescShort != '')
                                        jQuery('#" + this.txtSearch.ClientID + @"').val(pId + ' | ' + pDescShort + ' | ' + pDescription); 
                                    else
                                        jQuery('#" + this.txtSearch.ClientID + @"').val(pId + ' | ' + pDescription);
                                  ");

        }
        else
        {
            // Matches the server-side format in LoadFilter, e.g. '[7] Alpha'.
            lScript.Append("jQuery('#" + this.txtSearch.ClientID + "').val('[' + pId + '] ' + pDescription); \r\n");
        }

        if (!String.IsNullOrEmpty(this.JsInvokeAfterLoad))
            lScript.Append(this.JsInvokeAfterLoad + "(pId); \r\n");

        lScript.Append("} \r\n\r\n");

        lScript.Append("</script>   \r\n\r\n");
        // Assigning to the literal replaces any script written earlier, so repeated calls leave
        // one function.
        this.litText.Text = lScript.ToString();
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        string lDataFilter = string.Empty;

        litSearch.Text = _Description;
        lnkSearch.Title = _SearchButtonDescription;
        // Runs before the enabled check, so the callback function is emitted whether or not the
        // control is enabled.
        AddLoadItemFunction(this.ClientID);

        // Adicionar classe para tag hidId...
        if (!String.IsNullOrEmpty(this.hidId.Attributes["class"]))
            this.hidId.Attributes["class"] = this.hidId.Attributes["class"].ToString() + " " + this._ClassHidId;
        else
            this.hidId.Attributes.Add("class", this._ClassHidId);

        // Adicionar classe para tag txtSearch...
        if (!String.IsNullOrEmpty(this.txtSearch.Attributes["class"]))
            this.txtSearch.Attributes["class"] = this.txtSearch.Attributes["class"].ToString() + " " + this._ClassTxtSearch;
        else
            this.txtSearch.Attributes.Add("class", this._ClassTxtSearch);

        // Runs regardless of the enabled flag; only _EnabledAutoComplete governs it.
        LoadAutoComplete();

        // A disabled control gets no popup href and no clear or popup script from this block.
        if (Convert.ToBoolean(this.hidEnabled.Value))
        {
            // Builds the popup query string from raw values, so none of them may contain & or = on
            // their own. Example:
            // Class=X&Method=Y&Namespace=Z&AssemblyName=A&CallBackLoadItemMethodSufix=<ClientID>&AditionalFilter=F.
            lDataFilter += "Class=" + _Class + "&";
            lDataFilter += "Method=" + _Method + "&";
            lDataFilter += "Namespace=" + _Namespace + "&";
            lDataFilter += "AssemblyName=" + _AssemblyName + "&";
            lDataFilter += "CallBackLoadItemMethodSufix=" + this.ClientID + "&";
            lDataFilter += "AditionalFilter=" + _AditionalFilter;

            if (_CustomStatusList != null && _CustomStatusList.Count > 0)
            {
                String aCustomStatus = string.Empty;

                foreach (var lItem in _CustomStatusList)
                {
                    // Entries A/Active and I/Inactive give 'A|Active,I|Inactive,', with the
                    // trailing comma kept.
                    aCustomStatus += lItem.Key + "|" + lItem.Value + ",";
                }

                lDataFilter += "&CustomStatus=" + aCustomStatus;
            }

            lnkSearch.HRef = @"../Seltefen/SearchPopup.aspx?" + lDataFilter;

            string lScript;

            // The clear handler empties the text and the hidden id and refocuses the box. The
            // search link opens an 800 by 600 centered window through popupWindow.
            lScript = @" <script type='text/javascript'> 
                                    jQuery(document).ready(function() {
                                         jQuery('#" + this.lnkClear.ClientID + @"').click(function() {
                                             jQuery('#" + this.txtSearch.ClientID + @"').val('');
                                             jQuery('#" + this.txtSearch.ClientID + @"').focus();
                                             jQuery('#" + this.hidId.ClientID + @"').val('');
                                             {INVOKE_CLEAR_AFTER_LOAD}
                                         });   
                                         jQuery('#" + this.lnkSearch.ClientID + @"').popupWindow({
                                             height: 600,
                                             width: 800,
                                             centerBrowser: 1
                                         }); 
                                     })
                             </script>";

            // The placeholder is always replaced, either with a call passing '-1' to the
            // after-load function or with nothing.
            if (!String.IsNullOrEmpty(this.JsInvokeAfterLoad))
                lScript = lScript.Replace("{INVOKE_CLEAR_AFTER_LOAD}", this.JsInvokeAfterLoad + "('-1');");
            else
                lScript = lScript.Replace("{INVOKE_CLEAR_AFTER_LOAD}", String.Empty);

            // The key includes ClientID so that each instance on a page registers its own block.
            // ClientScriptManager skips a second registration with the same type and key in one
            // request.
            Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "EnableSearch_" + this.ClientID, lScript);
        }

        // A posted-back id is resolved to its text again on each load. Without an id the box is
        // emptied, so typed text that was never picked does not stay.
        if (!String.IsNullOrEmpty(hidId.Value))
            LoadFilter();
        else
            txtSearch.Text = String.Empty;
    }

    /// <summary>
    /// Calls the source method with 0 as the id, two empty strings, 1 and the configured PageSize,
    /// then turns the returned rows into client suggestions.
    /// </summary>
    private void LoadAutoComplete()
    {
        OperationResult lResult;
        bool lUseStatusDescription;
        string lAutoCompleteFillData;
        string lAutoCompleteData;

        if (_EnabledAutoComplete)
        {
            txtSearch.Enabled = true;

            lResult = Reflection.InvokeStringMethod(_AssemblyName,
                                                               _Namespace,
                                                               _Class,
                                                               _Method,                                                               
                                                               0,
                                                               string.Empty,
                                                               string.Empty,
                                                               1,
                                                               Convert.ToInt32(WebAdminInterface.Www.LocalInstance.ValidatedSettings.PageSize),
                                                               WebAdminInterface.Www.LocalInstance.ConnectionInfo
                                                            );

            if (lResult.IsValid)
            {
                // The returned object is cast to the data type, so the method must return one. A
                // DESCRIPTION_SHORT column switches each entry to the three-part display.
                lUseStatusDescription = ((CYREVIA.Framework.DataBase.Data)lResult.ReturnObject).dataTable.Columns.Contains("DESCRIPTION_SHORT");
                lAutoCompleteFillData = string.Empty;
                lAutoCompleteData = string.Empty;

                if (lUseStatusDescription)
                {
                    foreach (DataRow item in ((CYREVIA.Framework.DataBase.Data)lResult.ReturnObject).dataTable.Rows)
                    {
                        // Entries are joined by ':,:' and each is id, ':|:', then display text.
                        // The separator starts empty so the first entry has none before it. Rows
                        // 1/Alpha and 2/Beta give '1:|:1 | Alpha:,:2:|:2 | Beta'.
                        lAutoCompleteFillData = lAutoCompleteFillData + lAutoCompleteData + item["ID"].ToString() + ":|:" +
                                                                                            item["ID"].ToString() + " | " + item["DESCRIPTION_SHORT"].ToString() + " | " + item["DESCRIPTION"].ToString();
                        lAutoCompleteData = ":,:";
                    }
                }
                else
                {
                    foreach (DataRow item in ((CYREVIA.Framework.DataBase.Data)lResult.ReturnObject).dataTable.Rows)
                    {
                        lAutoCompleteFillData = lAutoCompleteFillData + lAutoCompleteData + item["ID"].ToString() + ":|:" +
                                                                                            item["ID"].ToString() + " | " + item["DESCRIPTION"].ToString();
                        lAutoCompleteData = ":,:";
                    }
                }

                // With no rows, no script is registered and the enabled box has no suggestions.
                if (((CYREVIA.Framework.DataBase.Data)lResult.ReturnObject).dataTable.Rows.Count > 0)
                {
                    // JavaScriptStringEncode keeps quotes and backslashes in the data from
                    // breaking the string literal. The split uses lAutoCompleteData, which holds
                    // ':,:' here because at least one row set it.
                    string lScript = @" <script type='text/javascript'> 

                                    jQuery(document).ready(function() {
                    
                                        var lList;
                                        var lStr;
                                        
                                        lStr = '" + HttpUtility.JavaScriptStringEncode(lAutoCompleteFillData) + @"';
                                        
                                        lList = lStr.split('" + lAutoCompleteData + @"');

                                        jQuery('#" + this.txtSearch.ClientID + @"').autocomplete(lList, {
                                            matchContains: true,
                                            minChars: 0
                                        }, '" + this.hidId.Attributes["Class"] + @"');

                                     })
                             </script>";

                    Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "AutoCompleteSearch_" + this.ClientID, lScript);
                }

            }
        }
        else
        {
            // Without autocomplete, the box is filled only by the client callback or by
            // LoadFilter.
            txtSearch.Enabled = false;
        }

    }

    /// <summary>
    /// Resets only the id and text. The enabled flag and scripts already registered stay as they
    /// are.
    /// </summary>
    public void Clear()
    {
        hidId.Value = String.Empty;
        txtSearch.Text = String.Empty;
    }

    /// <summary>
    /// Calls the source method with the selected id in place of 0. When the call is invalid or
    /// returns no rows, the text box keeps its current value.
    /// </summary>
    public void LoadFilter()
    {
        string lId = string.Empty;
        string lDescription = string.Empty;
        OperationResult lResult = new OperationResult();
        DataTable lData;

        lResult = Reflection.InvokeStringMethod(_AssemblyName,
                                                                  _Namespace, 
                                                                  _Class, 
                                                                  _Method, 
                                                                  Convert.ToInt32(_IdSelected),
                                                                  string.Empty,
                                                                  string.Empty,
                                                                  1,
                                                                  Convert.ToInt32(WebAdminInterface.Www.LocalInstance.ValidatedSettings.PageSize),
                                                                  WebAdminInterface.Www.LocalInstance.ConnectionInfo
                                                                );

        if (lResult.IsValid)
        {
            lData = ((CYREVIA.Framework.DataBase.Data)lResult.ReturnObject).dataTable;

            if (lData.Rows.Count > 0)
            {
                lId = lData.Rows[0]["ID"].ToString();
                lDescription = lData.Rows[0]["DESCRIPTION"].ToString();
                // Uses the same '[id] description' format as the client callback without
                // autocomplete, e.g. '[7] Alpha'.
                txtSearch.Text = "[" + lId + "] " + lDescription;
            }
        }
    }

    #endregion
}
