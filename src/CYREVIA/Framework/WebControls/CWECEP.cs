using System;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace CYREVIA.Framework.WebControls
{
	/// <summary>
	/// Summary description for CWECEP.
	/// </summary>
	[DefaultProperty("Text"), ToolboxData("<{0}:CWECEP runat=server></{0}:CWECEP>"), ValidationProperty("Text")]
	public class CWECEP : System.Web.UI.WebControls.WebControl, IPostBackDataHandler
	{
		#region atributos privados do controle

		private string _strText;
		private string _strArquivoEventos;
		private string _strArquivoFuncoes;
		private bool _bolAutoTab;

		#endregion

		/// <summary>
		/// Construtor do controle
		/// </summary>
		public CWECEP()
		{
			_strText = "";
			_strArquivoEventos = "";
			_strArquivoFuncoes = "";
			_bolAutoTab = false;
		}

		#region Propriedades do Controle

		/// <summary>
		/// Texto do CEP, deve ter 8 posições.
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
		/// Texto do CEP, retorna formatado como NNNNN-NNN.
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
				// Values shorter than 8 characters give an empty string. Longer values use only
				// the first 8 characters, e.g. "01310100" gives "01310-100".
				if (Text.Length < 8 )
				{
					return "";
				}
				else
				{
					return Text.Substring(0, 5) + "-" +Text.Substring(5, 3);
				}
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
			// Reads the hidden field named after the control UniqueID, which the client script fills
			// with the two boxes joined. Returns false, so the page never calls
			// RaisePostDataChangedEvent.
			string strValor = values[this.UniqueID];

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
			string strCEPParte1;
			string strCEPParte2;
			string strDisabled;

			// Both script paths are required. Without them a bold message is written in place of
			// the inputs.
			if (_strArquivoEventos == "" || _strArquivoFuncoes == "")
			{
				strHtml = "<b>É necessário definir as propriedades ArquivoEventos e ArquivoFuncoes.</b>";
			}
			else
			{
				strDisabled = "";
				strCEPParte1 = "";
				strCEPParte2 = "";

				if( !Enabled )
				{
					strDisabled = "disabled=\"true\"";
				}

				// The boxes are prefilled only when Text has exactly 8 characters. Any other
				// length shows empty boxes, while the hidden field still carries Text unchanged.
				if (Text.Length == 8)
				{
					strCEPParte1 = HttpUtility.HtmlAttributeEncode(Text.Substring(0, 5));
					strCEPParte2 = HttpUtility.HtmlAttributeEncode(Text.Substring(5, 3));
				}

				// %CONTROLE% is replaced by the control ID at the end, so element names match the
				// function names registered in OnLoad. Both boxes share the control's TabIndex.
				strHtml = "<input class=\"" + CssClass + "\" style=\"Width:50px\" type=\"text\" name=\"%CONTROLE%1\" value=\"" + strCEPParte1 + "\" " + strDisabled + " tabindex=\"" + TabIndex + "\" size=5 maxlength=5 onfocus=\"return OnFocus(this)\" onkeyup=\"return %CONTROLE%1_KeyUp()\" onkeypress=\"return %CONTROLE%_KeyPress()\" onkeydown=\"%CONTROLE%_KeyDown()\" onchange=\"%CONTROLE%_OnChange()\" ID=\"%CONTROLE%1\">-";

				// The first box always tabs to the second. AutoTab only decides, through the flag
				// passed to the second box's KeyUp, whether focus moves on after the last box
				// fills.
				if( AutoTab )
				{
					strHtml = strHtml + "<input class=\"" + CssClass + "\" style=\"Width:30px\" type=\"text\" name=\"%CONTROLE%2\" value=\"" + strCEPParte2 + "\" " + strDisabled + " tabindex=\"" + TabIndex + "\" size=3 maxlength=3 onfocus=\"return OnFocus(this)\" onkeyup=\"return %CONTROLE%2_KeyUp(true)\" onkeypress=\"return %CONTROLE%_KeyPress()\" onkeydown=\"return %CONTROLE%_KeyDown()\" onchange=\"%CONTROLE%_OnChange()\" ID=\"%CONTROLE%2\">";
				}
				else
				{
					strHtml = strHtml + "<input class=\"" + CssClass + "\" style=\"Width:30px\" type=\"text\" name=\"%CONTROLE%2\" value=\"" + strCEPParte2 + "\" " + strDisabled + " tabindex=\"" + TabIndex + "\" size=3 maxlength=3 onfocus=\"return OnFocus(this)\" onkeyup=\"return %CONTROLE%2_KeyUp(false)\" onkeypress=\"return %CONTROLE%_KeyPress()\" onkeydown=\"return %CONTROLE%_KeyDown()\" onchange=\"%CONTROLE%_OnChange()\" ID=\"%CONTROLE%2\">";
				}

				// This field's name equals the control UniqueID and is the only value LoadPostData
				// reads.
				strHtml = strHtml + "<input type=\"hidden\" name=\"" + this.UniqueID + "\" value=\"" + HttpUtility.HtmlAttributeEncode(Text) + "\" ID=\"%CONTROLE%\">";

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
			string strJSControle		= "";

			if( _strArquivoEventos != "" )
			{
				strJSEventos = "<script language=\"javascript\" src=\"" + _strArquivoEventos + "\" ></scr" + "ipt>";
			}
			if( _strArquivoFuncoes != "" )
			{
				strJSFuncoes = "<script language=\"javascript\" src=\"" + _strArquivoFuncoes + "\" ></scr" + "ipt>";
			}


			// Per-control script. Every function name is prefixed with the ID so several instances
			// can share a page. IsValid has the (source, args) shape a client validation function
			// receives, and it accepts exactly 8 characters that isNaN does not reject. KeyUp,
			// OnChange and KeyPress rely on OnFocus, AutoTab and ApenasTeclasNumericas being
			// defined in the external script files.
			strJSControle = @"
			<script language=javascript>

			function %CONTROLE%_ValidaCEP(strCEP)
			{
				return( strCEP.length == 8 && !isNaN(strCEP));
			}
			
			function %CONTROLE%_IsValid(source, args){
				var strValor = args.Value;

				args.IsValid = %CONTROLE%_ValidaCEP(strValor)

			}

			function %CONTROLE%_AtualizaHidden()
			{
				window.document.all(""%CONTROLE%"").value = window.document.all(""%CONTROLE%1"").value+window.document.all(""%CONTROLE%2"").value;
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

			function %CONTROLE%2_KeyUp(bolAutoTab){

				%CONTROLE%_AtualizaHidden();
				if ( bolAutoTab ){
					AutoTab( window.document.all(""%CONTROLE%2""), null);
				}

				return (true);
			}

			</scr" + @"ipt>
			";


			base.OnLoad (e);

			// The external files are registered under fixed keys, so they are included once per
			// page however many controls exist. An empty path still registers an empty block under
			// that key.
			if (!Page.ClientScript.IsClientScriptBlockRegistered("EVENTOS_TECLADO"))
			{
				Page.ClientScript.RegisterClientScriptBlock(Page.GetType(), "EVENTOS_TECLADO", strJSEventos); 
			}

			if (!Page.ClientScript.IsClientScriptBlockRegistered("FUNCOES_ENTRADA"))
			{
				Page.ClientScript.RegisterClientScriptBlock(Page.GetType(), "FUNCOES_ENTRADA", strJSFuncoes); 
			}

			// The control script is keyed by ID, so each instance adds its own block once.
			if (!Page.ClientScript.IsClientScriptBlockRegistered("CONTROLE_" + this.ID))
			{
				Page.ClientScript.RegisterClientScriptBlock(Page.GetType(), "CONTROLE_" + this.ID, strJSControle.Replace("%CONTROLE%", this.ID)); 
			}

		}



		#endregion
	}
}
