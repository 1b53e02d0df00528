/*
 * Builds card application objects from database rows and lists the applications tied to a card, a
 * template or a set of order items. Each instance constructor picks one query. The template
 * constructors read CARDTEMPLATESXAPPLICATIONS and compute a validity window that starts now. The
 * card constructors read CARDIMAGESXAPPLICATIONS joined to APPLICATIONS and CARDSXUSERS, some also
 * to the hotlist, then fill lineMasters and lineGroups through LineMaster.List and
 * LineGroups.List. The static List variants hand SQL text to Base.Object.List, with several
 * filters taken from VTWEB system parameters through Settings.ReturnSPValue.
 * CompleteOrderItemsLite collects the cards of many order items, runs one batched query and writes
 * the matching applications back onto each item.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace CYREVIA.Mercury.Library.Class
{
	/// <summary>Summary description for Application.</summary>
	[CYREVIA.Mercury.Library.Attributes.ClassDetails("Aplicação do Cartão")]
	[Serializable]
	public sealed class CardApplication : Base.Object
	{
		/// <summary>
		/// Each constructor that sets APP_ID copies it from an argument, not from the selected row;
		/// only CompleteOrderItemsLite fills it from a query row, after using the parameterless
		/// constructor.
		/// </summary>
		public decimal APP_ID { get { return this._APP_ID; } set { this._APP_ID = value; } }
		/// <summary>
		/// Backed by _UPDATED, which starts false; no constructor or method here assigns it.
		/// </summary>
		public bool UPDATED { get { return this._UPDATED; } set { this._UPDATED = value; } }
		/// <summary>
		/// The (APP_ID, CTE_ID) constructor takes ISS_ID from the template row, the three-argument
		/// template constructor sets it from its argument and lets the row overwrite it, and the
		/// card constructors copy the argument.
		/// </summary>
		public decimal ISS_ID { get { return this._ISS_ID; } set { this._ISS_ID = value; } }
		public string APP_DESCSHORT { get { return this._APP_DESCSHORT; } set { this._APP_DESCSHORT = value; } }
		/// <summary>
		/// DS_ID and PUT_ID hold -1 after construction unless a row supplies a non-null value, so
		/// -1 marks that nothing was read for them.
		/// </summary>
		public decimal DS_ID { get { return this._DS_ID; } set { this._DS_ID = value; } }
		public decimal PUT_ID { get { return this._PUT_ID; } set { this._PUT_ID = value; } }
		public decimal TG_ID { get { return this._TG_ID; } set { this._TG_ID = value; } }
		public decimal VT_ID { get { return this._VT_ID; } set { this._VT_ID = value; } }
		/// <summary>
		/// Start of the validity window: DateTime.Now in the template constructors,
		/// CIAPP_VALSTADATE in the card constructors, and DateTime.MinValue when nothing supplies a
		/// value.
		/// </summary>
		public DateTime dtBegin { get { return this._dtBegin; } set { this._dtBegin = value; } }
		/// <summary>
		/// End of the validity window; it stays DateTime.MinValue unless a template has a non-zero
		/// VP_ID or a card row has a non-null CIAPP_VALENDDATE.
		/// </summary>
		public DateTime dtEnd { get { return this._dtEnd; } set { this._dtEnd = value; } }
		/// <summary>
		/// Read from CTA_PERUSELIMIT for templates and from CIAPP_PERUSELIMIT for card images; 0
		/// when the column is DBNull or no row is found.
		/// </summary>
		public decimal PERUSELIMIT { get { return this._PERUSELIMIT; } set { this._PERUSELIMIT = value; } }
		/// <summary>
		/// Read from CTA_VALDATEQTY or CIAPP_VALDATEQTY in the same way as PERUSELIMIT, with 0 as
		/// the default.
		/// </summary>
		public decimal VALDATEQTY { get { return this._VALDATEQTY; } set { this._VALDATEQTY = value; } }
		/// <summary>
		/// Set only by the two template constructors; it stays 0 on instances built any other way.
		/// </summary>
		public decimal CTE_ID { get { return this._CTE_ID; } set { this._CTE_ID = value; } }
		/// <summary>
		/// Set by the two constructors that filter on CIAPP_SEQNBR; their queries turn a missing
		/// hotlist row into HLR_ID 0 through a CASE expression, so 0 means no hotlist entry was
		/// joined.
		/// </summary>
		public decimal HLR_ID { get { return this._HLR_ID; } set { this._HLR_ID = value; } }
		/// <summary>
		/// Sequence number of the card image application row; the sequence-number constructors
		/// filter on it and then read it back from the row.
		/// </summary>
		public decimal CIAPP_SEQNBR { get { return this._CIAPP_SEQNBR; } set { this._CIAPP_SEQNBR = value; } }
		/// <summary>
		/// Filled only by the five-argument card constructor from CARDIMAGESXAPPLICATIONS.HCUSR_ID.
		/// </summary>
		public decimal HCUSR_ID { get { return this._HCUSR_ID; } set { this._HCUSR_ID = value; } }
		/// <summary>
		/// Loaded only by the five-argument card constructor from APPLICATIONS.AF_ID.
		/// IsAppWithoutSAM tests it, so on an instance built any other way it is 0 unless a caller
		/// sets it.
		/// </summary>
		public Int16 AF_ID { get { return this._AF_ID; } set { this._AF_ID = value; } }
		/// <summary>
		/// Like AF_ID, the two SAM destination keys are filled only by the five-argument card
		/// constructor, through Convert.ToInt16, so a stored value outside the Int16 range throws
		/// OverflowException.
		/// </summary>
		public Int16 ISS_ID_SAMDESTINATION { get { return this._ISS_ID_SAMDESTINATION; } set { this._ISS_ID_SAMDESTINATION = value; } }
		public Int16 APP_ID_SAMDESTINATION { get { return this._APP_ID_SAMDESTINATION; } set { this._APP_ID_SAMDESTINATION = value; } }
		/// <summary>
		/// Null unless the constructor taking only CIAPP_SEQNBR finds status 'H' with a hotlist
		/// reactivation date, since QUERYCONSTRUCTOR_3 yields NULL for any other status.
		/// </summary>
		public DateTime? HLR_REACTDATE { get; set; }
		/// <summary>
		/// CD_ID, CRD_SNR, USR_ID, CI_ID and APP_ISS_ID are filled only by the six-argument
		/// sequence-number constructor from QUERYCONSTRUCTOR_3 columns; elsewhere they stay 0.
		/// </summary>
		public decimal CD_ID { get; set; }
		public decimal CRD_SNR { get; set; }
		public decimal USR_ID { get; set; }
		public decimal CI_ID { get; set; }
		public decimal APP_ISS_ID { get; set; }
		public Base.StatusType CRDUSRAPP_STATUS_EDITED { get; set; }

		/// <summary>
		/// Template lookup used by the (APP_ID, CTE_ID) constructor. It has no ISS_ID filter, and
		/// it returns VP_ID, which the constructor turns into an end date instead of storing it.
		/// </summary>
		private const string QUERYAPP_ID = @"SELECT PUT_ID,
                                                    TG_ID,
                                                    VP_ID,
                                                    VT_ID,
                                                    DS_ID,
                                                    CTA_VALDATEQTY,
                                                    CTA_PERUSELIMIT,
                                                    ISS_ID 
                                               FROM CARDTEMPLATESXAPPLICATIONS 
                                              WHERE APP_ID = >>APP_ID 
                                                AND CTE_ID= >>CTE_ID";
		/// <summary>
		/// Same template lookup with an ISS_ID filter and the extra LG_ID and LM_ID columns, which
		/// the (ISS_ID, APP_ID, CTE_ID) constructor uses to load line groups and line masters by
		/// id.
		/// </summary>
		private const string QUERYAPPTEMPLATES_ID = @"SELECT PUT_ID,
                                                             TG_ID,
                                                             VP_ID,
                                                             VT_ID,
                                                             DS_ID,
                                                             CTA_VALDATEQTY,
                                                             CTA_PERUSELIMIT,
                                                             ISS_ID, 
                                                             LG_ID, 
                                                             LM_ID 
                                                        FROM CARDTEMPLATESXAPPLICATIONS 
                                                       WHERE APP_ID = >>APP_ID 
                                                         AND CTE_ID= >>CTE_ID 
                                                         AND ISS_ID = >>ISS_ID";
		/// <summary>
		/// Card image lookup for the five-argument constructor. The join to CARDSXUSERS matches on
		/// ISS_ID, CI_ID and USR_ID, and the WHERE clause narrows to one card by CD_ID and CRD_SNR.
		/// APPLICATIONS supplies the description, AF_ID, the SAM destination keys and its own
		/// ISS_ID under the alias APP_ISS_ID.
		/// </summary>
		private const string QUERYCONSTRUCTOR = @"SELECT APPLICATIONS.APP_DESCSHORT,
                                                         CARDIMAGESXAPPLICATIONS.APP_ID,
                                                         CARDIMAGESXAPPLICATIONS.TG_ID,
                                                         CARDIMAGESXAPPLICATIONS.PUT_ID,
                                                         CARDIMAGESXAPPLICATIONS.VT_ID,
                                                         CARDIMAGESXAPPLICATIONS.DS_ID,
                                                         CARDIMAGESXAPPLICATIONS.CIAPP_PERUSELIMIT,
                                                         CARDIMAGESXAPPLICATIONS.CIAPP_VALSTADATE,
                                                         CARDIMAGESXAPPLICATIONS.CIAPP_VALENDDATE,
                                                         CARDIMAGESXAPPLICATIONS.CIAPP_VALDATEQTY,
                                                         CARDIMAGESXAPPLICATIONS.CIAPP_STATUS,
                                                         CARDIMAGESXAPPLICATIONS.HCUSR_ID,
                                                         CARDSXUSERS.CRD_SNR,
                                                         CARDIMAGESXAPPLICATIONS.USR_ID,
                                                         CARDIMAGESXAPPLICATIONS.CI_ID,
                                                         APPLICATIONS.ISS_ID AS APP_ISS_ID,
                                                         APPLICATIONS.AF_ID,
                                                         APPLICATIONS.ISS_ID_SAMDESTINATION,
                                                         APPLICATIONS.APP_ID_SAMDESTINATION
                                                    FROM CARDIMAGESXAPPLICATIONS 
                                                    JOIN APPLICATIONS 
                                                      ON CARDIMAGESXAPPLICATIONS.APP_ID = APPLICATIONS.APP_ID
                                                     AND CARDIMAGESXAPPLICATIONS.ISS_ID = APPLICATIONS.ISS_ID
                                                    JOIN CARDSXUSERS 
                                                      ON CARDSXUSERS.ISS_ID = CARDIMAGESXAPPLICATIONS.ISS_ID
                                                     AND CARDSxUSERS.CI_Id = CARDIMAGESXAPPLICATIONS.CI_ID
                                                     AND CARDSxUSERS.USR_Id = CARDIMAGESXAPPLICATIONS.USR_ID
                                                   WHERE CARDSxUSERS.USR_ID = >>USR_ID 
                                                     AND CARDSxUSERS.ISS_ID = >>ISS_ID
                                                     AND CARDSxUSERS.CD_ID = >>CD_ID
                                                     AND CARDSxUSERS.CRD_SNR = >>CRD_SNR
                                                     AND CARDIMAGESXAPPLICATIONS.APP_ID = >>APP_ID";
		/// <summary>
		/// Adds a CIAPP_SEQNBR filter and a LEFT JOIN to HOTLISTAPPLICATIONS, so a card image with
		/// no hotlist entry still returns a row with HLR_ID 0 from the CASE. A card image with
		/// several matching hotlist rows yields several rows.
		/// </summary>
		private const string QUERYCONSTRUCTOR_2 = @"  SELECT APPLICATIONS.APP_DESCSHORT, 
				                                             CARDIMAGESXAPPLICATIONS.APP_ID,
				                                             CARDIMAGESXAPPLICATIONS.TG_ID, 
				                                             CARDIMAGESXAPPLICATIONS.PUT_ID, 
				                                             CARDIMAGESXAPPLICATIONS.VT_ID, 
				                                             CARDIMAGESXAPPLICATIONS.DS_ID, 
				                                             CARDIMAGESXAPPLICATIONS.CIAPP_PERUSELIMIT,
				                                             CARDIMAGESXAPPLICATIONS.CIAPP_VALSTADATE, 
				                                             CARDIMAGESXAPPLICATIONS.CIAPP_VALENDDATE, 
				                                             CARDIMAGESXAPPLICATIONS.CIAPP_VALDATEQTY, 
				                                             CARDIMAGESXAPPLICATIONS.CIAPP_STATUS, 
				                                             CARDIMAGESXAPPLICATIONS.CIAPP_SEQNBR,
				                                             CASE WHEN HOTLISTAPPLICATIONS.HLR_ID IS NULL THEN 0 ELSE HOTLISTAPPLICATIONS.HLR_ID END AS HLR_ID,
                                                             CARDSXUSERS.CRD_SNR,
                                                             CARDIMAGESXAPPLICATIONS.USR_ID,
                                                             CARDIMAGESXAPPLICATIONS.CI_ID,
                                                             APPLICATIONS.ISS_ID AS APP_ISS_ID
			                                            FROM CARDIMAGESXAPPLICATIONS
			                                            JOIN APPLICATIONS
			                                              ON CARDIMAGESXAPPLICATIONS.APP_ID = APPLICATIONS.APP_ID 
                                                         AND  CARDIMAGESXAPPLICATIONS.ISS_ID =  APPLICATIONS.ISS_ID
                                                        JOIN CARDSXUSERS 
                                                          ON CARDSXUSERS.ISS_Id = CARDIMAGESXAPPLICATIONS.ISS_ID
                                                         AND CARDSXUSERS.CI_ID = CARDIMAGESXAPPLICATIONS.CI_ID
                                                         AND CARDSXUSERS.USR_ID = CARDIMAGESXAPPLICATIONS.USR_ID
					                                    LEFT JOIN HOTLISTAPPLICATIONS
					                                      ON CARDIMAGESXAPPLICATIONS.USR_ID = HOTLISTAPPLICATIONS.USR_ID
					                                     AND CARDIMAGESXAPPLICATIONS.ISS_ID = HOTLISTAPPLICATIONS.ISS_ID
					                                     AND HOTLISTAPPLICATIONS.CD_ID   = CARDSXUSERS.CD_ID
					                                     AND HOTLISTAPPLICATIONS.CRD_SNR = CARDSXUSERS.CRD_SNR
					                                     AND HOTLISTAPPLICATIONS.APP_ID  = CARDIMAGESXAPPLICATIONS.APP_ID
						                               WHERE CARDSXUSERS.USR_ID = >>USR_ID
						                                 AND CARDSXUSERS.ISS_ID = >>ISS_ID
						                                 AND CARDSXUSERS.CD_ID = >>CD_ID
						                                 AND CARDSXUSERS.CRD_SNR = >>CRD_SNR
                                                         AND CARDIMAGESXAPPLICATIONS.APP_ID = >>APP_ID
                                                         AND CARDIMAGESXAPPLICATIONS.CIAPP_SEQNBR = >>CIAPP_SEQNBR";
		/// <summary>
		/// Extends QUERYCONSTRUCTOR_2 with CARDSXUSERS.CD_ID and HLR_REACTDATE. The CASE on
		/// CIAPP_STATUS returns the hotlist reactivation date only for status 'H', so an 'A' row
		/// that does have a hotlist entry still yields NULL.
		/// </summary>
		private const string QUERYCONSTRUCTOR_3 = @" SELECT APPLICATIONS.APP_DESCSHORT, 
				                                            CARDIMAGESXAPPLICATIONS.APP_ID,
				                                            CARDIMAGESXAPPLICATIONS.TG_ID, 
				                                            CARDIMAGESXAPPLICATIONS.PUT_ID, 
				                                            CARDIMAGESXAPPLICATIONS.VT_ID, 
				                                            CARDIMAGESXAPPLICATIONS.DS_ID, 
				                                            CARDIMAGESXAPPLICATIONS.CIAPP_PERUSELIMIT,
				                                            CARDIMAGESXAPPLICATIONS.CIAPP_VALSTADATE, 
				                                            CARDIMAGESXAPPLICATIONS.CIAPP_VALENDDATE, 
				                                            CARDIMAGESXAPPLICATIONS.CIAPP_VALDATEQTY, 
				                                            CARDIMAGESXAPPLICATIONS.CIAPP_STATUS, 
				                                            CARDIMAGESXAPPLICATIONS.CIAPP_SEQNBR,
				                                            CASE WHEN HOTLISTAPPLICATIONS.HLR_ID IS NULL THEN 0 ELSE HOTLISTAPPLICATIONS.HLR_ID END AS HLR_ID,
                                                            CASE CARDIMAGESXAPPLICATIONS.CIAPP_STATUS WHEN 'H' THEN HOTLISTAPPLICATIONS.HLA_REACTIVATIONDATE ELSE NULL END AS HLR_REACTDATE,
                                                            CARDSXUSERS.CRD_SNR,
                                                            CARDIMAGESXAPPLICATIONS.USR_ID,
                                                            CARDIMAGESXAPPLICATIONS.CI_ID,
                                                            APPLICATIONS.ISS_ID AS APP_ISS_ID,
                                                            CARDSXUSERS.CD_ID 
			                                           FROM CARDIMAGESXAPPLICATIONS 
                                                       JOIN APPLICATIONS 
                                                         ON CARDIMAGESXAPPLICATIONS.APP_ID = APPLICATIONS.APP_ID 
                                                        AND CARDIMAGESXAPPLICATIONS.ISS_ID =  APPLICATIONS.ISS_ID
                                                       JOIN CARDSXUSERS 
                                                         ON CARDSXUSERS.ISS_ID = CARDIMAGESXAPPLICATIONS.ISS_ID
                                                        AND CARDSXUSERS.CI_ID = CARDIMAGESXAPPLICATIONS.CI_ID
                                                        AND CARDSXUSERS.USR_ID = CARDIMAGESXAPPLICATIONS.USR_ID
                                                       LEFT JOIN HOTLISTAPPLICATIONS 
                                                         ON CARDIMAGESXAPPLICATIONS.USR_ID = HOTLISTAPPLICATIONS.USR_ID 
                                                        AND CARDIMAGESXAPPLICATIONS.ISS_ID = HOTLISTAPPLICATIONS.ISS_ID 
                                                        AND HOTLISTAPPLICATIONS.CD_ID   = CARDSXUSERS.CD_ID 
                                                        AND HOTLISTAPPLICATIONS.CRD_SNR = CARDSXUSERS.CRD_SNR 
                                                        AND HOTLISTAPPLICATIONS.APP_ID  = CARDIMAGESXAPPLICATIONS.APP_ID
                                                      WHERE CARDSXUSERS.USR_ID = >>USR_ID
                                                        AND CARDSXUSERS.ISS_ID = >>ISS_ID
                                                        AND CARDSXUSERS.CD_ID = >>CD_ID
                                                        AND CARDSXUSERS.CRD_SNR = >>CRD_SNR
                                                        AND CARDIMAGESXAPPLICATIONS.APP_ID = >>APP_ID
                                                        AND CARDIMAGESXAPPLICATIONS.CIAPP_SEQNBR = >>CIAPP_SEQNBR";
		private const string QUERYCARDAPPLICATIONLIST = @"SELECT APPLICATIONS.APP_ID,  
                                                                 APPLICATIONS.APP_DESCSHORT
                                                            FROM CARDSXUSERSXAPPLICATIONS CXUXA JOIN APPLICATIONS ON APPLICATIONS.APP_ID = CXUXA.APP_ID
                                                           WHERE CXUXA.USR_ID = >>USR_ID
                                                             AND CXUXA.ISS_ID = >>ISS_ID
                                                             AND CXUXA.CD_ID = >>CD_ID
                                                             AND CXUXA.CRD_SNR = >>CRD_SNR
                                                             AND (CXUXA.CRDUSRAPP_STATUS = 'A' 
                                                              OR CXUXA.CRDUSRAPP_STATUS ='T')
                                                             AND APPLICATIONS.APP_ID IN (>>SUPPAPP_ID) 
                                                             AND CD_ID IN (>>SUPPCDIDRECHARGEINFO)";
		private decimal _APP_ID;
		private string _APP_DESCSHORT;
		private decimal _DS_ID;
		private decimal _PUT_ID;
		private decimal _TG_ID;
		private decimal _VT_ID;
		private DateTime _dtBegin;
		private DateTime _dtEnd;
		private decimal _PERUSELIMIT;
		private decimal _VALDATEQTY;
		private decimal _CTE_ID;
		private decimal _ISS_ID;
		private decimal _CIAPP_SEQNBR;
		private decimal _HCUSR_ID;
		private Int16 _AF_ID;

		private Int16 _ISS_ID_SAMDESTINATION, _APP_ID_SAMDESTINATION;

		private bool _UPDATED = false;
		private decimal _HLR_ID;
		/// <summary>
		/// Filled by the card constructors from LineMaster.List for the card and application, and
		/// by the template constructor from the template's LM_ID. It stays null after the
		/// parameterless, description and (APP_ID, CTE_ID) constructors.
		/// </summary>
		public LineMaster[] lineMasters;
		/// <summary>
		/// Filled the same way as lineMasters, through LineGroups.List, and null in the same cases.
		/// </summary>
		public LineGroups[] lineGroups;

		/// <summary>
		/// Create a new CardApplication, specifying APP_ID and the Description.
		/// </summary>
		/// <param name="pAPP_ID" type="decimal">APP_ID code</param>
		/// <param name="pAPP_DESCSHORT" type="string">APP_ID description</param>
		public CardApplication(decimal pAPP_ID, string pAPP_DESCSHORT, decimal pISS_ID)
		{
			// Sets only the key, description and ISS_ID, with no database read. DS_ID and PUT_ID
			// get the -1 marker and both dates get DateTime.MinValue, as in the parameterless
			// constructor.
			this.APP_ID = pAPP_ID;
			this.APP_DESCSHORT = pAPP_DESCSHORT;
			this.DS_ID = -1;
			this.PUT_ID = -1;
			this.ISS_ID = pISS_ID;
			this.dtBegin = DateTime.MinValue;
			this.dtEnd = DateTime.MinValue;
		}

		/// <summary>
		/// Sets the same defaults the loading constructors start from. CompleteOrderItemsLite uses
		/// it and then assigns only APP_ID.
		/// </summary>
		public CardApplication()
		{
			this.dtBegin = DateTime.MinValue;
			this.dtEnd = DateTime.MinValue;
			this.DS_ID = -1;
			this.PUT_ID = -1;
		}


		/// <summary>
		/// Create a new CardApplication, specifying APP_ID and CTE_ID.
		/// </summary>
		public CardApplication(decimal pAPP_ID, decimal pCTE_ID)
		{
			// The defaults come first, so a missing row or a DBNull column leaves -1 in DS_ID and
			// PUT_ID instead of 0.
			DS_ID = -1;
			PUT_ID = -1;

			APP_ID = pAPP_ID;
			CTE_ID = pCTE_ID;

			// lVP_ID is not kept on the instance. It stays 0 when the row is missing or its VP_ID
			// is NULL, and then dtEnd is left at DateTime.MinValue.
			decimal lVP_ID = 0;

			// Monta comando SQL de pesquisa.
			CYREVIA.Framework.DataBase.SelectCommand lSqlComm = new CYREVIA.Framework.DataBase.SelectCommand(QUERYAPP_ID);
			// The field names must match the >>APP_ID and >>CTE_ID markers in QUERYAPP_ID.
			lSqlComm.Fields.Add("APP_ID", APP_ID);
			lSqlComm.Fields.Add("CTE_ID", CTE_ID);

			// The null check below covers the case where no template row comes back; dtBegin is
			// still set after it.
			DataRow lRow = lSqlComm.ReturnDataRow(DataBase.Instance.CreateDatabase());

			if (lRow != null)
			{
			// Each column is copied only when it is not DBNull, so a NULL in the template keeps
			// the default. ISS_ID comes from the row because this constructor takes no ISS_ID
			// argument.
			if (lRow["PUT_ID"] != System.DBNull.Value) { PUT_ID = Convert.ToDecimal(lRow["PUT_ID"]); }
			if (lRow["ISS_ID"] != System.DBNull.Value) { ISS_ID = Convert.ToDecimal(lRow["ISS_ID"]); }
			if (lRow["TG_ID"] != System.DBNull.Value) { TG_ID = Convert.ToDecimal(lRow["TG_ID"]); }
			if (lRow["VP_ID"] != System.DBNull.Value) { lVP_ID = Convert.ToDecimal(lRow["VP_ID"]); }
			if (lRow["VT_ID"] != System.DBNull.Value) { VT_ID = Convert.ToDecimal(lRow["VT_ID"]); }
			if (lRow["DS_ID"] != System.DBNull.Value) { DS_ID = Convert.ToDecimal(lRow["DS_ID"]); }
			if (lRow["CTA_VALDATEQTY"] != System.DBNull.Value) { VALDATEQTY = Convert.ToDecimal(lRow["CTA_VALDATEQTY"]); }
			if (lRow["CTA_PERUSELIMIT"] != System.DBNull.Value) { PERUSELIMIT = Convert.ToDecimal(lRow["CTA_PERUSELIMIT"]); }
			}

			// dtBegin is the moment of construction, not a stored date, so two instances built
			// from the same template differ in both dates.
			this.dtBegin = DateTime.Now;
			// Card.CalculateValidationPeriod derives the end date from the VP_ID and the start.
			// With VP_ID 0 no end date is computed.
			if (lVP_ID != 0) { this.dtEnd = Mercury.Library.Class.Card.CalculateValidationPeriod(lVP_ID, this.dtBegin); }

		}

		/// <summary>
		/// Create a new CardApplication, loading it from the card and the APP_ID.
		/// </summary>
		public CardApplication(decimal pUSR_ID, decimal pISS_ID, decimal pCD_ID, decimal pCRD_SNR, decimal pAPP_ID)
		{
			DS_ID = -1;
			PUT_ID = -1;

			// QUERYCONSTRUCTOR narrows to one card image application by user, ISS_ID, CD_ID,
			// serial and application.
			CYREVIA.Framework.DataBase.SelectCommand lSqlComm = new CYREVIA.Framework.DataBase.SelectCommand(QUERYCONSTRUCTOR);

			lSqlComm.Fields.Add("USR_ID", pUSR_ID);
			lSqlComm.Fields.Add("ISS_ID", pISS_ID);
			lSqlComm.Fields.Add("CD_ID", pCD_ID);
			lSqlComm.Fields.Add("CRD_SNR", pCRD_SNR);
			lSqlComm.Fields.Add("APP_ID", pAPP_ID);

			// The fetched row is kept in the inherited Row member as well as being read below.
			Row = lSqlComm.ReturnDataRow(Library.DataBase.Instance.CreateDatabase());

			// Without a matching row every scalar property keeps its default, including APP_ID and
			// ISS_ID, which are copied from the arguments only inside this block; the line lists
			// below are still loaded.
			if (Row != null)
			{
				// APP_DESCSHORT is read without a DBNull check; DBNull.ToString gives an empty
				// string.
				this.APP_DESCSHORT = Row["APP_DESCSHORT"].ToString();
				this.APP_ID = pAPP_ID;
				this.ISS_ID = pISS_ID;
				// Status is the first character of CIAPP_STATUS converted to its code point and
				// cast to Base.StatusType, so 'A' becomes 65. An empty string, including a DBNull
				// rendered by ToString, makes Char.ConvertToUtf32 throw
				// ArgumentOutOfRangeException.
				this._Status = (Base.StatusType)Char.ConvertToUtf32(Row["CIAPP_STATUS"].ToString(), 0);
				if (Row["PUT_ID"] != System.DBNull.Value) { PUT_ID = Convert.ToDecimal(Row["PUT_ID"]); }
				if (Row["TG_ID"] != System.DBNull.Value) { TG_ID = Convert.ToDecimal(Row["TG_ID"]); }
				if (Row["VT_ID"] != System.DBNull.Value) { VT_ID = Convert.ToDecimal(Row["VT_ID"]); }
				if (Row["DS_ID"] != System.DBNull.Value) { DS_ID = Convert.ToDecimal(Row["DS_ID"]); }
				if (Row["CIAPP_VALDATEQTY"] != System.DBNull.Value) { VALDATEQTY = Convert.ToDecimal(Row["CIAPP_VALDATEQTY"]); }
				if (Row["CIAPP_PERUSELIMIT"] != System.DBNull.Value) { PERUSELIMIT = Convert.ToDecimal(Row["CIAPP_PERUSELIMIT"]); }
				// The validity dates come from the card image row here, not from DateTime.Now as
				// in the template constructors.
				if (Row["CIAPP_VALSTADATE"] != System.DBNull.Value) { dtBegin = Convert.ToDateTime(Row["CIAPP_VALSTADATE"]); }
				if (Row["CIAPP_VALENDDATE"] != System.DBNull.Value) { dtEnd = Convert.ToDateTime(Row["CIAPP_VALENDDATE"]); }
				if (Row["HCUSR_ID"] != System.DBNull.Value) { HCUSR_ID = Convert.ToDecimal(Row["HCUSR_ID"]); }
				// AF_ID and the SAM destination keys go through Convert.ToInt16, which throws
				// OverflowException for values outside -32768 to 32767.
				if (Row["AF_ID"] != System.DBNull.Value) { AF_ID = Convert.ToInt16(Row["AF_ID"]); }
				if (Row["ISS_ID_SAMDESTINATION"] != System.DBNull.Value) { ISS_ID_SAMDESTINATION = Convert.ToInt16(Row["ISS_ID_SAMDESTINATION"]); }
				if (Row["APP_ID_SAMDESTINATION"] != System.DBNull.Value) { APP_ID_SAMDESTINATION = Convert.ToInt16(Row["APP_ID_SAMDESTINATION"]); }
			}

			// Line masters are looked up by the same five keys and copied into a typed array of
			// equal length. Each element is cast to LineMaster, so an element of another type
			// throws InvalidCastException.
			CYREVIA.Mercury.Library.Interface.IObject[] lLineMasters = LineMaster.List(pUSR_ID, pISS_ID, pCD_ID, pCRD_SNR, pAPP_ID);
			this.lineMasters = new LineMaster[lLineMasters.Length];
			int i = 0;
			foreach (CYREVIA.Mercury.Library.Interface.IObject obj in lLineMasters)
			{
				this.lineMasters[i] = (LineMaster)obj;
				i++;
			}

			// Line groups follow the same pattern. The counter i is reset because it still holds
			// the line master count.
			CYREVIA.Mercury.Library.Interface.IObject[] lLineGroups = LineGroups.List(pUSR_ID, pISS_ID, pCD_ID, pCRD_SNR, pAPP_ID);
			this.lineGroups = new LineGroups[lLineGroups.Length];
			i = 0;
			foreach (CYREVIA.Mercury.Library.Interface.IObject obj in lLineGroups)
			{
				this.lineGroups[i] = (LineGroups)obj;
				i++;
			}
		}

		/// <summary>
		/// Uses none of the instance's state. It reads CRDUSRAPP_STATUS for the
		/// CARDSXUSERSXAPPLICATIONS row identified by all eight arguments, through a SqlQuery built
		/// on a Transaction, and returns the scalar as a string.
		/// </summary>
		public string StatusCardUsrXApp(decimal pIss_Id, decimal pCd_Id, decimal pCrd_Snr, decimal pUsr_id, decimal pCi_Id, decimal pApp_Iss_Id, decimal pApp_Id, decimal pCiapp_SeqNbr)
		{
			CYREVIA.Framework.DataBase.Transaction lSqlTran = new CYREVIA.Framework.DataBase.Transaction(DataBase.Instance.CreateDatabase());
			// The key includes CI_ID, APP_ISS_ID and CIAPP_SEQNBR, so two sequence numbers of the
			// same application on one card are told apart.
			string lSql = @"SELECT CRDUSRAPP.CRDUSRAPP_STATUS 
                                                     FROM CARDSXUSERSXAPPLICATIONS CRDUSRAPP
                                                    WHERE CRDUSRAPP.ISS_ID       = >>ISS_ID 
                                                      AND CRDUSRAPP.CD_ID        = >>CD_ID 
                                                      AND CRDUSRAPP.CRD_SNR      = >>CRD_SNR
                                                      AND CRDUSRAPP.USR_ID       = >>USR_ID
                                                      AND CRDUSRAPP.CI_ID        = >>CI_ID
                                                      AND CRDUSRAPP.APP_ISS_ID   = >>APP_ISS_ID
                                                      AND CRDUSRAPP.APP_ID       = >>APP_ID
                                                      AND CRDUSRAPP.CIAPP_SEQNBR = >>CIAPP_SEQNBR";

			// Each AddParameter name matches one >>NAME marker in lSql; all eight must be present
			// for the statement to be complete.
			CYREVIA.Framework.DataBase.SqlQuery lquery = new CYREVIA.Framework.DataBase.SqlQuery(lSqlTran, lSql);
			lquery.AddParameter("ISS_ID", pIss_Id);
			lquery.AddParameter("CD_ID", pCd_Id);
			lquery.AddParameter("CRD_SNR", pCrd_Snr);
			lquery.AddParameter("USR_ID", pUsr_id);
			lquery.AddParameter("CI_ID", pCi_Id);
			lquery.AddParameter("APP_ISS_ID", pApp_Iss_Id);
			lquery.AddParameter("APP_ID", pApp_Id);
			lquery.AddParameter("CIAPP_SEQNBR", pCiapp_SeqNbr);
			// ToString turns the stored status into text, so a stored 'A' comes back as "A".
			return lquery.ExecuteScalar().ToString();
		}
		/// <summary>
		/// Loads one card image application by card keys, application and CIAPP_SEQNBR through
		/// QUERYCONSTRUCTOR_2. Unlike the five-argument constructor it reads HLR_ID and
		/// CIAPP_SEQNBR, and it skips HCUSR_ID, AF_ID and the SAM destination keys.
		/// </summary>
		public CardApplication(decimal pUSR_ID, decimal pISS_ID, decimal pCD_ID, decimal pCRD_SNR, decimal pAPP_ID, string pCRDUSRAPP_STATUS, decimal pCIAPP_SEQNBR, decimal pHLR_ID)
		{
			DS_ID = -1;
			PUT_ID = -1;

			CYREVIA.Framework.DataBase.SelectCommand lSqlComm = new CYREVIA.Framework.DataBase.SelectCommand(QUERYCONSTRUCTOR_2);

			lSqlComm.Fields.Add("USR_ID", pUSR_ID);
			lSqlComm.Fields.Add("ISS_ID", pISS_ID);
			lSqlComm.Fields.Add("CD_ID", pCD_ID);
			lSqlComm.Fields.Add("CRD_SNR", pCRD_SNR);
			lSqlComm.Fields.Add("APP_ID", pAPP_ID);
			lSqlComm.Fields.Add("CIAPP_SEQNBR", pCIAPP_SEQNBR);

			Row = lSqlComm.ReturnDataRow(Library.DataBase.Instance.CreateDatabase());

			// This constructor expects a matching row. pCRDUSRAPP_STATUS and pHLR_ID are not
			// used; the values are read from the row instead.
			this.APP_DESCSHORT = Row["APP_DESCSHORT"].ToString();
			this.APP_ID = pAPP_ID;
			this.ISS_ID = pISS_ID;
			this._Status = (Base.StatusType)Char.ConvertToUtf32(Row["CIAPP_STATUS"].ToString(), 0);
			// The query filters by CIAPP_SEQNBR, so the row is the requested instance.
			this.CIAPP_SEQNBR = Convert.ToDecimal(Row["CIAPP_SEQNBR"]);
			// HLR_ID is converted without a DBNull check; the query's CASE already turns a missing
			// hotlist row into 0.
			this.HLR_ID = Convert.ToDecimal(Row["HLR_ID"]);
			if (Row["PUT_ID"] != System.DBNull.Value) { PUT_ID = Convert.ToDecimal(Row["PUT_ID"]); }
			if (Row["TG_ID"] != System.DBNull.Value) { TG_ID = Convert.ToDecimal(Row["TG_ID"]); }
			if (Row["VT_ID"] != System.DBNull.Value) { VT_ID = Convert.ToDecimal(Row["VT_ID"]); }
			if (Row["DS_ID"] != System.DBNull.Value) { DS_ID = Convert.ToDecimal(Row["DS_ID"]); }
			if (Row["CIAPP_VALDATEQTY"] != System.DBNull.Value) { VALDATEQTY = Convert.ToDecimal(Row["CIAPP_VALDATEQTY"]); }
			if (Row["CIAPP_PERUSELIMIT"] != System.DBNull.Value) { PERUSELIMIT = Convert.ToDecimal(Row["CIAPP_PERUSELIMIT"]); }
			if (Row["CIAPP_VALSTADATE"] != System.DBNull.Value) { dtBegin = Convert.ToDateTime(Row["CIAPP_VALSTADATE"]); }
			if (Row["CIAPP_VALENDDATE"] != System.DBNull.Value) { dtEnd = Convert.ToDateTime(Row["CIAPP_VALENDDATE"]); }

			// The line lists receive the card and application keys but not CIAPP_SEQNBR, so
			// instances for different sequence numbers of one application call them with the same
			// arguments.
			CYREVIA.Mercury.Library.Interface.IObject[] lLineMasters = LineMaster.List(pUSR_ID, pISS_ID, pCD_ID, pCRD_SNR, pAPP_ID);
			this.lineMasters = new LineMaster[lLineMasters.Length];
			int i = 0;
			foreach (CYREVIA.Mercury.Library.Interface.IObject obj in lLineMasters)
			{
				this.lineMasters[i] = (LineMaster)obj;
				i++;
			}

			CYREVIA.Mercury.Library.Interface.IObject[] lLineGroups = LineGroups.List(pUSR_ID, pISS_ID, pCD_ID, pCRD_SNR, pAPP_ID);
			this.lineGroups = new LineGroups[lLineGroups.Length];
			i = 0;
			foreach (CYREVIA.Mercury.Library.Interface.IObject obj in lLineGroups)
			{
				this.lineGroups[i] = (LineGroups)obj;
				i++;
			}
		}

		/// <summary>
		/// Sequence-number constructor built on QUERYCONSTRUCTOR_3, and like the previous one it
		/// expects a matching row. Beyond the fields the previous constructor reads, it fills
		/// HLR_REACTDATE and the card keys CD_ID, CI_ID, USR_ID, CRD_SNR and APP_ISS_ID from the
		/// row.
		/// </summary>
		public CardApplication(decimal pUSR_ID, decimal pISS_ID, decimal pCD_ID, decimal pCRD_SNR, decimal pAPP_ID, decimal pCIAPP_SEQNBR)
		{
			DS_ID = -1;
			PUT_ID = -1;

			CYREVIA.Framework.DataBase.SelectCommand lSqlComm = new CYREVIA.Framework.DataBase.SelectCommand(QUERYCONSTRUCTOR_3);

			lSqlComm.Fields.Add("USR_ID", pUSR_ID);
			lSqlComm.Fields.Add("ISS_ID", pISS_ID);
			lSqlComm.Fields.Add("CD_ID", pCD_ID);
			lSqlComm.Fields.Add("CRD_SNR", pCRD_SNR);
			lSqlComm.Fields.Add("APP_ID", pAPP_ID);
			lSqlComm.Fields.Add("CIAPP_SEQNBR", pCIAPP_SEQNBR);

			Row = lSqlComm.ReturnDataRow(Library.DataBase.Instance.CreateDatabase());

			this.APP_DESCSHORT = Row["APP_DESCSHORT"].ToString();
			this.APP_ID = pAPP_ID;
			this.ISS_ID = pISS_ID;
			this._Status = (Base.StatusType)char.ConvertToUtf32(Row["CIAPP_STATUS"].ToString(), 0);
			this.CIAPP_SEQNBR = Convert.ToDecimal(Row["CIAPP_SEQNBR"]);
			this.HLR_ID = Convert.ToDecimal(Row["HLR_ID"]);
			if (Row["PUT_ID"] != DBNull.Value) { PUT_ID = Convert.ToDecimal(Row["PUT_ID"]); }
			if (Row["TG_ID"] != DBNull.Value) { TG_ID = Convert.ToDecimal(Row["TG_ID"]); }
			if (Row["VT_ID"] != DBNull.Value) { VT_ID = Convert.ToDecimal(Row["VT_ID"]); }
			if (Row["DS_ID"] != DBNull.Value) { DS_ID = Convert.ToDecimal(Row["DS_ID"]); }
			if (Row["CIAPP_VALDATEQTY"] != DBNull.Value) { VALDATEQTY = Convert.ToDecimal(Row["CIAPP_VALDATEQTY"]); }
			if (Row["CIAPP_PERUSELIMIT"] != DBNull.Value) { PERUSELIMIT = Convert.ToDecimal(Row["CIAPP_PERUSELIMIT"]); }
			if (Row["CIAPP_VALSTADATE"] != DBNull.Value) { dtBegin = Convert.ToDateTime(Row["CIAPP_VALSTADATE"]); }
			if (Row["CIAPP_VALENDDATE"] != DBNull.Value) { dtEnd = Convert.ToDateTime(Row["CIAPP_VALENDDATE"]); }
			if (Row["HLR_REACTDATE"] != DBNull.Value) { HLR_REACTDATE = Convert.ToDateTime(Row["HLR_REACTDATE"]); }
			// CD_ID, USR_ID and CRD_SNR from the row equal the arguments through the WHERE clause
			// and joins; CI_ID and APP_ISS_ID are the only card keys not already known to the
			// caller.
			if (Row["CD_ID"] != DBNull.Value) { CD_ID = Convert.ToDecimal(Row["CD_ID"]); }
			if (Row["CI_ID"] != DBNull.Value) { CI_ID = Convert.ToDecimal(Row["CI_ID"]); }
			if (Row["USR_ID"] != DBNull.Value) { USR_ID = Convert.ToDecimal(Row["USR_ID"]); }
			if (Row["CRD_SNR"] != DBNull.Value) { CRD_SNR = Convert.ToDecimal(Row["CRD_SNR"]); }
			if (Row["APP_ISS_ID"] != DBNull.Value) { APP_ISS_ID = Convert.ToDecimal(Row["APP_ISS_ID"]); }

			// As in the other card constructors, both lists are always allocated, even when empty.
			CYREVIA.Mercury.Library.Interface.IObject[] lLineMasters = LineMaster.List(pUSR_ID, pISS_ID, pCD_ID, pCRD_SNR, pAPP_ID);
			this.lineMasters = new LineMaster[lLineMasters.Length];
			int i = 0;
			foreach (CYREVIA.Mercury.Library.Interface.IObject obj in lLineMasters)
			{
				this.lineMasters[i] = (LineMaster)obj;
				i++;
			}

			CYREVIA.Mercury.Library.Interface.IObject[] lLineGroups = LineGroups.List(pUSR_ID, pISS_ID, pCD_ID, pCRD_SNR, pAPP_ID);
			this.lineGroups = new LineGroups[lLineGroups.Length];
			i = 0;
			foreach (CYREVIA.Mercury.Library.Interface.IObject obj in lLineGroups)
			{
				this.lineGroups[i] = (LineGroups)obj;
				i++;
			}
		}

		/// <summary>
		/// Cria um novo objeto do tipo CardApplication, carregando os dados a partir da entrada da tabela CARDTEMPLATESXAPPLICATIONS correspondente ao Application pesquisado.
		/// </summary>
		/// <param name="pAPP_ID" type="decimal">APP_ID code</param>
		/// <param name="pCTE_ID" type="decimal">CTE_ID code</param>
		public CardApplication(decimal pISS_ID, decimal pAPP_ID, decimal pCTE_ID)
		{
			// Argument order differs from the (APP_ID, CTE_ID) constructor: ISS_ID comes first
			// here, and it is also a filter in QUERYAPPTEMPLATES_ID.
			DS_ID = -1;
			PUT_ID = -1;

			APP_ID = pAPP_ID;
			CTE_ID = pCTE_ID;
			// ISS_ID is set before the query, and the row's ISS_ID, equal to it through the WHERE
			// clause, overwrites it when a row is found.
			ISS_ID = pISS_ID;

			decimal lVP_ID = 0;

			// Monta comando SQL de pesquisa.
			var lSqlComm = new CYREVIA.Framework.DataBase.SelectCommand(QUERYAPPTEMPLATES_ID);
			lSqlComm.Fields.Add("APP_ID", APP_ID);
			lSqlComm.Fields.Add("CTE_ID", CTE_ID);
			lSqlComm.Fields.Add("ISS_ID", ISS_ID);

			DataRow lRow = lSqlComm.ReturnDataRow(DataBase.Instance.CreateDatabase());

			if (lRow != null)
			{
				if (lRow["PUT_ID"] != System.DBNull.Value) { PUT_ID = Convert.ToDecimal(lRow["PUT_ID"]); }
				if (lRow["ISS_ID"] != System.DBNull.Value) { ISS_ID = Convert.ToDecimal(lRow["ISS_ID"]); }
				if (lRow["TG_ID"] != System.DBNull.Value) { TG_ID = Convert.ToDecimal(lRow["TG_ID"]); }
				if (lRow["VP_ID"] != System.DBNull.Value) { lVP_ID = Convert.ToDecimal(lRow["VP_ID"]); }
				if (lRow["VT_ID"] != System.DBNull.Value) { VT_ID = Convert.ToDecimal(lRow["VT_ID"]); }
				if (lRow["DS_ID"] != System.DBNull.Value) { DS_ID = Convert.ToDecimal(lRow["DS_ID"]); }
				if (lRow["CTA_VALDATEQTY"] != System.DBNull.Value) { VALDATEQTY = Convert.ToDecimal(lRow["CTA_VALDATEQTY"]); }
				if (lRow["CTA_PERUSELIMIT"] != System.DBNull.Value) { PERUSELIMIT = Convert.ToDecimal(lRow["CTA_PERUSELIMIT"]); }
			}

			// Same validity rule as the two-argument template constructor: the window starts now
			// and gets an end only for a non-zero VP_ID.
			dtBegin = DateTime.Now;
			if (lVP_ID != 0) { dtEnd = Mercury.Library.Class.Card.CalculateValidationPeriod(lVP_ID, dtBegin); }

			// lLinMasLinGroups is the shared index for both copies and is reset to 0 before the
			// line groups are copied.
			var lLinMasLinGroups = 0;
			if (lRow != null)
			{
				// Line masters load only when the template row has an LM_ID. LineMaster.List is
				// called with that id and true, so lineMasters stays null when LM_ID is NULL or no
				// row was found.
				if (lRow["LM_ID"] != DBNull.Value)
				{
					CYREVIA.Mercury.Library.Interface.IObject[] lLineMasters = LineMaster.List(System.Convert.ToDecimal(lRow["LM_ID"].ToString()), true);
					this.lineMasters = new LineMaster[lLineMasters.Length];
					foreach (CYREVIA.Mercury.Library.Interface.IObject obj in lLineMasters)
					{
						this.lineMasters[lLinMasLinGroups] = (LineMaster)obj;
						lLinMasLinGroups++;
					}
				}
				// Line groups load the same way from LG_ID through LineGroups.List(id), and
				// lineGroups stays null in the same cases.
				if (lRow["LG_ID"] != DBNull.Value)
				{
					CYREVIA.Mercury.Library.Interface.IObject[] lLineGroups = LineGroups.List(System.Convert.ToDecimal(lRow["LG_ID"].ToString()));
					this.lineGroups = new LineGroups[lLineGroups.Length];
					lLinMasLinGroups = 0;
					foreach (CYREVIA.Mercury.Library.Interface.IObject obj in lLineGroups)
					{
						this.lineGroups[lLinMasLinGroups] = (LineGroups)obj;
						lLinMasLinGroups++;
					}
				}
			}
		}

		/// <summary>
		/// Retorna uma lista dos Applications vinculados a um template.
		/// </summary>
		/// <param name="pCTE_ID" type="decimal">CTE_ID code</param>
		/// <returns>CYREVIA.Mercury.Library.Interface.IObject[]</returns>
		public static CYREVIA.Mercury.Library.Interface.IObject[] List(decimal pCTE_ID, decimal pISS_ID, decimal pCD_ID)
		{
			// Active applications (APP_STATUS 'A') of one template, restricted to ISS_ID and to
			// those with a CARDDESIGNXAPPLICATIONS entry for the given CD_ID. DISTINCT collapses
			// the repeats that several design rows would produce. The decimals are appended in
			// their ToString form, and the objects come from Base.Object.List with
			// typeof(CardApplication).
			return Base.Object.List(typeof(CardApplication),
				 "SELECT DISTINCT APPLICATIONS.ISS_ID, " +
				 "APPLICATIONS.APP_ID, " +
				 "CARDTEMPLATESXAPPLICATIONS.CTE_ID " +
				 "FROM APPLICATIONS " +
				 "JOIN CARDTEMPLATESXAPPLICATIONS " +
				 "ON CARDTEMPLATESXAPPLICATIONS.APP_ID = APPLICATIONS.APP_ID " +
				 "AND CARDTEMPLATESXAPPLICATIONS.ISS_ID = APPLICATIONS.ISS_ID " +
				 "JOIN CARDDESIGNXAPPLICATIONS A ON A.APP_ID =  CARDTEMPLATESXAPPLICATIONS.APP_ID " +
				 "AND A.ISS_ID = CARDTEMPLATESXAPPLICATIONS.ISS_ID" +
				 " WHERE CTE_ID = " + pCTE_ID +
				 " and APPLICATIONS.ISS_ID = " + pISS_ID +
				 " AND APP_STATUS = 'A' " +
				 "AND A.CD_ID = " + pCD_ID);
		}

		/// <summary>
		/// Same template query without the ISS_ID and CD_ID filters. Any design link counts, and
		/// since the select is DISTINCT on APP_ID and CTE_ID with a fixed CTE_ID, each APP_ID
		/// appears once.
		/// </summary>
		public static CYREVIA.Mercury.Library.Interface.IObject[] List(decimal pCTE_ID)
		{
			return Base.Object.List(typeof(CardApplication),
				 "SELECT DISTINCT APPLICATIONS.APP_ID, " +
				 "CARDTEMPLATESXAPPLICATIONS.CTE_ID " +
				 "FROM APPLICATIONS " +
				 "JOIN CARDTEMPLATESXAPPLICATIONS " +
				 "ON CARDTEMPLATESXAPPLICATIONS.APP_ID = APPLICATIONS.APP_ID " +
				 "AND CARDTEMPLATESXAPPLICATIONS.ISS_ID = APPLICATIONS.ISS_ID " +
				 "JOIN CARDDESIGNXAPPLICATIONS A ON A.APP_ID =  CARDTEMPLATESXAPPLICATIONS.APP_ID " +
				 "AND A.ISS_ID = CARDTEMPLATESXAPPLICATIONS.ISS_ID" +
				 " WHERE APP_STATUS = 'A' " +
				 " AND CTE_ID = " + pCTE_ID);
		}

		/// <summary>
		/// All active applications with their short descriptions. The SQL goes to Base.Object.List
		/// as two fragments, the select and the WHERE clause.
		/// </summary>
		public static CYREVIA.Mercury.Library.Interface.IObject[] List()
		{
			return Base.Object.List(typeof(CardApplication),
					"SELECT APPLICATIONS.APP_ID, APPLICATIONS.APP_DESCSHORT FROM APPLICATIONS ",
					" WHERE APP_STATUS = 'A' ");
		}
		/// <summary>
		/// Verifica se a aplicação enviada possui o cartão com a funcionalidade biométrica
		/// </summary>
		/// <param name="pApp_Id">Id da aplicação</param>
		/// <returns></returns>
		public static decimal HaveBiometricApp(decimal pApp_Id)
		{
			// Counts APPLICATIONS rows whose APP_ID is the argument and whose AF_ID is 19, and
			// returns the count as a decimal. 0 means no match, so a caller reading it as a flag
			// must test for a non-zero value.
			var lQuerySql = "SELECT COUNT(*) FROM APPLICATIONS WHERE APP_ID = >>APP_ID AND AF_ID = >>AF_ID";
			var lSqlQuery = new CYREVIA.Framework.DataBase.SqlQuery(DataBase.Instance.CreateDatabase(), lQuerySql);
			lSqlQuery.AddParameter("APP_ID", pApp_Id);
			lSqlQuery.AddParameter("AF_ID", 19);
			return Convert.ToDecimal(lSqlQuery.ExecuteScalar());
		}
		/// <summary>
		/// Retorna uma lista dos Applications vinculados à um cartão ATIVO.
		/// </summary>
		/// <param name="pUSR_ID" type="decimal">USR_ID code</param>
		/// <param name="pISS_ID" type="decimal">ISS_ID code</param>
		/// <param name="pCD_ID" type="decimal">CD_ID code</param>
		/// <param name="pCRD_SNR" type="decimal">CRD_SNR code</param>
		/// <returns>CYREVIA.Mercury.Library.Interface.IObject[]</returns>
		public static CYREVIA.Mercury.Library.Interface.IObject[] List(decimal pUSR_ID, decimal pISS_ID, decimal pCD_ID, decimal pCRD_SNR)
		{
			// Applications of one card with CRDUSRAPP_STATUS A, T, C or X, limited to the APP_ID
			// and CD_ID lists held in the VTWEB system parameters SUPPAPP_ID and
			// SUPPCDIDRECHARGEINFO. Those values are inserted into the IN clauses as read, so each
			// must be a comma-separated id list such as 1,2,3. The pieces reach Base.Object.List
			// as alternating text and values.
			return Base.Object.List(typeof(CardApplication),
					"SELECT USR_ID,ISS_ID,CD_ID,CRD_SNR,APP_ID FROM CARDSXUSERSXAPPLICATIONS ",
					" WHERE USR_ID = ", pUSR_ID,
					" AND ISS_ID = ", pISS_ID,
					" AND CD_ID = ", pCD_ID,
					" AND CRD_SNR =", pCRD_SNR,
					" AND (CRDUSRAPP_STATUS IN('A','T','C','X'))",
					" AND CARDSXUSERSXAPPLICATIONS.APP_ID IN (", Settings.ReturnSPValue("SUPPAPP_ID", "VTWEB"),
					") AND CD_ID IN (", Settings.ReturnSPValue("SUPPCDIDRECHARGEINFO", "VTWEB"), ")");
		}

		/// <summary>
		/// Retorna uma lista dos Applications vinculados à um cartão(ATIVO e BLOQUEIO PONTUAL).
		/// </summary>
		/// <param name="pUSR_ID" type="decimal">USR_ID code</param>
		/// <param name="pISS_ID" type="decimal">ISS_ID code</param>
		/// <param name="pCD_ID" type="decimal">CD_ID code</param>
		/// <param name="pCRD_SNR" type="decimal">CRD_SNR code</param>
		/// <returns>CYREVIA.Mercury.Library.Interface.IObject[]</returns>
		public static CYREVIA.Mercury.Library.Interface.IObject[] ListAll(decimal pUSR_ID, decimal pISS_ID, decimal pCD_ID, decimal pCRD_SNR)
		{
			// Same card filter as the four-argument List but without the VTWEB parameter limits.
			// It also admits status H rows that have at least one hotlist entry for the same card
			// and application whose HOTLISTREASON has HLR_ACTION 5 or 6; an H row without such an
			// entry is left out.
			string lQuerySql;
			lQuerySql = @"SELECT USR_ID,ISS_ID,CD_ID,CRD_SNR,APP_ID FROM CARDSXUSERSXAPPLICATIONS CXUXA" +
				   " WHERE CXUXA.USR_ID = " + pUSR_ID +
				   " AND CXUXA.ISS_ID = " + pISS_ID +
				   " AND CXUXA.CD_ID = " + pCD_ID +
				   " AND CXUXA.CRD_SNR =" + pCRD_SNR +
				   " AND (CXUXA.CRDUSRAPP_STATUS IN('A','T','C','X')" +
				   "      OR (CXUXA.CRDUSRAPP_STATUS = 'H' " +
				   "          AND Exists (SELECT 'X' " +
				   "                        FROM HOTLISTAPPLICATIONS HLAPP " +
				   "                       INNER JOIN HOTLISTREASON HLR " +
				   "                          ON HLR.HLR_ID=HLAPP.HLR_ID " +
				   "                       WHERE HLAPP.ISS_ID=CXUXA.ISS_ID " +
				   "                         AND HLAPP.CD_ID=CXUXA.CD_ID " +
				   "                         AND HLAPP.CRD_SNR=CXUXA.CRD_SNR " +
				   "                         AND HLAPP.APP_ISS_ID=CXUXA.APP_ISS_ID " +
				   "                         AND HLAPP.APP_ID=CXUXA.APP_ID " +
				   "                         AND HLR.HLR_ACTION in (5,6)) " +
				   "        ) " +
				   "   ) ";

			return Base.Object.List(typeof(CardApplication), lQuerySql);
		}
		/// <summary>
		/// Retorna uma lista dos Applications vinculados à um cartão que podem ser considerados em uma transferência.
		/// </summary>
		/// <param name="pUSR_ID" type="decimal">USR_ID code</param>
		/// <param name="pISS_ID" type="decimal">ISS_ID code</param>
		/// <param name="pCD_ID" type="decimal">CD_ID code</param>
		/// <param name="pCRD_SNR" type="decimal">CRD_SNR code</param>
		/// <returns>CYREVIA.Mercury.Library.Interface.IObject[]</returns>
		public static CYREVIA.Mercury.Library.Interface.IObject[] ListAllToValidateTransfer(decimal pUSR_ID, decimal pISS_ID, decimal pCD_ID, decimal pCRD_SNR)
		{
			string lQuerySql;
			lQuerySql = "SELECT USR_ID,ISS_ID,CD_ID,CRD_SNR,APP_ID FROM CARDSXUSERSXAPPLICATIONS " +
				   " WHERE USR_ID = " + pUSR_ID +
				   " AND ISS_ID = " + pISS_ID +
				   " AND CD_ID = " + pCD_ID +
				   " AND CRD_SNR =" + pCRD_SNR +
				   " AND (CRDUSRAPP_STATUS IN('A','T','C','X','I')) AND APP_ID IN (SELECT APP_ID FROM APPLICATIONS WHERE AF_ID <> 35)";

			return Base.Object.List(typeof(CardApplication), lQuerySql);
		}

		/// <summary>
		/// Retorna uma lista dos Applications vinculados à um cartão ATIVO.
		/// </summary>
		/// <param name="pUSR_ID" type="decimal">USR_ID code</param>
		/// <param name="pISS_ID" type="decimal">ISS_ID code</param>
		/// <param name="pCD_ID" type="decimal">CD_ID code</param>
		/// <param name="pCRD_SNR" type="decimal">CRD_SNR code</param>
		/// <param name="Nothing" type="bool">No Options</param>
		/// <returns>CYREVIA.Mercury.Library.Interface.IObject[]</returns>
		public static CYREVIA.Mercury.Library.Interface.IObject[] List(decimal pUSR_ID, decimal pISS_ID, decimal pCD_ID, decimal pCRD_SNR, bool pNothing)
		{
			// The bool argument only selects this overload and its value is never read. Only
			// CRDUSRAPP_STATUS 'A' qualifies, and no VTWEB parameter filter applies.
			return Base.Object.List(typeof(CardApplication),
					"SELECT USR_ID,ISS_ID,CD_ID,CRD_SNR,APP_ID FROM CARDSXUSERSXAPPLICATIONS ",
					" WHERE USR_ID = ", pUSR_ID,
					" AND ISS_ID = ", pISS_ID,
					" AND CD_ID = ", pCD_ID,
					" AND CRD_SNR =", pCRD_SNR, " AND CRDUSRAPP_STATUS = 'A'");
		}

		/// <summary>
		/// Retorna uma lista dos Applications vinculados à um cartão ATIVO.
		/// </summary>
		/// <param name="pUSR_ID" type="decimal">USR_ID code</param>
		/// <param name="pISS_ID" type="decimal">ISS_ID code</param>
		/// <param name="pCD_ID" type="decimal">CD_ID code</param>
		/// <param name="pCRD_SNR" type="decimal">CRD_SNR code</param>
		/// <param name="Nothing" type="string">No Options</param>
		/// <returns>CYREVIA.Mercury.Library.Interface.IObject[]</returns>
		public static CYREVIA.Mercury.Library.Interface.IObject[] List(decimal pUSR_ID, decimal pISS_ID, decimal pCD_ID, decimal pCRD_SNR, string pNothing)
		{
			return Base.Object.List(typeof(CardApplication),
					"SELECT " +
					"CARDIMAGESXAPPLICATIONS.USR_ID," +
					"CARDIMAGESXAPPLICATIONS.ISS_ID," +
					"CARDSXUSERS.CD_ID," +
					"CARDSXUSERS.CRD_SNR," +
					"CARDIMAGESXAPPLICATIONS.APP_ID," +
					"CARDIMAGESXAPPLICATIONS.CIAPP_STATUS, " +
					"CARDIMAGESXAPPLICATIONS.CIAPP_SEQNBR, " +
					"CASE WHEN hotlistapplications.HLR_ID IS NULL THEN 0 ELSE hotlistapplications.HLR_ID END AS HLR_ID  " +
					"FROM " +
					"CARDIMAGESXAPPLICATIONS JOIN CARDSXUSERS " +
					"ON " +
					"CARDSXUSERS.ISS_ID = CARDIMAGESXAPPLICATIONS.ISS_ID AND " +
					"CARDSXUSERS.Usr_Id = CARDIMAGESXAPPLICATIONS.USR_ID AND " +
					"CARDSXUSERS.CI_ID = CARDIMAGESXAPPLICATIONS.Ci_Id " +
					" LEFT JOIN hotlistapplications " +
					"ON " +
					"CARDSXUSERS.USR_ID = hotlistapplications.USR_ID AND " +
					"CARDSXUSERS.ISS_ID = hotlistapplications.ISS_ID AND " +
					"CARDSXUSERS.CD_ID = hotlistapplications.CD_ID AND " +
					"CARDSXUSERS.CRD_SNR = hotlistapplications.CRD_SNR AND " +
					"CARDIMAGESXAPPLICATIONS.APP_ID = hotlistapplications.APP_ID",
					 "       WHERE CARDIMAGESXAPPLICATIONS.CIAPP_STATUS not in ('I','H') AND CARDIMAGESXAPPLICATIONS.USR_ID =", pUSR_ID,
					 "		  AND CARDIMAGESXAPPLICATIONS.ISS_ID =", pISS_ID,
					 "		  AND CARDSXUSERS.CD_ID =", pCD_ID,
					 "		  AND CARDSXUSERS.CRD_SNR =", pCRD_SNR);
		}

		/// <summary>
		/// Returns the card images of one card with their CIAPP_SEQNBR. The WHERE clause has no
		/// status condition, so images in every status are returned. The LEFT JOIN to
		/// hotlistapplications adds no columns, but it repeats an image once per matching hotlist
		/// row.
		/// </summary>
		public static CYREVIA.Mercury.Library.Interface.IObject[] ListActive(decimal pUSR_ID, decimal pISS_ID, decimal pCD_ID, decimal pCRD_SNR)
		{
			return Base.Object.List(typeof(CardApplication),
					"SELECT CARDIMAGESXAPPLICATIONS.USR_ID," +
					"             CARDIMAGESXAPPLICATIONS.ISS_ID," +
					"             CARDSXUSERS.CD_ID," +
					"             CARDSXUSERS.CRD_SNR," +
					"             CARDIMAGESXAPPLICATIONS.APP_ID,		             \r\n" +
					"             CARDIMAGESXAPPLICATIONS.CIAPP_SEQNBR			             \r\n" +
					"        FROM CARDIMAGESXAPPLICATIONS " +
					"                    JOIN CARDSXUSERS ON CARDSXUSERS.ISS_ID = CARDIMAGESXAPPLICATIONS.ISS_ID " +
					"                     AND CARDSXUSERS.Usr_Id = CARDIMAGESXAPPLICATIONS.USR_ID " +
					"                     AND CARDSXUSERS.CI_ID = CARDIMAGESXAPPLICATIONS.CI_ID\r\n" +
					"               LEFT JOIN hotlistapplications ON CARDSXUSERS.USR_ID = hotlistapplications.USR_ID " +
					"                     AND CARDSXUSERS.ISS_ID = hotlistapplications.ISS_ID " +
					"                     AND CARDSXUSERS.CD_ID = hotlistapplications.CD_ID " +
					"                     AND CARDSXUSERS.CRD_SNR = hotlistapplications.CRD_SNR " +
					"                     AND CARDIMAGESXAPPLICATIONS.APP_ID = hotlistapplications.APP_ID",

					"     WHERE CARDIMAGESXAPPLICATIONS.USR_ID = ", pUSR_ID,
					"	     AND CARDIMAGESXAPPLICATIONS.ISS_ID = ", pISS_ID,
					"		 AND CARDSXUSERS.CD_ID = ", pCD_ID,
					"		 AND CARDSXUSERS.CRD_SNR = ", pCRD_SNR);
		}

		/// <summary>
		/// Returns display strings for the card's applications in status A or T, limited to the
		/// VTWEB SUPPAPP_ID and SUPPCDIDRECHARGEINFO lists. The parameter values are concatenated
		/// into the text before string.Format fills the four card keys into {0} to {3}.
		/// </summary>
		public static string[] ListAPP_SHORTDESC(decimal pUSR_ID, decimal pISS_ID, decimal pCD_ID, decimal pCRD_SNR)
		{


			string lSQLStt = @"
                            SELECT APPLICATIONS.APP_ID,  APPLICATIONS.APP_DESCSHORT
                              FROM CARDSXUSERSXAPPLICATIONS CXUXA 
                              JOIN APPLICATIONS ON APPLICATIONS.APP_ID = CXUXA.APP_ID
                             WHERE CXUXA.USR_ID = {0}
                               AND CXUXA.ISS_ID = {1}
                               AND CXUXA.CD_ID = {2}
                               AND CXUXA.CRD_SNR = {3}
                               AND (CXUXA.CRDUSRAPP_STATUS = 'A' OR CXUXA.CRDUSRAPP_STATUS ='T')
                               AND APPLICATIONS.APP_ID IN (" + Settings.ReturnSPValue("SUPPAPP_ID", "VTWEB") + ") AND CD_ID IN (" + Settings.ReturnSPValue("SUPPCDIDRECHARGEINFO", "VTWEB") + ")";
			lSQLStt = string.Format(lSQLStt, pUSR_ID, pISS_ID, pCD_ID, pCRD_SNR);

			var lCmdSlctQry = new CYREVIA.Framework.DataBase.SelectCommand(lSQLStt);
			// ReturnData yields the full result table, which is read below by column position
			// rather than by name.
			DataTable lDataTable = lCmdSlctQry.ReturnData(DataBase.Instance.CreateDatabase());

			System.Collections.ArrayList lAPPObjList = new System.Collections.ArrayList();
			// Each row becomes "[APP_ID] APP_DESCSHORT" from columns 0 and 1, so APP_ID 7 with
			// description Desc gives "[7] Desc". With no rows the method returns an empty array,
			// not null.
			foreach (DataRow lRow in lDataTable.Rows)
				lAPPObjList.Add(String.Concat("[", lRow[0], "] ", lRow[1]));

			// ArrayList.ToArray(Type) builds a String[] from the collected entries, which the cast
			// exposes as string[].
			return (string[])lAPPObjList.ToArray(Type.GetType("System.String"));
		}

		/// <summary>
		/// DataTable variant in which the caller supplies the APP_ID list. SanitizeIdList keeps
		/// only digits, commas and whitespace, so "3, 5" passes unchanged and "3;5" becomes "35".
		/// The CD_ID list still comes from the VTWEB parameter SUPPCDIDRECHARGEINFO.
		/// </summary>
		public static DataTable ListAPP_SHORTDESC(decimal pUSR_ID, decimal pISS_ID, decimal pCD_ID, decimal pCRD_SNR, string pAPP_ID)
		{


			string lSQLStt = @"
                            SELECT APPLICATIONS.APP_ID,  APPLICATIONS.APP_DESCSHORT
                              FROM CARDSXUSERSXAPPLICATIONS CXUXA 
                              JOIN APPLICATIONS ON APPLICATIONS.APP_ID = CXUXA.APP_ID
                             WHERE CXUXA.USR_ID = {0}
                               AND CXUXA.ISS_ID = {1}
                               AND CXUXA.CD_ID = {2}
                               AND CXUXA.CRD_SNR = {3}
                               AND (CXUXA.CRDUSRAPP_STATUS = 'A' OR CXUXA.CRDUSRAPP_STATUS ='T')
                               AND APPLICATIONS.APP_ID IN (" + SanitizeIdList(pAPP_ID) + ") AND CD_ID IN (" + Settings.ReturnSPValue("SUPPCDIDRECHARGEINFO", "VTWEB") + ")";
			lSQLStt = string.Format(lSQLStt, pUSR_ID, pISS_ID, pCD_ID, pCRD_SNR);

			var lCmdSlctQry = new CYREVIA.Framework.DataBase.SelectCommand(lSQLStt);
			return lCmdSlctQry.ReturnData(DataBase.Instance.CreateDatabase());
		}

		/// <summary>
		/// Applications in status A or T for a set of cards, matched through a row-value IN list of
		/// (ISS_ID, CD_ID, CRD_SNR) tuples. Two cards give, for example, ((1,20,100),(1,20,101)).
		/// The result also carries CRDUSRAPP_REGDATE.
		/// </summary>
		public static DataTable ListAPP_SHORTDESCCARDS(List<CardxUserType> pCards, string pAPP_ID)
		{
			string lSQLStt = @"
                                SELECT CXUXA.USR_ID, 
                                       CXUXA.ISS_ID, 
                                       CXUXA.CD_ID, 
                                       CXUXA.USR_ID,  
                                       CXUXA.CRD_SNR,  
                                       APPLICATIONS.APP_ID, 
                                       APPLICATIONS.APP_DESCSHORT,  
                                       CXUXA.CRDUSRAPP_REGDATE
                                  FROM CARDSXUSERSXAPPLICATIONS CXUXA 
                                  JOIN APPLICATIONS 
                                    ON APPLICATIONS.APP_ID = CXUXA.APP_ID
                                 WHERE (CXUXA.ISS_ID, CXUXA.CD_ID, CXUXA.CRD_SNR) IN (" + string.Join(",", pCards.Select(c => "(" + c.ISS_ID + "," + c.CD_ID + "," + c.CRD_SNR + ")")) + @") 
                                   AND (CXUXA.CRDUSRAPP_STATUS = 'A' 
                                    OR CXUXA.CRDUSRAPP_STATUS ='T') 
                                   AND APPLICATIONS.APP_ID IN (" + SanitizeIdList(pAPP_ID) + @") 
                                   AND CD_ID IN (" + Settings.ReturnSPValue("SUPPCDIDRECHARGEINFO", "VTWEB") + @")";
			var lCmdSlctQry = new CYREVIA.Framework.DataBase.SelectCommand(lSQLStt);
			return lCmdSlctQry.ReturnData(DataBase.Instance.CreateDatabase());
		}

		/// <summary>
		/// Batched lookup used by CompleteOrderItemsLite. It starts from RECHARGEINFO rows for the
		/// PRV_ID and joins the card applications of the same USR_ID. It then filters by the first
		/// card's ISS_ID, the distinct CD_IDs, the serials, status A or T, the sanitized APP_ID
		/// list and the VTWEB SUPPCDIDRECHARGEINFO list. DISTINCT removes the repeats caused by
		/// several RECHARGEINFO rows per user.
		/// </summary>
		public static DataTable ListAPP_SHORTDESCCARDS(List<CardxUserType> pCards, string pAPP_ID, string pPRV_ID)
		{
			string lQRY = "SELECT DISTINCT CRDUSRAPP.USR_ID, \r\n                                     CRDUSRAPP.ISS_ID, \r\n                                     CRDUSRAPP.CD_ID, \r\n                                     CRDUSRAPP.USR_ID,  \r\n                                     CRDUSRAPP.CRD_SNR,  \r\n                                     CRDUSRAPP.CRDUSRAPP_REGDATE,\r\n                                     APP.APP_ID,\r\n                                     APP.APP_DESCSHORT\r\n                                FROM RECHARGEINFO RI\r\n                               INNER JOIN CARDSXUSERSXAPPLICATIONS CRDUSRAPP\r\n                                  ON CRDUSRAPP.USR_ID = RI.USR_ID\r\n                               INNER JOIN APPLICATIONS APP\r\n                                  ON APP.ISS_ID = CRDUSRAPP.APP_ISS_ID\r\n                                 AND APP.APP_ID = CRDUSRAPP.APP_ID\r\n                               WHERE RI.PRV_ID = {0} \r\n                                 AND CRDUSRAPP.ISS_ID = {1} \r\n                                 AND CRDUSRAPP.CD_ID IN ({2}) \r\n                                 AND #QUERY_CRD_SNR#\r\n                                 AND (CRDUSRAPP.CRDUSRAPP_STATUS = 'A' OR CRDUSRAPP.CRDUSRAPP_STATUS ='T') \r\n                                 AND CRDUSRAPP.APP_ID IN ({3}) \r\n                                 AND CRDUSRAPP.CD_ID IN ({4})";
			// pCards must hold at least one card, because ISS_ID is taken from element 0 and
			// applied to every card; an empty list throws ArgumentOutOfRangeException.
			String lISS_ID = pCards[0].ISS_ID.ToString();
			String lCD_ID = "";
			Decimal lCRD_SNRMaior = 0, lCRD_SNRMenor = 0;

			// Despite the names, lCRD_SNRMaior receives the smallest serial and lCRD_SNRMenor the
			// largest, so the BETWEEN below runs from low to high. Serials 105, 101 and 110 give
			// BETWEEN 101 AND 110.
			lCRD_SNRMaior = pCards.Min(x => x.CRD_SNR);
			lCRD_SNRMenor = pCards.Max(x => x.CRD_SNR);


			// The distinct CD_IDs are joined with commas, so cards with CD_ID 20, 20 and 21 give
			// "20,21" for the {2} slot.
			var lListCDs = pCards.Select(x => x.CD_ID).Distinct();
			foreach (var ii in lListCDs)
				lCD_ID = (String.IsNullOrEmpty(lCD_ID)) ? ii.ToString() : lCD_ID + "," + ii.ToString();


			var lCardSNR = new List<decimal>();
			// Below 1000 cards the serials go into a literal IN list, which stays within Oracle's
			// limit of 1000 expressions per list. From 1000 cards on, the query uses the
			// min-to-max range, which also covers serials lying between them that are not in
			// pCards, subject to the other filters.
			if (pCards.Count < 1000)
			{
				// Serials of repeated cards are kept twice in the list, and each repeat also
				// counts toward the 1000 threshold.
				var SNRs = pCards.Select(x => x.CRD_SNR);
				lCardSNR = SNRs.ToList();
				var test = string.Join(",", lCardSNR.Select(p => p.ToString()).ToArray());
				// #QUERY_CRD_SNR# is replaced before string.Format runs, so the serial list never
				// goes through the numbered slots.
				lQRY = lQRY.Replace("#QUERY_CRD_SNR#", $"CRDUSRAPP.CRD_SNR IN ({test})");
			}
			else
			{
				lQRY = lQRY.Replace("#QUERY_CRD_SNR#", $"(CRDUSRAPP.CRD_SNR BETWEEN {lCRD_SNRMaior} AND {lCRD_SNRMenor} )");
			}
			// The slots are {0} the sanitized PRV_ID, {1} the first card's ISS_ID, {2} the card
			// CD_IDs, {3} the sanitized APP_ID list and {4} the VTWEB SUPPCDIDRECHARGEINFO list,
			// so CD_ID is filtered twice, once from the cards and once from the parameter.
			lQRY = string.Format(lQRY, SanitizeIdList(pPRV_ID), lISS_ID, lCD_ID, SanitizeIdList(pAPP_ID), Settings.ReturnSPValue("SUPPCDIDRECHARGEINFO", "VTWEB"));

			var lCmdSlctQry = new CYREVIA.Framework.DataBase.SelectCommand(lQRY);
			return lCmdSlctQry.ReturnData(DataBase.Instance.CreateDatabase());
		}

		/// <summary>
		/// Works in two passes over the same items. The first pass parses each CARD_CODE into card
		/// keys and collects one CardxUserType per item that has a card. The second pass looks each
		/// item's card up in a single query result and attaches its applications. Items are changed
		/// in place and the same list is returned.
		/// </summary>
		public static List<OrderItemLite> CompleteOrderItemsLite(List<OrderItemLite> pOrdersItemsLite, string pAPP_ID, string pPRV_ID)
		{
			List<CardxUserType> lCardsxUsers = new List<CardxUserType>();
			foreach (var iOrderItemLite in pOrdersItemsLite)
			{
				OrderItemLite lOrderItemLite = iOrderItemLite;
				var lCardXUser = new CardxUserType();

				// Every item ends up with a non-null CardxUserType list, including items without a
				// CARD_CODE.
				if (lOrderItemLite.CardxUserType == null)
					lOrderItemLite.CardxUserType = new List<CardxUserType>();

				if (!String.IsNullOrEmpty(lOrderItemLite.CARD_CODE))
				{
					// CARD_CODE is read as ISS_ID.CD_ID.CRD_SNR, with anything after the first '-'
					// ignored, so "1.20.12345-6" gives 1, 20 and 12345. Fewer than three parts
					// throws IndexOutOfRangeException, and a non-numeric part makes decimal.Parse
					// throw FormatException.
					var lCardCode = Array.ConvertAll(lOrderItemLite.CARD_CODE.Split('-')[0].Split('.'), decimal.Parse);

					// A card already on the item is not added to it again, but its existing entry
					// still goes into lCardsxUsers. The batch list thus holds one entry per item
					// with a card code, possibly with repeats across items.
					if (!lOrderItemLite.CardxUserType.Exists(x => x.ISS_ID == lCardCode[0] && x.CD_ID == lCardCode[1] && x.CRD_SNR == lCardCode[2]))
					{
						lCardXUser.ISS_ID = lCardCode[0]; //ISS_ID
						lCardXUser.CD_ID = lCardCode[1]; //CD_ID
						lCardXUser.CRD_SNR = lCardCode[2]; //CRD_SNR
						lCardXUser.USR_ID = lOrderItemLite.USR_ID;
						lCardXUser.CardApplications = new List<CardApplication>();
						lCardsxUsers.Add(lCardXUser);
						lOrderItemLite.CardxUserType.Add(lCardXUser);
					}
					else
					{
						// First cannot fail here, because Exists has just found the same card.
						lCardsxUsers.Add(lOrderItemLite.CardxUserType.Where(x => x.ISS_ID == lCardCode[0] && x.CD_ID == lCardCode[1] && x.CRD_SNR == lCardCode[2]).First());
					}
				}
			}

			// The query runs only when at least one item has a card code, which keeps
			// ListAPP_SHORTDESCCARDS from reading element 0 of an empty list.
			if (lCardsxUsers.Count > 0)
			{
				// The DataTable.Select filter is filled with the raw text parts of CARD_CODE, so
				// "1.20.12345" selects rows with ISS_ID = 1, CD_ID = 20 and CRD_SNR = 12345.
				var lFilter = "ISS_ID = {0} AND CD_ID = {1} AND CRD_SNR = {2}";
				var lTable = ListAPP_SHORTDESCCARDS(lCardsxUsers, pAPP_ID, pPRV_ID);

				// Items without a CARD_CODE are skipped, so their CardxUserType stays as the first
				// pass left it.
				foreach (var iOrderItem in pOrdersItemsLite.Where(p => !String.IsNullOrEmpty(p.CARD_CODE)))
				{
					OrderItemLite lOrderItemLite = iOrderItem;
					// Only the text before the first '-' is split, as in the first pass, and the
					// parts stay strings here.
					var lCardCode = lOrderItemLite.CARD_CODE.Split('-')[0].Split('.');

					var lRow = lTable.Select(String.Format(lFilter, lCardCode[0], lCardCode[1], lCardCode[2]));

					var lCardAppList = new List<CardApplication>();
					if (lRow.Length > 0)
					{
						// APP_ID is set on the item only when the card has exactly one
						// application. With two or more it keeps its previous value, and the full
						// set is still stored in CardApplications.
						if (lRow.Length == 1) lOrderItemLite.APP_ID = Convert.ToDecimal(lRow[0]["APP_ID"]);
						foreach (DataRow iRow in lRow)
						{
							// Each match becomes a CardApplication with only APP_ID set; the rest
							// keeps the parameterless defaults, such as DS_ID -1.
							var lApp = new CardApplication();
							lApp.APP_ID = Convert.ToDecimal(iRow["APP_ID"]);
							lCardAppList.Add(lApp);
						}
					}
					// Every CardxUserType on the item receives the same list instance. An item
					// whose card has no rows gets an empty list, which replaces whatever it held
					// before.
					lOrderItemLite.CardxUserType.ForEach(x => x.CardApplications = lCardAppList);
				}
			}

			// The returned list is the input list itself, with its items modified in place.
			return pOrdersItemsLite;
		}
		/// <summary>
		/// Validate RechargeInfo
		/// </summary>
		/// <param name="pUSR_ID">USR_ID</param>
		/// <param name="pISS_ID">ISS_ID</param>
		/// <param name="pCD_ID">CD_ID</param>
		/// <param name="pCRD_SNR">CRD_SNR</param>
		/// <param name="pAPP_ID">APP_ID</param>
		/// <returns>true or false</returns>
		public static bool ApplicationExists(decimal pUSR_ID, decimal pISS_ID, decimal pCD_ID, decimal pCRD_SNR, decimal pAPP_ID)
		{
			// True when the card has at least one CARDSXUSERSXAPPLICATIONS row for the
			// application, in any status. The join to APPLICATIONS matches on APP_ID alone, and
			// the selected columns serve only to count rows.
			string lSQLStt = @"SELECT APPLICATIONS.APP_ID,  APPLICATIONS.APP_DESCSHORT
                                       FROM CARDSXUSERSXAPPLICATIONS CXUXA 
                                       JOIN APPLICATIONS ON APPLICATIONS.APP_ID = CXUXA.APP_ID
                                      WHERE CXUXA.USR_ID = {0}
                                        AND CXUXA.ISS_ID = {1}
                                        AND CXUXA.CD_ID = {2}
                                        AND CXUXA.CRD_SNR = {3}                                        
                                        AND APPLICATIONS.APP_ID = {4}";
			lSQLStt = string.Format(lSQLStt, pUSR_ID, pISS_ID, pCD_ID, pCRD_SNR, pAPP_ID);

			var lCmdSlctQry = new CYREVIA.Framework.DataBase.SelectCommand(lSQLStt);
			DataTable lDataTable = lCmdSlctQry.ReturnData(DataBase.Instance.CreateDatabase());

			// Only the row count is read; an application listed under several APPLICATIONS rows
			// still gives true.
			if (lDataTable.Rows.Count == 0)
				return false;

			return true;
		}

		/// <summary>
		/// Validate RechargeInfo
		/// </summary>
		/// <param name="pUSR_ID">USR_ID</param>
		/// <param name="pISS_ID">ISS_ID</param>
		/// <param name="pCD_ID">CD_ID</param>
		/// <param name="pCRD_SNR">CRD_SNR</param>
		/// <param name="pAPP_ID">APP_ID</param>
		/// <returns>true or false</returns>
		public static bool ValidateAppToRechargeOrder(decimal pUSR_ID, decimal pISS_ID, decimal pCD_ID, decimal pCRD_SNR, decimal pAPP_ID)
		{
			// Counts card application rows whose status appears in the comma-separated VTWEB
			// parameter CRDAPPSTATTOIMPORDER. The inner SELECT splits the parameter with
			// REGEXP_SUBSTR and CONNECT BY ROWNUM into one trimmed value per row, so "A, T" yields
			// 'A' and 'T'. When the parameter is NULL, NVL substitutes the row's own status, so
			// every status qualifies.
			try
			{
				string lSQLStt = @"SELECT COUNT(1)
                                           FROM CARDSXUSERSXAPPLICATIONS CRDUSRAPP
                                          WHERE CRDUSRAPP.USR_ID  = {0}
                                            AND CRDUSRAPP.ISS_ID  = {1}
                                            AND CRDUSRAPP.CD_ID   = {2}
                                            AND CRDUSRAPP.CRD_SNR = {3}                                        
                                            AND CRDUSRAPP.APP_ID  = {4}
                                            AND CRDUSRAPP.CRDUSRAPP_STATUS IN (SELECT TRIM(REGEXP_SUBSTR(NVL(GET_SYSTEMPARAMETERS('VTWEB', 'CRDAPPSTATTOIMPORDER'),CRDUSRAPP.CRDUSRAPP_STATUS),'[^,]+', 1, ROWNUM)) 
                                                                                 FROM DUAL
                                                                              CONNECT BY REGEXP_SUBSTR(NVL(GET_SYSTEMPARAMETERS('VTWEB', 'CRDAPPSTATTOIMPORDER'),CRDUSRAPP.CRDUSRAPP_STATUS), '[^,]+', 1, ROWNUM) IS NOT NULL)";
				lSQLStt = string.Format(lSQLStt, pUSR_ID, pISS_ID, pCD_ID, pCRD_SNR, pAPP_ID);

				var lCmdSlctQry = new CYREVIA.Framework.DataBase.SelectCommand(lSQLStt);
				// Any exception, including a database error or an Int16 overflow for a count above
				// 32767, is caught and reported as false, the same answer as no matching row.
				int lRows = Convert.ToInt16(lCmdSlctQry.ReturnScalar(DataBase.Instance.CreateDatabase()));
				return (lRows == 0 ? false : true);
			}
			catch { return false; }
		}
		/// <summary>
		/// Veriifca se a funcionalidade da aplicação é listada no array de funcionalidades onde não utiliza a SAM
		/// </summary>
		/// <returns>true/false</returns>
		public bool IsAppWithoutSAM()
		{
			// True when _AF_ID is one of the values in the static gAppFunctionsWithoutSAM list (5,
			// 6, 7, 8 or 14), which every instance shares. An instance with AF_ID 0, the default
			// outside the five-argument card constructor, returns false.
			return gAppFunctionsWithoutSAM.Contains(_AF_ID);
		}

		/// <summary>
		/// Mantém apenas dígitos, vírgulas e espaços de uma lista de códigos usada em cláusulas IN.
		/// </summary>
		private static string SanitizeIdList(string pIdList)
		{
			// Null stays null. Otherwise every character except digits, commas and whitespace is
			// dropped, so "1, 2, 3" is unchanged and "1,2);x" becomes "1,2". char.IsDigit accepts
			// any Unicode decimal digit, not only 0 to 9.
			if (pIdList == null) return null;
			return new string(pIdList.Where(c => char.IsDigit(c) || c == ',' || char.IsWhiteSpace(c)).ToArray());
		}

		/// <summary>
		/// Lista de funcionalidades onde a aplicação não utiliza a SAM
		/// </summary>
		static System.Collections.Generic.List<Int16> gAppFunctionsWithoutSAM = new System.Collections.Generic.List<Int16>() { 5, 6, 7, 8, 14 };

	}
}
