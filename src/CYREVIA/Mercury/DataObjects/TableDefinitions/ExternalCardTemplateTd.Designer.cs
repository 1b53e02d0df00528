using CYREVIA.Mercury.DataObjects;
namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class ExternalCardTemplateTd
    {
        #region Table information
        public static string TableName { get { return "EXTERNALCARDTEMPLATE"; } }
        public static string SequenceName { get { return "ECTE_ID"; } }
        #endregion
        #region DataFieldObjects
        private static CYREVIA.Mercury.DataObjects.DataField gECTE_ID = new CYREVIA.Mercury.DataObjects.DataField("ECTE_ID");		// table PK
        private static CYREVIA.Mercury.DataObjects.DataField gCTE_ID = new CYREVIA.Mercury.DataObjects.DataField("CTE_ID");
        private static CYREVIA.Mercury.DataObjects.DataField gISS_ID = new CYREVIA.Mercury.DataObjects.DataField("ISS_ID");
        private static CYREVIA.Mercury.DataObjects.DataField gAPP_ID = new CYREVIA.Mercury.DataObjects.DataField("APP_ID");
        private static CYREVIA.Mercury.DataObjects.DataField gECTE_VERSION = new CYREVIA.Mercury.DataObjects.DataField("ECTE_VERSION");
        private static CYREVIA.Mercury.DataObjects.DataField gECTE_CTRINDEX = new CYREVIA.Mercury.DataObjects.DataField("ECTE_CTRINDEX");
        private static CYREVIA.Mercury.DataObjects.DataField gECTE_APPVERSION = new CYREVIA.Mercury.DataObjects.DataField("ECTE_APPVERSION");
        private static CYREVIA.Mercury.DataObjects.DataField gTG_ID = new CYREVIA.Mercury.DataObjects.DataField("TG_ID");
        private static CYREVIA.Mercury.DataObjects.DataField gVP_ID = new CYREVIA.Mercury.DataObjects.DataField("VP_ID");
        private static CYREVIA.Mercury.DataObjects.DataField gLG_ID = new CYREVIA.Mercury.DataObjects.DataField("LG_ID");
        private static CYREVIA.Mercury.DataObjects.DataField gLM_ID = new CYREVIA.Mercury.DataObjects.DataField("LM_ID");
        private static CYREVIA.Mercury.DataObjects.DataField gPUT_ID = new CYREVIA.Mercury.DataObjects.DataField("PUT_ID");
        private static CYREVIA.Mercury.DataObjects.DataField gECTE_PERUSELIMIT = new CYREVIA.Mercury.DataObjects.DataField("ECTE_PERUSELIMIT");
        private static CYREVIA.Mercury.DataObjects.DataField gDS_ID = new CYREVIA.Mercury.DataObjects.DataField("DS_ID");
        private static CYREVIA.Mercury.DataObjects.DataField gVT_ID = new CYREVIA.Mercury.DataObjects.DataField("VT_ID");
        private static CYREVIA.Mercury.DataObjects.DataField gECTE_VALDATEQTY = new CYREVIA.Mercury.DataObjects.DataField("ECTE_VALDATEQTY");
        private static CYREVIA.Mercury.DataObjects.DataField gCTA_PERUSELIMIT = new CYREVIA.Mercury.DataObjects.DataField("CTA_PERUSELIMIT");
        private static CYREVIA.Mercury.DataObjects.DataField gCTA_VALDATEQTY = new CYREVIA.Mercury.DataObjects.DataField("CTA_VALDATEQTY");
        private static CYREVIA.Mercury.DataObjects.DataField gCTA_RESTRICT = new CYREVIA.Mercury.DataObjects.DataField("CTA_RESTRICT");
        private static CYREVIA.Mercury.DataObjects.DataField gCTYAPPSEC_SECBU = new CYREVIA.Mercury.DataObjects.DataField("CTYAPPSEC_SECBU");
        private static CYREVIA.Mercury.DataObjects.DataField gCTYAPPSEC_SECTOR = new CYREVIA.Mercury.DataObjects.DataField("CTYAPPSEC_SECTOR");
        #endregion

        #region DataFields
        public static CYREVIA.Mercury.DataObjects.DataField _ECTE_ID { get { return gECTE_ID; } }
        public static CYREVIA.Mercury.DataObjects.DataField _CTE_ID { get { return gCTE_ID; } }
        public static CYREVIA.Mercury.DataObjects.DataField _ISS_ID { get { return gISS_ID; } }
        public static CYREVIA.Mercury.DataObjects.DataField _APP_ID { get { return gAPP_ID; } }
        public static CYREVIA.Mercury.DataObjects.DataField _ECTE_VERSION { get { return gECTE_VERSION; } }
        public static CYREVIA.Mercury.DataObjects.DataField _ECTE_CTRINDEX { get { return gECTE_CTRINDEX; } }
        public static CYREVIA.Mercury.DataObjects.DataField _ECTE_APPVERSION { get { return gECTE_APPVERSION; } }
        public static CYREVIA.Mercury.DataObjects.DataField _TG_ID { get { return gTG_ID; } }
        public static CYREVIA.Mercury.DataObjects.DataField _VP_ID { get { return gVP_ID; } }
        public static CYREVIA.Mercury.DataObjects.DataField _LG_ID { get { return gLG_ID; } }
        public static CYREVIA.Mercury.DataObjects.DataField _LM_ID { get { return gLM_ID; } }
        public static CYREVIA.Mercury.DataObjects.DataField _PUT_ID { get { return gPUT_ID; } }
        public static CYREVIA.Mercury.DataObjects.DataField _ECTE_PERUSELIMIT { get { return gECTE_PERUSELIMIT; } }
        public static CYREVIA.Mercury.DataObjects.DataField _DS_ID { get { return gDS_ID; } }
        public static CYREVIA.Mercury.DataObjects.DataField _VT_ID { get { return gVT_ID; } }
        public static CYREVIA.Mercury.DataObjects.DataField _ECTE_VALDATEQTY { get { return gECTE_VALDATEQTY; } }
        public static CYREVIA.Mercury.DataObjects.DataField _CTA_PERUSELIMIT { get { return gCTA_PERUSELIMIT; } }
        public static CYREVIA.Mercury.DataObjects.DataField _CTA_VALDATEQTY { get { return gCTA_VALDATEQTY; } }
        public static CYREVIA.Mercury.DataObjects.DataField _CTA_RESTRICT { get { return gCTA_RESTRICT; } }
        public static CYREVIA.Mercury.DataObjects.DataField _CTYAPPSEC_SECBU { get { return gCTYAPPSEC_SECBU; } }
        public static CYREVIA.Mercury.DataObjects.DataField _CTYAPPSEC_SECTOR { get { return gCTYAPPSEC_SECTOR; } }
        #endregion
    } //End of class
} //End of namespace
