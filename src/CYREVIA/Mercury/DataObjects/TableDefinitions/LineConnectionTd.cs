/*
 * Describes the LINECONNECTION table as static metadata for the data layer: its physical name, the
 * LCO alias, the sequence name, and one DataField per column holding the column name and its
 * DataFieldType. The key list and the full column list are built from the same DataField instances
 * the properties return, so _LCO_ID and the first entry of PKFields are one object. Everything is
 * static and depends on static initializers running in textual order, which is why both lists come
 * after the fields they hold.
 */
using System.Collections.Generic;
using CYREVIA.Framework;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    /// <summary>
    /// Classe que mapeia os campos e propriedades da tabela LINECONNECTION (LIGAÇÃO DE LINHA)
    /// </summary>
    public static class LineConnectionTd
    {
        /// <summary>
        /// Nome físico da tabela LineConnection
        /// </summary>
        public static string TableName
        {
            get { return @"LINECONNECTION"; }
        }

        /// <summary>
        /// Alias para a tabela LineConnection 
        /// </summary>
        public static string TableAlias
        {
            get { return @"LCO"; }
        }

        /// <summary>
        /// Nome do sequenciador da tabela LineConnection
        /// </summary>
        public static string SequenceName
        {
            // The sequence has the same name as the key column LCO_ID, which is the only field in
            // PKFields.
            get { return "LCO_ID"; }
        }

        #region Mapeamento dos campos da tabela LINECONNECTION

        /// <summary>
        /// The ORIG group below has three columns and the DEST group has four, because
        /// LCO_ENTITYDEST has no ORIG counterpart.
        /// </summary>
        static DataField gLCO_ID = new DataField("LCO_ID", DataFieldType.Number);
        public static DataField _LCO_ID { get { return gLCO_ID; } }

        static DataField gLCO_PRVIDORIG = new DataField("LCO_PRVIDORIG", DataFieldType.Number);
        public static DataField _LCO_PRVIDORIG { get { return gLCO_PRVIDORIG; } }

        static DataField gLCO_LDIDORIG = new DataField("LCO_LDIDORIG", DataFieldType.Number);
        public static DataField _LCO_LDIDORIG { get { return gLCO_LDIDORIG; } }

        static DataField gLCO_STATIONIDORIG = new DataField("LCO_STATIONIDORIG", DataFieldType.Number);
        public static DataField _LCO_STATIONIDORIG { get { return gLCO_STATIONIDORIG; } }

        static DataField gLCO_PRVIDDEST = new DataField("LCO_PRVIDDEST", DataFieldType.Number);
        public static DataField _LCO_PRVIDDEST { get { return gLCO_PRVIDDEST; } }

        static DataField gLCO_ENTITYDEST = new DataField("LCO_ENTITYDEST", DataFieldType.Number);
        public static DataField _LCO_ENTITYDEST { get { return gLCO_ENTITYDEST; } }

        static DataField gLCO_LDIDDEST = new DataField("LCO_LDIDDEST", DataFieldType.Number);
        public static DataField _LCO_LDIDDEST { get { return gLCO_LDIDDEST; } }

        static DataField gLCO_STATIONIDDEST = new DataField("LCO_STATIONIDDEST", DataFieldType.Number);
        public static DataField _LCO_STATIONIDDEST { get { return gLCO_STATIONIDDEST; } }

        /// <summary>
        /// LCO_PRICE, LCO_TIME and LCO_TIMEOUTFARE are all typed Number, like the id columns.
        /// STARTDATE, ENDDATE and REGDATE use Date, and STATUS and REGUSER use String.
        /// </summary>
        static DataField gLCO_PRICE = new DataField("LCO_PRICE", DataFieldType.Number);
        public static DataField _LCO_PRICE { get { return gLCO_PRICE; } }

        static DataField gLCO_TIME = new DataField("LCO_TIME", DataFieldType.Number);
        public static DataField _LCO_TIME { get { return gLCO_TIME; } }

        static DataField gLCO_STARTDATE = new DataField("LCO_STARTDATE", DataFieldType.Date);
        public static DataField _LCO_STARTDATE { get { return gLCO_STARTDATE; } }

        static DataField gLCO_ENDDATE = new DataField("LCO_ENDDATE", DataFieldType.Date);
        public static DataField _LCO_ENDDATE { get { return gLCO_ENDDATE; } }

        static DataField gLCO_TIMEOUTFARE = new DataField("LCO_TIMEOUTFARE", DataFieldType.Number);
        public static DataField _LCO_TIMEOUTFARE { get { return gLCO_TIMEOUTFARE; } }

        static DataField gLCO_STATUS = new DataField("LCO_STATUS", DataFieldType.String);
        public static DataField _LCO_STATUS { get { return gLCO_STATUS; } }

        static DataField gLCO_REGDATE = new DataField("LCO_REGDATE", DataFieldType.Date);
        public static DataField _LCO_REGDATE { get { return gLCO_REGDATE; } }

        static DataField gLCO_REGUSER = new DataField("LCO_REGUSER", DataFieldType.String);
        public static DataField _LCO_REGUSER { get { return gLCO_REGUSER; } }

        /// <summary>
        /// Lista de campos que compõe a PK da tabela LineConnection
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>{gLCO_ID};
        /// <summary>
        /// Both getters return the static list itself, not a copy, so a caller that adds or removes
        /// entries changes the key or column set that every later caller sees.
        /// </summary>
        public static List<DataField> PKFields { get { return LineConnectionTd._PKFields; } }
        public static List<DataField> TableFields { get { return LineConnectionTd.gTableFields; } }
        #endregion

        #region TableFields
        /// <summary>
        /// Lists all sixteen columns in declaration order, with LCO_ID first. It must stay below
        /// the gLCO_ fields, because static initializers run top to bottom and any field declared
        /// after this list would still be null when the array is built.
        /// </summary>
        static List<DataField> gTableFields = new List<DataField>(new DataField[] {
              gLCO_ID 
            , gLCO_PRVIDORIG
            , gLCO_LDIDORIG
            , gLCO_STATIONIDORIG
            , gLCO_PRVIDDEST
            , gLCO_ENTITYDEST
            , gLCO_LDIDDEST
            , gLCO_STATIONIDDEST
            , gLCO_PRICE
            , gLCO_TIME
            , gLCO_STARTDATE
            , gLCO_ENDDATE
            , gLCO_TIMEOUTFARE
            , gLCO_STATUS
            , gLCO_REGDATE
            , gLCO_REGUSER 
            });
        #endregion
    }
}
