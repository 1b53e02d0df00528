/*
 * Maps the DOCUMENTPROTOCOL table, alias DOCP, to eight static DataField descriptors with
 * read-only accessors. TableFields lists seven of them, ending with the Binary-typed DOCP_RPT, and
 * omits FL_UPDONLYSTATUS. PKFields names DOCP_ID. All descriptors and lists are created once, in
 * textual order, when the class is first touched, and every caller shares them.
 */
using System;
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    /// <summary>
    /// Classe que representa o mapeamento da tabela (CodOrigamTransformedFormatName)
    /// </summary>
    public static class DocumentProtocolTd
    {
        /// <summary>
        /// Retorna o nome original da tabela no banco (CodOrigamNativeName)
        /// </summary>
        public static String TableName
        {
            get
            {
                return "DOCUMENTPROTOCOL";
            }
        }

        /// <summary>
        /// Retorna a sigla da tabela (CodOrigamTransformedFormatAlias)
        /// </summary>
        public static String TableAlias
        {
            get
            {
                return "DOCP";
            }
        }

        /// <summary>
        /// Key column, first in TableFields and sole member of PKFields.
        /// </summary>
        private static DataField gDOCP_ID = new DataField("DOCP_ID", DataFieldType.Number );
        public static DataField _DOCP_ID
        {
            get
            {
                return gDOCP_ID;
            }
        }

        /// <summary>
        /// CD_ID here and DOCPT_ID below are Number columns named with other prefixes. DOCPT_ID has
        /// the same name and type as a descriptor in DocumentProtocolTypeStatusTd but is a separate
        /// object.
        /// </summary>
        private static DataField gCD_ID = new DataField("CD_ID", DataFieldType.Number );
        public static DataField _CD_ID
        {
            get
            {
                return gCD_ID;
            }
        }

        private static DataField gDOCP_REGDATE = new DataField("DOCP_REGDATE", DataFieldType.Date );
        public static DataField _DOCP_REGDATE
        {
            get
            {
                return gDOCP_REGDATE;
            }
        }

        private static DataField gDOCP_REGUSER = new DataField("DOCP_REGUSER", DataFieldType.String );
        public static DataField _DOCP_REGUSER
        {
            get
            {
                return gDOCP_REGUSER;
            }
        }

        private static DataField gDOCPT_ID = new DataField("DOCPT_ID", DataFieldType.Number );
        public static DataField _DOCPT_ID
        {
            get
            {
                return gDOCPT_ID;
            }
        }

        private static DataField gDOCP_STATUS = new DataField("DOCP_STATUS", DataFieldType.String );
        public static DataField _DOCP_STATUS
        {
            get
            {
                return gDOCP_STATUS;
            }
        }

        /// <summary>
        /// The only Binary descriptor in this class. It is included in TableFields, so code walking
        /// that list meets a Binary column at its last position, index 6.
        /// </summary>
        private static DataField gDOCP_RPT = new DataField("DOCP_RPT", DataFieldType.Binary );
        public static DataField _DOCP_RPT
        {
            get
            {
                return gDOCP_RPT;
            }
        }

        /// <summary>
        /// Kept out of both lists, so it is reachable only through _FL_UPDONLYSTATUS.
        /// </summary>
        private static DataField gFL_UPDONLYSTATUS = new DataField("FL_UPDONLYSTATUS", DataFieldType.Number );
        public static DataField _FL_UPDONLYSTATUS
        {
            get
            {
                return gFL_UPDONLYSTATUS;
            }
        }

        /// <summary>
        /// Must follow the seven fields it names, or static initialization would put nulls in it.
        /// Order runs DOCP_ID, CD_ID, DOCP_REGDATE, DOCP_REGUSER, DOCPT_ID, DOCP_STATUS, DOCP_RPT.
        /// </summary>
        private static List<DataField> gTableFields = new List<DataField>() {
        gDOCP_ID,gCD_ID,gDOCP_REGDATE,gDOCP_REGUSER,gDOCPT_ID,gDOCP_STATUS,gDOCP_RPT };
        ///<Summary>
        ///Retorna lista dos campos desta tabela
        ///</Summary>
        public static List<DataField> TableFields
        {
            // Returns the shared list, not a copy.
            get
            {
                return gTableFields;
            }
        }

        /// <summary>
        /// readonly fixes the reference only. The one-element list can still be altered through
        /// PKFields.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>() {
        gDOCP_ID };
        ///<Summary>
        ///Retorna lista dos campos de chave primaria desta tabela
        ///</Summary>
        public static List<DataField> PKFields
        {
            get
            {
                return _PKFields;
            }
        }
    }
}
