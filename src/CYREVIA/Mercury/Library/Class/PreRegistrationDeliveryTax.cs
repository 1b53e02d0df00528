/*
 * Holds one delivery tax record keyed by WPD_ID and PRL_ID, built either from supplied values or
 * by loading the single active record for that key pair from the database. The loading constructor
 * runs the SQL constant, keeps the returned row in Row and copies its columns into the properties;
 * the properties themselves only store and return values.
 */
using System;
using System.Data;


using CYREVIA.Framework.DataBase;

using CYREVIA.Mercury.Library;

namespace CYREVIA.Mercury.Library.Class
{
	public sealed class PreRegistrationDeliveryTax : CYREVIA.Mercury.Library.Base.Object
	{
        #region CONST

        /// <summary>
        /// Picks active ('A') records for the key pair whose start date is before today or is null.
        /// Dates are compared as YYYYMMDD strings, so a record starting today is not yet returned,
        /// while one starting yesterday is. The &gt;&gt;P_WPD_ID and &gt;&gt;P_PRL_ID markers are
        /// bound through the SelectCommand fields of the same names.
        /// </summary>
        public const string CONST_Active_Tax_By_WPD_ID_PRL_ID = @"SELECT WPD_ID,
                                                                         PRL_ID,
                                                                         PRDTX_ID,
                                                                         PRDTX_DELIVERYTYPE,
                                                                         PRDTX_STARTDATE,
                                                                         PRDTX_VALUE,
                                                                         PRDTX_STATUS,
                                                                         PRDTX_REGDATE,
                                                                         PRDTX_REGUSER
                                                                    FROM PREREGISTRATIONDELIVERYTAX 
                                                                   WHERE WPD_ID = >>P_WPD_ID
                                                                     AND PRL_ID = >>P_PRL_ID
                                                                     AND (TO_CHAR(PRDTX_STARTDATE, 'YYYYMMDD') < TO_CHAR(CURRENT_DATE, 'YYYYMMDD')
                                                                      OR PRDTX_STARTDATE IS NULL)
                                                                     AND PRDTX_STATUS = 'A'";

        #endregion

		#region Local Variables

		private int _PRDTX_ID;
		private int _PRL_ID;
		private string _PRDTX_DELIVERYTYPE;
		private Nullable<DateTime> _PRDTX_STARTDATE;
		private decimal _PRDTX_VALUE;
		private string _PRDTX_STATUS;
		private Nullable<DateTime> _PRDTX_REGDATE;
		private string _PRDTX_REGUSER;
		private int _WPD_ID;

		#endregion

		#region Constructor

		/// <summary>
		/// Keeps the row read by the key constructor and is left out of serialization; it stays
		/// null after the value constructor or when no record matched.
		/// </summary>
		[NonSerialized]
		public System.Data.DataRow Row;

		/// <summary>
		/// Sets every column except PRDTX_ID, which stays 0; both dates always receive a value here
		/// because the parameters are not nullable.
		/// </summary>
		public PreRegistrationDeliveryTax(
					int pPRL_ID
					,string pPRDTX_DELIVERYTYPE
					,DateTime pPRDTX_STARTDATE
					,decimal pPRDTX_VALUE
					,string pPRDTX_STATUS
					,DateTime pPRDTX_REGDATE
					,string pPRDTX_REGUSER
					,int pWPD_ID)
		{
			this.PRL_ID = pPRL_ID;
			this.PRDTX_DELIVERYTYPE = pPRDTX_DELIVERYTYPE;
			this.PRDTX_STARTDATE = pPRDTX_STARTDATE;
			this.PRDTX_VALUE = pPRDTX_VALUE;
			this.PRDTX_STATUS = pPRDTX_STATUS;
			this.PRDTX_REGDATE = pPRDTX_REGDATE;
			this.PRDTX_REGUSER = pPRDTX_REGUSER;
			this.WPD_ID = pWPD_ID;
		}

        /// <summary>
        /// Binds both keys, then runs the query against a database created from DataBase.Instance.
        /// </summary>
        public PreRegistrationDeliveryTax(int pPRL_ID, int pWPD_ID)
        {
            SelectCommand SelectCommand = new SelectCommand(PreRegistrationDeliveryTax.CONST_Active_Tax_By_WPD_ID_PRL_ID);
            SelectCommand.Fields.Add("P_WPD_ID", pWPD_ID);
            SelectCommand.Fields.Add("P_PRL_ID", pPRL_ID);
            Row = SelectCommand.ReturnDataRow(DataBase.Instance.CreateDatabase());

            // With no matching record every property keeps its default: 0 for numbers and null for
            // strings and dates.
            if (Row != null)
            {
                // Each value is read as a string and parsed back, so the numeric columns must be
                // non-null; an empty string makes int.Parse or decimal.Parse throw.
                PRDTX_ID = int.Parse(Row["PRDTX_ID"].ToString());
                PRL_ID = int.Parse(Row["PRL_ID"].ToString());
                PRDTX_DELIVERYTYPE = Row["PRDTX_DELIVERYTYPE"].ToString();
                // A database null becomes an empty string through ToString, so the date is parsed
                // only when present and otherwise stays null.
                if (!string.IsNullOrEmpty(Row["PRDTX_STARTDATE"].ToString())) PRDTX_STARTDATE = DateTime.Parse(Row["PRDTX_STARTDATE"].ToString());
                PRDTX_VALUE = decimal.Parse(Row["PRDTX_VALUE"].ToString());
                PRDTX_STATUS = Row["PRDTX_STATUS"].ToString();
                if (!string.IsNullOrEmpty(Row["PRDTX_REGDATE"].ToString())) PRDTX_REGDATE = DateTime.Parse(Row["PRDTX_REGDATE"].ToString());
                PRDTX_REGUSER = Row["PRDTX_REGUSER"].ToString();
                WPD_ID = int.Parse(Row["WPD_ID"].ToString());
            }
        }

		#endregion

		#region Public Properties

        public int PRDTX_ID
        {
            get { return _PRDTX_ID; }
            set { _PRDTX_ID = value; }
        }

		public int PRL_ID
		{
			get{ return _PRL_ID;}
			set{ _PRL_ID = value;}
		}

		public string PRDTX_DELIVERYTYPE
		{
			get{ return _PRDTX_DELIVERYTYPE;}
			set{ _PRDTX_DELIVERYTYPE = value;}
		}

		/// <summary>
		/// Null means no start date, which the query treats as already in effect.
		/// </summary>
		public Nullable<DateTime> PRDTX_STARTDATE
		{
			get{ return _PRDTX_STARTDATE;}
			set{ _PRDTX_STARTDATE = value;}
		}

		public decimal PRDTX_VALUE
		{
			get{ return _PRDTX_VALUE;}
			set{ _PRDTX_VALUE = value;}
		}

		public string PRDTX_STATUS
		{
			get{ return _PRDTX_STATUS;}
			set{ _PRDTX_STATUS = value;}
		}

		public Nullable<DateTime> PRDTX_REGDATE
		{
			get{ return _PRDTX_REGDATE;}
			set{ _PRDTX_REGDATE = value;}
		}

		public string PRDTX_REGUSER
		{
			get{ return _PRDTX_REGUSER;}
			set{ _PRDTX_REGUSER = value;}
		}

		public int WPD_ID
		{
			get{ return _WPD_ID;}
			set{ _WPD_ID = value;}
		}


        #endregion
    }
}
