using System;
using System.Collections.Generic;
using CYREVIA.Mercury.DataObjects;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    /// <summary>
    /// Definição de tabela automaticamente criada em sexta-feira, 25 de maio de 2018 16:34
    /// </summary>
    public static class StockQtyHistoryTd
    {
        /// <summary>
        /// STOCKQTYHISTORY
        /// </summary>
        public static String TableName { get { return "STOCKQTYHISTORY"; } }
        /// <summary>
        /// Alias utilizado sempre que a tabela estiver incluída em um comando SQL
        /// </summary>
        public static String TableAlias { get { return "SQH"; } }

        /// <summary>
        /// SQH_AVAILQTY - 
        /// </summary>
        public static DataField _SQH_AVAILQTY { get { return gSQH_AVAILQTY; } }
        /// <summary>
        /// SL_ID - 
        /// </summary>
        public static DataField _SL_ID { get { return gSL_ID; } }
        /// <summary>
        /// SQH_RESERVQTY - 
        /// </summary>
        public static DataField _SQH_RESERVQTY { get { return gSQH_RESERVQTY; } }
        /// <summary>
        /// SQH_INTOTALQTY - 
        /// </summary>
        public static DataField _SQH_INTOTALQTY { get { return gSQH_INTOTALQTY; } }
        /// <summary>
        /// SQH_DATE_START - 
        /// </summary>
        public static DataField _SQH_DATE_START { get { return gSQH_DATE_START; } }
        /// <summary>
        /// SQH_DATE_END - 
        /// </summary>
        public static DataField _SQH_DATE_END { get { return gSQH_DATE_END; } }
        /// <summary>
        /// SQH_DATE - 
        /// </summary>
        public static DataField _SQH_DATE { get { return gSQH_DATE; } }
        /// <summary>
        /// SQH_OUTTOTALQTY - 
        /// </summary>
        public static DataField _SQH_OUTTOTALQTY { get { return gSQH_OUTTOTALQTY; } }
        /// <summary>
        /// PRD_ID - 
        /// </summary>
        public static DataField _PRD_ID { get { return gPRD_ID; } }
        /// <summary>
       	/// SQH_AVAILQTY: SQH_AVAILQTY -  - SQH_AVAILQTY
       	/// SL_ID: SL_ID -  - SL_ID
       	/// SQH_RESERVQTY: SQH_RESERVQTY -  - SQH_RESERVQTY
       	/// SQH_INTOTALQTY: SQH_INTOTALQTY -  - SQH_INTOTALQTY
       	/// SQH_DATE_START: SQH_DATE_START -  - SQH_DATE_START
       	/// SQH_DATE_END: SQH_DATE_END -  - SQH_DATE_END
       	/// SQH_DATE: SQH_DATE -  - SQH_DATE
       	/// SQH_OUTTOTALQTY: SQH_OUTTOTALQTY -  - SQH_OUTTOTALQTY
       	/// PRD_ID: PRD_ID -  - PRD_ID
       	/// </summary>
        private static DataField gSQH_AVAILQTY = new DataField("SQH_AVAILQTY", DataFieldType.Integer);
        /// <summary>
        /// SL_ID and PRD_ID together with the dates identify a row only by convention, since
        /// PKFields is empty.
        /// </summary>
        private static DataField gSL_ID = new DataField("SL_ID", DataFieldType.Integer);
        private static DataField gSQH_RESERVQTY = new DataField("SQH_RESERVQTY", DataFieldType.Integer);
        private static DataField gSQH_INTOTALQTY = new DataField("SQH_INTOTALQTY", DataFieldType.Integer);
        /// <summary>
        /// SQH_DATE_START and SQH_DATE_END are exposed as properties but are not listed in
        /// gTableFields.
        /// </summary>
        private static DataField gSQH_DATE_START = new DataField("SQH_DATE_START", DataFieldType.DateTime);
        private static DataField gSQH_DATE_END = new DataField("SQH_DATE_END", DataFieldType.DateTime);
        private static DataField gSQH_DATE = new DataField("SQH_DATE", DataFieldType.DateTime);
        /// <summary>
        /// All the quantity columns are integers.
        /// </summary>
        private static DataField gSQH_OUTTOTALQTY = new DataField("SQH_OUTTOTALQTY", DataFieldType.Integer);
        private static DataField gPRD_ID = new DataField("PRD_ID", DataFieldType.Integer);

        /// <summary>
        /// Todos os Campos da tabela STOCKQTYHISTORY
        /// </summary>
        public static List<DataField> TableFields { get { return gTableFields; } }

        /// <summary>
        /// _PKFields is initialized with no entries, so this returns an empty list.
        /// </summary>
        public static List<DataField> PKFields { get { return _PKFields; } }

        /// <summary>
        /// Todos os Campos da tabela STOCKQTYHISTORY<br></br>
        /// <br></br>
        /// SQH_AVAILQTY: SQH_AVAILQTY -  - SQH_AVAILQTY<br></br>
        /// SL_ID: SL_ID -  - SL_ID<br></br>
        /// SQH_RESERVQTY: SQH_RESERVQTY -  - SQH_RESERVQTY<br></br>
        /// SQH_INTOTALQTY: SQH_INTOTALQTY -  - SQH_INTOTALQTY<br></br>
        /// SQH_DATE_START: SQH_DATE_START -  - SQH_DATE_START<br></br>
        /// SQH_DATE_END: SQH_DATE_END -  - SQH_DATE_END<br></br>
        /// SQH_DATE: SQH_DATE -  - SQH_DATE<br></br>
        /// SQH_OUTTOTALQTY: SQH_OUTTOTALQTY -  - SQH_OUTTOTALQTY<br></br>
        /// PRD_ID: PRD_ID -  - PRD_ID<br></br>
        /// </summary>
        private static List<DataField> gTableFields = new List<DataField>() { gSQH_AVAILQTY, gSL_ID, gSQH_RESERVQTY, gSQH_INTOTALQTY, gSQH_DATE, gSQH_OUTTOTALQTY, gPRD_ID };


        /// <summary>
        /// Todos os Campos da Chave Primaria STOCKQTYHISTORY
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>() {  };
    }
}
