/*
 * Holds one returned record as flat text, with one public field and, for every other member, a
 * private backing field behind a get/set property that only stores and returns the string it is
 * given, so any parsing, checking or formatting of these values is done by the code that fills or
 * reads an instance.
 */
namespace CYREVIA.TranGate.Payment.BankBillet
{
    /// <summary>
    /// Has only the compiler-supplied parameterless constructor, so a new instance starts with
    /// every member null and is filled one member at a time; no member depends on another, and
    /// setting one never changes any other.
    /// </summary>
    public class CaruanaReturn
    {
        /// <summary>
        /// Unlike every other member, vlAbatimento is a public field with no backing field and no
        /// property, so code that finds members by reflecting over properties alone will not see
        /// it, while code that reads public fields will.
        /// </summary>
        public string vlAbatimento;
        /// <summary>
        /// Each private field from here on backs exactly one public property of the same name
        /// without the leading underscore; nothing else in the class reads or writes these fields,
        /// so the property is the only way in or out.
        /// </summary>
        private string _cdErro;
        private string _msgErro;
        private string _idProduto;
        private string _negociacao;
        private string _clubBanco;
        private string _tpContrato;
        private string _nuSequenciaContrato;
        private string _cdProduto;
        private string _nuTituloGerado;
        private string _agenciaCreditoBeneficiario;
        private string _contaCreditoBeneficiario;
        private string _digCreditoBeneficiario;
        private string _cdCipTitulo;
        private string _statusTitulo;
        private string _descStatusTitulo;
        private string _nomeBeneficiario;
        private string _logradouroBeneficiario;
        private string _nuLogradouroBeneficiario;
        private string _complementoLogradouroBeneficiario;
        private string _bairroBeneficiario;
        private string _cepBeneficiario;
        private string _cepComplementoBeneficiario;
        private string _municipioBeneficiario;
        private string _ufBeneficiario;
        private string _razaoContaBeneficiario;
        private string _nomePagador;
        private string _cpfcnpjPagador;
        private string _enderecoPagador;
        private string _bairroPagador;
        private string _municipioPagador;
        private string _ufPagador;
        private string _cepPagador;
        private string _cepComplementoPagador;
        private string _endEletronicoPagador;
        private string _nomeSacadorAvalista;
        private string _cpfcnpjSacadorAvalista;
        private string _enderecoSacadorAvalista;
        private string _municipioSacadorAvalista;
        private string _ufSacadorAvalista;
        private string _cepSacadorAvalista;
        private string _cepComplementoSacadorAvalista;
        private string _numeroTitulo;
        private string _dtRegistro;
        private string _especieDocumentoTitulo;
        private string _descEspecie;
        private string _vlIOF;
        private string _dtEmissao;
        private string _dtVencimento;
        private string _vlTitulo;
        private string _dtInstrucaoProtestoNegativacao;
        private string _diasInstrucaoProtestoNegativacao;
        private string _dtMulta;

        private string _vlMulta;
        private string _qtdeCasasDecimaisMulta;
        private string _cdValorMulta;
        private string _descCdMulta;
        private string _dtJuros;
        private string _vlJurosAoDia;
        private string _dtDesconto1Bonificacao;
        private string _vlDesconto1Bonificacao;
        private string _qtdeCasasDecimaisDesconto1Bonificacao;
        private string _cdValorDesconto1Bonificacao;
        private string _descCdDesconto1Bonificacao;
        private string _dtDesconto2;
        private string _vlDesconto2;
        private string _qtdeCasasDecimaisDesconto2;
        private string _cdValorDesconto2;

        private string _vdescCdDesconto2;
        private string _dtDesconto3;
        private string _vlDesconto3;
        private string _qtdeCasasDecimaisDesconto3;
        private string _cdValorDesconto3;
        private string _descCdDesconto3;
        private string _diasDispensaMulta;
        private string _diasDispensaJuros;
        private string _cdBarras;
        private string _linhaDigitavel;
        private string _cdAcessorioEscrituralEmpresa;

        private string _tpVencimento;
        private string _indInstrucaoProtesto;
        private string _tipoAbatimentoTitulo;
        private string _cdValorJuros;
        private string _tpDesconto1;
        private string _tpDesconto2;
        private string _tpDesconto3;
        private string _nuControleParticipante;
        private string _diasJuros;
        private string _cdJuros;
        private string _vlJuros;
        private string _cpfcnpjBeneficiario;
        private string _vlTituloEmitidoBoleto;
        private string _dtVencimentoBoleto;
        private string _indTituloPertenceBaseTitulos;
        private string _dtLimitePagamentoBoleto;
        private string _cdIdentificacaoTituloDDACIP;
        private string _indPagamentoParcial;
        private string _qtdePagamentoParciais;

        /// <summary>
        /// cdErro and msgErro are stored like every other member, as unchecked text; the class
        /// never sets or inspects them itself, so whatever they signal is worked out by the callers
        /// that read them.
        /// </summary>
        public string cdErro { get => _cdErro; set => _cdErro = value; }
        public string msgErro { get => _msgErro; set => _msgErro = value; }
        public string idProduto { get => _idProduto; set => _idProduto = value; }
        public string negociacao { get => _negociacao; set => _negociacao = value; }
        public string clubBanco { get => _clubBanco; set => _clubBanco = value; }
        public string tpContrato { get => _tpContrato; set => _tpContrato = value; }
        public string nuSequenciaContrato { get => _nuSequenciaContrato; set => _nuSequenciaContrato = value; }
        public string cdProduto { get => _cdProduto; set => _cdProduto = value; }
        public string nuTituloGerado { get => _nuTituloGerado; set => _nuTituloGerado = value; }
        public string agenciaCreditoBeneficiario { get => _agenciaCreditoBeneficiario; set => _agenciaCreditoBeneficiario = value; }
        public string contaCreditoBeneficiario { get => _contaCreditoBeneficiario; set => _contaCreditoBeneficiario = value; }
        public string digCreditoBeneficiario { get => _digCreditoBeneficiario; set => _digCreditoBeneficiario = value; }
        public string cdCipTitulo { get => _cdCipTitulo; set => _cdCipTitulo = value; }
        public string statusTitulo { get => _statusTitulo; set => _statusTitulo = value; }
        public string descStatusTitulo { get => _descStatusTitulo; set => _descStatusTitulo = value; }
        public string nomeBeneficiario { get => _nomeBeneficiario; set => _nomeBeneficiario = value; }
        public string logradouroBeneficiario { get => _logradouroBeneficiario; set => _logradouroBeneficiario = value; }
        public string nuLogradouroBeneficiario { get => _nuLogradouroBeneficiario; set => _nuLogradouroBeneficiario = value; }
        public string complementoLogradouroBeneficiario { get => _complementoLogradouroBeneficiario; set => _complementoLogradouroBeneficiario = value; }
        public string bairroBeneficiario { get => _bairroBeneficiario; set => _bairroBeneficiario = value; }
        /// <summary>
        /// cepBeneficiario and cepComplementoBeneficiario are kept as two separate strings, and the
        /// class never joins them, so any combined form has to be built by callers; the same holds
        /// for the Pagador and SacadorAvalista pairs below.
        /// </summary>
        public string cepBeneficiario { get => _cepBeneficiario; set => _cepBeneficiario = value; }
        public string cepComplementoBeneficiario { get => _cepComplementoBeneficiario; set => _cepComplementoBeneficiario = value; }
        public string municipioBeneficiario { get => _municipioBeneficiario; set => _municipioBeneficiario = value; }
        public string ufBeneficiario { get => _ufBeneficiario; set => _ufBeneficiario = value; }
        public string razaoContaBeneficiario { get => _razaoContaBeneficiario; set => _razaoContaBeneficiario = value; }
        public string nomePagador { get => _nomePagador; set => _nomePagador = value; }
        public string cpfcnpjPagador { get => _cpfcnpjPagador; set => _cpfcnpjPagador = value; }
        public string enderecoPagador { get => _enderecoPagador; set => _enderecoPagador = value; }
        public string bairroPagador { get => _bairroPagador; set => _bairroPagador = value; }
        public string municipioPagador { get => _municipioPagador; set => _municipioPagador = value; }
        public string ufPagador { get => _ufPagador; set => _ufPagador = value; }
        public string cepPagador { get => _cepPagador; set => _cepPagador = value; }
        public string cepComplementoPagador { get => _cepComplementoPagador; set => _cepComplementoPagador = value; }
        public string endEletronicoPagador { get => _endEletronicoPagador; set => _endEletronicoPagador = value; }
        public string nomeSacadorAvalista { get => _nomeSacadorAvalista; set => _nomeSacadorAvalista = value; }
        public string cpfcnpjSacadorAvalista { get => _cpfcnpjSacadorAvalista; set => _cpfcnpjSacadorAvalista = value; }
        public string enderecoSacadorAvalista { get => _enderecoSacadorAvalista; set => _enderecoSacadorAvalista = value; }
        public string municipioSacadorAvalista { get => _municipioSacadorAvalista; set => _municipioSacadorAvalista = value; }
        public string ufSacadorAvalista { get => _ufSacadorAvalista; set => _ufSacadorAvalista = value; }
        public string cepSacadorAvalista { get => _cepSacadorAvalista; set => _cepSacadorAvalista = value; }
        public string cepComplementoSacadorAvalista { get => _cepComplementoSacadorAvalista; set => _cepComplementoSacadorAvalista = value; }

        /// <summary>
        /// Members whose names start with dt, vl, qtde or dias are still plain strings, so their
        /// layout is whatever the filling code supplied: for example "10.50", "10,50" and "1050"
        /// are all stored unchanged, and sorting, comparing or adding them needs parsing first.
        /// </summary>
        public string numeroTitulo { get => _numeroTitulo; set => _numeroTitulo = value; }
        public string dtRegistro { get => _dtRegistro; set => _dtRegistro = value; }
        public string especieDocumentoTitulo { get => _especieDocumentoTitulo; set => _especieDocumentoTitulo = value; }
        public string descEspecie { get => _descEspecie; set => _descEspecie = value; }
        public string vlIOF { get => _vlIOF; set => _vlIOF = value; }
        public string dtEmissao { get => _dtEmissao; set => _dtEmissao = value; }
        public string dtVencimento { get => _dtVencimento; set => _dtVencimento = value; }
        public string vlTitulo { get => _vlTitulo; set => _vlTitulo = value; }
        public string dtInstrucaoProtestoNegativacao { get => _dtInstrucaoProtestoNegativacao; set => _dtInstrucaoProtestoNegativacao = value; }
        public string diasInstrucaoProtestoNegativacao { get => _diasInstrucaoProtestoNegativacao; set => _diasInstrucaoProtestoNegativacao = value; }
        /// <summary>
        /// The five Multa members are independent strings; the class does not apply
        /// qtdeCasasDecimaisMulta to vlMulta, so a vlMulta of "250" with qtdeCasasDecimaisMulta "2"
        /// is returned here as "250", and any scaling is done by the caller.
        /// </summary>
        public string dtMulta { get => _dtMulta; set => _dtMulta = value; }
        public string vlMulta { get => _vlMulta; set => _vlMulta = value; }
        public string qtdeCasasDecimaisMulta { get => _qtdeCasasDecimaisMulta; set => _qtdeCasasDecimaisMulta = value; }
        public string cdValorMulta { get => _cdValorMulta; set => _cdValorMulta = value; }
        public string descCdMulta { get => _descCdMulta; set => _descCdMulta = value; }

        /// <summary>
        /// dtJuros and vlJurosAoDia are kept apart from diasJuros, cdJuros and vlJuros further
        /// down; the class keeps no link between these members, so keeping them consistent falls to
        /// the code that fills them.
        /// </summary>
        public string dtJuros { get => _dtJuros; set => _dtJuros = value; }
        public string vlJurosAoDia { get => _vlJurosAoDia; set => _vlJurosAoDia = value; }

        /// <summary>
        /// The three Desconto groups follow the same dt, vl, qtdeCasasDecimais and cdValor layout
        /// as the Multa group, each with its own backing fields, so writing to one group never
        /// affects another.
        /// </summary>
        public string dtDesconto1Bonificacao { get => _dtDesconto1Bonificacao; set => _dtDesconto1Bonificacao = value; }
        public string vlDesconto1Bonificacao { get => _vlDesconto1Bonificacao; set => _vlDesconto1Bonificacao = value; }
        public string qtdeCasasDecimaisDesconto1Bonificacao { get => _qtdeCasasDecimaisDesconto1Bonificacao; set => _qtdeCasasDecimaisDesconto1Bonificacao = value; }
        public string cdValorDesconto1Bonificacao { get => _cdValorDesconto1Bonificacao; set => _cdValorDesconto1Bonificacao = value; }
        public string descCdDesconto1Bonificacao { get => _descCdDesconto1Bonificacao; set => _descCdDesconto1Bonificacao = value; }

        public string dtDesconto2 { get => _dtDesconto2; set => _dtDesconto2 = value; }
        public string vlDesconto2 { get => _vlDesconto2; set => _vlDesconto2 = value; }
        public string qtdeCasasDecimaisDesconto2 { get => _qtdeCasasDecimaisDesconto2; set => _qtdeCasasDecimaisDesconto2 = value; }
        public string cdValorDesconto2 { get => _cdValorDesconto2; set => _cdValorDesconto2 = value; }
        /// <summary>
        /// In the second Desconto group this member is spelled vdescCdDesconto2, while the first
        /// and third groups use descCdDesconto1Bonificacao and descCdDesconto3; code that maps
        /// members by name or builds names from a pattern must use this exact spelling.
        /// </summary>
        public string vdescCdDesconto2 { get => _vdescCdDesconto2; set => _vdescCdDesconto2 = value; }

        public string dtDesconto3 { get => _dtDesconto3; set => _dtDesconto3 = value; }
        public string vlDesconto3 { get => _vlDesconto3; set => _vlDesconto3 = value; }
        public string qtdeCasasDecimaisDesconto3 { get => _qtdeCasasDecimaisDesconto3; set => _qtdeCasasDecimaisDesconto3 = value; }
        public string cdValorDesconto3 { get => _cdValorDesconto3; set => _cdValorDesconto3 = value; }
        public string descCdDesconto3 { get => _descCdDesconto3; set => _descCdDesconto3 = value; }

        /// <summary>
        /// diasDispensaMulta and diasDispensaJuros hold text rather than integers, so "0", "" and
        /// null are three distinct stored values, and any default for an unset value has to be
        /// chosen by the caller.
        /// </summary>
        public string diasDispensaMulta { get => _diasDispensaMulta; set => _diasDispensaMulta = value; }
        public string diasDispensaJuros { get => _diasDispensaJuros; set => _diasDispensaJuros = value; }
        /// <summary>
        /// cdBarras and linhaDigitavel are held exactly as given; no length or character check runs
        /// here, so a short, padded or malformed value passes through unchanged.
        /// </summary>
        public string cdBarras { get => _cdBarras; set => _cdBarras = value; }
        public string linhaDigitavel { get => _linhaDigitavel; set => _linhaDigitavel = value; }
        public string cdAcessorioEscrituralEmpresa { get => _cdAcessorioEscrituralEmpresa; set => _cdAcessorioEscrituralEmpresa = value; }
        /// <summary>
        /// The tp, ind and cd members below are also plain text, so case and padding matter to any
        /// caller that compares them: " 1" and "1" are different values to an ordinary string
        /// comparison.
        /// </summary>
        public string tpVencimento { get => _tpVencimento; set => _tpVencimento = value; }
        public string indInstrucaoProtesto { get => _indInstrucaoProtesto; set => _indInstrucaoProtesto = value; }
        public string tipoAbatimentoTitulo { get => _tipoAbatimentoTitulo; set => _tipoAbatimentoTitulo = value; }
        public string cdValorJuros { get => _cdValorJuros; set => _cdValorJuros = value; }
        public string tpDesconto1 { get => _tpDesconto1; set => _tpDesconto1 = value; }
        public string tpDesconto2 { get => _tpDesconto2; set => _tpDesconto2 = value; }
        public string tpDesconto3 { get => _tpDesconto3; set => _tpDesconto3 = value; }
        public string nuControleParticipante { get => _nuControleParticipante; set => _nuControleParticipante = value; }
        public string diasJuros { get => _diasJuros; set => _diasJuros = value; }
        public string cdJuros { get => _cdJuros; set => _cdJuros = value; }
        public string vlJuros { get => _vlJuros; set => _vlJuros = value; }
        /// <summary>
        /// cpfcnpjBeneficiario is stored separately from the other Beneficiario members above; the
        /// class has no rule tying them together, so an instance may hold a value here while those
        /// are null, or the reverse.
        /// </summary>
        public string cpfcnpjBeneficiario { get => _cpfcnpjBeneficiario; set => _cpfcnpjBeneficiario = value; }
        /// <summary>
        /// vlTituloEmitidoBoleto and dtVencimentoBoleto are separate from vlTitulo and dtVencimento
        /// above; the class neither copies nor compares them, so each pair keeps whatever text it
        /// was given.
        /// </summary>
        public string vlTituloEmitidoBoleto { get => _vlTituloEmitidoBoleto; set => _vlTituloEmitidoBoleto = value; }
        public string dtVencimentoBoleto { get => _dtVencimentoBoleto; set => _dtVencimentoBoleto = value; }
        public string indTituloPertenceBaseTitulos { get => _indTituloPertenceBaseTitulos; set => _indTituloPertenceBaseTitulos = value; }
        public string dtLimitePagamentoBoleto { get => _dtLimitePagamentoBoleto; set => _dtLimitePagamentoBoleto = value; }
        public string cdIdentificacaoTituloDDACIP { get => _cdIdentificacaoTituloDDACIP; set => _cdIdentificacaoTituloDDACIP = value; }
        /// <summary>
        /// indPagamentoParcial and qtdePagamentoParciais are independent: qtdePagamentoParciais may
        /// hold any string whatever indPagamentoParcial contains, so any rule between the two has
        /// to be enforced by callers.
        /// </summary>
        public string indPagamentoParcial { get => _indPagamentoParcial; set => _indPagamentoParcial = value; }
        public string qtdePagamentoParciais { get => _qtdePagamentoParciais; set => _qtdePagamentoParciais = value; }
    }
}
