/*
 * A user lookup control with a code box, a description box, a hidden user id and a message label.
 * Leaving the code box or pressing Enter makes a jQuery AJAX call to a lookup page. The reply
 * fills or clears the description and hidden id and sets the message. A search image opens a popup
 * given the client ids of these fields. Page_Load wires the handlers and registers the script on
 * every request, so set UserPageURL and LookupEntityURL before it runs. LoadFilter repeats the
 * lookup on the server through reflection.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using CYREVIA.Framework.DataBase;

using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.Utility;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface;

public partial class uc_UserSearch : System.Web.UI.UserControl
{
    /// <summary>
    /// Address of the popup opened by the search image; set only through UserPageURL.
    /// </summary>
    private string gUserPageURL;

    /// <summary>
    /// Base URL of the lookup page called by the client script, which appends the query parameters.
    /// </summary>
    private string gLookupEntityURL;

    public string UserPageURL
    {
        set { gUserPageURL = value; }
    }

    public string LookupEntityURL
    {
        set { gLookupEntityURL = value; }
    }

    /// <summary>
    /// The hidden field is filled when a lookup succeeds and emptied when it fails or the code is
    /// cleared. TxtUserId, in contrast, returns the raw typed code.
    /// </summary>
    public string UserId
    {
        get { return hidUserId.Value; }
        set { hidUserId.Value = value; }
    }

    public string TxtUserId
    {
        get { return txtCode.Text; }
        set { txtCode.Text = value; }
    }

    public string Description
    {
        get { return txtDescription.Text; }
        set { txtDescription.Text = value; }
    }

    /// <summary>
    /// Gives the rendered id of the message label for use in client script.
    /// </summary>
    public string LblMessageClientId
    {
        get 
        { 
            return lblMessage.ClientID;
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        string lClientCallBackScriptParam;

        // Argument list spliced into the handlers: four JavaScript string literals, then an
        // expression that reads the code box when the event fires, not at render time.
        lClientCallBackScriptParam = @"'CYREVIA.Mercury.DataObjects.WebSales','CYREVIA.Mercury.DataObjects','User','GetUserString',document.getElementById('" + txtCode.ClientID + "').value";
        
        // The function acts only on Enter or blur and returns true for other keys, so typing goes
        // on. On Enter it returns false, which cancels the key's default action.
        txtCode.Attributes.Add("onblur", @"return CallLookupEntity_" + ClientID + "(event," + lClientCallBackScriptParam + @");");
        txtCode.Attributes.Add("onkeydown", @"return CallLookupEntity_" + ClientID + "(event," + lClientCallBackScriptParam + @");");
        // Clears the description, message and hidden id as soon as the code box is empty.
        txtCode.Attributes.Add("onkeyup", @"VerifyDesc_" + ClientID + "(event);");

        string lSearchClientCallBackScript;

        // ParentFieldText carries two client ids joined by '|': the description box, then the
        // hidden user id. The trailing return false stops the click's default action.
        lSearchClientCallBackScript = @"javascript:var popup = window.open('" + gUserPageURL + "?" + 
                                        "ParentFieldId=" + txtCode.ClientID + "&" + 
                                        "ParentFieldText=" + txtDescription.ClientID + "|" +
                                        hidUserId.ClientID + 
                                        "','LookUp','height=500,width=400" +
                                        ",status=no,location=no,resizable=no,menubar=no,toolbar=no,titlebar=no,scroll=auto, scrollbars=yes');return false;";

        imgSearch.Attributes.Add("onclick", lSearchClientCallBackScript);

        // Runs on every load, including postbacks, because registered script blocks are not kept
        // between requests.
        WriteJSMethod();
    }    

    /// <summary>
    /// Function names end in ClientID so that several instances on one page each get their own
    /// functions. ajaxSetup with cache false applies to every later jQuery AJAX call on the page.
    /// </summary>
    private void WriteJSMethod()
    {
        // The reply is read three ways. If its first six characters are 'ERROR|', the fields are
        // cleared and the rest is shown as the message. '-1' means not found, and the message
        // appears only when a code was sent. Anything else is the description, and the typed code
        // becomes the hidden user id.
        string lScript = @"<script language='javascript'> 

                             jQuery.ajaxSetup({cache: false});
                             
                             function CallLookupEntity_" + ClientID + @"(pEvent, pAssemblyName, pNamespace, pEntityLookupClass, pEntityLookupMethod, pId)
                             {
                                 var lEvent = pEvent || window.event;                       
                                
                                 var targ;                                                                                                                                                                                                                                                          

                                 if (lEvent.keyCode == 13 || lEvent.type == 'blur')
                                 {
                                     // Faz chamada assíncrona da página LookupEntity.aspx.
                                     $.ajax({ url: '" + gLookupEntityURL
                                         + @"?AssemblyName=' + pAssemblyName + '&Namespace=' + pNamespace + '&EntityLookupClass=' + pEntityLookupClass + '&EntityLookupMethod=' + pEntityLookupMethod + '&Id=' + pId, context: document.body, 
                                     
                                     success: function(pDescription)
                                     {                    
                                         // Chamada assíncrona realizada com sucesso
                                                     
                                         // Atualizar valor do TextBox txtDescription
                                         if (pDescription.substring(6,0) == 'ERROR|')
                                         {
                                             document.getElementById('" + txtDescription.ClientID + @"').value = '';
                                             jQuery(document.getElementById('" + lblMessage.ClientID + @"')).text(pDescription.replace('ERROR|', ''));
                                             document.getElementById('" + hidUserId.ClientID + @"').value = '';
                                         }
                                         else if (pDescription != '-1')
                                         {
                                             document.getElementById('" + hidUserId.ClientID + @"').value = document.getElementById('" + txtCode.ClientID + @"').value;
                                             document.getElementById('" + txtDescription.ClientID + @"').value = pDescription;
                                             document.getElementById('" + lblMessage.ClientID + @"').innerHTML = '';
                                         }
                                         else
                                         {                                                        
                                             if(pId != '')
                                             {
                                                 document.getElementById('" + txtDescription.ClientID + @"').value = ''; 
                                                 document.getElementById('" + lblMessage.ClientID + @"').innerHTML = 'Registro não encontrado';
                                                 document.getElementById('" + hidUserId.ClientID + @"').value = '';
                                             }
                                             else
                                             {                                                           
                                                 document.getElementById('" + lblMessage.ClientID + @"').innerHTML = '';
                                             }
                                         }
                                     },
                                     error: function(data)
                                     {
                                         // Ocorreu erro durante chamada assíncrona
                                     } 
                                 });
                                    
                                 //Form1.submit(); 

                                 return false;
                             }                                

                             return true;

                             }                                                                       
                            
                             function trim(stringToTrim) { return stringToTrim.replace(/^\s+|\s+$/g,'');} 

                             function VerifyDesc_" + ClientID + @"(pEvent)
                             {
                                 var lEvent = pEvent || window.event;
                                       
	                             var targ;
	                             
                                 if (lEvent.target)
                                 {
                                     targ = lEvent.target;
                                 }
	                             else if (lEvent.srcElement) 
                                 {
                                     targ = lEvent.srcElement;
                                 }
	                             
                                 if (targ.nodeType == 3) // defeat Safari bug
		                             targ = targ.parentNode;
                                        
                                 if (targ.value == null || targ.value == '')
                                 {
                                     document.getElementById('" + txtDescription.ClientID + @"').value = ''; 
                                     document.getElementById('" + lblMessage.ClientID + @"').innerHTML = '';  
                                     document.getElementById('" + hidUserId.ClientID + @"').value = '';
                                 }                                
                             }

                             </script>";

        // Keyed by type and ClientID; a repeat registration with the same pair in one request is
        // skipped.
        Page.ClientScript.RegisterClientScriptBlock(GetType(), ClientID, lScript);
    }

    /// <summary>
    /// The if without braces guards only the reflection call. A non-numeric code leaves
    /// lPostBackResult empty and falls into the not-found branch.
    /// </summary>
    public void LoadFilter()
    {
        string lPostBackResult = string.Empty;
        decimal lUserCode;

        if (decimal.TryParse(txtCode.Text, out lUserCode))

        lPostBackResult = CYREVIA.Mercury.Utility.Reflection.InvokeStringMethod(  "CYREVIA.Mercury.DataObjects.WebSales", 
                                                          "CYREVIA.Mercury.DataObjects", 
                                                          "User",
                                                          "GetUserString", 
                                                          CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.LocalInstance.ConnectionInfo, 
                                                          lUserCode
                                                       );


        // Empty and '-1' both count as not found, matching the client script's '-1' reply.
        if (!String.IsNullOrEmpty(lPostBackResult) && lPostBackResult != "-1")
        {
            hidUserId.Value = txtCode.Text;
            // Only the text before the first '|' is shown, e.g. 'Alpha|X' gives 'Alpha'.
            txtDescription.Text = (lPostBackResult.Split('|'))[0].ToString();
            lblMessage.Text = string.Empty;
        }
        else
        {
            hidUserId.Value = String.Empty;
            txtDescription.Text = string.Empty;
            lblMessage.Text = "Registro não encontrado";
        }

    }

    /// <summary>
    /// Leaves txtCode as typed, while the confirmed id, description and message are reset.
    /// </summary>
    public void Clear()
    {
        hidUserId.Value = String.Empty;
        txtDescription.Text = String.Empty;
        lblMessage.Text = String.Empty;
    }
}
