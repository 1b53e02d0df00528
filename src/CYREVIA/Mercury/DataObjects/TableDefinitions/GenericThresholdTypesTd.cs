/*
 * Maps GENERICTHRESHOLDTYPES, alias GTT, to five static DataField descriptors. All five appear in
 * TableFields, and GTT_ID is the one-column primary key. The nested ThresholdTypes enum assigns
 * six members the consecutive values 1 through 6. Descriptors and lists are created once and
 * shared by every caller.
 */
using System;
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    /// <summary>
    /// Classe que representa o mapeamento da tabela (CodOrigamTransformedFormatName)
    /// </summary>
    public static class GenericThresholdTypesTd
    {
        /// <summary>
        /// Retorna o nome original da tabela no banco (CodOrigamNativeName)
        /// </summary>
        public static String TableName
        {
            get
            {
                return "GENERICTHRESHOLDTYPES";
            }
        }

        /// <summary>
        /// Retorna a sigla da tabela (CodOrigamTransformedFormatAlias)
        /// </summary>
        public static String TableAlias
        {
            get
            {
                return "GTT";
            }
        }

        /// <summary>
        /// Key column, first in TableFields and sole PKFields entry.
        /// </summary>
        private static DataField gGTT_ID = new DataField("GTT_ID", DataFieldType.Number );
        public static DataField _GTT_ID
        {
            get
            {
                return gGTT_ID;
            }
        }

        private static DataField gGTT_REGDATE = new DataField("GTT_REGDATE", DataFieldType.Date );
        public static DataField _GTT_REGDATE
        {
            get
            {
                return gGTT_REGDATE;
            }
        }

        private static DataField gGTT_DESCRIPTION = new DataField("GTT_DESCRIPTION", DataFieldType.String );
        public static DataField _GTT_DESCRIPTION
        {
            get
            {
                return gGTT_DESCRIPTION;
            }
        }

        private static DataField gGTT_STATUS = new DataField("GTT_STATUS", DataFieldType.String );
        public static DataField _GTT_STATUS
        {
            get
            {
                return gGTT_STATUS;
            }
        }

        private static DataField gGTT_REGUSER = new DataField("GTT_REGUSER", DataFieldType.String );
        public static DataField _GTT_REGUSER
        {
            get
            {
                return gGTT_REGUSER;
            }
        }

        /// <summary>
        /// Holds all five descriptors in declaration order. It relies on them being assigned first,
        /// which textual initializer order guarantees while this line stays below them.
        /// </summary>
        private static List<DataField> gTableFields = new List<DataField>() {
        gGTT_ID,gGTT_REGDATE,gGTT_DESCRIPTION,gGTT_STATUS,gGTT_REGUSER };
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
        /// readonly covers only the field reference, not the list's contents.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>() {
        gGTT_ID };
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
        /// Values start at 1, so default(ThresholdTypes), which is 0, matches no named member.
        /// Casting any int outside 1 to 6 also gives an unnamed value rather than an error.
        /// Example: (ThresholdTypes)3 is SAMM0Stock.
        /// </summary>
        public enum ThresholdTypes
        {
            SAMBalanceFlow = 1,
            SAMSerieStock = 2,
            SAMM0Stock = 3,
            SAMM1Stock = 4,
            SAMM2Stock = 5,
            SAMCTC = 6,
        }
    }
}
