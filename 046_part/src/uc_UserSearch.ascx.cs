/*
 * Provides a user lookup field: a code text box, a description text box, a hidden user id, a
 * message label and a search image. Page_Load wires the code box's blur, keydown and keyup events
 * to client functions named after this control's ClientID, makes the image open a popup at
 * UserPageURL, and registers those functions through WriteJSMethod. The client lookup asks the
 * page at LookupEntityURL for the description of the typed code and fills or clears the other
 * fields from the reply. LoadFilter performs the same lookup on the server by reflection, and
 * Clear empties the id, description and message.
 */
using System;

using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using CYREVIA.Mercury.Utility;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface;

public partial class uc_UserSearch : System.Web.UI.UserControl
{
    /// <summary>
    /// Set only after a lookup succeeds, to the code then in txtCode; cleared on error, not found,
    /// an emptied code box or Clear.
    /// </summary>
    protected HtmlInputHidden hidUserId;
    protected Literal litCode;
    protected TextBox txtCode;
    protected Label lblMessage;
    protected TextBox txtDescription;
    protected HtmlImage imgSearch;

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

    #region Members

    /// <summary>
    /// Popup page URL; write-only and read in Page_Load, so it must be assigned before the control
    /// loads.
    /// </summary>
    private string gUserPageURL;

    /// <summary>
    /// Base URL of the asynchronous lookup page, written into the client script by WriteJSMethod
    /// during Page_Load.
    /// </summary>
    private string gLookupEntityURL;
    #endregion
        
    #region Properties
        
         public string UserPageURL
        {
            set { gUserPageURL = value; }
        }
        
        public string LookupEntityURL
        {
            set { gLookupEntityURL = value; }
        }
        
    /// <summary>
        /// Seta/Obtem o id do usuário carregado
        /// </summary>
        public string UserId
        {
            get { return hidUserId.Value; }
            set { hidUserId.Value = value; }
        }
        
        /// <summary>
        /// Seta/Obtem o código do usuário carregado no TextBox
        /// </summary>
        public string TxtUserId
        {
            get { return txtCode.Text; }
            set { txtCode.Text = value; }
        }

        /// <summary>
        /// Seta/Obtem a descrição do usuário carregado
        /// </summary>
        public string Description
        {
            get { return txtDescription.Text; }
            set { txtDescription.Text = value; }
        }
        
        /// <summary>
        /// Obtem o ClientId do Label que exibe mensagens
        /// </summary>
        public string LblMessageClientId
        {
            // Client-side id of the label into which the lookup script writes its messages.
            get { return lblMessage.ClientID; }
        }
        
        #endregion
        
        #region Events
        
        protected void Page_Load(object sender, EventArgs e)
        {
            // Builds the arguments that follow 'event,' in the handler calls: four quoted strings
            // for assembly, namespace, class and method, then an expression that reads the code
            // box when the event fires rather than at render time.
            string lLookupEntityMethodFunction = "'CYREVIA.Mercury.DataObjects.WebSales" 
                                               + "','CYREVIA.Mercury.DataObjects"
                                               + "','User"
                                               + "','GetUserString"
                                               + "',document.getElementById('"
                                               + txtCode.ClientID + "').value";                                                                                              
                                                                        
            // Both onblur and onkeydown call the lookup; it acts only on blur or Enter (key 13)
            // and returns false then, cancelling Enter's default, while other keys return true and
            // type normally.
            txtCode.Attributes.Add("onblur", "return CallLookupEntity_" + this.ClientID + "(event,"+ lLookupEntityMethodFunction +");"); 
            
            txtCode.Attributes.Add("onkeydown", "return CallLookupEntity_" + this.ClientID + "(event,"+ lLookupEntityMethodFunction +");");
            
            // On keyup an emptied code box clears the description, message and hidden id.
            txtCode.Attributes.Add("onkeyup", "VerifyDesc_" + this.ClientID + "(event);");
            
            // With ids a, b and c for code, description and hidden field, the popup URL ends
            // '?ParentFieldId=a&ParentFieldText=b|c'; the trailing return false cancels the
            // image's default click.
            string lOpenLookupPageFunction = "javascript:var popup = window.open('" 
                                           + gUserPageURL + "?ParentFieldId=" 
                                           + txtCode.ClientID + "&ParentFieldText=" 
                                           + txtDescription.ClientID + "|"
                                           + hidUserId.ClientID + "','LookUp','height=500,width=400"
                                           + ",status=no,location=no,resizable=no,menubar=no,toolbar=no,titlebar=no,scroll=auto, scrollbars=yes');return false;";

            imgSearch.Attributes.Add("onclick", lOpenLookupPageFunction);

            // Registers the functions that the handlers above call by name, so it must run on
            // every load that renders them.
            WriteJSMethod();
        }

        #endregion
        
        #region Methods
        
        //Método para criar a função JS CallLookupEntity, que realiza requisições assíncrona para 
        //consultar a descrição da entidade que se deseja obter a descrição dado o seu código.
        private void WriteJSMethod()
        {

            // ajaxSetup with cache false applies page-wide and makes jQuery add a timestamp to GET
            // requests, so repeated lookups of one code reach the server. JavaScript substring
            // swaps reversed arguments, so substring(6,0) reads the first six characters. A reply
            // 'ERROR|text' clears description and id and shows text; '-1' shows 'Registro não
            // encontrado' and clears them unless the code was empty; any other reply becomes the
            // description and the current code is copied into the hidden id.
            string lLookupEntityMethod = @"<script language='javascript'> 

                             jQuery.ajaxSetup({cache: false});
                             
                             function CallLookupEntity_" + this.ClientID + @"(pEvent, pAssemblyName, pNamespace, pEntityLookupClass, pEntityLookupMethod, pId)
                             {
                                 var lEvent = pEvent || window.event;                       
                                
                                 var targ;                                                                                                                                                                                                                                                          

                                 if (lEvent.keyCode == 13 || lEvent.type == 'blur')
                                 {
                                     // Faz chamada assíncrona da página LookupEntity.aspx.
                                     $.ajax({ url: '" + gLookupEntityURL +
                                     @"?AssemblyName=' + pAssemblyName + '&Namespace=' + pNamespace + '&EntityLookupClass=' + pEntityLookupClass + '&EntityLookupMethod=' + pEntityLookupMethod + '&Id=' + pId, context: document.body, 
                                     
                                     success: function(pDescription)
                                     {                    
                                         // Chamada assíncrona realizada com sucesso
                                                     
                                         // Atualizar valor do TextBox txtDescription
                                         if (pDescription.substring(6,0) == 'ERROR|')
                                         {
                                             document.getElementById('"+ txtDescription.ClientID +@"').value = '';
                                             document.getElementById('"+ lblMessage.ClientID + @"').innerHTML = pDescription.replace('ERROR|', '');
                                             document.getElementById('"+ hidUserId.ClientID + @"').value = '';
                                         }
                                         else if (pDescription != '-1')
                                         {
                                             document.getElementById('"+ hidUserId.ClientID + @"').value = document.getElementById('"+ txtCode.ClientID +@"').value;
                                             document.getElementById('"+ txtDescription.ClientID +@"').value = pDescription;
                                             document.getElementById('"+ lblMessage.ClientID + @"').innerHTML = '';
                                         }
                                         else
                                         {                                                        
                                             if(pId != '')
                                             {
                                                 document.getElementById('"+ txtDescription.ClientID +@"').value = ''; 
                                                 document.getElementById('"+ lblMessage.ClientID +@"').innerHTML = 'Registro não encontrado';
                                                 document.getElementById('"+ hidUserId.ClientID + @"').value = '';
                                             }
                                             else
                                             {                                                           
                                                 document.getElementById('"+ lblMessage.ClientID +@"').innerHTML = '';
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

                             function VerifyDesc_" + this.ClientID + @"(pEvent)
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
                                     document.getElementById('"+ txtDescription.ClientID +@"').value = ''; 
                                     document.getElementById('"+ lblMessage.ClientID +@"').innerHTML = '';  
                                     document.getElementById('"+ hidUserId.ClientID +@"').value = '';
                                 }                                
                             }

                             </script>";
            // The key is this control's client id, so each instance registers its own functions,
            // named after that id, which read the element ids of that instance.
            this.Page.ClientScript.RegisterClientScriptBlock(this.GetType(), this.ClientID, lLookupEntityMethod);
        }
        
        /// <summary>
        /// Server-side lookup of the code in txtCode through User.GetUserString, the same method
        /// the client path names; arguments are connection info then the code, and
        /// Convert.ToDecimal throws FormatException when the box is empty or not numeric.
        /// </summary>
        public void LoadFilter()
        {
            string lDescription = string.Empty;

            lDescription = CYREVIA.Mercury.Utility.Reflection.InvokeStringMethod("CYREVIA.Mercury.DataObjects.WebSales", 
                                                         "CYREVIA.Mercury.DataObjects",
                                                         "User",
                                                         "GetUserString",
                                                         new object[]{CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.LocalInstance.ConnectionInfo,
                                                                      Convert.ToDecimal(txtCode.Text)});
            
            // An empty reply or '-1' counts as not found; otherwise only the text before the first
            // '|' becomes the description, e.g. 'Name|extra' gives 'Name', whereas the client
            // script shows the whole reply.
            if (!string.IsNullOrEmpty(lDescription) && lDescription != "-1")
            {
                hidUserId.Value = txtCode.Text;
                txtDescription.Text = lDescription.Split('|')[0];
                lblMessage.Text = string.Empty;   
            }
            else
            {
                hidUserId.Value = string.Empty;
                txtDescription.Text = string.Empty; 
                lblMessage.Text = "Registro não encontrado";
            }
            
        }

        /// <summary>
        /// Leaves txtCode unchanged, so the typed code stays visible after clearing.
        /// </summary>
        public void Clear()
        { 
            hidUserId.Value = string.Empty;
            txtDescription.Text = string.Empty; 
            lblMessage.Text = string.Empty;
        }
        #endregion
    }
