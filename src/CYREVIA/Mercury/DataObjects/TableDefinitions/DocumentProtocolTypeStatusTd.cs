/*
 * Maps DOCUMENTPROTOCOLTYPESTATUS, alias DOCPTS, to eight static DataField descriptors with
 * read-only accessors. TableFields collects six of them, from DOCPTS_ID to DOCPTS_REGUSER.
 * FL_UPDONLYSTATUS and NOT_DOCPTS_ID are reachable only through their own properties. PKFields is
 * DOCPTS_ID alone. Each descriptor and list is created once and shared.
 */
using System;
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    /// <summary>
    /// Classe que representa o mapeamento da tabela (CodOrigamTransformedFormatName)
    /// </summary>
    public static class DocumentProtocolTypeStatusTd
    {
        /// <summary>
        /// Retorna o nome original da tabela no banco (CodOrigamNativeName)
        /// </summary>
        public static String TableName
        {
            get
            {
                return "DOCUMENTPROTOCOLTYPESTATUS";
            }
        }

        /// <summary>
        /// Retorna a sigla da tabela (CodOrigamTransformedFormatAlias)
        /// </summary>
        public static String TableAlias
        {
            get
            {
                return "DOCPTS";
            }
        }

        /// <summary>
        /// Key column, first in TableFields and the only PKFields entry.
        /// </summary>
        private static DataField gDOCPTS_ID = new DataField("DOCPTS_ID", DataFieldType.Number );
        public static DataField _DOCPTS_ID
        {
            get
            {
                return gDOCPTS_ID;
            }
        }

        /// <summary>
        /// Same name and Number type as a descriptor in DocumentProtocolTd, as a distinct object.
        /// Here it is an ordinary field, not part of the key.
        /// </summary>
        private static DataField gDOCPT_ID = new DataField("DOCPT_ID", DataFieldType.Number );
        public static DataField _DOCPT_ID
        {
            get
            {
                return gDOCPT_ID;
            }
        }

        private static DataField gDOCPTS_STATUS = new DataField("DOCPTS_STATUS", DataFieldType.String );
        public static DataField _DOCPTS_STATUS
        {
            get
            {
                return gDOCPTS_STATUS;
            }
        }

        /// <summary>
        /// A second String status column beside DOCPTS_STATUS. Both are in TableFields, at indexes
        /// 2 and 3.
        /// </summary>
        private static DataField gDOCPTS_CARDSTATUS = new DataField("DOCPTS_CARDSTATUS", DataFieldType.String );
        public static DataField _DOCPTS_CARDSTATUS
        {
            get
            {
                return gDOCPTS_CARDSTATUS;
            }
        }

        private static DataField gDOCPTS_REGDATE = new DataField("DOCPTS_REGDATE", DataFieldType.Date );
        public static DataField _DOCPTS_REGDATE
        {
            get
            {
                return gDOCPTS_REGDATE;
            }
        }

        private static DataField gDOCPTS_REGUSER = new DataField("DOCPTS_REGUSER", DataFieldType.String );
        public static DataField _DOCPTS_REGUSER
        {
            get
            {
                return gDOCPTS_REGUSER;
            }
        }

        /// <summary>
        /// Outside TableFields and PKFields, so list-driven code skips it.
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
        /// Like FL_UPDONLYSTATUS, this Number descriptor belongs to neither list and can only be
        /// reached through _NOT_DOCPTS_ID.
        /// </summary>
        private static DataField gNOT_DOCPTS_ID = new DataField("NOT_DOCPTS_ID", DataFieldType.Number );
        public static DataField _NOT_DOCPTS_ID
        {
            get
            {
                return gNOT_DOCPTS_ID;
            }
        }

        /// <summary>
        /// Must come after the six fields it names, since static initializers run in textual order
        /// and earlier placement would store nulls. Six entries, indexes 0 to 5.
        /// </summary>
        private static List<DataField> gTableFields = new List<DataField>() {
        gDOCPTS_ID,gDOCPT_ID,gDOCPTS_STATUS,gDOCPTS_CARDSTATUS,gDOCPTS_REGDATE,gDOCPTS_REGUSER };
        ///<Summary>
        ///Retorna lista dos campos desta tabela
        ///</Summary>
        public static List<DataField> TableFields
        {
            // Hands back the shared list, so changes made through it are seen everywhere.
            get
            {
                return gTableFields;
            }
        }

        /// <summary>
        /// readonly guards the field reference, not the contents of this one-element list.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>() {
        gDOCPTS_ID };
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
