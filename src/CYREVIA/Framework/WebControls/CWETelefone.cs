/*
 * Renders a phone-number entry as three text boxes (area code, first part, last part) plus a
 * hidden field, and keeps the whole number as one unformatted digit string in Text. OnLoad
 * registers client script: the two external script files by path, and a per-control block whose
 * functions are named after the control ID and copy the three boxes into the hidden field on every
 * key-up and change. On postback the hidden field is posted under UniqueID, so LoadPostData
 * receives the joined digits and stores them in Text. FormattedText, Numero and Render all split
 * Text the same way: 9 characters give 2+3+4, and 10 or more give 2+4+4.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace CYREVIA.Framework.WebControls
{
	[DefaultProperty("Text"), 
	ValidationProperty("Text"),
	ToolboxData("<{0}:CWETelefone runat=server></{0}:CWETelefone>")]
	public class CWETelefone : System.Web.UI.WebControls.WebControl, IPostBackDataHandler
	{
		/// <summary>
		/// Unformatted digits, set to empty by the constructor so the length checks in the getters
		/// and in Render start from an empty string.
		/// </summary>
		private string _strText;
		private string _strArquivoEventos;
		private string _strArquivoFuncoes;
		private System.Boolean _bolAutoTab;
		private string _strCssClassTexto;
		/// <summary>
		/// Not set in the constructor, so it starts false as a bool field does by default.
		/// </summary>
		private System.Boolean _bolReadOnly;

		public CWETelefone()
		{
			_strText			= "";           
			_strArquivoEventos	= "";
			_strArquivoFuncoes	= "";
			_bolAutoTab			= false;
			_strCssClassTexto	= "";
		}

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

		[Bindable(true),
		Browsable(false), 
		Category("Appearance"), 
		DefaultValue(""), 
		Description("Valor formatado do texto")]
		public string FormattedText
		{
			get
			{
				// Fewer than 9 characters yields an empty string. For 9 characters, e.g.
				// 112345678, the result is (0XX11)234-5678; for 10, e.g. 1123456789, it is
				// (0XX11)2345-6789. Characters past the tenth are dropped.
				if ( Text.Length < 9 )
				{
					return "";
				}
				else if ( Text.Length == 9 )
				{
					return "(0XX" + Text.Substring(0, 2) 
						+ ")" + Text.Substring(2, 3)
						+ "-" + Text.Substring(5, 4); 
				}
				else
				{
					return "(0XX" + Text.Substring(0, 2) 
						+ ")" + Text.Substring(2, 4)
						+ "-" + Text.Substring(6, 4); 					
				}
			}
		}

		[Bindable(true),
		Browsable(false), 
		Category("Appearance"), 
		DefaultValue(""), 
		Description("Código da área - DDD")]
		public string Area
		{
			get
			{
				// Needs only 2 characters, unlike FormattedText and Numero, which return empty
				// below 9.
				if (Text.Length < 2 ) return "";

				return Text.Substring(0, 2);
			}
		}

		[Bindable(true),
		Browsable(false), 
		Category("Appearance"), 
		DefaultValue(""), 
		Description("Número do telefone")]
		public string Numero
		{
			get
			{
				// Digits after the area code, without the dash: 112345678 gives 2345678, and
				// 1123456789 gives 23456789. Anything past ten characters is ignored.
				if ( Text.Length < 9 )
				{
					return "";
				}
				else if ( Text.Length == 9 )
				{
					return Text.Substring(2, 3) + Text.Substring(5, 4);
				}
				else
					return Text.Substring(2, 4) + Text.Substring(6, 4);
			}
		}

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

		[Bindable(true), 
		Category("Behavior"), 
		DefaultValue(false), 
		Description("Indica se o campo não permite digitação")]
		public bool ReadOnly
		{
			get
			{
				return _bolReadOnly;
			}

			set
			{
				_bolReadOnly = value;
			}
		}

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

		public virtual bool LoadPostData(string postDataKey, System.Collections.Specialized.NameValueCollection values)
		{
			// postDataKey is the UniqueID, which Render uses as the hidden field's name, so strNew
			// is the three boxes joined by the client script.
			string strNew = values[postDataKey];

			Text = strNew;

			// Returning false means ASP.NET does not call RaisePostDataChangedEvent, whose body is
			// empty.
			return false;
		}

		public virtual void RaisePostDataChangedEvent()
		{}
		

		protected override void OnLoad(EventArgs e)
		{
			string strScriptEventos		= "";
			string strScriptFuncoes		= "";
			string strScriptValidacao	= "";

			// A file tag is built only if its path is set. Otherwise an empty string is still
			// registered below under the shared key.
			if(_strArquivoEventos != "")
			{
				strScriptEventos = "<script language=\"javascript\" src=\"" + _strArquivoEventos + "\" ></script>";
			}

			if(_strArquivoFuncoes != "")
			{
				strScriptFuncoes = "<script language=\"javascript\" src=\"" + _strArquivoFuncoes + "\" ></script>";
			}

			// %CONTROLE% is replaced with the control ID before registration, giving each instance
			// its own function names. IsValid rejects values shorter than 9 characters or not
			// numeric. AtualizaHidden concatenates boxes ID1, ID2 and ID3 into the element with id
			// ID. Only the third box's KeyUp uses the AutoTab flag passed from Render; the first
			// two always call AutoTab. ApenasTeclasNumericas and AutoTab are not defined in this
			// block.
			strScriptValidacao = "\r\n" + 
				"			<script language=javascript>\r\n"+
				"\r\n"+
				"			function %CONTROLE%_IsValid(source, args){\r\n"+
				"				var strValor = args.Value;\r\n"+
				"\r\n"+
				"				if ( strValor.length < 9 || isNaN(strValor) ){\r\n"+
				"					args.IsValid=false;\r\n"+
				"				}else{\r\n"+
				"					args.IsValid=true;\r\n"+
				"				}\r\n"+
				"			}\r\n"+
				"\r\n"+
				"			function %CONTROLE%_KeyDown()\r\n"+
				"			{\r\n"+
				"				//return(ApenasTeclasNumericas());\r\n"+
				"				return(true);\r\n"+
				"			}\r\n"+
				"\r\n"+
				"			function %CONTROLE%_OnChange()\r\n"+
				"			{\r\n"+
				"				%CONTROLE%_AtualizaHidden();\r\n"+
				"				return( true );\r\n"+
				"			}\r\n"+
				"\r\n"+
				"			function %CONTROLE%_AtualizaHidden()\r\n"+
				"			{\r\n"+
				"				window.document.all(\"%CONTROLE%\").value = window.document.all(\"%CONTROLE%1\").value+window.document.all(\"%CONTROLE%2\").value+window.document.all(\"%CONTROLE%3\").value;\r\n"+
				"			}\r\n"+
				"\r\n"+
				"			function %CONTROLE%_KeyPress()\r\n"+
				"			{\r\n"+
				"				return(ApenasTeclasNumericas());\r\n"+
				"			}\r\n"+
				"\r\n"+
				"			function %CONTROLE%1_KeyUp(){\r\n"+
				"\r\n"+
				"				%CONTROLE%_AtualizaHidden();\r\n"+
				"				AutoTab( window.document.all(\"%CONTROLE%1\"), window.document.all(\"%CONTROLE%2\") );\r\n"+
				"\r\n"+
				"				return (true);\r\n"+
				"			}\r\n"+
				"\r\n"+
				"			function %CONTROLE%2_KeyUp(){\r\n"+
				"\r\n"+
				"				%CONTROLE%_AtualizaHidden();\r\n"+
				"				AutoTab( window.document.all(\"%CONTROLE%2\"), window.document.all(\"%CONTROLE%3\") );\r\n"+
				"\r\n"+
				"				return (true);\r\n"+
				"\r\n"+
				"			}\r\n"+
				"\r\n"+
				"			function %CONTROLE%3_KeyUp(bolAutoTab){\r\n"+
				"\r\n"+
				"				%CONTROLE%_AtualizaHidden();\r\n"+
				"				if ( bolAutoTab ){\r\n"+
				"					AutoTab( window.document.all(\"%CONTROLE%3\"), null);\r\n"+
				"				}\r\n"+
				"\r\n"+
				"				return (true);\r\n"+
				"\r\n"+
				"			}\r\n"+
				"			</script>\r\n"+
				"			";

			base.OnLoad(e);
			
			//Verificação de existencia de script no cache de scripts da pagina


			if(!(this.Page.ClientScript.IsClientScriptBlockRegistered("EVENTOS_TECLADO")))
			{
				// ClientScriptManager keeps only the first block registered for a given type and
				// key. On a page with several of these controls, the first control's file paths
				// are the ones emitted.
				this.Page.ClientScript.RegisterClientScriptBlock(this.Page.GetType(),"EVENTOS_TECLADO",strScriptEventos);
			}
      
			if(!(this.Page.ClientScript.IsClientScriptBlockRegistered("FUNCOES_ENTRADA")))
			{
				this.Page.ClientScript.RegisterClientScriptBlock(this.Page.GetType(),"FUNCOES_ENTRADA",strScriptFuncoes);	
			}

			if(!(this.Page.ClientScript.IsClientScriptBlockRegistered("CONTROLE_"+this.ID)))
			{
				// Keyed by control ID, so controls with different IDs each get their own set of
				// functions.
				this.Page.ClientScript.RegisterClientScriptBlock(this.Page.GetType(),"CONTROLE_"+this.ID,strScriptValidacao.Replace("%CONTROLE%",this.ID));
			}
		}

		protected override void Render(HtmlTextWriter output)
		{
			string strMascara			= "";
			string strDDD				= "";
			string strNumero			= "";
			string strNumeroFinal		= "";
			
			string strEnabled		= "";
			
			// Both script paths are required. Without them the control renders only a bold message
			// and no inputs, so nothing is posted back for it.
			if ( _strArquivoEventos == "" || _strArquivoFuncoes == "" )
			{
				strMascara = "<b>É necessário definir as propriedades ArquivoEventos e ArquivoFuncoes.</b>";
			}
			else
			{
				// Disabled and readonly combine into one attribute string that is added to all
				// three boxes.
				if (!Enabled)
				{
					strEnabled = "disabled=\"true\"";
				}
				if (ReadOnly)
				{
					strEnabled = strEnabled + " readonly=\"readonly\"";
				}
				// With fewer than 9 characters the boxes start empty, while the hidden field below
				// still carries the full Text.
				if ( Text != "" && Text.Length >= 9 )
				{
					if ( Text.Length > 9 )
					{
						strDDD		= Text.Substring(0, 2);
						strNumero	= Text.Substring(2, 4);
						strNumeroFinal= Text.Substring(6, 4);
					}
					else
					{
						strDDD		= Text.Substring(0, 2);
						strNumero	= Text.Substring(2, 3);
						strNumeroFinal= Text.Substring(5, 4);
					}
				}

				strDDD			= HttpUtility.HtmlAttributeEncode(strDDD);
				strNumero		= HttpUtility.HtmlAttributeEncode(strNumero);
				strNumeroFinal	= HttpUtility.HtmlAttributeEncode(strNumeroFinal);

				//campo 1
				strMascara = "<a class=\"" + CssClassTexto + "\"></a>";
				// All three boxes share the same TabIndex. Their ids and names are the control ID
				// plus 1, 2 and 3, which are the elements AtualizaHidden reads.
				strMascara = strMascara+"<input class=\"" + CssClass + "\" type=\"text\" name=\"%CONTROLE%1\" value=\"" + strDDD + "\" " + strEnabled + " tabindex=\"" + TabIndex + "\" size=2 maxlength=2 onfocus=\"return OnFocus(this)\" onkeyup=\"return %CONTROLE%1_KeyUp()\" onkeypress=\"return %CONTROLE%_KeyPress()\" onkeydown=\"return %CONTROLE%_KeyDown()\" onchange=\"return %CONTROLE%_OnChange()\" ID=\"%CONTROLE%1\">";
            
				//campo 2
				strMascara = strMascara+"<a class=\"" + CssClassTexto + "\"> </a><input class=\"" + CssClass + "\"type=\"text\" name=\"%CONTROLE%2\" value=\"" + strNumero + "\" " + strEnabled + " tabindex=\"" + TabIndex + "\" size=4 maxlength=4 onfocus=\"return OnFocus(this)\" onkeyup=\"return %CONTROLE%2_KeyUp()\" onkeypress=\"return %CONTROLE%_KeyPress()\" onkeydown=\"return %CONTROLE%_KeyDown()\" onchange=\"return %CONTROLE%_OnChange()\" ID=\"%CONTROLE%2\">";

				//campo 3
				if ( AutoTab )
				{
					// The two branches differ only in the true or false passed to KeyUp for the
					// third box.
					strMascara = strMascara+"<a class=\"" + CssClassTexto + "\"> - </a><input class=\"" + CssClass + "\" type=\"text\" name=\"%CONTROLE%3\" value=\"" + strNumeroFinal + "\" " + strEnabled + " tabindex=\"" + TabIndex + "\" size=4 maxlength=4 onfocus=\"return OnFocus(this)\" onkeyup=\"return %CONTROLE%3_KeyUp(true)\" onkeypress=\"return %CONTROLE%_KeyPress()\" onkeydown=\"return %CONTROLE%_KeyDown()\" onchange=\"return %CONTROLE%_OnChange()\" ID=\"%CONTROLE%3\">";
				}
				else
				{
					strMascara = strMascara+"<a class=\"" + CssClassTexto + "\"> - </a><input class=\"" + CssClass + "\" type=\"text\" name=\"%CONTROLE%3\" value=\"" + strNumeroFinal + "\" " + strEnabled + " tabindex=\"" + TabIndex + "\" size=4 maxlength=4 onfocus=\"return OnFocus(this)\" onkeyup=\"return %CONTROLE%3_KeyUp(false)\" onkeypress=\"return %CONTROLE%_KeyPress()\" onkeydown=\"return %CONTROLE%_KeyDown()\" onchange=\"return %CONTROLE%_OnChange()\" ID=\"%CONTROLE%3\">";
				}

				// The hidden field is named with UniqueID so that LoadPostData picks it up. It
				// starts with the encoded Text, so a postback without edits returns the same
				// value.
				strMascara = strMascara + "<input type=\"hidden\" name=\"" + HttpUtility.HtmlAttributeEncode(UniqueID) + "\" value=\"" + HttpUtility.HtmlAttributeEncode(Text) + "\" ID=\"%CONTROLE%\">";

				// Done last, so that every placeholder in the assembled markup, including the
				// hidden field's id, becomes the control ID.
				strMascara = strMascara.Replace( "%CONTROLE%", this.ID );
			}

			output.Write( strMascara );
		}
	}
}
