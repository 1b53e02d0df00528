/*
 * Renders a lookup field made of a hidden id, a text box, a search link that opens a popup, a
 * clear link and an optional autocomplete list, all driven by an assembly, namespace, class and
 * method named through properties and called by reflection. Page_Load emits a client function
 * LoadItemSelected_ plus this control's ClientID, which fills the hidden id and the text box, and
 * passes the same ClientID to the popup URL. When autocomplete is on, LoadAutoComplete fetches one
 * page of items for a jQuery autocomplete. LoadFilter calls the same method with the selected id
 * to show "[id] description". All configuration properties must be set before Page_Load, which
 * reads them.
 */
using System;
using System.Collections.Generic;
using System.Data;

using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface;

public partial class Controls_uc_Search : System.Web.UI.UserControl
{
    /// <summary>
    /// Holds the selected id on the client; the clear script and the generated load function write
    /// it, and Page_Load calls LoadFilter whenever it comes back non-empty.
    /// </summary>
    protected HtmlInputHidden hidId;
    /// <summary>
    /// Stores the enabled flag as text in a posted field; Convert.ToBoolean throws FormatException
    /// on an empty value, so _Enabled must be set before Page_Load reads it.
    /// </summary>
    protected HiddenField hidEnabled;
    protected Literal litSearch;
    /// <summary>
    /// Shows the chosen item as text; it is disabled unless _EnabledAutoComplete is true, so in
    /// popup mode only script or LoadFilter change its text.
    /// </summary>
    protected TextBox txtSearch;
    protected HtmlAnchor lnkClear;
    protected HtmlAnchor lnkSearch;
    protected HtmlGenericControl divLookupSearchButtons;
    protected Literal litText;
    protected HtmlGenericControl divLookupSearch;

    /// <summary>
    /// Casts the request's profile to DefaultProfile; the cast throws if the configured profile is
    /// of another type.
    /// </summary>
    protected DefaultProfile Profile
    {
        get
        {
            return (DefaultProfile)this.Context.Profile;
        }
    }

    protected HttpApplication ApplicationInstance
    {
        get
        {
            return Context.ApplicationInstance;
        }
    } 

    #region Properties

    /// <summary>
    /// Descrição utilizada nos labels do campo
    /// </summary>
    public string _SearchButtonDescription
    {
        get;
        set;
    }
    
    /// <summary>
    /// Descrição do componente utilizada nos labels das telas que utilizarão o mesmo
    /// </summary>
    public string _Description
    {
        get;
        set;
    }

    /// <summary>
    /// Situações customizadas para ignorar no filtro
    /// </summary>
    public Dictionary<string, string> _CustomStatusList
    {
        get;
        set;
    }


    /// <summary>
    /// Nome da Consulta que será disparada pelo Click do Search
    /// </summary>
    public string _Method
    {
        get;
        set;
    }


    /// <summary>
    /// Nome da Classe que será disparada pelo Click do Search
    /// </summary>
    public string _Class
    {
        get;
        set;
    }


    /// <summary>
    /// Nome do Assembly que será disparada pelo Click do Search
    /// </summary>
    public string _AssemblyName
    {
        get;
        set;
    }

    /// <summary>
    /// Nome do Namespace que será disparada pelo Click do Search
    /// </summary>
    public string _Namespace
    {
        get;
        set;
    }
    
    /// <summary>
    /// Filtro de String que será passado para pesquisa no Search
    /// </summary>
    public string _AditionalFilter
    {
        get;
        set;
    }

    /// <summary>
    /// Appended to the hidden field's class attribute in Page_Load; LoadAutoComplete later passes
    /// that combined class string to the autocomplete plugin.
    /// </summary>
    public string _ClassHidId
    {
        get;
        set;
    }

    /// <summary>
    /// Appended to the text box's class attribute in Page_Load, keeping any class already present.
    /// </summary>
    public string _ClassTxtSearch
    {
        get;
        set;
    }

    /// <summary>
    /// Chooses between autocomplete mode (text box enabled, items preloaded, text as 'id | short |
    /// description') and popup mode (text box disabled, text as '[id] description').
    /// </summary>
    public bool _EnabledAutoComplete
    {
        get;
        set;
    }

    /// <summary>
    /// Habilitar Search no Campo
    /// </summary>
    public bool _Enabled
    {
        get
        {
            // Convert.ToBoolean accepts 'True' or 'False' in any case, which is exactly what the
            // setter writes through bool.ToString.
            return Convert.ToBoolean(hidEnabled.Value);
        }
        set
        {
            hidEnabled.Value = value.ToString();
        }
    }

    /// <summary>
    /// Id selecionado do Controle
    /// </summary>
    public string _IdSelected
    {
        get
        {
            return hidId.Value;
        }
        set
        {
            // Setting the id reloads the description at once; LoadFilter passes the value to
            // Convert.ToInt32, so it must be an integer string or the setter throws.
            hidId.Value = value;
            LoadFilter();
        }
    }


    /// <summary>
    /// Variável que será disparado uma função JS após todo o carregamento do Objeto
    /// </summary>
    public string JsInvokeAfterLoad
    {
        get;
        set;
    }


    /// <summary>
    /// Adiciona JS que ficará responsável pelo carregamento da listagem de itens
    /// </summary>
    /// <param name="pFunctionNameSufix">Adiciona um sufixo à função criada, para permitir o controle e chamada da mesma na tela</param>
    public void AddLoadItemFunction(string pFunctionNameSufix)
    {
        // Builds a script block defining LoadItemSelected_<suffix>(pId, pDescription, pDescShort);
        // Page_Load passes this.ClientID as suffix, the same value it sends to the popup as
        // CallBackLoadItemMethodSufix, so each instance gets its own function.
        System.Text.StringBuilder lFunctionBuilder = new System.Text.StringBuilder();
        lFunctionBuilder.Append("\n<script type=\"text/javascript\">    \r\n\r\n");

        //Monta a função responsável pelo carregamento da listagem
        lFunctionBuilder.Append("function LoadItemSelected_" + pFunctionNameSufix + "(pId, pDescription, pDescShort) { \r\n");
        lFunctionBuilder.Append("jQuery('#" + hidId.ClientID + "').val(pId); \r\n");

        // Text matches the items built by LoadAutoComplete, e.g. pId 7, pDescShort 'AB',
        // pDescription 'Main' gives '7 | AB | Main'; with no short description it is '7 | Main'.
        if(_EnabledAutoComplete)
        {
            lFunctionBuilder.Append(@" if (pDescShort != undefined &&
                                        pDescShort != '')
                                        jQuery('#" + txtSearch.ClientID + @"').val(pId + ' | ' + pDescShort + ' | ' + pDescription); 
                                    else
                                        jQuery('#" + txtSearch.ClientID + @"').val(pId + ' | ' + pDescription);
                                  ");
        }
        else
        {
            // Same '[id] description' format that LoadFilter writes on the server, e.g. pId 7 and
            // 'Main' give '[7] Main'.
            lFunctionBuilder.Append("jQuery('#" + txtSearch.ClientID + "').val('[' + pId + '] ' + pDescription); \r\n");
        }
        

        //Se foi disparado um método após o carregamento, realizar a chamada do mesmo
        if (!string.IsNullOrEmpty(JsInvokeAfterLoad))
        {
            // JsInvokeAfterLoad is emitted as a function name and called with the new id; the
            // clear script calls the same function with '-1'.
            lFunctionBuilder.Append(JsInvokeAfterLoad + "(pId); \r\n");
        }

        //Fecha a função principal
        lFunctionBuilder.Append("} \r\n\r\n");
        
        // The literal's text is replaced rather than appended, so a second call swaps the function
        // instead of adding another.
        lFunctionBuilder.Append(@"</script>   

");

        //inserir função no página
        litText.Text = lFunctionBuilder.ToString();
    }

    #endregion
        
    #region Events
        
    protected void Page_Load(object sender, EventArgs e)
    {
        string lUrlHref = string.Empty;


        //Descrição Campo
        litSearch.Text = _Description;
        lnkSearch.Title = _SearchButtonDescription;

        //Cria um método do objeto JS de carregamento
        AddLoadItemFunction(this.ClientID);

        //Adicionar ao Id e Search, as Classes que irão jogar o focus para o próximo objeto
        if (!string.IsNullOrEmpty(hidId.Attributes["class"]))
        {
            // Existing classes are kept and the configured one appended after a space; this runs
            // before LoadAutoComplete, which reads the hidden field's class attribute, so the
            // appended class reaches the autocomplete call.
            hidId.Attributes["class"] = hidId.Attributes["class"].ToString() + " " + _ClassHidId;
        }
        else
        {
            hidId.Attributes.Add("class", _ClassHidId);
        }

        if (!string.IsNullOrEmpty(txtSearch.Attributes["class"]))
        {
            txtSearch.Attributes["class"] = txtSearch.Attributes["class"].ToString() + " " + _ClassTxtSearch;
        }
        else
        {
            txtSearch.Attributes.Add("class", _ClassTxtSearch);
        }


        //Funcionalidades
        LoadAutoComplete();

        //Verificar se o componente está habilitado
        if (Convert.ToBoolean(hidEnabled.Value))
        {
            //Monta conteúdo que será enviado no link, para injetar o id do componente
            lUrlHref += "Class=" + _Class + "&";
            // With class C, method M, namespace N, assembly A, ClientID x and no filter the result
            // is
            // 'Class=C&Method=M&Namespace=N&AssemblyName=A&CallBackLoadItemMethodSufix=x&AditionalFilter='.
            lUrlHref += "Method=" + _Method + "&";
            lUrlHref += "Namespace=" + _Namespace + "&";
            lUrlHref += "AssemblyName=" + _AssemblyName + "&";

            lUrlHref += "CallBackLoadItemMethodSufix=" + this.ClientID + "&";
            lUrlHref += "AditionalFilter=" + _AditionalFilter;

            //Monta a lista de itens da situação que estão sendo "convertidas"
            if (_CustomStatusList != null && _CustomStatusList.Count > 0)
            {
                string lCustomStatus = string.Empty;

                foreach (KeyValuePair<string, string> kvp in _CustomStatusList)
                {
                    // Each pair adds key|value plus a comma, so {'1':'A','2':'B'} yields
                    // '1|A,2|B,' with a trailing comma.
                    lCustomStatus = lCustomStatus + kvp.Key + "|" + kvp.Value + ",";
                }

                lUrlHref += "&CustomStatus=" + lCustomStatus;
            }

            // The relative path is resolved by the browser against the hosting page's URL.
            lnkSearch.HRef = "../Seltefen/SearchPopup.aspx?" + lUrlHref;

            //Monta os client scripts
            String lScriptSearchBase = @" <script type='text/javascript'> 
                                    jQuery(document).ready(function() {
                                         jQuery('#" + lnkClear.ClientID + @"').click(function() {
                                             jQuery('#" + txtSearch.ClientID + @"').val('');
                                             jQuery('#" + txtSearch.ClientID + @"').focus();
                                             jQuery('#" + hidId.ClientID + @"').val('');
                                             {INVOKE_CLEAR_AFTER_LOAD}
                                         });   
                                         jQuery('#" + lnkSearch.ClientID + @"').popupWindow({
                                             height: 600,
                                             width: 800,
                                             centerBrowser: 1
                                         }); 
                                     })
                             </script>";

            // The placeholder is replaced in both branches, so it never reaches the browser; with
            // JsInvokeAfterLoad set, the clear link calls it with '-1' after emptying both fields.
            if(!string.IsNullOrEmpty(JsInvokeAfterLoad))
            {
                lScriptSearchBase = lScriptSearchBase.Replace("{INVOKE_CLEAR_AFTER_LOAD}", JsInvokeAfterLoad + "('-1');");   
            }
            else
            {
                lScriptSearchBase = lScriptSearchBase.Replace("{INVOKE_CLEAR_AFTER_LOAD}", string.Empty);
            }

            // Keyed by ClientID so each instance registers its own clear and popup handlers; the
            // block is registered only when the control is enabled, so a disabled control's links
            // get no handlers.
            Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "EnableSearch_" + this.ClientID, lScriptSearchBase);
        }

        // Runs on every load, including postbacks that carry the hidden id back, to rebuild the
        // '[id] description' text; an empty id blanks the text box.
        if (!string.IsNullOrEmpty(hidId.Value))
        {
            //Carregar descrição do filtro
            LoadFilter();
        }
        else
        {
            txtSearch.Text = string.Empty;
        }
        
    }

    #endregion
        
    #region Methods
    

    /// <summary>
    /// Carrega o AutoComplete com base nas informações do componente
    /// </summary>
    private void LoadAutoComplete()
    {
        // Preloads one page of items for client-side matching using the same reflected method as
        // LoadFilter; the first argument, which LoadFilter fills with the selected id, is 0 here.
        if (_EnabledAutoComplete)
        {
            txtSearch.Enabled = true;

            string lAssemblyName = _AssemblyName;
            string lNamespace = _Namespace;
            string lClass = _Class;
            string lMethod = _Method;
            OperationResult lResult;
            bool lDescShortExists;
            string lListItem = string.Empty;
            string lSeparator = string.Empty;
            string lFuncionalityScript;

            // Arguments in order: 0, two empty strings, page 1, the configured page size and the
            // connection info; ReturnObject is cast to CYREVIA.Framework.DataBase.Data, whose
            // dataTable must have ID and DESCRIPTION columns.
            lResult = CYREVIA.Mercury.DataObjects.Reflection.InvokeStringMethod(lAssemblyName, lNamespace, lClass, lMethod,
                                                            new object[]{0, 
                                                                         string.Empty,
                                                                         string.Empty,
                                                                         1,
                                                                         Convert.ToInt32(CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.LocalInstance.ValidatedSettings.PageSize),
                                                                         CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.LocalInstance.ConnectionInfo});

            if (lResult.IsValid)
            {
                DataTable lDt = ((CYREVIA.Framework.DataBase.Data)lResult.ReturnObject).dataTable;

                // DESCRIPTION_SHORT is optional; its presence selects the three-part item text.
                lDescShortExists = lDt.Columns.Contains("DESCRIPTION_SHORT");
                
                foreach (DataRow lRow in lDt.Rows)
                {
                    if (lDescShortExists)
                    {
                        // Each item is 'key:|:text', e.g. ID 7, DESCRIPTION_SHORT 'AB',
                        // DESCRIPTION 'Main' gives '7:|:7 | AB | Main'.
                        lListItem = lListItem + lSeparator + lRow["ID"].ToString() + ":|:" +
                                                             lRow["ID"].ToString() + " | " +
                                                             lRow["DESCRIPTION_SHORT"].ToString() + " | " +
                                                             lRow["DESCRIPTION"].ToString();
                    }
                    else
                    {
                        lListItem = lListItem + lSeparator + lRow["ID"].ToString() + ":|:" +
                                                             lRow["ID"].ToString() + " | " +
                                                             lRow["DESCRIPTION"].ToString();
                    }
                    
                    // Setting the separator after each row keeps it off the front, so two rows
                    // give 'a:,:b'; after the loop it holds ':,:', which the script uses to split.
                    lSeparator = ":,:";
                }

                // With no rows lSeparator would still be empty, so no script is registered; an
                // invalid result or an empty table leaves the text box enabled without
                // autocomplete.
                if (lDt.Rows.Count > 0)
                {
                    lFuncionalityScript = @" <script type='text/javascript'> 

                                    jQuery(document).ready(function() {
                    
                                        var lList;
                                        var lStr;
                                        
                                        lStr = '" + HttpUtility.JavaScriptStringEncode(lListItem) + @"';
                                        
                                        lList = lStr.split('" + lSeparator + @"');

                                        jQuery('#" + txtSearch.ClientID + @"').autocomplete(lList, {
                                            matchContains: true,
                                            minChars: 0
                                        }, '" + hidId.Attributes["Class"] + @"');

                                     })
                             </script>";

                    // Uses a key distinct from the EnableSearch_ block of the same instance, so
                    // both blocks are registered.
                    Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "AutoCompleteSearch_" + this.ClientID, lFuncionalityScript); 
                }
            }
        }
        else
        {
            // Without autocomplete the text box is disabled, so the user cannot type into it.
            txtSearch.Enabled = false;
        }
    }
    
    /// <summary>
    /// Limpar campos do componente
    /// </summary>
    public void Clear()
    { 
        // Empties both fields on the server but does not call JsInvokeAfterLoad, unlike the client
        // clear link.
        hidId.Value = string.Empty;
        txtSearch.Text = string.Empty;
    }

    /// <summary>
    /// Carrega dados conforme Id passado para o componente
    /// </summary>
    public void LoadFilter()
    {
        string lDescription = string.Empty;
        string lId = string.Empty;
        OperationResult lResult = new OperationResult();
        string lAssemblyName = _AssemblyName;
        string lNamespace = _Namespace;
        string lClass = _Class;
        string lMethod = _Method;

        // Same reflected method as LoadAutoComplete, with the selected id as first argument;
        // Convert.ToInt32 throws on a non-numeric or empty id and turns null into 0.
        lResult = CYREVIA.Mercury.DataObjects.Reflection.InvokeStringMethod(lAssemblyName,
                                                                    lNamespace, 
                                                                    lClass, 
                                                                    lMethod,
                                                                    new object[]{Convert.ToInt32(_IdSelected),
                                                                            string.Empty,
                                                                            string.Empty,
                                                                            1,
                                                                            Convert.ToInt32(CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.LocalInstance.ValidatedSettings.PageSize),
                                                                            CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.LocalInstance.ConnectionInfo });
                                                                    
        // Only the first row is used; an invalid result or no rows leaves the text box as it was.
        if (lResult.IsValid)
        {
            DataTable lDt = ((CYREVIA.Framework.DataBase.Data)lResult.ReturnObject).dataTable;
            if (lDt.Rows.Count > 0)
            {
                lId = lDt.Rows[0]["ID"].ToString();
                lDescription = lDt.Rows[0]["DESCRIPTION"].ToString();

                //Vai para o CampoSearch a valor Id + Descrição
                txtSearch.Text = "[" + lId + "] " + lDescription;
            }
        }
    }
    #endregion
           
}
