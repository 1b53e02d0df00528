using System;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace CYREVIA.Mercury.Library.Class.Batch
{
    /// <summary>
    /// Armazena as informações de importação de Lote de Numeração Externa 
    /// que serão serealizadas em XML e armazernadas em disco ou banco de dados.
    /// </summary>
    public class MercuryBatchData
    {
        /// <summary>
        /// XmlSerializer needs a public parameterless constructor and settable list to rebuild this
        /// on read.
        /// </summary>
        private List<MercuryBatch> gMercuryBatchs;

        public MercuryBatchData()
        {
            // Starts empty rather than null so batches can be added straight away; an empty list
            // serialises no Batch elements.
            MercuryBatchs = new List<MercuryBatch>();
        }

        /// <summary>
        /// Contém uma coleção de lotes (Batchs).
        /// </summary>
        [XmlElement("Batch")]      
        public List<MercuryBatch> MercuryBatchs
        {
            // Each list item is written as a repeated Batch element directly under the root, with
            // no wrapping list element.
            get { return gMercuryBatchs; }
            set { gMercuryBatchs = value; }
        }
    }

    /// <summary>
    /// Armazena informação dos lotes de Numeração Externa 
    /// </summary>
    public class MercuryBatch
    {
        /// <summary>
        /// Armazena o Número do lote.
        /// </summary>  
        private int gExternalBatchCode;

        /// <summary>
        /// Armazena o número  de série inicial que faz parte do lote 
        /// para que no debug possamos acompanhar a localização 
        /// de possíveis registros quebrando a aleatoriedade.
        /// </summary>  
        private uint gInitialCardSerial;

        /// <summary>
        /// Armazena o número  de série Final que faz parte do lote.
        /// </summary> 
        private uint gFinalCardSerial;


        /// <summary>
        /// Armazena a data da thransações realizada.
        /// </summary> 
        private DateTime gRegDate;


        /// <summary>
        /// Element names are the persisted XML contract; renaming them breaks reading files or rows
        /// already stored.
        /// </summary>
        [XmlElement(ElementName = "ExternalBatchCode")]
        public int ExternalBatchCode
        {
            get { return gExternalBatchCode; }
            set { gExternalBatchCode = value; }
        }

        /// <summary>
        /// Serials are unsigned 32-bit, so values run from 0 to 4294967295 and negatives fail to
        /// deserialise.
        /// </summary>
        [XmlElement(ElementName = "InitialCardSerial")]   
        public uint InitialCardSerial
        {
            get { return gInitialCardSerial; }
            set { gInitialCardSerial = value; }
        }
        [XmlElement(ElementName = "FinalCardSerial")] 
        public uint FinalCardSerial
        {
            get { return gFinalCardSerial; }
            set { gFinalCardSerial = value; }
        }

        /// <summary>
        /// DateTime is written in XML schema format; its Kind decides whether a time zone offset is
        /// included.
        /// </summary>
        [XmlElement(ElementName = "RegDate")] 
        public DateTime RegDate
        {
            get { return gRegDate; }
            set { gRegDate = value; }
        }

    }


    /// <summary>
    /// Armazena as informações de importação de Lote de Numeração Externa 
    /// que serão serealizadas em XML e armazernadas em disco ou banco de dados.
    /// </summary>
    public class MercuryBatchCardData
    {
        /// <summary>
        /// Same pattern as MercuryBatchData: the list is created up front and serialised as
        /// repeated Card elements.
        /// </summary>
        private List<MercuryBatchCard> gMercuryBatchCards;

        public MercuryBatchCardData()
        {
            MercuryBatchCards = new List<MercuryBatchCard>();
        }

        /// <summary>
        /// Contém uma coleção de lotes (Batchs).
        /// </summary>
        [XmlElement("Card")]
        public List<MercuryBatchCard> MercuryBatchCards
        {
            get { return gMercuryBatchCards; }
            set { gMercuryBatchCards = value; }
        }
    }

    /// <summary>
    /// Armazena informação dos lotes de Numeração Externa 
    /// </summary>
    public class MercuryBatchCard
    {
        /// <summary>
        /// Armazena o Número do lote.
        /// </summary>  
        private int gExternalBatchCode;

        /// <summary>
        /// Armazena o IssuerId 
        /// </summary>  
        private int gIssuerId;

        /// <summary>
        /// Armazena o número do Desing do cartão      
        /// </summary>  
        private int gDesingId;

        /// <summary>
        /// Armazena o número do serial do cartão.
        /// </summary> 
        private uint gSerialNumber;


        /// <summary>
        /// Armazena o número Interno da ECF externa.
        /// </summary> 
        private string gInternalNumber;

        /// <summary>
        /// Armazena o tipo do cartão.
        /// </summary> 
        private string gCardType;

        [XmlElement(ElementName = "ExternalBatchCode")]
        public int ExternalBatchCode
        {
            get { return gExternalBatchCode; }
            set { gExternalBatchCode = value; }
        }

        [XmlElement(ElementName = "IssuerId")]
        public int IssuerId
        {
            get { return gIssuerId; }
            set { gIssuerId = value; }
        }

        /// <summary>
        /// The element name DesingId is the stored contract and must be kept as spelled.
        /// </summary>
        [XmlElement(ElementName = "DesingId")]
        public int DesingId
        {
            get { return gDesingId; }
            set { gDesingId = value; }
        }

        [XmlElement(ElementName = "SerialNumber")]
        public uint SerialNumber
        {
            get { return gSerialNumber; }
            set { gSerialNumber = value; }
        }

        /// <summary>
        /// Null strings are left out of the XML and read back as null, not empty.
        /// </summary>
        [XmlElement(ElementName = "InternalNumber")]
        public string InternalNumber
        {
            get { return gInternalNumber; }
            set { gInternalNumber = value; }
        }

        [XmlElement(ElementName = "CardType")]
        public string CardType
        {
            get { return gCardType; }
            set { gCardType = value; }
        }
    }
}
