/*
 * Describes the CARDTEMPLATESXAPPLICATIONS table by its name and fifteen columns, each a DataField
 * held in a private static field and exposed through a getter-only property. Every column here is
 * typed Number. Of the four table classes, this is the only one with no status, registration date
 * or registration user column.
 */
namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class CardTemplateXApplicationTd
    {
        /// <summary>
        /// Both CTE_ID and ISS_ID also appear as Number columns in CardStockTd, and CTE_ID also in
        /// CardTemplateTd.
        /// </summary>
        static DataField gCTE_ID = new DataField("CTE_ID", DataFieldType.Number);
        public static DataField _CTE_ID { get { return gCTE_ID; } }
        static DataField gISS_ID = new DataField("ISS_ID", DataFieldType.Number);
        public static DataField _ISS_ID { get { return gISS_ID; } }
        /// <summary>
        /// APP_ID, PUT_ID, TG_ID, VT_ID and DS_ID appear again, with the same names and type, in
        /// CardsXUsersXApplicationsTd; VP_ID, LG_ID and LM_ID appear only here.
        /// </summary>
        static DataField gAPP_ID = new DataField("APP_ID", DataFieldType.Number);
        public static DataField _APP_ID { get { return gAPP_ID; } }
        static DataField gPUT_ID = new DataField("PUT_ID", DataFieldType.Number);
        public static DataField _PUT_ID { get { return gPUT_ID; } }
        static DataField gTG_ID = new DataField("TG_ID", DataFieldType.Number);
        public static DataField _TG_ID { get { return gTG_ID; } }
        static DataField gVP_ID = new DataField("VP_ID", DataFieldType.Number);
        public static DataField _VP_ID { get { return gVP_ID; } }
        static DataField gLG_ID = new DataField("LG_ID", DataFieldType.Number);
        public static DataField _LG_ID { get { return gLG_ID; } }
        static DataField gLM_ID = new DataField("LM_ID", DataFieldType.Number);
        public static DataField _LM_ID { get { return gLM_ID; } }
        static DataField gVT_ID = new DataField("VT_ID", DataFieldType.Number);
        public static DataField _VT_ID { get { return gVT_ID; } }
        static DataField gDS_ID = new DataField("DS_ID", DataFieldType.Number);
        public static DataField _DS_ID { get { return gDS_ID; } }
        /// <summary>
        /// CTA_VALDATEQTY and CTA_PERUSELIMIT have Number counterparts with the CRDUSRAPP_ prefix
        /// in CardsXUsersXApplicationsTd; CTA_RESTRICT has none.
        /// </summary>
        static DataField gCTA_VALDATEQTY = new DataField("CTA_VALDATEQTY", DataFieldType.Number);
        public static DataField _CTA_VALDATEQTY { get { return gCTA_VALDATEQTY; } }
        static DataField gCTA_PERUSELIMIT = new DataField("CTA_PERUSELIMIT", DataFieldType.Number);
        public static DataField _CTA_PERUSELIMIT { get { return gCTA_PERUSELIMIT; } }
        static DataField gCTA_RESTRICT = new DataField("CTA_RESTRICT", DataFieldType.Number);
        public static DataField _CTA_RESTRICT { get { return gCTA_RESTRICT; } }
        static DataField gAPP_COUNTERSAMTYPE = new DataField("APP_COUNTERSAMTYPE", DataFieldType.Number);
        public static DataField _APP_COUNTERSAMTYPE { get { return gAPP_COUNTERSAMTYPE; } }
        static DataField gECTE_VERSION = new DataField("ECTE_VERSION", DataFieldType.Number);
        public static DataField _ECTE_VERSION { get { return gECTE_VERSION; } }
        /// <summary>
        /// Unlike the other table classes, this name is written all in upper case, and it is
        /// returned exactly as written.
        /// </summary>
        public static string TableName { get { return "CARDTEMPLATESXAPPLICATIONS"; } }
    }
}
