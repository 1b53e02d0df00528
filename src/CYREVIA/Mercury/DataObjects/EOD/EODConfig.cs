using System;
using System.Xml.Serialization;

namespace CYREVIA.Mercury.DataObjects.EOD
{
    /// <summary>
    /// Settings read with XmlSerializer from a root element named configuration. Any element
    /// missing from the XML leaves its field at the type default: 0, false or null.
    /// </summary>
    [Serializable]
    [XmlRoot("configuration")]
    public class EODConfig
    {
        /// <summary>
        /// Número máximo de threads que terão instancias por base;
        /// </summary>
        [XmlElement("MAXTHREADS")]
        public int MaxThreads;

        /// <summary>
        /// Timeout para execução de threads. Valor em milesegundos.
        /// </summary>
        [XmlElement("THREADTIMEOUT")]
        public int ThreadTimeout;

        /// <summary>
        /// Chave para criptografia de strings
        /// </summary>
        [XmlElement("CRYPTKEY")]
        public string CryptKey;

        /// <summary>
        /// Indica se deve ser gerado arquivo com status da execução.
        /// </summary>
        [XmlElement("STATUSBINARYENABLED")]
        public bool StatusBinaryEnabled;

        /// <summary>
        /// Nome do arquivo de status que será gerado.
        /// </summary>
        [XmlElement("STATUSBINARYFILENAME")]
        public string StatusBinaryFileName;

        /// <summary>
        /// Diretório onde o arquivo de status será gerado.
        /// </summary>
        [XmlElement("STATUSBINARYPATHDEFAULT")]
        public string StatusBinaryPathDefault;
    }
}
