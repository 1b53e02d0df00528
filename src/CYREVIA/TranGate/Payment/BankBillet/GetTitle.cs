/*
 * Carries one record as flat string properties. Each property is bound by an XmlElement attribute
 * to a child element of the same spelling, so XmlSerializer can write the object as XML or fill it
 * from XML. No property parses, checks or converts its value, so every field travels as plain
 * text, and its format is left to the code that sets or reads it. Without an XmlRoot attribute,
 * the root element is named after the class.
 */
using System;
using System.Xml.Serialization;

namespace CYREVIA.TranGate.Payment.BankBillet
{
    /// <summary>
    /// Serializable matters only to runtime serializers. XmlSerializer instead needs the public
    /// parameterless constructor that the compiler supplies because none is declared. Adding a
    /// constructor with parameters and no parameterless one would stop XmlSerializer from creating
    /// the object.
    /// </summary>
    [Serializable]
    public class GetTitle
    {
        /// <summary>
        /// Element names are matched case-sensitively, so the all-lower-case codcede must keep that
        /// exact spelling, even though neighbours such as codBanco capitalise inner letters. The
        /// attribute, not the property name, fixes the element name.
        /// </summary>
        [XmlElement("codcede")]
        public string codcede
        {
            get;
            set;
        }

        [XmlElement("codBanco")]
        public string codBanco
        {
            get;
            set;
        }

        [XmlElement("codConv")]
        public string codConv
        {
            get;
            set;
        }

        /// <summary>
        /// Like every property here it is a plain string, so no format is enforced: assigned text
        /// is written unchanged, and text that is read is stored unchanged.
        /// </summary>
        [XmlElement("dtNsu")]
        public string dtNsu
        {
            get;
            set;
        }

        [XmlElement("estacao")]
        public string estacao
        {
            get;
            set;
        }

        /// <summary>
        /// A null property produces no element when serialized, because XmlElement without
        /// IsNullable skips nulls. An empty string produces an empty element. On reading, an absent
        /// element leaves the property null.
        /// </summary>
        [XmlElement("nsu")]
        public string nsu
        {
            get;
            set;
        }

        [XmlElement("bairro")]
        public string bairro
        {
            get;
            set;
        }

        [XmlElement("cep")]
        public string cep
        {
            get;
            set;
        }

        [XmlElement("cidade")]
        public string cidade
        {
            get;
            set;
        }

        [XmlElement("ender")]
        public string ender
        {
            get;
            set;
        }

        [XmlElement("nome")]
        public string nome
        {
            get;
            set;
        }

        [XmlElement("numDoc")]
        public string numDoc
        {
            get;
            set;
        }

        [XmlElement("tpDoc")]
        public string tpDoc
        {
            get;
            set;
        }

        [XmlElement("uf")]
        public string uf
        {
            get;
            set;
        }

        [XmlElement("situacao")]
        public string situacao
        {
            get;
            set;
        }

        [XmlElement("descricaoErro")]
        public string descricaoErro
        {
            get;
            set;
        }

        [XmlElement("aceito")]
        public string aceito
        {
            get;
            set;
        }

        [XmlElement("cdBarra")]
        public string cdBarra
        {
            get;
            set;
        }

        /// <summary>
        /// codPartilha1 to codPartilha4 and vlPartilha1 to vlPartilha4 are eight independent
        /// properties. Nothing here links a code to a value or requires them to be filled together,
        /// so each one is written or omitted on its own.
        /// </summary>
        [XmlElement("codPartilha1")]
        public string codPartilha1
        {
            get;
            set;
        }

        [XmlElement("codPartilha2")]
        public string codPartilha2
        {
            get;
            set;
        }

        [XmlElement("codPartilha3")]
        public string codPartilha3
        {
            get;
            set;
        }

        [XmlElement("codPartilha4")]
        public string codPartilha4
        {
            get;
            set;
        }

        [XmlElement("dtEmissao")]
        public string dtEmissao
        {
            get;
            set;
        }

        [XmlElement("dtEntr")]
        public string dtEntr
        {
            get;
            set;
        }

        /// <summary>
        /// dtLimiDesc, dtLimiDesc2 and dtLimiDesc3 are three separate elements, and the first has
        /// no numeric suffix. vlDesc, vlDesc2 and vlDesc3 follow the same pattern, so element names
        /// built from an index would need no suffix for the first.
        /// </summary>
        [XmlElement("dtLimiDesc")]
        public string dtLimiDesc
        {
            get;
            set;
        }

        [XmlElement("dtLimiDesc2")]
        public string dtLimiDesc2
        {
            get;
            set;
        }

        [XmlElement("dtLimiDesc3")]
        public string dtLimiDesc3
        {
            get;
            set;
        }

        [XmlElement("dtVencto")]
        public string dtVencto
        {
            get;
            set;
        }

        [XmlElement("especie")]
        public string especie
        {
            get;
            set;
        }

        [XmlElement("linDig")]
        public string linDig
        {
            get;
            set;
        }

        [XmlElement("mensagem")]
        public string mensagem
        {
            get;
            set;
        }

        [XmlElement("nomeAvalista")]
        public string nomeAvalista
        {
            get;
            set;
        }

        [XmlElement("nossoNumero")]
        public string nossoNumero
        {
            get;
            set;
        }

        [XmlElement("numDocAvalista")]
        public string numDocAvalista
        {
            get;
            set;
        }

        /// <summary>
        /// Text such as a value with a comma or a dot as separator passes through exactly as given,
        /// because XmlSerializer applies no culture formatting to string properties.
        /// </summary>
        [XmlElement("pcIof")]
        public string pcIof
        {
            get;
            set;
        }

        [XmlElement("pcJuro")]
        public string pcJuro
        {
            get;
            set;
        }

        [XmlElement("pcMulta")]
        public string pcMulta
        {
            get;
            set;
        }

        [XmlElement("qtDiasBaixa")]
        public string qtDiasBaixa
        {
            get;
            set;
        }

        [XmlElement("qtDiasMulta")]
        public string qtDiasMulta
        {
            get;
            set;
        }

        [XmlElement("qtDiasProtesto")]
        public string qtDiasProtesto
        {
            get;
            set;
        }

        [XmlElement("qtdParciais")]
        public string qtdParciais
        {
            get;
            set;
        }

        [XmlElement("seuNumero")]
        public string seuNumero
        {
            get;
            set;
        }

        [XmlElement("tipoPagto")]
        public string tipoPagto
        {
            get;
            set;
        }

        [XmlElement("tipoValor")]
        public string tipoValor
        {
            get;
            set;
        }

        [XmlElement("tpDesc")]
        public string tpDesc
        {
            get;
            set;
        }

        [XmlElement("tpDocAvalista")]
        public string tpDocAvalista
        {
            get;
            set;
        }

        [XmlElement("tpProtesto")]
        public string tpProtesto
        {
            get;
            set;
        }

        [XmlElement("valorMaximo")]
        public string valorMaximo
        {
            get;
            set;
        }

        [XmlElement("valorMinimo")]
        public string valorMinimo
        {
            get;
            set;
        }

        [XmlElement("vlAbatimento")]
        public string vlAbatimento
        {
            get;
            set;
        }

        [XmlElement("vlDesc")]
        public string vlDesc
        {
            get;
            set;
        }

        [XmlElement("vlDesc2")]
        public string vlDesc2
        {
            get;
            set;
        }

        [XmlElement("vlDesc3")]
        public string vlDesc3
        {
            get;
            set;
        }

        [XmlElement("vlNominal")]
        public string vlNominal
        {
            get;
            set;
        }

        [XmlElement("vlPartilha1")]
        public string vlPartilha1
        {
            get;
            set;
        }

        [XmlElement("vlPartilha2")]
        public string vlPartilha2
        {
            get;
            set;
        }

        [XmlElement("vlPartilha3")]
        public string vlPartilha3
        {
            get;
            set;
        }

        [XmlElement("vlPartilha4")]
        public string vlPartilha4
        {
            get;
            set;
        }

        /// <summary>
        /// Because it is declared last, in practice it is written as the final child element.
        /// XmlSerializer writes elements in the order the properties are declared, so moving a
        /// property changes the layout of the produced XML.
        /// </summary>
        [XmlElement("tpAmbiente")]
        public string tpAmbiente
        {
            get;
            set;
        }
    }
}
