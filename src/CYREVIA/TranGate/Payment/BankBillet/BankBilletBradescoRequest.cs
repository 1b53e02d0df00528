/*
 * Holds the data for one bank billet request as a flat set of text values that the caller fills in
 * one property at a time. Each public property reads and writes its own private string field
 * directly, so there is no validation, parsing, trimming or cross-field check. Values come back
 * exactly as they were assigned. The fields fall into blocks: identifiers and contract data,
 * billet dates and amounts, interest and fine, three discount slots, bonus data, then two parallel
 * address-and-identity blocks (`Pagador` and `SacadorAvalista`).
 */
namespace CYREVIA.TranGate.Payment.BankBillet
{
    /// <summary>
    /// The class carries no behaviour, so any rules about field length, padding, date format or
    /// decimal separator must be applied by the code that fills or reads it. Nothing here rejects a
    /// bad value.
    /// </summary>
    public class BankBilletBradescoRequest
    {
        /// <summary>
        /// The constructor assigns nothing, so every property starts as null until it is set. Code
        /// that reads a property it never wrote gets null, not an empty string.
        /// </summary>
        public BankBilletBradescoRequest()
        {
        }

        /// <summary>
        /// The first three properties are separate strings with no link between them. Setting
        /// `nuCPFCNPJ` does not fill or check `filialCPFCNPJ` or `ctrlCPFCNPJ`, so a caller has to
        /// set all three itself.
        /// </summary>
        private string _nuCPFCNPJ;
        public string nuCPFCNPJ
        {
            get { return _nuCPFCNPJ; }
            set { _nuCPFCNPJ = value; }
        }

        private string _filialCPFCNPJ;
        public string filialCPFCNPJ
        {
            get { return _filialCPFCNPJ; }
            set { _filialCPFCNPJ = value; }
        }

        private string _ctrlCPFCNPJ;
        public string ctrlCPFCNPJ
        {
            get { return _ctrlCPFCNPJ; }
            set { _ctrlCPFCNPJ = value; }
        }

        /// <summary>
        /// The setter accepts any string, including null and empty, and stores it unchanged.
        /// </summary>
        private string _cdTipoAcesso;
        public string cdTipoAcesso
        {
            get { return _cdTipoAcesso; }
            set { _cdTipoAcesso = value; }
        }

        private string _clubBanco;
        public string clubBanco
        {
            get { return _clubBanco; }
            set { _clubBanco = value; }
        }

        private string _cdTipoContrato;
        public string cdTipoContrato
        {
            get { return _cdTipoContrato; }
            set { _cdTipoContrato = value; }
        }

        /// <summary>
        /// `nuSequenciaContrato` and `eNuSequenciaContrato` (further down) are two distinct fields
        /// with nearly the same name. Writing one never changes the other, so check which one a
        /// caller means before editing either.
        /// </summary>
        private string _nuSequenciaContrato;
        public string nuSequenciaContrato
        {
            get { return _nuSequenciaContrato; }
            set { _nuSequenciaContrato = value; }
        }

        private string _idProduto;
        public string idProduto
        {
            get { return _idProduto; }
            set { _idProduto = value; }
        }

        private string _nuNegociacao;
        public string nuNegociacao
        {
            get { return _nuNegociacao; }
            set { _nuNegociacao = value; }
        }

        private string _cdBanco;
        public string cdBanco
        {
            get { return _cdBanco; }
            set { _cdBanco = value; }
        }

        /// <summary>
        /// This property has its own backing field, separate from `nuSequenciaContrato`. The two
        /// can hold different values at the same time.
        /// </summary>
        private string _eNuSequenciaContrato;
        public string eNuSequenciaContrato
        {
            get { return _eNuSequenciaContrato; }
            set { _eNuSequenciaContrato = value; }
        }

        private string _tpRegistro;
        public string tpRegistro
        {
            get { return _tpRegistro; }
            set { _tpRegistro = value; }
        }

        private string _cdProduto;
        public string cdProduto
        {
            get { return _cdProduto; }
            set { _cdProduto = value; }
        }

        private string _nuTitulo;
        public string nuTitulo
        {
            get { return _nuTitulo; }
            set { _nuTitulo = value; }
        }

        private string _nuCliente;
        public string nuCliente
        {
            get { return _nuCliente; }
            set { _nuCliente = value; }
        }

        /// <summary>
        /// The dates are stored as plain strings, not as `DateTime`, so the class imposes no format
        /// and does no calendar check. For example, assigning "31/02" is kept as is.
        /// </summary>
        private string _dtEmissaoTitulo;
        public string dtEmissaoTitulo
        {
            get { return _dtEmissaoTitulo; }
            set { _dtEmissaoTitulo = value; }
        }

        private string _dtVencimentoTitulo;
        public string dtVencimentoTitulo
        {
            get { return _dtVencimentoTitulo; }
            set { _dtVencimentoTitulo = value; }
        }

        /// <summary>
        /// Stored as free text; the class does not tie it to `dtVencimentoTitulo`.
        /// </summary>
        private string _tpVencimento;
        public string tpVencimento
        {
            get { return _tpVencimento; }
            set { _tpVencimento = value; }
        }

        /// <summary>
        /// Amounts are strings, so no numeric conversion or rounding happens here. Assigning "1500"
        /// or "15,00" gives back exactly "1500" or "15,00" when read. Changing this to a numeric
        /// type would change the setter's signature for every caller.
        /// </summary>
        private string _vlNominalTitulo;
        public string vlNominalTitulo
        {
            get { return _vlNominalTitulo; }
            set { _vlNominalTitulo = value; }
        }

        private string _cdEspecieTitulo;
        public string cdEspecieTitulo
        {
            get { return _cdEspecieTitulo; }
            set { _cdEspecieTitulo = value; }
        }

        /// <summary>
        /// This property and the term field below form a pair, but nothing forces both to be set
        /// together.
        /// </summary>
        private string _tpProtestoAutomaticoNegativacao;
        public string tpProtestoAutomaticoNegativacao
        {
            get { return _tpProtestoAutomaticoNegativacao; }
            set { _tpProtestoAutomaticoNegativacao = value; }
        }

        private string _prazoProtestoAutomaticoNegativacao;
        public string prazoProtestoAutomaticoNegativacao
        {
            get { return _prazoProtestoAutomaticoNegativacao; }
            set { _prazoProtestoAutomaticoNegativacao = value; }
        }

        private string _controleParticipante;
        public string controleParticipante
        {
            get { return _controleParticipante; }
            set { _controleParticipante = value; }
        }

        /// <summary>
        /// `cdPagamentoParcial` and `qtdePagamentoParcial` are independent strings. A count may be
        /// set without the code, or the reverse, and the class accepts either.
        /// </summary>
        private string _cdPagamentoParcial;
        public string cdPagamentoParcial
        {
            get { return _cdPagamentoParcial; }
            set { _cdPagamentoParcial = value; }
        }

        private string _qtdePagamentoParcial;
        public string qtdePagamentoParcial
        {
            get { return _qtdePagamentoParcial; }
            set { _qtdePagamentoParcial = value; }
        }

        /// <summary>
        /// Interest comes as three fields: percentage, value and day count. The class does not make
        /// the percentage and the value exclusive and does not compute one from the other, so both
        /// can be set at once.
        /// </summary>
        private string _percentualJuros;
        public string percentualJuros
        {
            get { return _percentualJuros; }
            set { _percentualJuros = value; }
        }

        private string _vlJuros;
        public string vlJuros
        {
            get { return _vlJuros; }
            set { _vlJuros = value; }
        }

        private string _qtdeDiasJuros;
        public string qtdeDiasJuros
        {
            get { return _qtdeDiasJuros; }
            set { _qtdeDiasJuros = value; }
        }

        /// <summary>
        /// The fine uses the same three-field pattern as interest, with the same lack of checks
        /// between percentage, value and days.
        /// </summary>
        private string _percentualMulta;
        public string percentualMulta
        {
            get { return _percentualMulta; }
            set { _percentualMulta = value; }
        }

        private string _vlMulta;
        public string vlMulta
        {
            get { return _vlMulta; }
            set { _vlMulta = value; }
        }

        private string _qtdeDiasMulta;
        public string qtdeDiasMulta
        {
            get { return _qtdeDiasMulta; }
            set { _qtdeDiasMulta = value; }
        }

        /// <summary>
        /// Discount slot 1 of three. Each slot is a percentage, value and limit-date triple, and
        /// the slots are independent. Filling slot 2 without slot 1, for example, is accepted.
        /// </summary>
        private string _percentualDesconto1;
        public string percentualDesconto1
        {
            get { return _percentualDesconto1; }
            set { _percentualDesconto1 = value; }
        }

        private string _vlDesconto1;
        public string vlDesconto1
        {
            get { return _vlDesconto1; }
            set { _vlDesconto1 = value; }
        }

        private string _dataLimiteDesconto1;
        public string dataLimiteDesconto1
        {
            get { return _dataLimiteDesconto1; }
            set { _dataLimiteDesconto1 = value; }
        }

        /// <summary>
        /// Discount slot 2 follows the same shape as slot 1, with its own backing fields.
        /// </summary>
        private string _percentualDesconto2;
        public string percentualDesconto2
        {
            get { return _percentualDesconto2; }
            set { _percentualDesconto2 = value; }
        }

        private string _vlDesconto2;
        public string vlDesconto2
        {
            get { return _vlDesconto2; }
            set { _vlDesconto2 = value; }
        }

        private string _dataLimiteDesconto2;
        public string dataLimiteDesconto2
        {
            get { return _dataLimiteDesconto2; }
            set { _dataLimiteDesconto2 = value; }
        }

        /// <summary>
        /// Discount slot 3 follows the same shape. No ordering between the three limit dates is
        /// enforced.
        /// </summary>
        private string _percentualDesconto3;
        public string percentualDesconto3
        {
            get { return _percentualDesconto3; }
            set { _percentualDesconto3 = value; }
        }

        private string _vlDesconto3;
        public string vlDesconto3
        {
            get { return _vlDesconto3; }
            set { _vlDesconto3 = value; }
        }

        private string _dataLimiteDesconto3;
        public string dataLimiteDesconto3
        {
            get { return _dataLimiteDesconto3; }
            set { _dataLimiteDesconto3 = value; }
        }

        /// <summary>
        /// The bonus data is four independent strings: term, percentage, value and limit date. As
        /// with the discounts, none of them is derived from another.
        /// </summary>
        private string _prazoBonificacao;
        public string prazoBonificacao
        {
            get { return _prazoBonificacao; }
            set { _prazoBonificacao = value; }
        }

        private string _percentualBonificacao;
        public string percentualBonificacao
        {
            get { return _percentualBonificacao; }
            set { _percentualBonificacao = value; }
        }

        private string _vlBonificacao;
        public string vlBonificacao
        {
            get { return _vlBonificacao; }
            set { _vlBonificacao = value; }
        }

        private string _dtLimiteBonificacao;
        public string dtLimiteBonificacao
        {
            get { return _dtLimiteBonificacao; }
            set { _dtLimiteBonificacao = value; }
        }

        /// <summary>
        /// The reduction amount is kept as text, like the other amounts, and is not checked against
        /// `vlNominalTitulo`.
        /// </summary>
        private string _vlAbatimento;
        public string vlAbatimento
        {
            get { return _vlAbatimento; }
            set { _vlAbatimento = value; }
        }

        /// <summary>
        /// Kept as text, with no numeric check.
        /// </summary>
        private string _vlIOF;
        public string vlIOF
        {
            get { return _vlIOF; }
            set { _vlIOF = value; }
        }

        /// <summary>
        /// Start of the `Pagador` block: name, street, number, complement, postal code and its
        /// complement, district, municipality, state, an indicator and number pair, and an
        /// electronic address. Each is its own string with no formatting applied.
        /// </summary>
        private string _nomePagador;
        public string nomePagador
        {
            get { return _nomePagador; }
            set { _nomePagador = value; }
        }

        private string _logradouroPagador;
        public string logradouroPagador
        {
            get { return _logradouroPagador; }
            set { _logradouroPagador = value; }
        }

        private string _nuLogradouroPagador;
        public string nuLogradouroPagador
        {
            get { return _nuLogradouroPagador; }
            set { _nuLogradouroPagador = value; }
        }

        private string _complementoLogradouroPagador;
        public string complementoLogradouroPagador
        {
            get { return _complementoLogradouroPagador; }
            set { _complementoLogradouroPagador = value; }
        }

        /// <summary>
        /// The postal code and its complement are separate fields. The class neither splits a full
        /// code into them nor joins them back together.
        /// </summary>
        private string _cepPagador;
        public string cepPagador
        {
            get { return _cepPagador; }
            set { _cepPagador = value; }
        }

        private string _complementoCepPagador;
        public string complementoCepPagador
        {
            get { return _complementoCepPagador; }
            set { _complementoCepPagador = value; }
        }

        private string _bairroPagador;
        public string bairroPagador
        {
            get { return _bairroPagador; }
            set { _bairroPagador = value; }
        }

        private string _municipioPagador;
        public string municipioPagador
        {
            get { return _municipioPagador; }
            set { _municipioPagador = value; }
        }

        private string _ufPagador;
        public string ufPagador
        {
            get { return _ufPagador; }
            set { _ufPagador = value; }
        }

        /// <summary>
        /// The indicator and the number are independent. The class does not check that the number
        /// matches the kind the indicator names.
        /// </summary>
        private string _cdIndCpfcnpjPagador;
        public string cdIndCpfcnpjPagador
        {
            get { return _cdIndCpfcnpjPagador; }
            set { _cdIndCpfcnpjPagador = value; }
        }

        private string _nuCpfcnpjPagador;
        public string nuCpfcnpjPagador
        {
            get { return _nuCpfcnpjPagador; }
            set { _nuCpfcnpjPagador = value; }
        }

        /// <summary>
        /// This is the last `Pagador` field. It is stored without any format check.
        /// </summary>
        private string _endEletronicoPagador;
        public string endEletronicoPagador
        {
            get { return _endEletronicoPagador; }
            set { _endEletronicoPagador = value; }
        }

        /// <summary>
        /// Start of the `SacadorAvalista` block, which repeats the `Pagador` fields one for one
        /// with its own backing fields. Copying between the two blocks is left to the caller, and a
        /// change to one block's shape is not mirrored in the other automatically.
        /// </summary>
        private string _nomeSacadorAvalista;
        public string nomeSacadorAvalista
        {
            get { return _nomeSacadorAvalista; }
            set { _nomeSacadorAvalista = value; }
        }

        private string _logradouroSacadorAvalista;
        public string logradouroSacadorAvalista
        {
            get { return _logradouroSacadorAvalista; }
            set { _logradouroSacadorAvalista = value; }
        }

        private string _nuLogradouroSacadorAvalista;
        public string nuLogradouroSacadorAvalista
        {
            get { return _nuLogradouroSacadorAvalista; }
            set { _nuLogradouroSacadorAvalista = value; }
        }

        private string _complementoLogradouroSacadorAvalista;
        public string complementoLogradouroSacadorAvalista
        {
            get { return _complementoLogradouroSacadorAvalista; }
            set { _complementoLogradouroSacadorAvalista = value; }
        }

        /// <summary>
        /// Like the `Pagador` postal code, this one is split into two independent strings.
        /// </summary>
        private string _cepSacadorAvalista;
        public string cepSacadorAvalista
        {
            get { return _cepSacadorAvalista; }
            set { _cepSacadorAvalista = value; }
        }

        private string _complementoCepSacadorAvalista;
        public string complementoCepSacadorAvalista
        {
            get { return _complementoCepSacadorAvalista; }
            set { _complementoCepSacadorAvalista = value; }
        }

        private string _bairroSacadorAvalista;
        public string bairroSacadorAvalista
        {
            get { return _bairroSacadorAvalista; }
            set { _bairroSacadorAvalista = value; }
        }

        private string _municipioSacadorAvalista;
        public string municipioSacadorAvalista
        {
            get { return _municipioSacadorAvalista; }
            set { _municipioSacadorAvalista = value; }
        }

        private string _ufSacadorAvalista;
        public string ufSacadorAvalista
        {
            get { return _ufSacadorAvalista; }
            set { _ufSacadorAvalista = value; }
        }

        /// <summary>
        /// This is an indicator and number pair with the same lack of cross-checking as the
        /// `Pagador` pair.
        /// </summary>
        private string _cdIndCpfcnpjSacadorAvalista;
        public string cdIndCpfcnpjSacadorAvalista
        {
            get { return _cdIndCpfcnpjSacadorAvalista; }
            set { _cdIndCpfcnpjSacadorAvalista = value; }
        }

        private string _nuCpfcnpjSacadorAvalista;
        public string nuCpfcnpjSacadorAvalista
        {
            get { return _nuCpfcnpjSacadorAvalista; }
            set { _nuCpfcnpjSacadorAvalista = value; }
        }

        /// <summary>
        /// Final property. Like every other one, it is null until assigned and returns exactly what
        /// was stored.
        /// </summary>
        private string _endEletronicoSacadorAvalista;
        public string endEletronicoSacadorAvalista
        {
            get { return _endEletronicoSacadorAvalista; }
            set { _endEletronicoSacadorAvalista = value; }
        }
    }
}
