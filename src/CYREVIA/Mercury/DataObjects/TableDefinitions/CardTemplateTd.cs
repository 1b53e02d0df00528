/*
 * Describes the CardTemplates table by its name and seven columns, using the same private-field
 * and getter-only-property pattern as the other table classes.
 */
namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class CardTemplateTd
    {
        /// <summary>
        /// CTE_ID has the same name and Number type here as in CardStockTd and
        /// CardTemplateXApplicationTd, but each is a separate DataField.
        /// </summary>
        static DataField gCTE_ID = new DataField("CTE_ID", DataFieldType.Number);
        public static DataField _CTE_ID { get { return gCTE_ID; } }
        static DataField gUT_ID = new DataField("UT_ID", DataFieldType.Number);
        public static DataField _UT_ID { get { return gUT_ID; } }
        static DataField gCTE_DESC = new DataField("CTE_DESC", DataFieldType.String);
        public static DataField _CTE_DESC { get { return gCTE_DESC; } }
        static DataField gCTY_ID = new DataField("CTY_ID", DataFieldType.Number);
        public static DataField _CTY_ID { get { return gCTY_ID; } }
        static DataField gCTE_STATUS = new DataField("CTE_STATUS", DataFieldType.String);
        public static DataField _CTE_STATUS { get { return gCTE_STATUS; } }
        static DataField gCTE_REGDATE = new DataField("CTE_REGDATE", DataFieldType.Date);
        public static DataField _CTE_REGDATE { get { return gCTE_REGDATE; } }
        static DataField gCTE_REGUSER = new DataField("CTE_REGUSER", DataFieldType.String);
        public static DataField _CTE_REGUSER { get { return gCTE_REGUSER; } }
        /// <summary>
        /// The returned name is plural, CardTemplates, unlike the class name, so the class name
        /// cannot stand in for it.
        /// </summary>
        public static string TableName { get { return "CardTemplates"; } }
    }
}
