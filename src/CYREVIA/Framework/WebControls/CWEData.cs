/*
 * Renders a date input made of a visible text box in dd/MM/yyyy form, a hidden field holding the
 * same date as yyyyMMdd, and an optional icon that toggles a popup calendar drawn inside an
 * iframe. The constructor creates the three child controls, and CreateChildControls places them in
 * a one-row table. OnLoad attaches client handlers and registers JavaScript in which each
 * %CONTROLE% placeholder becomes the control's ClientID, and Render emits the function that fills
 * the iframe on first use. The hidden field is the shared state: Text reads and writes it on the
 * server, while the client script rewrites it when the text box changes or a calendar day is
 * picked. Date converts Text through StringToDateTime and DateTimeToString, with 1900-01-01
 * standing for an empty value.
 */
namespace CYREVIA.Framework.WebControls {

	using System;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.ComponentModel;
	
	/// <summary>
	///	Server control CWEData.
	/// </summary>
	[DefaultProperty("Text"),
	ToolboxData("<{0}:CWEDATA runat=server></{0}:CWEDATA>"),
	ValidationProperty("Text")]
	public class CWEData : WebControl, INamingContainer {

		/// <summary>
		/// Paths of two external script files. OnLoad turns each non-empty path into a script tag,
		/// and Render writes a warning ahead of the control when either path is empty.
		/// </summary>
		string _strArquivoEventos;
		string _strArquivoFuncoes;
		/// <summary>
		/// Written into the onkeyup handler as a literal true or false, which decides whether the
		/// client KeyUp handler calls AutoTab after each key.
		/// </summary>
		bool _bolAutoTab;

		/// <summary>
		/// When false, OnLoad registers no calendar iframe and hides the icon, so there is nothing
		/// to open the popup from.
		/// </summary>
		bool _bolCalendario;
		string _strIconeCalendario;
		/// <summary>
		/// These class names replace the %CLASSE_...% placeholders in the calendar HTML built by
		/// GeraTabelaPrincipal.
		/// </summary>
		string _strCssClassCal;
		string _strCssClassCalHeader;
		string _strCssClassCalHeaderSun;
		string _strCssClassCalHeaderWeek;
		string _strCssClassCalButton;
		string _strCssClassCalCell;

		/// <summary>
		/// Bounds of the calendar's year list: from _intAnoInicial up to the server's current year
		/// plus _intIntervaloAnoFinal. With the defaults 1990 and 5 and a current year of 2020, the
		/// list runs 1990 to 2025, which is 36 options.
		/// </summary>
		int _intAnoInicial;
		int _intIntervaloAnoFinal;

		int _intLarguraCelula;
		/// <summary>
		/// Adds the previous and next month buttons to the calendar header.
		/// </summary>
		bool _bolNavegador;
		/// <summary>
		/// Adds a right-aligned X button that hides the calendar.
		/// </summary>
		bool _bolFechar;
		/// <summary>
		/// Emitted into the script as a JavaScript boolean. When true, moving the mouse out of the
		/// visible calendar iframe starts a one-second timer that hides it, and moving back in
		/// cancels the timer.
		/// </summary>
		bool _bolDesaparecimento;
		/// <summary>
		/// Raw JavaScript statements, used as the text box onchange attribute and also pasted into
		/// the client PreencheData function, so they run after a day is picked in the calendar too.
		/// It starts as null, which C# string concatenation treats as empty.
		/// </summary>
		string _strOnChange;
	
		/// <summary>
		/// Created once in the constructor rather than in CreateChildControls, so property setters
		/// can write to them before the child tree exists. The hidden field carries the yyyyMMdd
		/// value that posts back, and the text box shows dd/MM/yyyy.
		/// </summary>
		TextBox _txtCaixaDeTexto;
		HtmlInputHidden _txtHidden;
		HtmlImage _imgIcone;

		/// 
		/// Construtor da classe
		/// 
		public CWEData() {

			_txtCaixaDeTexto = new TextBox();
			_txtHidden       = new HtmlInputHidden();
			_imgIcone        = new HtmlImage();

			// Going through the Text setter calls EnsureChildControls, so the table layout is
			// already built during construction, and both the hidden field and the visible box
			// start empty.
			Text = "";

			_strArquivoEventos   = "";
			_strArquivoFuncoes   = "";
			_bolAutoTab          = false;
			_bolCalendario       = true;

			_strIconeCalendario = "";
			_strCssClassCal = "";
			_strCssClassCalHeader = "";
			_strCssClassCalHeaderWeek = "";
			_strCssClassCalButton  = "";
			_strCssClassCalCell = "";

			// These values match the DefaultValue attributes declared on AnoInicial and
			// IntervaloAnoFinal.
			_intAnoInicial       = 1990;
			_intIntervaloAnoFinal = 5;

			_intLarguraCelula = 40;
			_bolNavegador = false;
			_bolFechar = false;
			_strIconeCalendario = "";

			_bolDesaparecimento = false;

		}

		/// 
		/// Indica se terá calendário.
		/// 
		[Bindable(true), Category("Appearance"), DefaultValue(true), Description("Indica se a seleção vai poder ser feita por um calendário.")]
		public bool Calendario {
			
			get {
				return _bolCalendario;
			}

			set {
				_bolCalendario = value;
			}

		}
		
		/// 
		/// Caminho do ícone que representa o calendário.
		/// 
		[Bindable(true), Category("Appearance"), DefaultValue(""), Description("Caminho do ícone que representa o calendário.")]
		public string IconeCalendario {
			
			get {

				// Reading the property copies the stored path into the image Src before returning
				// it, so the image follows the field. OnLoad compares the returned value with the
				// empty string to decide whether the icon is shown.
				this.EnsureChildControls();

				return _imgIcone.Src = _strIconeCalendario;
			}

			set {

				this.EnsureChildControls();

				_strIconeCalendario = value;
				_imgIcone.Src = value;
			}

		}

		/// 
		/// Indica se irá mostrar os botões laterais de navegação.
		/// 
		[Bindable(true), Category("Appearance"), DefaultValue(false), Description("Indica se irá mostrar os botões laterais de navegação entre os meses.")]
		public bool BotoesMeses {
			
			get {

				return _bolNavegador;
			}

			set {

				_bolNavegador = value;
			}

		}

		/// 
		/// Indica se irá mostrar o botão fechar no topo do calendário.
		/// 
		[Bindable(true), Category("Appearance"), DefaultValue(false), Description("Indica se irá mostrar o botão fechar no topo do calendário.")]
		public bool BotaoFechar {
			
			get {

				return _bolFechar;
			}

			set {

				_bolFechar = value;
			}

		}

		/// 
		/// Retorna ou atribui o valor da propriedade Text como tipo DateTime  
		/// 
		[Bindable(true), Browsable(false), Category("Appearance"), DefaultValue(""), Description("Atribui ou retorna o valor do controle como tipo data.")]
		public DateTime Date{
			
			// Parses the yyyyMMdd hidden value; an empty or invalid value yields 1900-01-01.
			get {
				return StringToDateTime(this.Text);
			}

			// 1900-01-01 is written as an empty string, so the empty-date marker survives a round
			// trip through Date.
			set {
				this.Text = DateTimeToString(value);
			}
			
		}

		/// 
		/// Classe de estilo padrão
		/// 
		[Bindable(true), Category("Appearance"), DefaultValue(""), Description("Nome da classe de estilo para os textos utilizados como máscara.")]
		public string CssClass {
			// The style goes to the inner text box, not to the outer wrapper. The setter can skip
			// EnsureChildControls because the text box exists from the constructor.
			get {

				this.EnsureChildControls();

				return _txtCaixaDeTexto.CssClass;
			}
			set {
				_txtCaixaDeTexto.CssClass = value;
			}
		}

		/// 
		/// Largura em pixels de cada célula do calendario.
		/// 
		[Bindable(true), Category("Appearance"), DefaultValue(""), Description("Largura em pixels de cada célula do calendario.")]
		public int LarguraCelulaCalendario {
			get {

				return _intLarguraCelula;
			}
			set {
				_intLarguraCelula = value;
			}
		}

		/// 
		/// Classe de estilo padrão
		/// 
		[Bindable(true), Category("Appearance"), DefaultValue(""), Description("Nome da classe de estilo geral do calendário.")]
		public string CssClassCal {
			get {
				return _strCssClassCal;
			}
			set {
				_strCssClassCal = value;
			}
		}
		/// 
		/// Classe de estilo do cabeçalho do calendário
		/// 
		[Bindable(true), Category("Appearance"), DefaultValue(""), Description("Nome da classe de estilo para o cabeçalho do calendário.")]
		public string CssClassCalHeader {
			get {
				return _strCssClassCalHeader;
			}
			set {
				_strCssClassCalHeader = value;
			}
		}
		/// 
		/// Classe de estilo do domingo no cabeçalho de dias da semana do calendário
		/// 
		[Bindable(true), Category("Appearance"), DefaultValue(""), Description("Nome da classe de estilo para o domingo no cabeçalho de dias da semana do calendário.")]
		public string CssClassCalHeaderSun {
			get {
				return _strCssClassCalHeaderSun;
			}
			set {
				_strCssClassCalHeaderSun = value;
			}
		}
		/// 
		/// Classe de estilo do cabeçalho de dias da semana do calendário
		/// 
		[Bindable(true), Category("Appearance"), DefaultValue(""), Description("Nome da classe de estilo para o cabeçalho de dias da semana do calendário.")]
		public string CssClassCalHeaderWeek {
			get {
				return _strCssClassCalHeaderWeek;
			}
			set {
				_strCssClassCalHeaderWeek = value;
			}
		}
		/// 
		/// Classe de estilo dos botões de navegação
		/// 
		[Bindable(true), Category("Appearance"), DefaultValue(""), Description("Nome da classe de estilo para os botões de navegação.")]
		public string CssClassCalButton {
			get {
				return _strCssClassCalButton;
			}
			set {
				_strCssClassCalButton = value;
			}
		}

		/// 
		/// Classe de estilo das células do calendário
		/// 
		[Bindable(true), Category("Appearance"), DefaultValue(""), Description("Nome da classe de estilo para a celula do calendário.")]
		public string CssClassCalCell {
			get {
				return _strCssClassCalCell;
			}
			set {
				_strCssClassCalCell = value;
			}
		}

		/// 
		/// Ordem de tabulação
		/// 
		[Bindable(true), Category("Appearance"), DefaultValue(""),  Description("Ordem de tabulação na tela.")]
		public override short TabIndex {
			// Tab order lives on the inner text box, the element that takes focus. OnPreRender
			// clears any tabindex entry left in the outer control's attribute collection.
			get {
				this.EnsureChildControls();

				return _txtCaixaDeTexto.TabIndex;
			}

			set {
				this.EnsureChildControls();

				_txtCaixaDeTexto.TabIndex = value;
			}
		}

		/// 
		/// Ano inicial - Usado pelo calendário
		/// 
		[Bindable(true), Category("Behavior"), DefaultValue(1990), Description("Limite inferior para a seleção do ano.")]
		public int AnoInicial {

			get {

				return _intAnoInicial;
			}

			set {

				_intAnoInicial = value;

			}
		}

		/// 
		/// Ano máximo é a soma do ano atual com a propriedade
		/// definida
		/// 
		[Bindable(true), Category("Behavior"), DefaultValue(5), Description("Valor do salto automático superior para a seleção do ano.")]
		public int IntervaloAnoFinal {

			get {

				return _intIntervaloAnoFinal;
			}

			set {

				_intIntervaloAnoFinal = value;
			}

		}

		/// 
		/// Auto Tab entre os campos dos controles de data e custom.
		/// 
		[Bindable(true), Category("Behavior"), DefaultValue(false), Description("Salto automático entre os campos quando totalmente preenchidos")]
		public bool AutoTab {
			get{
					return _bolAutoTab;

			}
			set{
					_bolAutoTab = value;
			}
		}
		
		/// 
		/// Propriedade que armazena o endereço do arquivo de eventos
		/// 
		[Bindable(true), Category("Behavior"), DefaultValue(""), Description("Caminho para o arquivo de script (JS) de eventos do teclado")]
		public string ArquivoEventos{

			get{
					return _strArquivoEventos;

			}

			set{

					_strArquivoEventos = value;
			}
		}

		/// 
		/// Propriedade que armazena o endereço do arquivo de funções
		/// 
		[Bindable(true), Category("Behavior"), DefaultValue(""), Description("Caminho para o arquivo de script (JS) de funções de validação de digitação")]
		public string ArquivoFuncoes{
			get{

				return _strArquivoFuncoes;
			}
			set{

				_strArquivoFuncoes = value;
			}
		}

		/// 
		///  Propriedade que mostra se o controle é ReadOnly
		/// 
		[Bindable(true), Category("Behavior"), DefaultValue(false), Description("Indica se o controle é apenas de leitura sem permissão de digitação")]
		public bool ReadOnly{
			
			get{

					// ReadOnly here and Enabled below both forward to the inner text box rather
					// than to the outer control.
					return _txtCaixaDeTexto.ReadOnly;

			}
			set{

					_txtCaixaDeTexto.ReadOnly = value;
			}
				
		}

		/// 
		/// Propriedade que armazena a chamada da função do evento
		/// 
		[Bindable(true), Category("Behavior"), DefaultValue(""), Description("função JavaScript a ser executada quando o texto for alterado")]
		public string OnChange{

			get{
					return _strOnChange;
			}
			set{

					_strOnChange = value;
			}
		}
		
		/// 
		/// Propriedade que mostra se o componente está ativo
		/// 
		[Bindable(true), Category("Behavior"), DefaultValue(true), Description("Indica se o controle é habilitado na página")]
		public bool Enabled {

			get {
				return _txtCaixaDeTexto.Enabled;
			}
			set {
				_txtCaixaDeTexto.Enabled = value;
			}
			
		}

		/// 
		/// Propriedade que mostra se irá haver desaparecimento automático do calendário quando ele estiver 
		/// inativo.
		/// 
		[Bindable(true), Category("Behavior"), DefaultValue(false), Description("Desaparecer automaticamente quando inativo")]
		public bool Desaparecimento {
			
			get{

				return _bolDesaparecimento;
			}

			set{
					_bolDesaparecimento = value;
			}

		}

		/// 
		/// Text é o valor do texto no formato aaaammdd
		/// 
		[Bindable(true), Category("Appearance"), DefaultValue(""), Description("Valor do texto no formato aaaammdd")]
		public String Text {
			
			// Reads the hidden field, which after a postback holds whatever yyyyMMdd text the
			// client script last wrote there.
			get{
					this.EnsureChildControls();

					return _txtHidden.Value;
			}
			set{

					// Accepts either yyyyMMdd or dd/MM/yyyy. With slashes, they are removed and
					// the pieces are reordered: "07/03/2015" becomes "07032015", then "2015" +
					// "03" + "07" gives "20150307". This path needs at least eight characters once
					// the slashes are gone, otherwise Substring throws. A null value throws at
					// IndexOf.
					string strMyVal = value;

					if ( strMyVal.IndexOf( "/" ) > -1 ) {

						strMyVal = strMyVal.Replace( "/", "" );
						strMyVal = strMyVal.Substring( 4, 4 ) + strMyVal.Substring( 2, 2 ) + strMyVal.Substring( 0, 2 );

					}

					this.EnsureChildControls();

					_txtHidden.Value = strMyVal;

					// Only an eight-character value is mirrored into the text box as dd/MM/yyyy,
					// so "20150307" shows as "07/03/2015". Any other length clears the box while
					// the hidden field keeps the raw value.
					if ( strMyVal.Length == 8 ){

						_txtCaixaDeTexto.Text = strMyVal.Substring( 6, 2 )+"/"+strMyVal.Substring( 4, 2 )+"/"+strMyVal.Substring( 0, 4 );
					}else{

						_txtCaixaDeTexto.Text = "";
					}
			}

		}

		/// <summary>
		///		Cria os controles filhos de CWEData
		/// </summary>
		protected override void CreateChildControls() {

			// Lays out one borderless row, displayed inline and centred vertically so the control
			// flows like a single input. The first cell holds the hidden field and the text box,
			// the second a non-breaking space, and the third the icon.
			HtmlTable tbl = new HtmlTable();
			tbl.Border       = 0;
			tbl.CellPadding  = 0;
			tbl.CellSpacing  = 0;

			tbl.Style.Add( "DISPLAY", "inline");
			tbl.Style.Add( "VERTICAL-ALIGN", "middle");

			HtmlTableRow tr = new HtmlTableRow();

			HtmlTableCell tdTexto = new HtmlTableCell();
			tdTexto.Controls.Add( _txtHidden );
			tdTexto.Controls.Add( _txtCaixaDeTexto );
			tr.Cells.Add( tdTexto );

			HtmlTableCell tdEspaco = new HtmlTableCell();
			tdEspaco.InnerHtml = "&nbsp;";
			tr.Cells.Add( tdEspaco );

			HtmlTableCell tdIcone = new HtmlTableCell();
			tdIcone.Controls.Add( _imgIcone );
			tr.Cells.Add( tdIcone );

			tbl.Rows.Add( tr );

            Controls.Add(tbl);

		}

		/// <summary>
		///		Método que carrega o componente em tempo de execução
		/// </summary>
		protected override void OnLoad( EventArgs e ) {

			string strReferenciaEventos;
			string strReferenciaFuncoes;
			string strScript;
			
			strReferenciaEventos = "";
			strReferenciaFuncoes = "";
			strScript = "";

			// An empty path leaves an empty string, which is still registered under its shared key
			// further down.
			if ( _strArquivoEventos != "" ){
				strReferenciaEventos = "<script language=\"javascript\" src=\""+_strArquivoEventos+"\" ></script>";
			}

			if ( _strArquivoFuncoes != "" ){
				strReferenciaFuncoes = "<script language=\"javascript\" src=\""+_strArquivoFuncoes+"\" ></script>";
			}

			// The client script is a template. Each identifier carries %CONTROLE%, which is later
			// replaced by ClientID, so several instances on one page get separate global functions
			// and variables. Desaparecimento is fixed into it at load time. The calendar HTML goes
			// inside a single-quoted JavaScript string, which is why GeraTabelaPrincipal uses
			// double quotes and strips line breaks.
			strScript = @"
			<script language=""javascript"">
			var ___str%CONTROLE%_CALENDARIO_CONTEUDO = '%CONTEUDO_CALENDARIO%';
			var ___obj%CONTROLE%_CALENDARIO_TIMER = null;
			var ___bol%CONTROLE%_CALENDARIO_DESAPARECIMENTO = "+this.Desaparecimento.ToString().ToLower()+@";";
			// DIA, MES and ANO hold the date being browsed, and the _ATUAL copies keep the date
			// passed to Inicializa. Year-list index plus ANO_MINIMO gives the year, so index 3
			// with minimum 1990 means 1993; month is index + 1. Called without an argument, as
			// from the icon, PopUpCalendario places the iframe 10 pixels right of and below the
			// mouse and pulls it back inside the visible page. Called with an argument, it only
			// toggles visibility. Each toggle starts the hide timer when the calendar becomes
			// visible, or cancels it when it is hidden.
			strScript = strScript + @"
			var ___bol%CONTROLE%_CALENDARIO_VISIVEL = false;

			var ___int%CONTROLE%_CALENDARIO_ANO_MINIMO = 0;
			var ___int%CONTROLE%_CALENDARIO_ANO_MAXIMO = 0;

			//Data atual
			var ___int%CONTROLE%_CALENDARIO_DIA = 0;
			var ___int%CONTROLE%_CALENDARIO_MES = 0;
			var ___int%CONTROLE%_CALENDARIO_ANO = 0;

			var ___int%CONTROLE%_CALENDARIO_DIA_ATUAL = 0;
			var ___int%CONTROLE%_CALENDARIO_MES_ATUAL = 0;
			var ___int%CONTROLE%_CALENDARIO_ANO_ATUAL = 0;

			function %CONTROLE%_CALENDARIO_PopUpCalendario(objJanela)
			{
				
				%CONTROLE%_CALENDARIO_VerificaInicializacao();

				var intDiferencaHorizontal, intDiferencaVertical;
				var intLeft, intTop;

				if ( objJanela == null ){

					intLeft = window.document.body.scrollLeft + window.event.x + 10;
					intTop = window.document.body.scrollTop + window.event.y + 10;

					window.document.all(""%CONTROLE%_CALENDARIO"").style.top = intTop;
					window.document.all(""%CONTROLE%_CALENDARIO"").style.left = intLeft;

					intDiferencaVertical = ((intTop + window.document.all(""%CONTROLE%_CALENDARIO"").clientHeight) - (window.document.body.scrollTop + window.document.body.clientHeight));
					if ( intDiferencaVertical > 0 ){

						if ( (intTop - intDiferencaVertical) < window.document.body.scrollTop){
							window.document.all(""%CONTROLE%_CALENDARIO"").style.top = window.document.body.scrollTop;
						}else{
							window.document.all(""%CONTROLE%_CALENDARIO"").style.top = intTop - intDiferencaVertical;
						}

					}

					intDiferencaHorizontal = ((intLeft + window.document.all(""%CONTROLE%_CALENDARIO"").clientWidth) - (window.document.body.scrollLeft + window.document.body.clientWidth));
					if ( intDiferencaHorizontal > 0 ){
						window.document.all(""%CONTROLE%_CALENDARIO"").style.left = intLeft - intDiferencaHorizontal;
					}

					window.document.all(""%CONTROLE%_CALENDARIO"").style.visibility = (___bol%CONTROLE%_CALENDARIO_VISIVEL)?""hidden"":""visible"";

				}else{

					window.document.all(""%CONTROLE%_CALENDARIO"").style.visibility = (___bol%CONTROLE%_CALENDARIO_VISIVEL)?""hidden"":""visible"";
				}

				___bol%CONTROLE%_CALENDARIO_VISIVEL = !___bol%CONTROLE%_CALENDARIO_VISIVEL;

				if ( ___bol%CONTROLE%_CALENDARIO_VISIVEL ){
					%CONTROLE%_CALENDARIO_OnMouseOut();
				}else{
					%CONTROLE%_CALENDARIO_OnMouseOver();
				}

			}

			function %CONTROLE%_CALENDARIO_Inicializa(intDia, intMes, intAno, intAnoMinimo, intAnoMaximo)
			{
				___int%CONTROLE%_CALENDARIO_DIA = intDia;
				___int%CONTROLE%_CALENDARIO_MES = intMes;
				___int%CONTROLE%_CALENDARIO_ANO = intAno;

				___int%CONTROLE%_CALENDARIO_DIA_ATUAL = intDia;
				___int%CONTROLE%_CALENDARIO_MES_ATUAL = intMes;
				___int%CONTROLE%_CALENDARIO_ANO_ATUAL = intAno;

				___int%CONTROLE%_CALENDARIO_ANO_MINIMO = intAnoMinimo;
				___int%CONTROLE%_CALENDARIO_ANO_MAXIMO = intAnoMaximo;

				%CONTROLE%_CALENDARIO_Atualiza();
			}

			function %CONTROLE%_CALENDARIO_OnMouseOver()
			{

				if ( ___obj%CONTROLE%_CALENDARIO_TIMER != null && ___bol%CONTROLE%_CALENDARIO_DESAPARECIMENTO){
					clearTimeout( ___obj%CONTROLE%_CALENDARIO_TIMER );//Cancela o timer se le estiver contando
					___obj%CONTROLE%_CALENDARIO_TIMER = null;
				}

			}

			function %CONTROLE%_CALENDARIO_OnMouseOut()
			{
				if ( ___bol%CONTROLE%_CALENDARIO_VISIVEL && ___bol%CONTROLE%_CALENDARIO_DESAPARECIMENTO){
					___obj%CONTROLE%_CALENDARIO_TIMER = setTimeout(""%CONTROLE%_CALENDARIO_PopUpCalendario(window.parent)"", 1000);
				}
			}

			function %CONTROLE%_CALENDARIO_Atualiza()
			{
				var intDia = ___int%CONTROLE%_CALENDARIO_DIA;
				var intMes = ___int%CONTROLE%_CALENDARIO_MES;
				var intAno = ___int%CONTROLE%_CALENDARIO_ANO;

				%CONTROLE%_CALENDARIO_SelecionaDia(intDia);
				%CONTROLE%_CALENDARIO_SelecionaMes(intMes);
				%CONTROLE%_CALENDARIO_SelecionaAno(intAno);

				%CONTROLE%_CALENDARIO_Desenha(intDia, intMes, intAno);
			}

			function %CONTROLE%_CALENDARIO_SelecionaDia(intDia)
			{
			}

			function %CONTROLE%_CALENDARIO_SelecionaMes(intMes)
			{
				///window.document.all(""%CONTROLE%_CALENDARIO_MESES"").options.selectedIndex = intMes-1;
				%CONTROLE%_CALENDARIO.document.all(""%CONTROLE%_CALENDARIO_MESES"").options.selectedIndex = intMes-1;
			}

			function %CONTROLE%_CALENDARIO_SelecionaAno(intAno)
			{
				///window.document.all(""%CONTROLE%_CALENDARIO_ANOS"").options.selectedIndex = intAno-___int%CONTROLE%_CALENDARIO_ANO_MINIMO;
				%CONTROLE%_CALENDARIO.document.all(""%CONTROLE%_CALENDARIO_ANOS"").options.selectedIndex = intAno-___int%CONTROLE%_CALENDARIO_ANO_MINIMO;
			}

			function %CONTROLE%_CALENDARIO_MESES_OnChange()
			{
				///___int%CONTROLE%_CALENDARIO_MES = window.document.all(""%CONTROLE%_CALENDARIO_MESES"").options.selectedIndex + 1;
				___int%CONTROLE%_CALENDARIO_MES = %CONTROLE%_CALENDARIO.document.all(""%CONTROLE%_CALENDARIO_MESES"").options.selectedIndex + 1;
				%CONTROLE%_CALENDARIO_Atualiza();
			}

			function %CONTROLE%_CALENDARIO_ANOS_OnChange()
			{
				///___int%CONTROLE%_CALENDARIO_ANO = window.document.all(""%CONTROLE%_CALENDARIO_ANOS"").options.selectedIndex + ___int%CONTROLE%_CALENDARIO_ANO_MINIMO;
				___int%CONTROLE%_CALENDARIO_ANO = %CONTROLE%_CALENDARIO.document.all(""%CONTROLE%_CALENDARIO_ANOS"").options.selectedIndex + ___int%CONTROLE%_CALENDARIO_ANO_MINIMO;
				%CONTROLE%_CALENDARIO_Atualiza();
			}

			function %CONTROLE%_CALENDARIO_BOTAO_OnClick(objBotao)
			{
				strValor = objBotao.value;

				if ( strValor != """" ){

					strValor = strValor.replace('[','');
					strValor = strValor.replace(']','');

					intDia =  parseInt(strValor,10);
					___int%CONTROLE%_CALENDARIO_DIA = intDia;

					%CONTROLE%_CALENDARIO_PreencheData();
					%CONTROLE%_CALENDARIO_PopUpCalendario(window.parent);

				}

			}";

			// PreencheData pads day and month to two digits and writes both forms of the date. Day
			// 7, month 3, year 2015 gives "07/03/2015" in the text box and "20150307" in the
			// hidden field. The OnChange text follows as plain statements, so it has to be valid
			// JavaScript on its own. A day button strips the brackets from its label, stores the
			// day, calls PreencheData and hides the calendar.
			strScript = strScript + @"

			function %CONTROLE%_CALENDARIO_PreencheData()
			{
				intDia = ___int%CONTROLE%_CALENDARIO_DIA;
				intMes = ___int%CONTROLE%_CALENDARIO_MES;
				intAno = ___int%CONTROLE%_CALENDARIO_ANO;

				strDia = """"+intDia;
				strMes = """"+intMes;
				strAno = """"+intAno;

				if ( intDia < 10 )
					strDia = ""0""+strDia;

				if ( intMes < 10 )
					strMes = ""0""+strMes;

				window.document.all(""%CONTROLE%_TEXT"").value = strDia+""/""+strMes+""/""+strAno;
				window.document.all(""%CONTROLE%_HIDDEN"").value = strAno + strMes + strDia;
				
				"+this.OnChange+@"
			}";
			// Month buttons wrap from 12 to 1 and from 1 to 12 without changing the year.
			// AnoBissexto applies the Gregorian rule, so February has 28 days in 1900 and 29 in
			// 2000. Desenha fills the 42 buttons of the six-week grid. The weekday of the 1st (0
			// for Sunday) is the offset, and button i shows day i minus the offset when that lies
			// between 1 and the month length. A 31-day month starting on a Wednesday (offset 3)
			// uses buttons 4 to 34. A button whose day equals the stored day is bracketed, but
			// only while the month passed to Inicializa is shown.
			strScript = strScript + @"

			function %CONTROLE%_CALENDARIO_AvancaMes_OnClick()
			{
				if ( ___int%CONTROLE%_CALENDARIO_MES < 12 ){
					++___int%CONTROLE%_CALENDARIO_MES;
				}else{
					___int%CONTROLE%_CALENDARIO_MES = 1;
				}

				%CONTROLE%_CALENDARIO_Atualiza();
			}

			function %CONTROLE%_CALENDARIO_RetornaMes_OnClick()
			{
				if ( ___int%CONTROLE%_CALENDARIO_MES > 1 ){
					--___int%CONTROLE%_CALENDARIO_MES;
				}else{
					___int%CONTROLE%_CALENDARIO_MES = 12;
				}

				%CONTROLE%_CALENDARIO_Atualiza();
			}

			function %CONTROLE%_CALENDARIO_Fechar_OnClick()
			{
				%CONTROLE%_CALENDARIO_PopUpCalendario(window.parent);
			}

			function %CONTROLE%_CALENDARIO_AnoBissexto (intAno)
			{
				return ( ((intAno % 4)==0) && ((intAno % 100)!=0) || ((intAno % 400)==0) );
			}

			function %CONTROLE%_CALENDARIO_DiasNoMes(intMes,intAno)
			{
				
				if (intMes==1 || intMes==3 || intMes==5 || intMes==7 || intMes==8 || intMes==10 || intMes==12)
					intDias=31;
				else if (intMes==4 || intMes==6 || intMes==9 || intMes==11)
					intDias=30;
				else if (intMes==2)
				{
					if ( %CONTROLE%_CALENDARIO_AnoBissexto (intAno))
						intDias=29;
					else
						intDias=28;
				}

				return (intDias);

			}

			function %CONTROLE%_CALENDARIO_Desenha(intDia, intMes, intAno)
			{
				
				intDias             = %CONTROLE%_CALENDARIO_DiasNoMes(intMes,intAno);
				datPrimeiroDia      = new Date (intAno, intMes-1, 1);
				intPosicaoInicial   = datPrimeiroDia.getDay();
				intPosicaoInicial01 = intPosicaoInicial;

				for ( i = 1 ; i <= 42 ; ++i ){

					intDiaBotao = i-intPosicaoInicial;

					if ( intDiaBotao > 0 && i - intPosicaoInicial <= intDias ){

						strDia = intDiaBotao;

						if (intDiaBotao < 10 ){
							strDia = ""0""+strDia;
						}

						if ( intDiaBotao == intDia && intMes == ___int%CONTROLE%_CALENDARIO_MES_ATUAL){
							///window.document.all(""%CONTROLE%_CALENDARIO_BOTAO_""+i).value = ""[""+strDia+""]"";
							%CONTROLE%_CALENDARIO.document.all(""%CONTROLE%_CALENDARIO_BOTAO_""+i).value = ""[""+strDia+""]"";
						}else{
							///window.document.all(""%CONTROLE%_CALENDARIO_BOTAO_""+i).value = strDia;
							%CONTROLE%_CALENDARIO.document.all(""%CONTROLE%_CALENDARIO_BOTAO_""+i).value = strDia;
						}

					}else{
						///window.document.all(""%CONTROLE%_CALENDARIO_BOTAO_""+i).value = """";
						%CONTROLE%_CALENDARIO.document.all(""%CONTROLE%_CALENDARIO_BOTAO_""+i).value = """";
					}
				}
			
			}
			
			function %CONTROLE%_ValidaData(strDate)
			{

				var err;
				var strDay, strMonth, strYear, strDate;
		
				if (strDate.length == 0)
				{
					//Não informada;
					return true;
				}
				if (strDate.length != 8)
				{
					//Tamanho inválido;
					return false;
				}

				strYear  = strDate.substr(0,4);
				strMonth = strDate.substr(4,2);
				strDay   = strDate.substr(6,2);

				if (strMonth < 10)
				{
					strMonth = strMonth.substr(1,1);
				} 
	    
				if (strDay < 1 || strDay > 31)
				{
					//err = 'O dia do campo ' + strName + ' deve estar entre 1 e 31!\n';
					return false;
				}

				if (strMonth < 1 || strMonth > 12)
				{
					//err = err + 'O mês do campo ' + strName + ' deve estar entre 1 e 12!\n';
					return false;
				}
				else
				{

					if (((strMonth==4 || strMonth==6 || strMonth==9 || strMonth==11) && (strDay>30)))
					{
						//err = err + 'O mês ' + arrMonth[strMonth] + ' do campo ' + strName + ' possui apenas 30 dias!\n';
						return false;
					}
					else if (strDay > 31)
					{ 
						//err = err + 'O mês ' + arrMonth[strMonth] + ' do campo ' + strName + ' possui apenas 31 dias!\n';     
						return false;
					}
				}
    

				if (strYear < 1900 || strYear > 9999)
				{
					//err = err + 'O ano do campo ' + strName + ' deve estar entre 1.900 e 9.999!\n';
					return false;
				}
				else if (strMonth==2)
				{
					if (strYear % 4 > 0 && strDay > 28)
					{
						//err = err + 'O mês fevereiro do ano ' + strYear + ' do campo ' + strName + ' possui apenas 28 dias!\n';  
						return false;
					} 
					else if (strDay > 29)
					{
						//err = err + 'O mês fevereiro do ano ' + strYear + ' do campo ' + strName + ' possui apenas 29 dias!\n';
						return false;
					}
				}                    

				return true;

			}
			
			function %CONTROLE%_IsValid(source, args){
				var strValor = args.Value;

				args.IsValid = %CONTROLE%_ValidaData(strValor);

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

			function %CONTROLE%_OnBlur(obj)
			{
				%CONTROLE%_AtualizaHidden();				
			}

			function %CONTROLE%_KeyUp(bolAutoTab)
			{				
				%CONTROLE%_AtualizaHidden();
				if ( bolAutoTab ){
					AutoTab( window.document.all(""%CONTROLE%_TEXT""), null);
				}
				return (true);

			}
			function %CONTROLE%_AtualizaHidden()
			{
				var strValor = window.document.all(""%CONTROLE%_TEXT"").value;
				FormatDate(window.document.all(""%CONTROLE%_TEXT""));
				strValor = strValor.replace(""/"","""");
				strValor = strValor.replace(""/"","""");

				strDia  = strValor.substr(0,2);
				strMes  = strValor.substr(2,2);
				strAno  = strValor.substr(4,4);

				strValor = strAno+strMes+strDia;

				window.document.all(""%CONTROLE%_HIDDEN"").value = strValor;
			}";

			// Closes the script. ValidaData, just above, accepts an empty string and rejects any
			// length other than 8. It then checks a yyyyMMdd value for day 1 to 31, month 1 to 12,
			// 30-day months, year 1900 to 9999 and February limits. IsValid has the (source, args)
			// shape of an ASP.NET CustomValidator client function and hands args.Value to
			// ValidaData.
			strScript = strScript + @"
			</script>
			";

			// onblur and onkeyup both run AtualizaHidden. It reads the box value, calls FormatDate
			// on the box, then strips the first two slashes from the value it read and writes it
			// reordered as yyyyMMdd, so "07/03/2015" becomes "20150307". onkeypress returns
			// whatever ApenasTeclasNumericas returns, letting it cancel keys, and onkeydown always
			// lets the key through.
			_txtCaixaDeTexto.Attributes["onfocus"] = "return OnFocus(this)";
			_txtCaixaDeTexto.Attributes["onblur"] = this.ClientID + "_OnBlur(this)";
			_txtCaixaDeTexto.Attributes["onkeyup"] = "return " + this.ClientID + "_KeyUp(" + this.AutoTab.ToString().ToLower() + ")";
			_txtCaixaDeTexto.Attributes["onkeypress"] = "return " + this.ClientID + "_KeyPress()";
			_txtCaixaDeTexto.Attributes["onkeydown"] = "return " + this.ClientID + "_KeyDown()";
			_txtCaixaDeTexto.Attributes["onchange"] = this.OnChange;


			// The handler attributes are set before base.OnLoad raises Load, so a Load handler for
			// this control sees them and can overwrite them.
			base.OnLoad( e );

			// Both script references use one fixed key for the whole page, so the first instance
			// to load supplies the path. Later instances with other paths add nothing.
			if ( !Page.ClientScript.IsClientScriptBlockRegistered(  "EVENTOS_TECLADO" ) ) {
				this.Page.ClientScript.RegisterClientScriptBlock(  this.Page.GetType(),"EVENTOS_TECLADO", strReferenciaEventos );
			}

			if ( !Page.ClientScript.IsClientScriptBlockRegistered(  "FUNCOES_ENTRADA" ) ) {
				this.Page.ClientScript.RegisterClientScriptBlock( this.Page.GetType(),"FUNCOES_ENTRADA", strReferenciaFuncoes );
			}
            
			// Replacement order matters here. The longer %CONTROLE%_TEXT and %CONTROLE%_HIDDEN
			// placeholders become the inner controls' UniqueID before the bare %CONTROLE% becomes
			// ClientID. In the reverse order they would turn into ClientID followed by _TEXT and
			// _HIDDEN.
			if ( !Page.ClientScript.IsClientScriptBlockRegistered(  "CONTROLE_"+this.ClientID ) ) {
				
				strScript = strScript.Replace("%CONTROLE%_TEXT",_txtCaixaDeTexto.UniqueID);
				strScript = strScript.Replace("%CONTROLE%_HIDDEN",_txtHidden.UniqueID);
				strScript = strScript.Replace("%CONTROLE%",this.ClientID);
				// The calendar HTML gets its own %CONTROLE% pass because it is generated after the
				// template's pass has run.
				strScript = strScript.Replace("%CONTEUDO_CALENDARIO%",GeraTabelaPrincipal().Replace("%CONTROLE%",this.ClientID));

				this.Page.ClientScript.RegisterClientScriptBlock( this.Page.GetType(),"CONTROLE_"+this.ClientID, strScript );
			}

			// The iframe shell from CalRender is registered once per control. Clicking the icon
			// calls PopUpCalendario with no argument, the branch that positions the popup at the
			// mouse.
			if ( Calendario ){

				if ( !Page.ClientScript.IsClientScriptBlockRegistered( "CALENDARIO_"+this.ClientID ) ) {
					strScript = CalRender().Replace("%CONTROLE%", this.ClientID );

					this.Page.ClientScript.RegisterClientScriptBlock( this.Page.GetType(), "CALENDARIO_"+this.ClientID, strScript );
				}

				if ( IconeCalendario != "" ){
					_imgIcone.Attributes.Add( "onclick", this.ClientID + "_CALENDARIO_PopUpCalendario()" );
				}else{
					_imgIcone.Visible = false;
				}

			}else{
				_imgIcone.Visible = false;
			}

		}


		/// <summary>
		///		Método que renderiza o componente em tempo de execução
		/// </summary>
		protected override void Render(HtmlTextWriter htwSaidaHtml) {

			// When either script path is missing, a warning is written instead of the calendar
			// script. base.Render at the end still draws the control in both cases.
			string strScript = "";

			if ( ArquivoEventos == "" ||  ArquivoFuncoes == "" ){
				strScript = "<b>É necessário definir as propriedades ArquivoEventos e ArquivoFuncoes.</b>";
			}

			EnsureChildControls();

			// Ten characters fit dd/MM/yyyy. Width and height are copied from the outer control on
			// every render.
			this._txtCaixaDeTexto.MaxLength = 10;
			_txtCaixaDeTexto.Width          = Width;
			_txtCaixaDeTexto.Height         = Height;

			if ( strScript.Length > 0 ) {

				htwSaidaHtml.Write( strScript );

			}else{

				if ( Calendario ){

					
					// VerificaInicializacao runs at the start of each popup toggle but acts only
					// when the iframe body is empty or the day is still 0. It then writes the
					// stored calendar HTML into the iframe document and initializes with the
					// server's date at render time. It also points the iframe's first stylesheet
					// at the host page's first stylesheet.
					strScript = strScript + @"<script language=""javascript"">
					function %CONTROLE%_CALENDARIO_VerificaInicializacao(){
									
						if ( %CONTROLE%_CALENDARIO.document.body.innerHTML == """" || ___int%CONTROLE%_CALENDARIO_DIA == 0){

							%CONTROLE%_CALENDARIO.document.write( ___str%CONTROLE%_CALENDARIO_CONTEUDO );
					";

					// The year maximum is computed as in GeraTabelaPrincipal's option loop, so
					// selectedIndex = year - AnoInicial lines up with the list. A current year
					// before AnoInicial gives a negative index.
					strScript = strScript + "%CONTROLE%_CALENDARIO_Inicializa("+System.DateTime.Now.Day+", "+System.DateTime.Now.Month+","+System.DateTime.Now.Year+", "+this.AnoInicial+", "+(System.DateTime.Now.Year+this.IntervaloAnoFinal)+");\n";
					strScript = strScript + "%CONTROLE%_CALENDARIO.document.styleSheets(0).href = window.document.styleSheets(0).href;\n";
					strScript = strScript + @"
						}
					}
					</script>";
				}

				// Render's script carries its own placeholders, so it needs this separate pass.
				strScript = strScript.Replace( "%CONTROLE%", ClientID );
				htwSaidaHtml.Write( strScript );

			}

			// The child table is written after the script, so the script block comes before the
			// text box in the output.
			base.Render( htwSaidaHtml );
		}

		protected override void OnPreRender(EventArgs e){

			// Removes a tabindex entry from the outer control's attribute collection. The tab
			// order is kept on the inner text box through TabIndex.
			Attributes.Remove( "tabindex" );

			base.OnPreRender( e );
		}

		/// <summary>
		///		Método que retorna a string HTML do calendário
		/// </summary>
		private string GeraTabelaPrincipal() {

			// Builds the calendar document that VerificaInicializacao writes into the iframe. Its
			// controls call window.parent functions because they run inside the iframe while the
			// script lives in the host page. Month options carry values 1 to 12. Year options run
			// from AnoInicial to the current year plus IntervaloAnoFinal, and there are none if
			// AnoInicial is larger.
			string[] arrMeses = { "janeiro", "fevereiro", "março", "abril", "maio", "junho", "julho", "agosto", "setembro", "outubro", "novembro", "dezembro" };
			string[] arrSemana = { "dom", "seg", "ter", "qua", "qui", "sex", "sab" };

			string strRetorno = @"
			<HEAD>
				<LINK href="""" type=""text/css"" rel=""stylesheet"">
			</HEAD>
			<BODY scroll=""no"" bottomMargin=""0"" leftMargin=""0"" topMargin=""0"" rightMargin=""0"">
			<TABLE border=""0"" id=""%CONTROLE%_CALENDARIO_TABELA"" class=""%CLASSE_TABELA%"" cellspacing=""1"" cellpadding=""0"" width=""100%"">
					<TR>
						<TD align=""center"">
						<table id=""%CONTROLE%_CALENDARIO_TABELA_CONTROLES"" width=""95%"" border=""0"" cellpadding=""0"" cellspacing=""0"">
						<tr>
						<td align=""center"">
						";

			if ( this.BotoesMeses ){
				strRetorno = strRetorno + @"
						<input type=""button"" value=""&nbsp;&nbsp;<&nbsp;&nbsp;"" class=""%CLASSE_BOTAO%"" onclick=""window.parent.%CONTROLE%_CALENDARIO_RetornaMes_OnClick()""/>
							&nbsp;";
			}
			strRetorno = strRetorno + @"
							<select id=""%CONTROLE%_CALENDARIO_MESES"" class=""%CLASSE_CABECALHO%"" onchange=""window.parent.%CONTROLE%_CALENDARIO_MESES_OnChange()""/>";

			for (int intMeses = 0; intMeses < arrMeses.Length; intMeses = intMeses + 1) {

				strRetorno = strRetorno + "\n\r<option value=\"" + Convert.ToString(intMeses + 1) + "\"" + ">" + arrMeses[intMeses]+"</option>";	
			}

			strRetorno = strRetorno + @"
							</select>
							&nbsp;
							<select id=""%CONTROLE%_CALENDARIO_ANOS"" class=""%CLASSE_CABECALHO%"" onchange=""window.parent.%CONTROLE%_CALENDARIO_ANOS_OnChange()"">";

			for (int intYear = this.AnoInicial; (intYear <= System.DateTime.Now.Year + this.IntervaloAnoFinal); intYear = intYear + 1) {
				strRetorno = strRetorno + "\n\r<option value=\"" + Convert.ToString(intYear) + "\"" + ">" + Convert.ToString(intYear) + "</option>";	
			}

			strRetorno = strRetorno + @"
							</select>";
			if ( this.BotoesMeses ){
				strRetorno = strRetorno + @"
							&nbsp;
							<input type=""button"" value=""&nbsp;&nbsp;>&nbsp;&nbsp;"" class=""%CLASSE_BOTAO%"" onclick=""window.parent.%CONTROLE%_CALENDARIO_AvancaMes_OnClick()""/>";
			}
			// Opens a second cell in the header row to hold the close button.
			if ( this.BotaoFechar ){
				strRetorno = strRetorno + @"
							<td align=""right"">
							<input type=""button"" value=""&nbsp;&nbsp;X&nbsp;&nbsp;"" class=""%CLASSE_BOTAO%"" onclick=""window.parent.%CONTROLE%_CALENDARIO_Fechar_OnClick()""/>
					";
			}
			strRetorno = strRetorno + @"
						</td>
						</tr>
						</table>
						</TD>
					</TR>
					<TR>
						<TD align=""center"">
							<TABLE width=""95%"" ID=""%CONTROLE%_DIAS"" cellpadding=""0"" cellspacing=""0"">
								<TR>";

			// The week header starts on Sunday, matching JavaScript getDay where 0 is Sunday. The
			// Sunday column is 16% wide and the others 14%.
			for (int intSemana = 1; intSemana <= 7; intSemana = intSemana + 1) {

				if ( intSemana == 1 ){
					strRetorno = strRetorno + "<TD style=\"WIDTH:16%;\" align=\"center\" class=\"%CLASSE_DOMINGO%\">" + arrSemana[intSemana-1] + "</TD>";
				}else{
					strRetorno = strRetorno + "<TD style=\"WIDTH:14%;\" align=\"center\" class=\"%CLASSE_SEMAMA%\">" + arrSemana[intSemana-1] + "</TD>";
				}

			}

			strRetorno = strRetorno + @"
								</TR>";

			// Six rows of seven buttons give ids 1 to 42; row 2, column 3 is 7*(2-1)+3 = 10,
			// matching the index i in the client Desenha loop.
			for (int intRows = 1; intRows <= 6; intRows = intRows + 1) {

				strRetorno = strRetorno + "<TR>";

				for (int intColumns = 1; intColumns <= 7; intColumns = intColumns + 1) {
					strRetorno = strRetorno + "<TD align=\"center\"><input style=\"WIDTH:100%;\" class=\"%CLASSE_CELULA%\" type=\"button\" id=\"%CONTROLE%_CALENDARIO_BOTAO_"+ (7*(intRows-1)+intColumns) + "\" onclick=\"window.parent.%CONTROLE%_CALENDARIO_BOTAO_OnClick(this)\" value=\"\"/></TD>";
				}

				strRetorno = strRetorno + "</TR>";

			}
			strRetorno = strRetorno + @"

							</TABLE>
						<TD>
					</TR>
				</TABLE>

			</BODY>	";

			strRetorno = strRetorno.Replace( "%ZORDER%", "150"); 
			// Class names are substituted as raw text into the class attribute values.
			strRetorno = strRetorno.Replace( "%CLASSE_TABELA%", this.CssClassCal ); 
			strRetorno = strRetorno.Replace( "%CLASSE_CABECALHO%", this.CssClassCalHeader ); 
			strRetorno = strRetorno.Replace( "%CLASSE_DOMINGO%", this.CssClassCalHeaderSun ); 
			strRetorno = strRetorno.Replace( "%CLASSE_SEMAMA%", this.CssClassCalHeaderWeek ); 
			strRetorno = strRetorno.Replace( "%CLASSE_BOTAO%", this.CssClassCalButton ); 
			strRetorno = strRetorno.Replace( "%CLASSE_CELULA%", this.CssClassCalCell ); 

			// Line breaks are removed because the result goes into a single-quoted JavaScript
			// string literal, which cannot span lines.
			return(strRetorno.Replace("\n","").Replace("\r",""));
			
		}

		/// <summary>
		/// Returns the hidden, absolutely positioned iframe at z-index 150. The client script uses
		/// its id both as an element (document.all) and as a frame window
		/// (%CONTROLE%_CALENDARIO.document), and its mouse events drive the auto-hide timer.
		/// </summary>
		private string CalRender(){


			string strRetorno = "<iframe frameborder=\"0\" id=\"%CONTROLE%_CALENDARIO\" style=\"Z-INDEX: %ZORDER%; VISIBILITY: hidden; POSITION: absolute; \" onmouseout=\"%CONTROLE%_CALENDARIO_OnMouseOut()\" onmouseover=\"%CONTROLE%_CALENDARIO_OnMouseOver()\"></iframe>";
			strRetorno = strRetorno.Replace( "%ZORDER%", "150"); 
			strRetorno = strRetorno.Replace( "%CLASSE_TABELA%", this.CssClassCal ); 
			strRetorno = strRetorno.Replace( "%CLASSE_CABECALHO%", this.CssClassCalHeader ); 
			strRetorno = strRetorno.Replace( "%CLASSE_DOMINGO%", this.CssClassCalHeaderSun ); 
			strRetorno = strRetorno.Replace( "%CLASSE_SEMAMA%", this.CssClassCalHeaderWeek ); 
			strRetorno = strRetorno.Replace( "%CLASSE_BOTAO%", this.CssClassCalButton ); 
			strRetorno = strRetorno.Replace( "%CLASSE_CELULA%", this.CssClassCalCell ); 

			return strRetorno;
		}

		/// <summary>
		///		Converte DateTime para string no formato aaaammdd
		/// </summary>
		private string DateTimeToString( DateTime datData ) {

			// Formats with the pt-BR culture and the fixed yyyyMMdd pattern, ignoring the time
			// part, so 7 March 2015 becomes "20150307". 1900-01-01 becomes the empty string, the
			// reverse of StringToDateTime.
			System.Globalization.CultureInfo objCultura = new System.Globalization.CultureInfo("pt-BR");

			string strRetorno;

			if ( datData.Year == 1900 && datData.Month == 1 && datData.Day == 1 ){
				strRetorno = "";
			}else{
				strRetorno = datData.ToString( "yyyyMMdd", objCultura.DateTimeFormat );
			}

			return( strRetorno );
		}
		/// <summary>
		///		Converte uma string no formato aaaammdd para DateTime.
		///		Caso string vazia retorna 01/01/1900.
		/// </summary>
		private DateTime StringToDateTime( string strData ) {

			// A null argument throws at the Length check. The culture only supplies the format
			// info for the fixed pattern.
			System.Globalization.CultureInfo objCultura = new System.Globalization.CultureInfo("pt-BR");

			DateTime datRetorno;	

			// A value that is not a complete, valid yyyyMMdd date, such as one that is too short,
			// non-numeric or has month 13, is treated like an empty string and gives 1900-01-01.
			if ( !( strData.Length == 8 && DateTime.TryParseExact( strData, "yyyyMMdd", objCultura.DateTimeFormat, System.Globalization.DateTimeStyles.None, out datRetorno ) ) ){
				datRetorno = new DateTime( 1900, 1, 1);
			}


			return( datRetorno );

		}

	}
}
