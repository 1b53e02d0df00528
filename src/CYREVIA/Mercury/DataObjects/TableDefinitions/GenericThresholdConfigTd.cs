/*
 * Maps GENERICTHRESHOLDCONFIG, alias GTC, to eleven static DataField descriptors and lists all
 * eleven in TableFields in declaration order. PKFields holds GTC_ID. The nested ValueTypes enum
 * gives two named constants with explicit numbers, and nothing in this class ties them to a
 * column. Every descriptor and list is created once, in textual order, and shared by all callers.
 */
using System;
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    /// <summary>
    /// Classe que representa o mapeamento da tabela (CodOrigamTransformedFormatName)
    /// </summary>
    public static class GenericThresholdConfigTd
    {
        /// <summary>
        /// Retorna o nome original da tabela no banco (CodOrigamNativeName)
        /// </summary>
        public static String TableName
        {
            get
            {
                return "GENERICTHRESHOLDCONFIG";
            }
        }

        /// <summary>
        /// Retorna a sigla da tabela (CodOrigamTransformedFormatAlias)
        /// </summary>
        public static String TableAlias
        {
            get
            {
                return "GTC";
            }
        }

        /// <summary>
        /// Key column, index 0 in TableFields and the only PKFields entry.
        /// </summary>
        private static DataField gGTC_ID = new DataField("GTC_ID", DataFieldType.Number );
        public static DataField _GTC_ID
        {
            get
            {
                return gGTC_ID;
            }
        }

        private static DataField gGTC_WARNINGEMAILS = new DataField("GTC_WARNINGEMAILS", DataFieldType.String );
        public static DataField _GTC_WARNINGEMAILS
        {
            get
            {
                return gGTC_WARNINGEMAILS;
            }
        }

        /// <summary>
        /// Critical and warning threshold values are separate Number descriptors declared apart,
        /// critical here and warning two entries later. TableFields keeps that declaration order,
        /// so they sit at indexes 2 and 4.
        /// </summary>
        private static DataField gGTC_CRITICALTHRESHOLDVALUE = new DataField("GTC_CRITICALTHRESHOLDVALUE", DataFieldType.Number );
        public static DataField _GTC_CRITICALTHRESHOLDVALUE
        {
            get
            {
                return gGTC_CRITICALTHRESHOLDVALUE;
            }
        }

        private static DataField gGTC_REFRESHTIME = new DataField("GTC_REFRESHTIME", DataFieldType.Number );
        public static DataField _GTC_REFRESHTIME
        {
            get
            {
                return gGTC_REFRESHTIME;
            }
        }

        private static DataField gGTC_WARNINGTHRESHOLDVALUE = new DataField("GTC_WARNINGTHRESHOLDVALUE", DataFieldType.Number );
        public static DataField _GTC_WARNINGTHRESHOLDVALUE
        {
            get
            {
                return gGTC_WARNINGTHRESHOLDVALUE;
            }
        }

        /// <summary>
        /// Typed String, while ValueTypes below is an int-backed enum. This class performs no
        /// conversion between the two.
        /// </summary>
        private static DataField gGTC_THRESHOLDVALUETYPE = new DataField("GTC_THRESHOLDVALUETYPE", DataFieldType.String );
        public static DataField _GTC_THRESHOLDVALUETYPE
        {
            get
            {
                return gGTC_THRESHOLDVALUETYPE;
            }
        }

        private static DataField gGTC_REGUSER = new DataField("GTC_REGUSER", DataFieldType.String );
        public static DataField _GTC_REGUSER
        {
            get
            {
                return gGTC_REGUSER;
            }
        }

        private static DataField gGTC_CRITICALEMAILS = new DataField("GTC_CRITICALEMAILS", DataFieldType.String );
        public static DataField _GTC_CRITICALEMAILS
        {
            get
            {
                return gGTC_CRITICALEMAILS;
            }
        }

        private static DataField gGTC_STATUS = new DataField("GTC_STATUS", DataFieldType.String );
        public static DataField _GTC_STATUS
        {
            get
            {
                return gGTC_STATUS;
            }
        }

        /// <summary>
        /// Same name and Number type as the key descriptor in GenericThresholdTypesTd, but a
        /// separate object created here.
        /// </summary>
        private static DataField gGTT_ID = new DataField("GTT_ID", DataFieldType.Number );
        public static DataField _GTT_ID
        {
            get
            {
                return gGTT_ID;
            }
        }

        private static DataField gGTC_REGDATE = new DataField("GTC_REGDATE", DataFieldType.Date );
        public static DataField _GTC_REGDATE
        {
            get
            {
                return gGTC_REGDATE;
            }
        }

        /// <summary>
        /// Every declared descriptor is included, eleven entries from GTC_ID at index 0 to
        /// GTC_REGDATE at index 10. It must stay below them all so static initialization finds them
        /// already assigned.
        /// </summary>
        private static List<DataField> gTableFields = new List<DataField>() {
        gGTC_ID,gGTC_WARNINGEMAILS,gGTC_CRITICALTHRESHOLDVALUE,gGTC_REFRESHTIME,gGTC_WARNINGTHRESHOLDVALUE,gGTC_THRESHOLDVALUETYPE,gGTC_REGUSER,gGTC_CRITICALEMAILS,gGTC_STATUS,gGTT_ID,gGTC_REGDATE };
        ///<Summary>
        ///Retorna lista dos campos desta tabela
        ///</Summary>
        public static List<DataField> TableFields
        {
            // Returns the shared list itself, not a copy.
            get
            {
                return gTableFields;
            }
        }

        /// <summary>
        /// readonly stops reassignment only. The single-element list can still be modified through
        /// PKFields.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>() {
        gGTC_ID };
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

        /// <summary>
        /// Explicit values keep each member's number fixed even if members are reordered:
        /// (int)ValueTypes.Absolute is 65 and (int)ValueTypes.Percent is 80. Casting any other int
        /// to ValueTypes still succeeds but yields an unnamed value, and default(ValueTypes) is 0,
        /// which matches neither member.
        /// </summary>
        public enum ValueTypes
        {
            Absolute = 65,
            Percent = 80,
        }
    }
}
