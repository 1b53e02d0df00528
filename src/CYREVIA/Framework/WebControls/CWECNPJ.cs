/*
 * Renders a Brazilian CNPJ entry as five numeric text boxes with mask characters between them,
 * plus a hidden field, and reads the number back on postback. OnLoad registers the shared keyboard
 * and input script files and a per-control script block whose handlers copy the five boxes,
 * joined, into the hidden field on every key-up and change. Render splits Text across the boxes
 * and names the hidden field after the control's UniqueID, so LoadPostData gets all 14 digits as
 * one string. Both script file paths must be set, or Render writes only a warning message instead
 * of the inputs.
 */
using System;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace CYREVIA.Framework.WebControls
{
	/// <summary>
	/// Summary description for CWECNPJ.
	/// </summary>
	[DefaultProperty("Text"), ToolboxData("<{0}:CWECNPJ runat=server></{0}:CWECNPJ>"), ValidationProperty("Text")]
	public class CWECNPJ : System.Web.UI.WebControls.WebControl, IPostBackDataHandler
	{
		#region atributos privados do controle

		/// <summary>
		/// Raw unmasked value: set by LoadPostData from the hidden field and split across the five
		/// boxes by Render.
		/// </summary>
		private string _strText;
		private string _strArquivoEventos;
		private string _strArquivoFuncoes;
		private bool _bolAutoTab;
		/// <summary>
		/// Not set in the constructor, so it stays null until assigned; a null concatenates as an
		/// empty string, giving class="" on each separator anchor.
		/// </summary>
		private string _strCssClassTexto;

		#endregion

		/// <summary>
		/// Construtor do controle
		/// </summary>
		public CWECNPJ()
		{
			// Empty-string defaults let Render's == "" checks and Text.Length work before any
			// property is assigned.
			_strText = "";
			_strArquivoEventos = "";
			_strArquivoFuncoes = "";
			_bolAutoTab = false;
		}

		#region Propriedades do Controle

		/// <summary>
		/// Texto do CNPJ, deve ter 14 posições.
		/// </summary>
		[Bindable(true), 
		Category("Appearance"), 
		DefaultValue(""), 
		Description("Valor não formatado do texto")]
		public string Text
		{
			get
			{
				return _strText;
			}

			set
			{
				_strText = value;
			}
		}


		/// <summary>
		/// Texto do CNPJ, retorna formatado como NN.NNN.NNN/NNNN-NN.
		/// </summary>
		[Bindable(true), 
		Category("Appearance"), 
		DefaultValue(""), 
		Browsable(false), 
		Description("Valor formatado do texto")]
		public string FormattedText
		{
			get
			{
				// Any Text shorter than 14 characters gives an empty string rather than a partial
				// mask.
				if (Text.Length < 14 )
				{
					return "";
				}
				else
				{
					// Slices 2+3+3+4+2 characters, e.g. "12345678901234" becomes
					// "12.345.678/9012-34"; characters after the 14th are dropped.
					return Text.Substring(0, 2) + "." + Text.Substring(2, 3) + "." + Text.Substring(5, 3) + "/" + Text.Substring(8, 4) + "-" +Text.Substring(12, 2);
				}
			}
		}

		/// <summary>
		/// CssClassTexto
		/// </summary>
		[Bindable(true), 
		Category("Appearance"), 
		DefaultValue(""), 
		Description("Nome da classe de estilo para os textos utilizados como máscara.")]
		public string CssClassTexto
		{
			get
			{
				return _strCssClassTexto;
			}

			set
			{
				_strCssClassTexto = value;
			}
		}
		/// <summary>
		/// AutoTab
		/// </summary>
		[Bindable(true), 
		Category("Behavior"), 
		DefaultValue(false), 
		Description("Salto automático entre os campos quando totalmente preenchidos")]
		public bool AutoTab
		{
			get
			{
				return _bolAutoTab;
			}

			set
			{
				_bolAutoTab = value;
			}
		}


		/// <summary>
		/// Caminho para o arquivo javascript dos eventos do conttrole para tratamento de entrada de texto.
		/// </summary>
		[Bindable(true), 
		Category("Behavior"), 
		DefaultValue(""), 
		Description("Caminho para o arquivo de script (JS) de eventos do teclado")]
		public string ArquivoEventos
		{
			get
			{
				return _strArquivoEventos;
			}

			set
			{
				_strArquivoEventos = value;
			}
		}

		/// <summary>
		/// Caminho para o arquivo javascript de funções de validação de digitação.
		/// </summary>
		[Bindable(true), 
		Category("Behavior"), 
		DefaultValue(""), 
		Description("Caminho para o arquivo de script (JS) de funções de validação de digitação")]
		public string ArquivoFuncoes
		{
			get
			{
				return _strArquivoFuncoes;
			}

			set
			{
				_strArquivoFuncoes = value;
			}
		}


		#endregion

		/// <summary>
		/// Interface IPostBackDataHandler : Método para recuperar o valor do controle no postback
		/// </summary>
		/// <returns>True se o campo for alterado pelo postback.</returns>
		public virtual bool LoadPostData(string postDataKey, NameValueCollection values)
		{
			// Reads the hidden field named after the control UniqueID, which holds the five boxes
			// joined. Returns false, so the page never calls RaisePostDataChangedEvent.
			string strValor = values[postDataKey];

			// Stores whatever arrives, unchecked; length and check-digit rules live only in the
			// client-side _IsValid function.
			Text = strValor;

			return false;
		}

		/// <summary>
		/// Interface IPostBackDataHandler : Método para disparar o evento OnChange do controle no postback.
		/// </summary>
		public virtual void RaisePostDataChangedEvent()
		{
		}


		/// <summary>
		/// Método virtual que realiza a pintura do controle na página HTML.
		/// </summary>
		/// <param name="output">HtmlTextWriter</param>
		protected override void Render(HtmlTextWriter output)
		{
			string strHtml;
			string strCNPJParte1;
			string strCNPJParte2;
			string strCNPJParte3;
			string strCNPJParte4;
			string strCNPJParte5;
			string strDisabled;

			// Both paths are needed because the box handlers call OnFocus, ApenasTeclasNumericas
			// and AutoTab, which the per-control script block does not define.
			if (_strArquivoEventos == "" || _strArquivoFuncoes == "")
			{
				strHtml = "<b>É necessário definir as propriedades ArquivoEventos e ArquivoFuncoes.</b>";
			}
			else
			{
				strCNPJParte1 = "";
				strCNPJParte2 = "";
				strCNPJParte3 = "";
				strCNPJParte4 = "";
				strCNPJParte5 = "";
				strDisabled = "";

				if( !Enabled )
				{
					// Only the visible boxes get disabled; the hidden field does not, and browsers
					// do not post disabled fields, so Text still comes back through the hidden
					// field.
					strDisabled = "disabled=\"true\"";
				}

				// With fewer than 14 characters all five boxes stay empty. Each slice is
				// attribute-encoded because it is written inside value="...".
				if (Text.Length > 13)
				{
					strCNPJParte1 = HttpUtility.HtmlAttributeEncode(Text.Substring(0, 2));
					strCNPJParte2 = HttpUtility.HtmlAttributeEncode(Text.Substring(2, 3));
					strCNPJParte3 = HttpUtility.HtmlAttributeEncode(Text.Substring(5, 3));
					strCNPJParte4 = HttpUtility.HtmlAttributeEncode(Text.Substring(8, 4));
					strCNPJParte5 = HttpUtility.HtmlAttributeEncode(Text.Substring(12, 2));
				}

				// Each box's maxlength matches its slice (2, 3, 3, 4, 2), and all boxes share one
				// TabIndex. The key-up handler of box N refreshes the hidden field and calls
				// AutoTab with box N+1 as the target.
				strHtml = "<input class=\"" + CssClass + "\" style=\"Width:25px\" type=\"text\" name=\"%CONTROLE%1\" value=\"" + strCNPJParte1 + "\" " + strDisabled + " tabindex=\"" + TabIndex + "\" size=2 maxlength=2 onfocus=\"return OnFocus(this)\" onkeyup=\"return %CONTROLE%1_KeyUp()\" onkeypress=\"return %CONTROLE%_KeyPress()\" onkeydown=\"%CONTROLE%_KeyDown()\" onchange=\"%CONTROLE%_OnChange()\" ID=\"%CONTROLE%1\"><a class=\"" + CssClassTexto + "\">.</a>";
				strHtml = strHtml + "<input class=\"" + CssClass + "\" style=\"Width:30px\" type=\"text\" name=\"%CONTROLE%2\" value=\"" + strCNPJParte2 + "\" " + strDisabled + " tabindex=\"" + TabIndex + "\" size=3 maxlength=3 onfocus=\"return OnFocus(this)\" onkeyup=\"return %CONTROLE%2_KeyUp()\" onkeypress=\"return %CONTROLE%_KeyPress()\" onkeydown=\"return %CONTROLE%_KeyDown()\" onchange=\"%CONTROLE%_OnChange()\" ID=\"%CONTROLE%2\"><a class=\"" + CssClassTexto + "\">.</a>";
				strHtml = strHtml + "<input class=\"" + CssClass + "\" style=\"Width:30px\" type=\"text\" name=\"%CONTROLE%3\" value=\"" + strCNPJParte3 + "\" " + strDisabled + " tabindex=\"" + TabIndex + "\" size=3 maxlength=3 onfocus=\"return OnFocus(this)\" onkeyup=\"return %CONTROLE%3_KeyUp()\" onkeypress=\"return %CONTROLE%_KeyPress()\" onkeydown=\"return %CONTROLE%_KeyDown()\" onchange=\"%CONTROLE%_OnChange()\" ID=\"%CONTROLE%3\"><a class=\"" + CssClassTexto + "\">/</a>";
				strHtml = strHtml + "<input class=\"" + CssClass + "\" style=\"Width:35px\" type=\"text\" name=\"%CONTROLE%4\" value=\"" + strCNPJParte4 + "\" " + strDisabled + " tabindex=\"" + TabIndex + "\" size=4 maxlength=4 onfocus=\"return OnFocus(this)\" onkeyup=\"return %CONTROLE%4_KeyUp()\" onkeypress=\"return %CONTROLE%_KeyPress()\" onkeydown=\"return %CONTROLE%_KeyDown()\" onchange=\"%CONTROLE%_OnChange()\" ID=\"%CONTROLE%4\"><a class=\"" + CssClassTexto + "\">-</a>";
				// AutoTab is written as a JavaScript literal, "true" or "false", so 5_KeyUp calls
				// AutoTab with a null target only when the property is true.
				strHtml = strHtml + "<input class=\"" + CssClass + "\" style=\"Width:25px\" type=\"text\" name=\"%CONTROLE%5\" value=\"" + strCNPJParte5 + "\" " + strDisabled + " tabindex=\"" + TabIndex + "\" size=2 maxlength=2 onfocus=\"return OnFocus(this)\" onkeyup=\"return %CONTROLE%5_KeyUp(" + AutoTab.ToString().ToLower() + ")\" onkeypress=\"return %CONTROLE%_KeyPress()\" onkeydown=\"return %CONTROLE%_KeyDown()\" onchange=\"%CONTROLE%_OnChange()\" ID=\"%CONTROLE%5\">";
				
				// This field's name equals the control UniqueID and is the only value LoadPostData
				// reads.
				strHtml = strHtml + "<input type=\"hidden\" name=\"" + this.UniqueID + "\" value=\"" + HttpUtility.HtmlAttributeEncode(Text) + "\" ID=\"%CONTROLE%\">";

				// Every placeholder becomes the control ID, e.g. ID "txtCnpj" gives boxes txtCnpj1
				// to txtCnpj5 and hidden id txtCnpj, which are the names the per-control script
				// looks up.
				strHtml = strHtml.Replace("%CONTROLE%", this.ID);
			}

			output.Write( strHtml );
		}

		#region Callback Client-Side

		/// <summary>
		/// Evento OnLoad do controle
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			string strJSEventos			= "";
			string strJSFuncoes			= "";
			// Each function name in the block starts with %CONTROLE%, which becomes the ID at
			// registration, so several CNPJ controls on one page keep separate handlers.
			string strJSControle		= "";

			if( _strArquivoEventos != "" )
			{
				// The path is inserted into src as given, so it must already be a URL the browser
				// can resolve.
				strJSEventos = "<script language=\"javascript\" src=\"" + _strArquivoEventos + "\" ></scr" + "ipt>";
			}
			if( _strArquivoFuncoes != "" )
			{
				strJSFuncoes = "<script language=\"javascript\" src=\"" + _strArquivoFuncoes + "\" ></scr" + "ipt>";
			}


			// ValidaCNPJ keeps only characters whose asc code is 48 to 57; asc returns a
			// character's index in the charset string plus 32, so '0' to '9' give 48 to 57. It
			// then requires 14 digits and builds two check digits. The first uses weights
			// 5,4,3,2,9,8,7,6,5,4,3,2 over digits 1 to 12, and the second uses weights 6 down to 2
			// over those digits plus the first check digit. A remainder mod 11 of 0 or 1 gives 0,
			// otherwise 11 minus the remainder (7 gives 4). The result must equal the last two
			// digits.
			strJSControle = @"
			<script language=javascript>

			function %CONTROLE%_ValidaCNPJ(scgc) {  

				var cgc = %CONTROLE%_trimtodigits(scgc);

				if ((cgc.length != 14) || (cgc.indexOf(""-"") != -1) || (cgc.indexOf(""."") != -1) || (cgc.indexOf(""/"") != -1)){
					return( false );
				}
	
				var df, resto, dac = """";

				df = 5*cgc.charAt(0)+4*cgc.charAt(1)+3*cgc.charAt(2)+2*cgc.charAt(3)+9*cgc.charAt(4)+8*cgc.charAt(5)+7*cgc.charAt(6)+6*cgc.charAt(7)+5*cgc.charAt(8)+4*cgc.charAt(9)+3*cgc.charAt(10)+2*cgc.charAt(11);

				resto = df % 11;
				dac += ( (resto <= 1) ? 0 : (11-resto) );

				df = 6*cgc.charAt(0)+5*cgc.charAt(1)+4*cgc.charAt(2)+3*cgc.charAt(3)+2*cgc.charAt(4)+9*cgc.charAt(5)+8*cgc.charAt(6)+7*cgc.charAt(7)+6*cgc.charAt(8)+5*cgc.charAt(9)+4*cgc.charAt(10)+3*cgc.charAt(11)+2*parseInt(dac);
				resto = df % 11;

				dac += ( (resto <= 1) ? 0 : (11-resto) );

				return (dac == cgc.substring(cgc.length-2,cgc.length));

			}  

			function %CONTROLE%_trimtodigits(tstring){

				s = """";
				ts = new String(tstring);

				for (x=0;x<ts.length;x++){

					ch=ts.charAt(x);
					if (%CONTROLE%_asc(ch)>=48 && %CONTROLE%_asc(ch)<=57){
						s=s+ch;
					}

				}

				return s;
			}
			
			function %CONTROLE%_asc(achar){

				var n=0;  
				var ascstr = %CONTROLE%_makeCharsetString();

				for(i=0;i<ascstr.length;i++){
					if(achar==ascstr.substring(i,i+1)){
						n=i;
						break;
					}
				}
				return n+32;
			}  

			function %CONTROLE%_makeCharsetString(){

				var astr;
				astr = ' !""#$%&\'()*+,-./0123456789:;<=>?@';
				astr+= 'ABCDEFGHIJKLMNOPQRSTUVWXYZ';
				astr+= '[\]^_`abcdefghijklmnopqrstuvwxyz';
				astr+= '{|}~';

				return astr;
			}  

			function %CONTROLE%_IsValid(source, args){
				var strValor = args.Value;

				args.IsValid = %CONTROLE%_ValidaCNPJ(strValor)

			}

			function %CONTROLE%_AtualizaHidden()
			{
				window.document.all(""%CONTROLE%"").value = window.document.all(""%CONTROLE%1"").value+window.document.all(""%CONTROLE%2"").value+window.document.all(""%CONTROLE%3"").value+window.document.all(""%CONTROLE%4"").value+window.document.all(""%CONTROLE%5"").value;
			}

			function %CONTROLE%_KeyPress()
			{
				return(ApenasTeclasNumericas());
			}

			function %CONTROLE%_KeyDown()
			{
				//return(ApenasTeclasNumericas());
				return(true);
			}

			function %CONTROLE%_OnChange()
			{
				%CONTROLE%_AtualizaHidden();
				return( true );
			}

			function %CONTROLE%1_KeyUp(){

				%CONTROLE%_AtualizaHidden();
				AutoTab( window.document.all(""%CONTROLE%1""), window.document.all(""%CONTROLE%2"") );

				return (true);
			}

			function %CONTROLE%2_KeyUp(){

				%CONTROLE%_AtualizaHidden();
				AutoTab( window.document.all(""%CONTROLE%2""), window.document.all(""%CONTROLE%3"") );

				return (true);

			}

			function %CONTROLE%3_KeyUp(){

				%CONTROLE%_AtualizaHidden();
				AutoTab( window.document.all(""%CONTROLE%3""), window.document.all(""%CONTROLE%4"") );

				return (true);

			}

			function %CONTROLE%4_KeyUp(){

				%CONTROLE%_AtualizaHidden();
				AutoTab( window.document.all(""%CONTROLE%4""), window.document.all(""%CONTROLE%5""));

				return (true);

			}

			function %CONTROLE%5_KeyUp(bolAutoTab){

				%CONTROLE%_AtualizaHidden();
				if ( bolAutoTab ){
					AutoTab( window.document.all(""%CONTROLE%5""), null);
				}

				return (true);

			}

			</scr" + @"ipt>
			";


			base.OnLoad (e);

			// EVENTOS_TECLADO and FUNCOES_ENTRADA are page-wide keys, so each file is emitted once
			// per page type, and the first control to register decides which path is used.
			if (!Page.ClientScript.IsClientScriptBlockRegistered("EVENTOS_TECLADO"))
			{
				Page.ClientScript.RegisterClientScriptBlock(Page.GetType(), "EVENTOS_TECLADO", strJSEventos); 
			}

			if (!Page.ClientScript.IsClientScriptBlockRegistered("FUNCOES_ENTRADA"))
			{
				Page.ClientScript.RegisterClientScriptBlock(Page.GetType(), "FUNCOES_ENTRADA", strJSFuncoes); 
			}

			if (!Page.ClientScript.IsClientScriptBlockRegistered("CONTROLE_" + this.ID))
			{
				// The key is "CONTROLE_" plus the ID, so there is one block per distinct ID;
				// controls with the same ID in different naming containers share a single block.
				Page.ClientScript.RegisterClientScriptBlock(Page.GetType(), "CONTROLE_" + this.ID, strJSControle.Replace("%CONTROLE%", this.ID)); 
			}

		}



		#endregion
	}
}
