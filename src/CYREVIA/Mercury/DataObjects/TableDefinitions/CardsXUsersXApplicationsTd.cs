/*
 * Describes the CardsXUsersXApplications table by its name and 51 columns, each built once as a
 * DataField in a private static field and returned by a getter-only property. Of the 51, six are
 * typed Date, three String and the other 42 Number. Several columns share a name and type with
 * CardStockTd or CardTemplateXApplicationTd, but each class builds its own DataField objects.
 */
namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class CardsXUsersXApplicationsTd
    {
        /// <summary>
        /// The first four columns match CardStockTd's columns of the same names, all Number. A
        /// change of name or type in one class does not carry over to the other, because each class
        /// calls the DataField constructor separately.
        /// </summary>
        static DataField gISS_ID = new DataField("ISS_ID", DataFieldType.Number);
        public static DataField _ISS_ID { get { return gISS_ID; } }
        static DataField gCD_ID = new DataField("CD_ID", DataFieldType.Number);
        public static DataField _CD_ID { get { return gCD_ID; } }
        static DataField gCRD_SNR = new DataField("CRD_SNR", DataFieldType.Number);
        public static DataField _CRD_SNR { get { return gCRD_SNR; } }
        static DataField gUSR_ID = new DataField("USR_ID", DataFieldType.Number);
        public static DataField _USR_ID { get { return gUSR_ID; } }
        static DataField gCI_ID = new DataField("CI_ID", DataFieldType.Number);
        public static DataField _CI_ID { get { return gCI_ID; } }
        /// <summary>
        /// APP_ISS_ID and ISS_ID are two distinct column names, each with its own property, so
        /// using _ISS_ID where _APP_ISS_ID is meant names a different column.
        /// </summary>
        static DataField gAPP_ISS_ID = new DataField("APP_ISS_ID", DataFieldType.Number);
        public static DataField _APP_ISS_ID { get { return gAPP_ISS_ID; } }
        /// <summary>
        /// APP_ID, TG_ID, PUT_ID, DS_ID and VT_ID match the Number columns of the same names in
        /// CardTemplateXApplicationTd. They are declared here in a different order, which makes no
        /// difference, since each property returns only its own field.
        /// </summary>
        static DataField gAPP_ID = new DataField("APP_ID", DataFieldType.Number);
        public static DataField _APP_ID { get { return gAPP_ID; } }
        /// <summary>
        /// CIAPP_SEQNBR, PRSPRST_SEQNBR and CRDUSRAPP_CACSEQNBR are three separate columns whose
        /// names end in SEQNBR, all Number; CI_ID above, and PRV_ID and TP_ID below, appear in no
        /// other table class.
        /// </summary>
        static DataField gCIAPP_SEQNBR = new DataField("CIAPP_SEQNBR", DataFieldType.Number);
        public static DataField _CIAPP_SEQNBR { get { return gCIAPP_SEQNBR; } }
        static DataField gTG_ID = new DataField("TG_ID", DataFieldType.Number);
        public static DataField _TG_ID { get { return gTG_ID; } }
        static DataField gPUT_ID = new DataField("PUT_ID", DataFieldType.Number);
        public static DataField _PUT_ID { get { return gPUT_ID; } }
        static DataField gPRS_ID = new DataField("PRS_ID", DataFieldType.Number);
        public static DataField _PRS_ID { get { return gPRS_ID; } }
        static DataField gPRST_ID = new DataField("PRST_ID", DataFieldType.Number);
        public static DataField _PRST_ID { get { return gPRST_ID; } }
        static DataField gPRSPRST_SEQNBR = new DataField("PRSPRST_SEQNBR", DataFieldType.Number);
        public static DataField _PRSPRST_SEQNBR { get { return gPRSPRST_SEQNBR; } }
        static DataField gDS_ID = new DataField("DS_ID", DataFieldType.Number);
        public static DataField _DS_ID { get { return gDS_ID; } }
        static DataField gVT_ID = new DataField("VT_ID", DataFieldType.Number);
        public static DataField _VT_ID { get { return gVT_ID; } }
        static DataField gPRV_ID = new DataField("PRV_ID", DataFieldType.Number);
        public static DataField _PRV_ID { get { return gPRV_ID; } }
        static DataField gTP_ID = new DataField("TP_ID", DataFieldType.Number);
        public static DataField _TP_ID { get { return gTP_ID; } }
        /// <summary>
        /// CRDUSRAPP_PERUSELIMIT and CRDUSRAPP_VALDATEQTY are named like CTA_PERUSELIMIT and
        /// CTA_VALDATEQTY in CardTemplateXApplicationTd and share their Number type.
        /// </summary>
        static DataField gCRDUSRAPP_PERUSELIMIT = new DataField("CRDUSRAPP_PERUSELIMIT", DataFieldType.Number);
        public static DataField _CRDUSRAPP_PERUSELIMIT { get { return gCRDUSRAPP_PERUSELIMIT; } }
        /// <summary>
        /// The VAL columns mix types: VALSTADATE and VALENDDATE are Date, while VALDATEQTY between
        /// them is Number, so a column's type cannot be inferred from its prefix; check each
        /// constructor's second argument.
        /// </summary>
        static DataField gCRDUSRAPP_VALSTADATE = new DataField("CRDUSRAPP_VALSTADATE", DataFieldType.Date);
        public static DataField _CRDUSRAPP_VALSTADATE { get { return gCRDUSRAPP_VALSTADATE; } }
        static DataField gCRDUSRAPP_VALDATEQTY = new DataField("CRDUSRAPP_VALDATEQTY", DataFieldType.Number);
        public static DataField _CRDUSRAPP_VALDATEQTY { get { return gCRDUSRAPP_VALDATEQTY; } }
        static DataField gCRDUSRAPP_VALENDDATE = new DataField("CRDUSRAPP_VALENDDATE", DataFieldType.Date);
        public static DataField _CRDUSRAPP_VALENDDATE { get { return gCRDUSRAPP_VALENDDATE; } }
        /// <summary>
        /// From here the REL and PURSEA columns alternate in declaration order: RELYRID, PURSEARSN,
        /// RELPERID, PURSEASAMID and so on, all Number until PURSEADATE.
        /// </summary>
        static DataField gCRDUSRAPP_RELYRID = new DataField("CRDUSRAPP_RELYRID", DataFieldType.Number);
        public static DataField _CRDUSRAPP_RELYRID { get { return gCRDUSRAPP_RELYRID; } }
        static DataField gCRDUSRAPP_PURSEARSN = new DataField("CRDUSRAPP_PURSEARSN", DataFieldType.Number);
        public static DataField _CRDUSRAPP_PURSEARSN { get { return gCRDUSRAPP_PURSEARSN; } }
        static DataField gCRDUSRAPP_RELPERID = new DataField("CRDUSRAPP_RELPERID", DataFieldType.Number);
        public static DataField _CRDUSRAPP_RELPERID { get { return gCRDUSRAPP_RELPERID; } }
        static DataField gCRDUSRAPP_PURSEASAMID = new DataField("CRDUSRAPP_PURSEASAMID", DataFieldType.Number);
        public static DataField _CRDUSRAPP_PURSEASAMID { get { return gCRDUSRAPP_PURSEASAMID; } }
        static DataField gCRDUSRAPP_RELAMNT = new DataField("CRDUSRAPP_RELAMNT", DataFieldType.Number);
        public static DataField _CRDUSRAPP_RELAMNT { get { return gCRDUSRAPP_RELAMNT; } }
        static DataField gCRDUSRAPP_PURSEACURRID = new DataField("CRDUSRAPP_PURSEACURRID", DataFieldType.Number);
        public static DataField _CRDUSRAPP_PURSEACURRID { get { return gCRDUSRAPP_PURSEACURRID; } }
        static DataField gCRDUSRAPP_RELCTR = new DataField("CRDUSRAPP_RELCTR", DataFieldType.Number);
        public static DataField _CRDUSRAPP_RELCTR { get { return gCRDUSRAPP_RELCTR; } }
        static DataField gCRDUSRAPP_PURSEAVALUE = new DataField("CRDUSRAPP_PURSEAVALUE", DataFieldType.Number);
        public static DataField _CRDUSRAPP_PURSEAVALUE { get { return gCRDUSRAPP_PURSEAVALUE; } }
        /// <summary>
        /// The PURSEA and PURSEB groups carry the same five suffixes, DATE, RSN, SAMID, CURRID and
        /// VALUE, with matching types: DATE is Date and the rest Number. A column added to one
        /// group has no counterpart in the other unless it is declared there too.
        /// </summary>
        static DataField gCRDUSRAPP_PURSEADATE = new DataField("CRDUSRAPP_PURSEADATE", DataFieldType.Date);
        public static DataField _CRDUSRAPP_PURSEADATE { get { return gCRDUSRAPP_PURSEADATE; } }
        static DataField gCRDUSRAPP_PURSEBDATE = new DataField("CRDUSRAPP_PURSEBDATE", DataFieldType.Date);
        public static DataField _CRDUSRAPP_PURSEBDATE { get { return gCRDUSRAPP_PURSEBDATE; } }
        static DataField gCRDUSRAPP_PURSEBRSN = new DataField("CRDUSRAPP_PURSEBRSN", DataFieldType.Number);
        public static DataField _CRDUSRAPP_PURSEBRSN { get { return gCRDUSRAPP_PURSEBRSN; } }
        static DataField gCRDUSRAPP_PURSEBSAMID = new DataField("CRDUSRAPP_PURSEBSAMID", DataFieldType.Number);
        public static DataField _CRDUSRAPP_PURSEBSAMID { get { return gCRDUSRAPP_PURSEBSAMID; } }
        static DataField gCRDUSRAPP_PURSEBCURRID = new DataField("CRDUSRAPP_PURSEBCURRID", DataFieldType.Number);
        public static DataField _CRDUSRAPP_PURSEBCURRID { get { return gCRDUSRAPP_PURSEBCURRID; } }
        static DataField gCRDUSRAPP_PURSEBVALUE = new DataField("CRDUSRAPP_PURSEBVALUE", DataFieldType.Number);
        public static DataField _CRDUSRAPP_PURSEBVALUE { get { return gCRDUSRAPP_PURSEBVALUE; } }
        static DataField gCRDUSRAPP_LASTVALDATE = new DataField("CRDUSRAPP_LASTVALDATE", DataFieldType.Date);
        public static DataField _CRDUSRAPP_LASTVALDATE { get { return gCRDUSRAPP_LASTVALDATE; } }
        static DataField gCRDUSRAPP_EXTUSECTR = new DataField("CRDUSRAPP_EXTUSECTR", DataFieldType.Number);
        public static DataField _CRDUSRAPP_EXTUSECTR { get { return gCRDUSRAPP_EXTUSECTR; } }
        /// <summary>
        /// CRDUSRAPP_SCTNBR and CRDUSRAPP_BU_SCTNBR are separate Number columns, as are
        /// CTYAPPSEC_SECTOR and CTYAPPSEC_SECBU further down, which use the CTYAPPSEC_ prefix
        /// instead of CRDUSRAPP_.
        /// </summary>
        static DataField gCRDUSRAPP_SCTNBR = new DataField("CRDUSRAPP_SCTNBR", DataFieldType.Number);
        public static DataField _CRDUSRAPP_SCTNBR { get { return gCRDUSRAPP_SCTNBR; } }
        static DataField gCRDUSRAPP_BU_SCTNBR = new DataField("CRDUSRAPP_BU_SCTNBR", DataFieldType.Number);
        public static DataField _CRDUSRAPP_BU_SCTNBR { get { return gCRDUSRAPP_BU_SCTNBR; } }
        /// <summary>
        /// CRDUSRAPP_SAMID is separate from the PURSEASAMID and PURSEBSAMID columns above.
        /// </summary>
        static DataField gCRDUSRAPP_SAMID = new DataField("CRDUSRAPP_SAMID", DataFieldType.Number);
        public static DataField _CRDUSRAPP_SAMID { get { return gCRDUSRAPP_SAMID; } }
        static DataField gPRS_HRID = new DataField("PRS_HRID", DataFieldType.Number);
        public static DataField _PRS_HRID { get { return gPRS_HRID; } }
        /// <summary>
        /// UPDATESTATUS and STATUS are two distinct String columns. With REGDATE (Date) and REGUSER
        /// (String) they follow the STATUS, REGDATE and REGUSER set of CardStockTd and
        /// CardTemplateTd, under this table's own prefix.
        /// </summary>
        static DataField gCRDUSRAPP_UPDATESTATUS = new DataField("CRDUSRAPP_UPDATESTATUS", DataFieldType.String);
        public static DataField _CRDUSRAPP_UPDATESTATUS { get { return gCRDUSRAPP_UPDATESTATUS; } }
        static DataField gCRDUSRAPP_STATUS = new DataField("CRDUSRAPP_STATUS", DataFieldType.String);
        public static DataField _CRDUSRAPP_STATUS { get { return gCRDUSRAPP_STATUS; } }
        static DataField gCRDUSRAPP_REGDATE = new DataField("CRDUSRAPP_REGDATE", DataFieldType.Date);
        public static DataField _CRDUSRAPP_REGDATE { get { return gCRDUSRAPP_REGDATE; } }
        static DataField gCRDUSRAPP_REGUSER = new DataField("CRDUSRAPP_REGUSER", DataFieldType.String);
        public static DataField _CRDUSRAPP_REGUSER { get { return gCRDUSRAPP_REGUSER; } }
        static DataField gCRDUSRAPP_CACSEQNBR = new DataField("CRDUSRAPP_CACSEQNBR", DataFieldType.Number);
        public static DataField _CRDUSRAPP_CACSEQNBR { get { return gCRDUSRAPP_CACSEQNBR; } }
        /// <summary>
        /// CRDUSRAPP_VERSIONNBR is a different column from the ECTE_VERSION of CardStockTd and
        /// CardTemplateXApplicationTd; this table declares no ECTE_VERSION.
        /// </summary>
        static DataField gCRDUSRAPP_VERSIONNBR = new DataField("CRDUSRAPP_VERSIONNBR", DataFieldType.Number);
        public static DataField _CRDUSRAPP_VERSIONNBR { get { return gCRDUSRAPP_VERSIONNBR; } }
        static DataField gCTYAPPSEC_SECTOR = new DataField("CTYAPPSEC_SECTOR", DataFieldType.Number);
        public static DataField _CTYAPPSEC_SECTOR { get { return gCTYAPPSEC_SECTOR; } }
        static DataField gCTYAPPSEC_SECBU = new DataField("CTYAPPSEC_SECBU", DataFieldType.Number);
        public static DataField _CTYAPPSEC_SECBU { get { return gCTYAPPSEC_SECBU; } }
        /// <summary>
        /// APP_COUNTERSAMTYPE is also declared, with the same Number type, in
        /// CardTemplateXApplicationTd.
        /// </summary>
        static DataField gAPP_COUNTERSAMTYPE = new DataField("APP_COUNTERSAMTYPE", DataFieldType.Number);
        public static DataField _APP_COUNTERSAMTYPE { get { return gAPP_COUNTERSAMTYPE; } }
        /// <summary>
        /// HCUSR_ID is a different column from USR_ID at the top, though both are Number.
        /// </summary>
        static DataField gHCUSR_ID = new DataField("HCUSR_ID", DataFieldType.Number);
        public static DataField _HCUSR_ID { get { return gHCUSR_ID; } }
        /// <summary>
        /// TableName returns the literal table name, spelled with the same words as the class name.
        /// </summary>
        public static string TableName { get { return "CardsXUsersXApplications"; } }
    }
}
