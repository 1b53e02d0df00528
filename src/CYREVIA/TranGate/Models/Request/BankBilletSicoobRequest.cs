/*
 * Plain data classes for a boleto registration request. BankBilletSicoobRequest holds contract,
 * account, dates, amount and fee-type codes, and points to a Pagador with the payer's identity and
 * address and to a MensagensInstrucao list of instruction texts. Every property only wraps its
 * private backing field, with no validation.
 */
namespace CYREVIA.TranGate.Models.Request
{
    /// <summary>
    /// Unset members keep the language defaults: the ints are 0, valor is 0.0, both dates are
    /// DateTime.MinValue, and pagador and mensagensInstrucao are null. Assign them before any code
    /// reads through them.
    /// </summary>
    public class BankBilletSicoobRequest
    {
        private int _numeroContrato;
        private int _modalidade;
        private int _numeroContaCorrente;
        private string _especieDocumento;
        private System.DateTime _dataEmissao;
        private string _seuNumero;
        private int _identificacaoEmissaoBoleto;
        private int _identificacaoDistribuicaoBoleto;
        private double _valor;
        private System.DateTime _dataVencimento;
        private int _tipoDesconto;
        private int _tipoMulta;
        private int _tipoJurosMora;
        private int _numeroParcela;
        private Pagador _pagador;
        private MensagensInstrucao _mensagensInstrucao;
        /// <summary>
        /// The public property names are lower camel case and differ from the fields. If this
        /// object is serialized by member name, renaming a property changes the emitted field name.
        /// </summary>
        public int numeroContrato { get { return _numeroContrato; } set { _numeroContrato = value; } }
        public int modalidade { get { return _modalidade; } set { _modalidade = value; } }
        public int numeroContaCorrente { get { return _numeroContaCorrente; } set { _numeroContaCorrente = value; } }
        public string especieDocumento { get { return _especieDocumento; } set { _especieDocumento = value; } }
        public System.DateTime dataEmissao { get { return _dataEmissao; } set { _dataEmissao = value; } }
        public string seuNumero { get { return _seuNumero; } set { _seuNumero = value; } }
        public int identificacaoEmissaoBoleto { get { return _identificacaoEmissaoBoleto; } set { _identificacaoEmissaoBoleto = value; } }
        public int identificacaoDistribuicaoBoleto { get { return _identificacaoDistribuicaoBoleto; } set { _identificacaoDistribuicaoBoleto = value; } }
        public double valor { get { return _valor; } set { _valor = value; } }
        public System.DateTime dataVencimento { get { return _dataVencimento; } set { _dataVencimento = value; } }
        public int tipoDesconto { get { return _tipoDesconto; } set { _tipoDesconto = value; } }
        public int tipoMulta { get { return _tipoMulta; } set { _tipoMulta = value; } }
        public int tipoJurosMora { get { return _tipoJurosMora; } set { _tipoJurosMora = value; } }
        public int numeroParcela { get { return _numeroParcela; } set { _numeroParcela = value; } }
        public Pagador pagador { get { return _pagador; } set { _pagador = value; } }
        public MensagensInstrucao mensagensInstrucao { get { return _mensagensInstrucao; } set { _mensagensInstrucao = value; } }

    }
    public class MensagensInstrucao
    {
        /// <summary>
        /// Mensagens starts as null, not as an empty list, so code that adds messages must assign a
        /// list first.
        /// </summary>
        private System.Collections.Generic.List<string> _mensagens;
        public System.Collections.Generic.List<string> Mensagens
        {
            get { return _mensagens; }
            set { _mensagens = value; }
        }
    }
    /// <summary>
    /// Payer identity and address. Every value is a string, so a CPF/CNPJ or CEP keeps its leading
    /// zeros and formatting exactly as given.
    /// </summary>
    public class Pagador
    {
        private string _numeroCpfCnpj;
        private string _nome;
        private string _endereco;
        private string _bairro;
        private string _cidade;
        private string _cep;
        private string _uf;
        public string numeroCpfCnpj { get { return _numeroCpfCnpj; } set { _numeroCpfCnpj = value; } }
        public string nome { get { return _nome; } set { _nome = value; } }
        public string endereco { get { return _endereco; } set { _endereco = value; } }
        public string bairro { get { return _bairro; } set { _bairro = value; } }
        public string cidade { get { return _cidade; } set { _cidade = value; } }
        public string cep { get { return _cep; } set { _cep = value; } }
        public string uf { get { return _uf; } set { _uf = value; } }

    }
}
