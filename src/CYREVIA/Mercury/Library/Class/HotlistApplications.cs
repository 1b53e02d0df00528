/*
 * Maps one row of HOTLISTAPPLICATIONS onto a serializable object, where a row is identified by
 * eight key columns taken together. An instance is filled in one of two ways. The key constructor
 * can run the select and hand the resulting row to ReflectRow. Alternatively, Build sets the
 * properties and passes the raw values to BuildRow. Add then inserts the current property values,
 * and Update rewrites the row whose eight key columns equal the current properties, so both need
 * every key property set first. Database failures in either are rethrown as a new exception that
 * keeps the original as its inner exception.
 */
using System;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Framework.Exceptions;
using CYREVIA.Framework;
using CYREVIA.Framework.IO;

namespace CYREVIA.Mercury.Library.Class
{
    [Serializable()]
    [ClassDetails("Descrição para Hotlistapplications ")]
    public sealed class HotlistApplications : CYREVIA.Mercury.Library.Base.Object
    {
        /// <summary>
        /// Holds a single member, Count_HotListApplications, which has the same suffix as the
        /// public count constant below.
        /// </summary>
        public enum SelectType
        {
            Count_HotListApplications
        }
        /// <summary>
        /// Counts the rows that match all eight key columns, so a non-zero result shows that a row
        /// with that key exists. Each &gt;&gt;NAME marker lines up with a field or parameter of the
        /// same name supplied by the caller. The text is identical to the private
        /// QUERY_Count_HotListApplications.
        /// </summary>
        public const string CONST_Count_HotListApplications = @"SELECT COUNT(1) 
                                                                FROM HOTLISTAPPLICATIONS 
                                                                WHERE ISS_ID = >>ISS_ID 
                                                                    AND CD_ID = >>CD_ID 
                                                                    AND CRD_SNR = >>CRD_SNR
                                                                    AND USR_ID = >>USR_ID 
                                                                    AND CI_ID = >>CI_ID
                                                                    AND APP_ISS_ID = >>APP_ISS_ID 
                                                                    AND APP_ID = >>APP_ID
                                                                    AND CIAPP_SEQNBR = >>CIAPP_SEQNBR";
        /// <summary>
        /// Reads all sixteen columns in the same order as Build's parameters, filtered on all eight
        /// key columns; the key constructor uses it.
        /// </summary>
        private const string query = "SELECT ISS_ID,CD_ID,CRD_SNR,USR_ID,CI_ID,APP_ISS_ID,APP_ID,CIAPP_SEQNBR,HLR_ID,HLA_DATEOUT,HLA_DATE,HLA_DETECTDATE,HLA_LASTUSE,HLA_STATUS,HLA_REGDATE,HLA_REGUSER FROM HOTLISTAPPLICATIONS WHERE ISS_ID = >>ISS_ID and CD_ID = >>CD_ID and CRD_SNR = >>CRD_SNR and USR_ID = >>USR_ID and CI_ID = >>CI_ID and APP_ISS_ID = >>APP_ISS_ID and APP_ID = >>APP_ID and CIAPP_SEQNBR = >>CIAPP_SEQNBR";
        private const string QUERY_Count_HotListApplications = @"SELECT COUNT(1) 
                                                                FROM HOTLISTAPPLICATIONS 
                                                                WHERE ISS_ID = >>ISS_ID 
                                                                    AND CD_ID = >>CD_ID 
                                                                    AND CRD_SNR = >>CRD_SNR
                                                                    AND USR_ID = >>USR_ID 
                                                                    AND CI_ID = >>CI_ID
                                                                    AND APP_ISS_ID = >>APP_ISS_ID 
                                                                    AND APP_ID = >>APP_ID
                                                                    AND CIAPP_SEQNBR = >>CIAPP_SEQNBR";
        /// <summary>
        /// These eight key fields are matched together by every query in this class; HLR_ID after
        /// them is one of the three columns that Update rewrites.
        /// </summary>
        private decimal _ISS_ID;
        private decimal _CD_ID;
        private decimal _CRD_SNR;
        private decimal _USR_ID;
        private decimal _CI_ID;
        private decimal _APP_ISS_ID;
        private decimal _APP_ID;
        private decimal _CIAPP_SEQNBR;
        private decimal _HLR_ID;
        /// <summary>
        /// A nullable date column holds DateTime.MinValue when Build receives DBNull for it, and a
        /// default-constructed instance holds MinValue in every date field.
        /// </summary>
        private DateTime _HLA_DATEOUT;
        private DateTime _HLA_DATE;
        private DateTime _HLA_DETECTDATE;
        private DateTime _HLA_LASTUSE;
        private string _HLA_STATUS;
        private DateTime _HLA_REGDATE;
        private string _HLA_REGUSER;

        /// <summary>
        /// Binds each argument as a number to the &gt;&gt;NAME marker of the same name in query,
        /// then hands the single returned row to ReflectRow.
        /// </summary>
        public HotlistApplications(decimal iss_id, decimal cd_id, decimal crd_snr, decimal usr_id, decimal ci_id, decimal app_iss_id, decimal app_id, decimal ciapp_seqnbr)
        {
            SelectCommand selConst = new SelectCommand(query);
            selConst.Fields.Add("ISS_ID", iss_id, ItemType.Number);
            selConst.Fields.Add("CD_ID", cd_id, ItemType.Number);
            selConst.Fields.Add("CRD_SNR", crd_snr, ItemType.Number);
            selConst.Fields.Add("USR_ID", usr_id, ItemType.Number);
            selConst.Fields.Add("CI_ID", ci_id, ItemType.Number);
            selConst.Fields.Add("APP_ISS_ID", app_iss_id, ItemType.Number);
            selConst.Fields.Add("APP_ID", app_id, ItemType.Number);
            selConst.Fields.Add("CIAPP_SEQNBR", ciapp_seqnbr, ItemType.Number);

            DataRow Row = selConst.ReturnDataRow(DataBase.Instance.CreateDatabase());
            ReflectRow(Row);

        }

        /// <summary>
        /// Fills the instance from values already in hand, such as a row read elsewhere, without
        /// querying the database.
        /// </summary>
        public HotlistApplications(decimal iss_id, decimal cd_id, decimal crd_snr, decimal usr_id, decimal ci_id, decimal app_iss_id, decimal app_id, decimal ciapp_seqnbr, decimal hlr_id, object hla_dateout, DateTime hla_date, object hla_detectdate, object hla_lastuse, string hla_status, DateTime hla_regdate, string hla_reguser)
        {
            this.Build(iss_id, cd_id, crd_snr, usr_id, ci_id, app_iss_id, app_id, ciapp_seqnbr, hlr_id, hla_dateout, hla_date, hla_detectdate, hla_lastuse, hla_status, hla_regdate, hla_reguser);
        }

        /// <summary>
        /// Leaves decimals at 0, dates at DateTime.MinValue and strings null until Build or the
        /// setters fill them.
        /// </summary>
        public HotlistApplications()
        {

        }


		/// <summary>
		/// Copies the arguments into the properties, then hands the same sixteen values, in column
		/// order, to BuildRow.
		/// </summary>
		public void Build(decimal iss_id, decimal cd_id, decimal crd_snr, decimal usr_id, decimal ci_id, decimal app_iss_id, decimal app_id, decimal ciapp_seqnbr, decimal hlr_id, object hla_dateout, DateTime hla_date, object hla_detectdate, object hla_lastuse, string hla_status, DateTime hla_regdate, string hla_reguser)
		{
			ISS_ID = iss_id;
			CD_ID = cd_id;
			CRD_SNR = crd_snr;
			USR_ID = usr_id;
			CI_ID = ci_id;
			APP_ISS_ID = app_iss_id;
			APP_ID = app_id;
			CIAPP_SEQNBR = ciapp_seqnbr;
			HLR_ID = hlr_id;
			// The three nullable dates arrive as object so that DBNull can be told apart. DBNull
			// becomes DateTime.MinValue, and anything else goes through Convert.ToDateTime, so a
			// value that cannot be converted throws here. hla_date and hla_regdate are plain
			// DateTime values and need no such check.
			HLA_DATEOUT = (hla_dateout == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(hla_dateout));
			HLA_DATE = hla_date;
			HLA_DETECTDATE = (hla_detectdate == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(hla_detectdate));
			HLA_LASTUSE = (hla_lastuse == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(hla_lastuse));
			HLA_STATUS = hla_status;
			HLA_REGDATE = hla_regdate;
			HLA_REGUSER = hla_reguser;
			// BuildRow receives the unconverted objects. For hla_dateout = DBNull.Value,
			// HLA_DATEOUT reads DateTime.MinValue while the array still holds DBNull.
			this.BuildRow(this.Row, new object[] { iss_id, cd_id, crd_snr, usr_id, ci_id, app_iss_id, app_id, ciapp_seqnbr, hlr_id, hla_dateout, hla_date, hla_detectdate, hla_lastuse, hla_status, hla_regdate, hla_reguser });
		}

        /// <summary>
        /// Inserts a new row built from the current key properties, HLR_ID and the registration
        /// values.
        /// </summary>
        public void Add()
        {
            try
            {
                InsertCommand insConst = new InsertCommand("HOTLISTAPPLICATIONS");
                insConst.Fields.Add("ISS_ID", ISS_ID, ItemType.Number);
                insConst.Fields.Add("CD_ID", CD_ID, ItemType.Number);
                insConst.Fields.Add("CRD_SNR", CRD_SNR, ItemType.Number);
                insConst.Fields.Add("USR_ID", USR_ID, ItemType.Number);
                insConst.Fields.Add("CI_ID", CI_ID, ItemType.Number);
                insConst.Fields.Add("APP_ID", APP_ID, ItemType.Number);
                insConst.Fields.Add("APP_ISS_ID", APP_ISS_ID, ItemType.Number);
                insConst.Fields.Add("CIAPP_SEQNBR", CIAPP_SEQNBR, ItemType.Number);
                insConst.Fields.Add("HLR_ID", HLR_ID, ItemType.Number);
                // HLA_DATE is stamped with the current local time and HLA_STATUS is written as A,
                // whatever the properties hold. HLA_DATEOUT, HLA_DETECTDATE and HLA_LASTUSE are
                // not written at all.
                insConst.Fields.Add("HLA_DATE", DateTime.Now, ItemType.Date);
                insConst.Fields.Add("HLA_STATUS", "A", ItemType.Text);
                insConst.Fields.Add("HLA_REGDATE", HLA_REGDATE, ItemType.Date);
                insConst.Fields.Add("HLA_REGUSER", HLA_REGUSER, ItemType.Text);
                insConst.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                // Any failure, including one raised while building the command, is rethrown as a
                // plain Exception that carries the original as InnerException.
                throw new Exception("Erro ao atualizar", ex);
            }
        }

        /// <summary>
        /// Changes only HLR_ID, HLA_REGDATE and HLA_REGUSER, and sets HLA_DETECTDATE to NULL, on
        /// the row whose eight key columns equal the current properties. Status and the other dates
        /// keep their stored values.
        /// </summary>
        public void Update()
        {
            try
            {
                SqlQuery sql = new SqlQuery(DataBase.Instance.CreateDatabase(), "update HOTLISTAPPLICATIONS  set HLR_ID = >>HLR_ID,HLA_DETECTDATE = NULL,HLA_REGDATE=>>HLA_REGDATE,HLA_REGUSER=>>HLA_REGUSER where ISS_ID = >>ISS_ID and CD_ID = >>CD_ID and CRD_SNR = >>CRD_SNR and USR_ID = >>USR_ID and CI_ID = >>CI_ID and APP_ISS_ID = >>APP_ISS_ID and APP_ID = >>APP_ID and CIAPP_SEQNBR = >>CIAPP_SEQNBR");

                // Each of the eleven >>NAME markers in the statement gets a parameter of the same
                // name here.
                sql.AddParameter("ISS_ID", ISS_ID);
                sql.AddParameter("CD_ID", CD_ID);
                sql.AddParameter("CRD_SNR", CRD_SNR);
                sql.AddParameter("USR_ID", USR_ID);
                sql.AddParameter("CI_ID", CI_ID);
                sql.AddParameter("APP_ID", APP_ID);
                sql.AddParameter("APP_ISS_ID", APP_ISS_ID);
                sql.AddParameter("CIAPP_SEQNBR", CIAPP_SEQNBR);
                sql.AddParameter("HLR_ID", HLR_ID);
                sql.AddParameter("HLA_REGDATE", HLA_REGDATE);
                sql.AddParameter("HLA_REGUSER", HLA_REGUSER);
                // The value returned by ExecuteNonQuery is not inspected here.
                sql.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao Atualizar", ex);
            }
        }

        #region Propriedades
        /// <summary>
        /// ISS_ID alone carries the PrimaryKey and ReadOnly attributes, while the SQL in this class
        /// still identifies rows by all eight key columns together.
        /// </summary>
        [PrimaryKey]
        [PropertyDetails("Id", VarType.Decimal, -1)]
        [Hidden(false, false, true)]
        [ReadOnly]
        public decimal ISS_ID
        {
            get { return _ISS_ID; }
            set { _ISS_ID = value; }
        }
        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
        public decimal CD_ID
        {
            get { return _CD_ID; }
            set { _CD_ID = value; }
        }


        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
        public decimal CRD_SNR
        {
            get { return _CRD_SNR; }
            set { _CRD_SNR = value; }
        }


        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
        public decimal USR_ID
        {
            get { return _USR_ID; }
            set { _USR_ID = value; }
        }


        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
        public decimal CI_ID
        {
            get { return _CI_ID; }
            set { _CI_ID = value; }
        }


        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
        public decimal APP_ISS_ID
        {
            get { return _APP_ISS_ID; }
            set { _APP_ISS_ID = value; }
        }


        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
        public decimal APP_ID
        {
            get { return _APP_ID; }
            set { _APP_ID = value; }
        }


        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
        public decimal CIAPP_SEQNBR
        {
            get { return _CIAPP_SEQNBR; }
            set { _CIAPP_SEQNBR = value; }
        }


        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
        public decimal HLR_ID
        {
            get { return _HLR_ID; }
            set { _HLR_ID = value; }
        }


        [PropertyDetails("DESCRICAODOCAMPO", VarType.DateTime, -1)]
        public DateTime HLA_DATEOUT
        {
            get { return _HLA_DATEOUT; }
            set { _HLA_DATEOUT = value; }
        }


        [PropertyDetails("DESCRICAODOCAMPO", VarType.DateTime, -1)]
        public DateTime HLA_DATE
        {
            get { return _HLA_DATE; }
            set { _HLA_DATE = value; }
        }


        [PropertyDetails("DESCRICAODOCAMPO", VarType.DateTime, -1)]
        public DateTime HLA_DETECTDATE
        {
            get { return _HLA_DETECTDATE; }
            set { _HLA_DETECTDATE = value; }
        }


        [PropertyDetails("DESCRICAODOCAMPO", VarType.DateTime, -1)]
        public DateTime HLA_LASTUSE
        {
            get { return _HLA_LASTUSE; }
            set { _HLA_LASTUSE = value; }
        }

        /// <summary>
        /// The length of 1 fits the single-character code A that Add writes. The other arguments
        /// name BaseStatusCollection and its DESC and CODE members for the combo box.
        /// </summary>
        [PropertyDetails("Status", VarType.String, 1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
        public string HLA_STATUS
        {
            get { return _HLA_STATUS; }
            set { _HLA_STATUS = value; }
        }

        /// <summary>
        /// The DefaultValue here is the text REGDATE, not a date. Add and Update both send whatever
        /// HLA_REGDATE holds, so unless it is set first DateTime.MinValue is passed.
        /// </summary>
        [PropertyDetails("Data Registro", VarType.DateTime, -1, InterfaceType.Date)]
        [System.ComponentModel.DefaultValue("REGDATE")]
        [Hidden(false, true, true)]
        public DateTime HLA_REGDATE
        {
            get { return _HLA_REGDATE; }
            set { _HLA_REGDATE = value; }
        }
        /// <summary>
        /// Add and Update both pass this value as the registration user; it stays null unless Build
        /// or the setter assigns it.
        /// </summary>
        [Hidden(false, true, true)]
        [PropertyDetails("Usuário", VarType.String, 20)]
        [System.ComponentModel.DefaultValue("REGUSER")]
        public string HLA_REGUSER
        {
            get { return _HLA_REGUSER; }
            set { _HLA_REGUSER = value; }
        }
        #endregion
    }
}
