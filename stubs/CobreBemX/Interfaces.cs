// Stand-in for the CobreBemX COM component: its interfaces, as the interop assembly names them.
// Only the members the code calls. (ContaCorrente and ContaCorrenteClass are in ContaCorrente.cs.)
namespace CobreBemX
{
    /// <summary>Payee account (cedente) with its slips.</summary>
    public interface IContaCorrente
    {
        /// <summary>Licence file path; reads back null when the file is not there.</summary>
        string ArquivoLicenca { get; set; }
        string CodigoAgencia { get; set; }
        string NumeroContaCorrente { get; set; }
        string CodigoCedente { get; set; }
        string NomeCedente { get; set; }
        string LocalPagamento { get; set; }
        string InicioNossoNumero { get; set; }
        string FimNossoNumero { get; set; }
        /// <summary>Last number used; the next slip added gets this plus one.</summary>
        string ProximoNossoNumero { get; set; }
        string OutroDadoConfiguracao1 { get; set; }
        string OutroDadoConfiguracao2 { get; set; }
        IPadroesBoleto PadroesBoleto { get; }
        IDocumentosCobranca DocumentosCobranca { get; }
        /// <summary>Leaves the due-date factor out of the bar code (kept only: no bar code is drawn here).</summary>
        bool NaoUsarFatorVencimento { get; set; }
        /// <summary>Where and how GravaArquivoRemessa writes the remittance file.</summary>
        IArquivoRemessa ArquivoRemessa { get; }
        /// <summary>Writes the remittance file of all slips in DocumentosCobranca (see ArquivoRemessa.cs).</summary>
        void GravaArquivoRemessa();
        /// <summary>HTML of the slip at the given index of DocumentosCobranca (COM indexed property GeraHTMLBoleto).</summary>
        string get_GeraHTMLBoleto(int Index);
    }

    /// <summary>Slips of an account.</summary>
    public interface IDocumentosCobranca
    {
        /// <summary>Reading Add creates a new slip, appends it and returns it.</summary>
        IDocumentoCobranca Add { get; }
        int Count { get; }
        IDocumentoCobranca this[int Index] { get; }
    }

    /// <summary>One slip (boleto).</summary>
    public interface IDocumentoCobranca
    {
        string NomeSacado { get; set; }
        string CPFSacado { get; set; }
        string EnderecoSacado { get; set; }
        string BairroSacado { get; set; }
        string CidadeSacado { get; set; }
        string EstadoSacado { get; set; }
        string CepSacado { get; set; }
        /// <summary>dd/MM/yyyy</summary>
        string DataDocumento { get; set; }
        /// <summary>dd/MM/yyyy</summary>
        string DataVencimento { get; set; }
        string NumeroDocumento { get; set; }
        string NossoNumero { get; set; }
        double ValorDocumento { get; set; }
        double PercentualJurosDiaAtraso { get; set; }
        double ValorJurosDiaAtraso { get; set; }
        double PercentualMultaAtraso { get; set; }
        double ValorMultaAtraso { get; set; }
        int NumeroParcelaCarnet { get; set; }
        /// <summary>Occurrence code of the slip in the remittance file ("01" entry, "02" write-off); "01" when empty.</summary>
        string AcaoCobrancaRemessa { get; set; }
        IPadroesBoleto PadroesBoleto { get; }
    }

    /// <summary>Remittance file settings of an account.</summary>
    public interface IArquivoRemessa
    {
        /// <summary>Folder of the file.</summary>
        string Diretorio { get; set; }
        /// <summary>Layout name: one with "240" in it gives CNAB 240, any other (CNAB400, INTERCHANGE) CNAB 400.</summary>
        string Layout { get; set; }
        /// <summary>File name inside Diretorio.</summary>
        string Arquivo { get; set; }
        /// <summary>File sequence number (NSA) written in the headers.</summary>
        int Sequencia { get; set; }
    }

    /// <summary>Texts and images of a slip (account-wide, or for one slip).</summary>
    public interface IPadroesBoleto
    {
        string Demonstrativo { get; set; }
        string InstrucoesCaixa { get; set; }
        string IdentificacaoCedente { get; set; }
        IPadroesBoletoEmail PadroesBoletoEmail { get; }
    }

    /// <summary>Image locations used in the HTML slip.</summary>
    public interface IPadroesBoletoEmail
    {
        string URLLogotipo { get; set; }
        string URLImagensCodigoBarras { get; set; }
    }
}
