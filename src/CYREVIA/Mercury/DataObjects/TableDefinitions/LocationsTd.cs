using System.Collections.Generic;
using CYREVIA.Framework;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    /// <summary>
    /// Classe que mapeia os campos e propriedades da tabela LOCATIONS
    /// </summary>
    public static class LocationsTd
    {
        /// <summary>
        /// Nome físico da tabela Locations
        /// </summary>
        public static string TableName
        {
            // Unlike the other tables here, the name is written in mixed case as "Locations", and
            // no alias or sequence is exposed.
            get { return @"Locations"; }
        }

        #region Mapeamento dos campos da tabela Locations
        /// <summary>
        /// LOC_CODE is a STRING and the only key column. Keys are therefore compared as text, not
        /// numbers.
        /// </summary>
        static DataField gLOC_CODE = new DataField("LOC_CODE", DataFieldType.String);
        public static DataField _LOC_CODE
        {
            get { return gLOC_CODE; }
        }
        static DataField gLOC_DESC = new DataField("LOC_DESC", DataFieldType.String);
        public static DataField _LOC_DESC
        {
            get { return gLOC_DESC; }
        }
        static DataField gLOC_STATUS = new DataField("LOC_STATUS", DataFieldType.String);
        public static DataField _LOC_STATUS
        {
            get { return gLOC_STATUS; }
        }
        /// <summary>
        /// LOC_REGDATE is declared with DataFieldType.String, so it is bound as text, unlike the
        /// DATE-typed REGDATE columns of the other tables.
        /// </summary>
        static DataField gLOC_REGDATE = new DataField("LOC_REGDATE", DataFieldType.String);
        public static DataField _LOC_REGDATE
        {
            get { return gLOC_REGDATE; }
        }
        static DataField gLOC_REGUSER = new DataField("LOC_REGUSER", DataFieldType.String);
        public static DataField _LOC_REGUSER
        {
            get { return gLOC_REGUSER; }
        }
        /// <summary>
        /// The list sits below all five fields, so every entry is already initialized when it is
        /// built.
        /// </summary>
        static List<DataField> gTableFields = new List<DataField>(new DataField[] { 
              gLOC_CODE
            , gLOC_DESC
            , gLOC_STATUS
            , gLOC_REGDATE
            , gLOC_REGUSER
        });
        /// <summary>
        /// Callers share this single list instance, so changes to it would affect every later use.
        /// </summary>
        public static List<DataField> TableFields { get { return LocationsTd.gTableFields; } }
        /// <summary>
        /// Lista de campos que compõe a PK da tabela Locations
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>(new DataField[] { gLOC_CODE });
        /// <summary>
        /// The key is one text column, LOC_CODE. A repeated code breaks the one-row-per-key
        /// assumption of any lookup by PK.
        /// </summary>
        public static List<DataField> PKFields { get { return LocationsTd._PKFields; } }
        #endregion
    }
}
