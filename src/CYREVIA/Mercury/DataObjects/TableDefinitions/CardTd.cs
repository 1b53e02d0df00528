/*
 * Maps the Cards table to static DataField objects, one per column, each holding a column name and
 * a DataFieldType and exposed through a getter-only property. Identifiers, serial numbers, sizes
 * and versions are typed Integer. Codes, statuses and the registration user are String, and
 * CRD_REGDATE is the one DateTime field. The class ends with a three-column key list built
 * directly from the private fields.
 */
using System;
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class CardTd
    {
        public static string TableName { get { return "Cards"; } }

        private static DataField gISS_ID = new DataField("ISS_ID", DataFieldType.Integer);
        public static DataField _ISS_ID { get { return gISS_ID; } }

        private static DataField gCD_ID = new DataField("CD_ID", DataFieldType.Integer);
        public static DataField _CD_ID { get { return gCD_ID; } }

        /// <summary>
        /// Typed Integer, like ISS_ID and CD_ID, the other two columns of the key at the end of the
        /// class.
        /// </summary>
        private static DataField gCRD_SNR = new DataField("CRD_SNR", DataFieldType.Integer);
        public static DataField _CRD_SNR { get { return gCRD_SNR; } }

        private static DataField gCRD_CODE = new DataField("CRD_CODE", DataFieldType.String);
        public static DataField _CRD_CODE { get { return gCRD_CODE; } }

        private static DataField gDC_CODE = new DataField("DC_CODE", DataFieldType.Integer);
        public static DataField _DC_CODE { get { return gDC_CODE; } }

        /// <summary>
        /// Both this field and _CTY_ID map to the column CTY_ID. Either name can be used, but the
        /// two fields are separate DataField instances.
        /// </summary>
        private static DataField gCTY_IDIPTNBR = new DataField("CTY_ID", DataFieldType.Integer);
        public static DataField _CTY_IDIPTNBR { get { return gCTY_IDIPTNBR; } }

        private static DataField gCRD_CHKDG = new DataField("CRD_CHKDG", DataFieldType.Integer);
        public static DataField _CRD_CHKDG { get { return gCRD_CHKDG; } }

        private static DataField gCRD_INTSNR = new DataField("CRD_INTSNR", DataFieldType.Integer);
        public static DataField _CRD_INTSNR { get { return gCRD_INTSNR; } }

        private static DataField gCRD_SIZE = new DataField("CRD_SIZE", DataFieldType.Integer);
        public static DataField _CRD_SIZE { get { return gCRD_SIZE; } }

        private static DataField gCRD_TYPE = new DataField("CRD_TYPE", DataFieldType.Integer);
        public static DataField _CRD_TYPE { get { return gCRD_TYPE; } }

        private static DataField gTAG_TYPE = new DataField("TAG_TYPE", DataFieldType.Integer);
        public static DataField _TAG_TYPE { get { return gTAG_TYPE; } }

        /// <summary>
        /// This is the second DataField for the column CTY_ID, declared after _CTY_IDIPTNBR with
        /// the same Integer type, so the two differ only as instances.
        /// </summary>
        private static DataField gCTY_ID = new DataField("CTY_ID", DataFieldType.Integer);
        public static DataField _CTY_ID { get { return gCTY_ID; } }

        private static DataField gCRD_VERSION = new DataField("CRD_VERSION", DataFieldType.Integer);
        public static DataField _CRD_VERSION { get { return gCRD_VERSION; } }

        private static DataField gCRD_LOTE = new DataField("CRD_LOTE", DataFieldType.Integer);
        public static DataField _CRD_LOTE { get { return gCRD_LOTE; } }

        /// <summary>
        /// CRD_UPDATESTATUS and CRD_STATUS are typed String, so their values are text codes and not
        /// numbers.
        /// </summary>
        private static DataField gCRD_UPDATESTATUS = new DataField("CRD_UPDATESTATUS", DataFieldType.String);
        public static DataField _CRD_UPDATESTATUS { get { return gCRD_UPDATESTATUS; } }

        private static DataField gCRD_CERTIFICATE = new DataField("CRD_CERTIFICATE", DataFieldType.Integer);
        public static DataField _CRD_CERTIFICATE { get { return gCRD_CERTIFICATE; } }

        private static DataField gCRD_STATUS = new DataField("CRD_STATUS", DataFieldType.String);
        public static DataField _CRD_STATUS { get { return gCRD_STATUS; } }

        private static DataField gCRD_REGDATE = new DataField("CRD_REGDATE", DataFieldType.DateTime);
        public static DataField _CRD_REGDATE { get { return gCRD_REGDATE; } }

        private static DataField gCRD_REGUSER = new DataField("CRD_REGUSER", DataFieldType.String);
        public static DataField _CRD_REGUSER { get { return gCRD_REGUSER; } }

        /// <summary>
        /// CI_ID, CTE_ID and USR_ID are typed String, unlike ISS_ID, CD_ID and CTY_ID, which are
        /// Integer. Despite the shared ID suffix, the two groups carry different DataFieldType
        /// values.
        /// </summary>
        private static DataField gCI_ID = new DataField("CI_ID", DataFieldType.String);
        public static DataField _CI_ID { get { return gCI_ID; } }

        private static DataField gCTE_ID = new DataField("CTE_ID", DataFieldType.String);
        public static DataField _CTE_ID { get { return gCTE_ID; } }

        private static DataField gUSR_ID = new DataField("USR_ID", DataFieldType.String);
        public static DataField _USR_ID { get { return gUSR_ID; } }

        // Campo incluído para recuperar o CD_ID do PRODUTO FISICO caso o CD_ID do PRODUTO VIRTUAL esteja sendo utilizando na Consulta
        private static DataField gCD_ID_SOURCE = new DataField("CD_ID_SOURCE", DataFieldType.Integer);
        /// <summary>
        /// Typed Integer like CD_ID, so a value taken from it has the same type as the CD_ID it
        /// stands in for. It is not one of the key fields.
        /// </summary>
        public static DataField _CD_ID_SOURCE { get { return gCD_ID_SOURCE; } }

        /// <summary>
        /// The key is composite: issuer, card definition and serial number. All three are needed to
        /// identify a single card.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField> { gISS_ID, gCD_ID, gCRD_SNR };
        /// <summary>
        /// The list holds the private g fields rather than the properties. This works because
        /// static initializers run in declaration order and all three are declared above. Each read
        /// returns the same List instance.
        /// </summary>
        public static List<DataField> PKFields { get { return _PKFields; } }
    }
}
