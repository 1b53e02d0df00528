using System;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace CYREVIA.Framework.WebControls
{
#pragma warning disable 1591
	/// <summary>
	/// Controle que representa um CPF.
	/// </summary>
	[DefaultProperty("Text"), ToolboxData("<{0}:CWECPF runat=server></{0}:CWECPF>"), ValidationProperty("Text")]
	public class CWECPF : WebControl, IPostBackDataHandler {
		private string _strText;
		private string _strArquivoEventos;
		private string _strArquivoFuncoes;
		private bool _bolAutoTab;

		private string _strCssClassTexto;


		public CWECPF() {
			_strText = "";
			_strArquivoEventos = "";
			_strArquivoFuncoes = "";
			_bolAutoTab = false;
		}

		/// <summary>
		/// Propriedade que representa o conteúdo (texto) deste controle.
		/// </summary>
		[Bindable(true), Category("Appearance"), DefaultValue(""), Description("Valor não formatado do texto")]
		public string Text {
			get { return _strText; }
			set { _strText = value; }
		}

		/// <summary>
		/// Propriedade de leitura do CPF formatado.
		/// </summary>
		[Bindable(true), Category("Appearance"), DefaultValue(""), Browsable(false), Description("Valor formatado do texto")]
		public string FormattedText {
			// Returns empty for fewer than 11 characters; longer values are cut to their first 11,
			// e.g. "12345678909" becomes "123.456.789-09".
			get { if ( Text.Length < 11 ) {
					return("");
				} else {
					return Text.Substring(0, 3) + "." + Text.Substring(3, 3) + "." + Text.Substring(6, 3) + "-" + Text.Substring(9, 2);
				}
			}
		}

		/// <summary>
		/// Propriedade para definir o nome da classe de estilo dos textos (partes) utilizados.
		/// </summary>
		[Bindable(true), Category("Appearance"), DefaultValue(""), Description("Nome da classe de estilo para os textos utilizados como máscara.")]
		public string CssClassTexto {
			get { return _strCssClassTexto; }
			set { _strCssClassTexto = value; }
		}
		

		/// <summary>
		/// Propriedade que indica se deve saltar automaticamente entre os campos caso totalmente preenchidos
		/// </summary>
		[Bindable(true), Category("Behavior"), DefaultValue(false), Description("Salto automático entre os campos quando totalmente preenchidos")]
		public bool AutoTab {
			get { return _bolAutoTab; }
			set { _bolAutoTab = value; }
		}

		/// <summary>
		/// Propriedade que representa o arquivo de script que define os eventos do controle (ex: /Include/LibScript/CPF_Events.js).
		/// </summary>
		[Bindable(true), Category("Behavior"), DefaultValue(""), Description("Caminho para o arquivo de script (JS) de eventos do teclado")]
		public string ArquivoEventos {
			get { return _strArquivoEventos; }
			set { _strArquivoEventos = value; }
		}

		/// <summary>
		/// Propriedade que representa o arquivo de funções do controle (ex: /Include/LibScript/CPF_Functions.js).
		/// </summary>
		[Bindable(true), Category("Behavior"), DefaultValue(""), Description("Caminho para o arquivo de script (JS) de funções de validação de digitação")]
		public string ArquivoFuncoes {
			get { return _strArquivoFuncoes; }
			set { _strArquivoFuncoes = value; }
		}

		#region Eventos/Métodos não suportados
		public virtual bool LoadPostData(string postDataKey, NameValueCollection values) {	
			string valor;

			// The posted value is read from the hidden input, whose name is the UniqueID passed
			// as postDataKey; the four visible boxes are never read back. If the field is absent,
			// Text becomes null and the Length checks in FormattedText and Render will throw.
			valor = values[postDataKey];
			Text = valor;

			// Não efetua marcação alguma.
			return(false);
		}

		public virtual void RaisePostDataChangedEvent() {	
			return;
		}
		#endregion


		#region Overrides dos métodos de tratamento das fases do carregamento
		
		/// <summary>
		/// Método que define tratamento dos scripts a serem inseridos na página na fase LOAD da renderização.
		/// </summary>
		/// <param name="e">Argumentos de Renderização</param>
		protected override void OnLoad(EventArgs e) {
			string strScriptEventos;
			string strScriptFuncoes;
			// The check-digit function rejects anything not 11 characters long and the ten
			// all-same-digit values, then verifies both digits with weights 10..2 and 11..2, where
			// a remainder result of 10 or 11 counts as 0.
			string strScriptLocaisEventos;

			// Inclusão das referências de bibliotecas de funções/eventos para controles
			// de entrada de CPF.
			strScriptEventos = "";	
			// An empty path leaves the script tag empty but it is still registered below.
			if ( _strArquivoEventos != "" ) {
				strScriptEventos = "<script language=\"javascript\" src=\"" + _strArquivoEventos + "\" ></script>";	
			}

			strScriptFuncoes = "";	
			if ( _strArquivoFuncoes != "" ) {
				strScriptFuncoes = "<script language=\"javascript\" src=\"" + _strArquivoFuncoes + "\" ></script>";	
			}

			// Script INLINE que define os métodos utilizados no controle
			strScriptLocaisEventos = @"
			<script language=javascript>

			function %CONTROLE%_ValidaCPF(cpf)
			{
				if ( cpf.length != 11 || cpf == ""00000000000"" || cpf == ""11111111111"" || cpf == ""22222222222"" || cpf == ""33333333333"" || cpf == ""44444444444"" || cpf == ""55555555555"" || cpf == ""66666666666"" || cpf == ""77777777777"" || cpf == ""88888888888"" || cpf == ""99999999999""){
					return false;
				}

				soma = 0;
				
				for (i=0; i < 9; i ++)
					soma += parseInt(cpf.charAt(i)) * (10 - i);

				resto = 11 - (soma % 11);

				if (resto == 10 || resto == 11)
					resto = 0;

				if (resto != parseInt(cpf.charAt(9)))
					return false;
				
				soma = 0;

				for (i = 0; i < 10; i ++)
					soma += parseInt(cpf.charAt(i)) * (11 - i);

				resto = 11 - (soma % 11);

				if (resto == 10 || resto == 11)
					resto = 0;

				if (resto != parseInt(cpf.charAt(10)))
					return false;

				return true;
			}
			
			function %CONTROLE%_IsValid(source, args){
				var strValor = args.Value;

				args.IsValid = %CONTROLE%_ValidaCPF(strValor)

			}

			function %CONTROLE%_AtualizaHidden()
			{
				window.document.all(""%CONTROLE%"").value = window.document.all(""%CONTROLE%1"").value+window.document.all(""%CONTROLE%2"").value+window.document.all(""%CONTROLE%3"").value+window.document.all(""%CONTROLE%4"").value;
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

			function %CONTROLE%4_KeyUp(bolAutoTab){

				%CONTROLE%_AtualizaHidden();
				if ( bolAutoTab ){
					AutoTab( window.document.all(""%CONTROLE%4""), null);
				}

				return (true);

			}

			</script>
			";

			base.OnLoad(e);

			// Registro dos scripts de eventos/funções
			if ( !Page.ClientScript.IsClientScriptBlockRegistered("EVENTOS_TECLADO") ) {
				// Registered once per page under a fixed key, so several CPF controls share one
				// library include; if ArquivoEventos is empty an empty block is registered under
				// this key.
				Page.ClientScript.RegisterClientScriptBlock(Page.GetType(), "EVENTOS_TECLADO", strScriptEventos);
			}

			// Registro dos scripts de eventos/funções
			if ( !Page.ClientScript.IsClientScriptBlockRegistered("FUNCOES_ENTRADA") ) {
				Page.ClientScript.RegisterClientScriptBlock(Page.GetType(), "FUNCOES_ENTRADA", strScriptFuncoes);
			}

			// Registro dos scripts locais de eventos/funções
			if ( !Page.ClientScript.IsClientScriptBlockRegistered("CONTROLE_"+ this.ID) ) {
				// The placeholder %CONTROLE% is replaced by this.ID, so every inline function name
				// and element id is unique per control; the key includes the ID so two CPF
				// controls on one page each get their own block.
				Page.ClientScript.RegisterClientScriptBlock(Page.GetType(), "CONTROLE_" + this.ID, strScriptLocaisEventos.Replace("%CONTROLE%", this.ID) );
			}
		}

		/// <summary>
		/// Método que efetua o preenchimento da renderização (ponto onde o HTML é gravado na página).
		/// </summary>
		/// <PARAM name="output">Objeto que representa o fluxo de saída de dados com a renderização.</PARAM>
		protected override void Render(HtmlTextWriter output){
			string strOut;
			string strP1;
			string strP2;
			string strP3;
			string strP4;
			string strDisabled;


			// Valida se os arquivos de script estão setados
			if ( _strArquivoEventos == "" || _strArquivoFuncoes == "" ) {
				strOut = "<b>É necessário definir as propriedades ArquivoEventos e ArquivoFuncoes.</b>";
			} else {

                strDisabled = "";
                if (!Enabled)
                {
                    // Applied to all four visible boxes; the hidden input stays enabled so its
                    // value is still posted.
                    strDisabled = "disabled=\"true\"";
                }

				// Formatação do texto original para parte dos campos
				strP1 = "";
				strP2 = "";
				strP3 = "";
				strP4 = "";

				// The boxes are filled only when Text has exactly 11 characters; any other length,
				// including empty, renders four empty boxes while the hidden field still carries
				// the raw Text.
				if ( Text.Length == 11 ) {
					// Split 3+3+3+2, e.g. "12345678909" gives "123", "456", "789" and "09".
					strP1 = HttpUtility.HtmlAttributeEncode( Text.Substring( 0, 3 ) );
					strP2 = HttpUtility.HtmlAttributeEncode( Text.Substring( 3, 3 ) );
					strP3 = HttpUtility.HtmlAttributeEncode( Text.Substring( 6, 3 ) );
					strP4 = HttpUtility.HtmlAttributeEncode( Text.Substring( 9, 2 ) );
				}
				
				// Montagem da string de saída
				strOut = @"<input class=""" + this.CssClass +  @""" style=""Width:30px"" " +
							@"type=""text"" name=""%CONTROLE%1"" value=""" + strP1 + @""" " + strDisabled + " tabindex=\"" +  this.TabIndex.ToString() +
							@""" size=3 maxlength=3 onfocus=""return OnFocus(this)"" onkeyup=""return %CONTROLE%1_KeyUp()"" " +
							@"onkeypress=""return %CONTROLE%_KeyPress()"" " +
							@"onkeydown=""%CONTROLE%_KeyDown()"" " +
							@"onchange=""%CONTROLE%_OnChange()"" " +
							@"ID=""%CONTROLE%1""><a class=""" + this.CssClassTexto + @""">.</a>";

				strOut = strOut +
							@"<input class=""" + this.CssClass +  @""" style=""Width:30px"" " +
							@"type=""text"" name=""%CONTROLE%2"" value=""" + strP2 + @""" " + strDisabled + " tabindex=\"" + this.TabIndex.ToString() +
							@""" size=3 maxlength=3 onfocus=""return OnFocus(this)"" onkeyup=""return %CONTROLE%2_KeyUp()"" " +
							@"onkeypress=""return %CONTROLE%_KeyPress()"" " +
							@"onkeydown=""return %CONTROLE%_KeyDown()"" " +
							@"onchange=""%CONTROLE%_OnChange()"" " +
							@"ID=""%CONTROLE%2""><a class=""" + this.CssClassTexto + @""">.</a>";

				strOut = strOut +
							@"<input class=""" + this.CssClass +  @""" style=""Width:30px"" " +
							@"type=""text"" name=""%CONTROLE%3"" value=""" + strP3 + @""" " + strDisabled + " tabindex=\"" + this.TabIndex.ToString() +
							@""" size=3 maxlength=3 onfocus=""return OnFocus(this)"" onkeyup=""return %CONTROLE%3_KeyUp()"" " +
							@"onkeypress=""return %CONTROLE%_KeyPress()"" " +
							@"onkeydown=""return %CONTROLE%_KeyDown()"" " + 
							@"onchange=""%CONTROLE%_OnChange()"" " +
							@"ID=""%CONTROLE%3""><a class=""" + this.CssClassTexto + @""">-</a>";

				
				// Inserindo o 4o. campo (dígito verificador do CPF)
				if ( AutoTab ) {
					// The only difference between the two branches is the argument to the last
					// box's key up handler, which decides whether AutoTab runs after the check
					// digits.
					strOut = strOut +
								@"<input class=""" + this.CssClass +  @""" style=""Width:25px"" " +
								@"type=""text"" name=""%CONTROLE%4"" value=""" + strP4 + @""" " + strDisabled + " tabindex=\"" + this.TabIndex.ToString() +
								@""" size=2 maxlength=2 onfocus=""return OnFocus(this)"" onkeyup=""return %CONTROLE%4_KeyUp(true)"" " +
								@"onkeypress=""return %CONTROLE%_KeyPress()"" " +
								@"onkeydown=""return %CONTROLE%_KeyDown()"" " +
								@"onchange=""%CONTROLE%_OnChange()"" " +
								@"ID=""%CONTROLE%4"">";
				} else {
					strOut = strOut +
								@"<input class=""" + this.CssClass +  @""" style=""Width:25px"" " +
								@"type=""text"" name=""%CONTROLE%4"" value=""" + strP4 + @""" " + strDisabled + " tabindex=\"" +  this.TabIndex.ToString() +
								@""" size=2 maxlength=2 onfocus=""return OnFocus(this)"" onkeyup=""return %CONTROLE%4_KeyUp(false)"" " +
								@"onkeypress=""return %CONTROLE%_KeyPress()"" " +
								@"onkeydown=""return %CONTROLE%_KeyDown()"" " +
								@"onchange=""%CONTROLE%_OnChange()"" " +
								@"ID=""%CONTROLE%4"">";
				}

				// The hidden input carries the unformatted value posted back through LoadPostData;
				// the client keeps it in sync by concatenating the four boxes on every key up and
				// change.
				strOut = strOut + @"<input type=""hidden"" name=""" + this.UniqueID + @""" value=""" + HttpUtility.HtmlAttributeEncode(Text) + @""" ID=""%CONTROLE%"">";


				// Define para todas as referências que devem aparecer o ID dinâmico
				strOut = strOut.Replace("%CONTROLE%", this.ID);
			}

			output.Write(strOut);
	
		}
		#endregion
	}
#pragma warning restore 1591
}
