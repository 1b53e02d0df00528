/*
 * Plain string-only data holders for one bank billet registration call. The outer class carries
 * the values sent, and the nested SantanderReturn carries the values read back, repeating most
 * request fields alongside result fields such as situacao, descricaoErro and cdBarra. No field is
 * parsed or checked here, so dates, amounts and codes must already be in the text form the
 * receiving side expects when they are set. Under XmlSerializer two request properties become
 * attributes and the rest become child elements named after each property.
 */
using System;
using System.Xml.Serialization;

namespace CYREVIA.TranGate.Payment.BankBillet
{
    /// <summary>
    /// XmlSerializer does not need this attribute. It relies on the implicit public parameterless
    /// constructor and the public read-write properties.
    /// </summary>
    [Serializable]
    public class BankBilletSantanderRequest
    {
        /// <summary>
        /// No XML mapping attribute is on ticket, so XmlSerializer writes it as an element named
        /// ticket. The same holds for every property below that has no attribute.
        /// </summary>
        public string ticket { get; set; }
        /// <summary>
        /// XmlSerializer writes this property as an attribute of the root element under the name
        /// given here, not as a tpDoc element, so the name in code and in the XML differ. A null
        /// value leaves the attribute out.
        /// </summary>
        [XmlAttribute("CONVENIO.COD-BANCO")]
        public string tpDoc { get; set; }
        /// <summary>
        /// numDoc likewise goes out as the PAGADOR.NUM-DOC attribute. When XML is read, it is
        /// filled only from that attribute, not from a numDoc element.
        /// </summary>
        [XmlAttribute("PAGADOR.NUM-DOC")]
        public string numDoc { get; set; }
        public string codBanco { get; set; }
        public string codConv { get; set; }
        public string dtEmissao { get; set; }
        public string dtVencto { get; set; }
        /// <summary>
        /// Amounts and percentages such as this one, pcMulta and pcJuro are plain strings. Whoever
        /// fills them decides the decimal separator, padding and precision, since nothing here
        /// converts a number.
        /// </summary>
        public string vlNominal { get; set; }
        public string especie { get; set; }
        public string nome { get; set; }
        public string ender { get; set; }
        public string bairro { get; set; }
        public string cidade { get; set; }
        public string uf { get; set; }
        public string cep { get; set; }
        public string nossoNumero { get; set; }
        public string seuNumero { get; set; }
        public string tipoPagto { get; set; }
        public string qtdParciais { get; set; }
        public string pcMulta { get; set; }
        public string qtDiasMulta { get; set; }
        public string pcJuro { get; set; }
        public string tpDesc { get; set; }
        public string vlDesc { get; set; }
        public string dtLimiDesc { get; set; }
        public string vlDesc2 { get; set; }
        public string dtLimiDesc2 { get; set; }
        public string vlDesc3 { get; set; }
        public string dtLimiDesc3 { get; set; }
        public string vlAbatimento { get; set; }
        public string tpProtesto { get; set; }
        public string qtDiasProtesto { get; set; }
        public string qtDiasBaixa { get; set; }
        public string tpDocAvalista { get; set; }
        public string numDocAvalista { get; set; }
        public string nomeAvalista { get; set; }
        public string tipoValor { get; set; }
        public string valorMinimo { get; set; }
        public string valorMaximo { get; set; }
        /// <summary>
        /// The four pairs are numbered 1 to 4 here, but SantanderReturn names its first code
        /// codPartilha. Copying between the two types by matching property names therefore skips
        /// that one value.
        /// </summary>
        public string codPartilha1 { get; set; }
        public string vlPartilha1 { get; set; }
        public string codPartilha2 { get; set; }
        public string vlPartilha2 { get; set; }
        public string codPartilha3 { get; set; }
        public string vlPartilha3 { get; set; }
        public string codPartilha4 { get; set; }
        public string vlPartilha4 { get; set; }
        public string mensagem { get; set; }
        /// <summary>
        /// SantanderReturn also holds this field and the next three. expiracao and sistema have no
        /// counterpart there.
        /// </summary>
        public string tpAmbiente { get; set; }
        public string nsu { get; set; }
        public string dtNsu { get; set; }
        public string estacao { get; set; }
        public string expiracao { get; set; }
        public string sistema { get; set; }

        /// <summary>
        /// A nested type declaration adds no member to the outer instance, so serializing a request
        /// never includes it. It is handled as a separate type and carries no XML attributes, so
        /// its tpDoc and numDoc map to elements rather than attributes.
        /// </summary>
        public class SantanderReturn
        {
            public string ticket { get; set; }
            public string consultaTitulo { get; set; }
            public string nsu { get; set; }
            public string dtNsu { get; set; }
            public string tpAmbiente { get; set; }
            public string estacao { get; set; }
            /// <summary>
            /// situacao, descricaoErro and retCode hold the outcome only as text. Interpreting them
            /// is left to the caller.
            /// </summary>
            public string situacao { get; set; }
            public string descricaoErro { get; set; }
            public string cdBarra { get; set; }
            public string linDig { get; set; }
            public string dtEntr { get; set; }
            public string aceito { get; set; }
            public string retCode { get; set; }
            public string tpDoc { get; set; }
            public string numDoc { get; set; }
            public string codBanco { get; set; }
            public string codConv { get; set; }
            public string dtEmissao { get; set; }
            public string dtVencto { get; set; }
            public string vlNominal { get; set; }
            public string especie { get; set; }
            public string nome { get; set; }
            public string ender { get; set; }
            public string bairro { get; set; }
            public string cidade { get; set; }
            public string uf { get; set; }
            public string cep { get; set; }
            public string nossoNumero { get; set; }
            public string seuNumero { get; set; }
            public string tipoPagto { get; set; }
            public string qtdParciais { get; set; }
            public string pcMulta { get; set; }
            public string qtDiasMulta { get; set; }
            public string pcJuro { get; set; }
            public string tpDesc { get; set; }
            public string vlDesc { get; set; }
            public string dtLimiDesc { get; set; }
            public string vlDesc2 { get; set; }
            public string dtLimiDesc2 { get; set; }
            public string vlDesc3 { get; set; }
            public string dtLimiDesc3 { get; set; }
            public string vlAbatimento { get; set; }
            public string tpProtesto { get; set; }
            public string qtDiasProtesto { get; set; }
            public string qtDiasBaixa { get; set; }
            public string tpDocAvalista { get; set; }
            public string numDocAvalista { get; set; }
            public string nomeAvalista { get; set; }
            public string tipoValor { get; set; }
            public string valorMinimo { get; set; }
            public string valorMaximo { get; set; }
            /// <summary>
            /// This name lacks the 1 suffix used by the request's codPartilha1, while the later
            /// pairs match by name.
            /// </summary>
            public string codPartilha { get; set; }
            public string vlPartilha1 { get; set; }
            public string codPartilha2 { get; set; }
            public string vlPartilha2 { get; set; }
            public string codPartilha3 { get; set; }
            public string vlPartilha3 { get; set; }
            public string codPartilha4 { get; set; }
            public string vlPartilha4 { get; set; }
            public string mensagem { get; set; }
        }
    }
}
