/*
 * Represents rows of the USERIMAGES table: images stored per user with a sequence number,
 * description, status and registration data. Build fills both the typed properties and the base
 * object's row. The static GetImages reads a user's active images, Add inserts a new active image
 * with the next sequence number, and Inative sets all of a user's images to inactive. Status is
 * the link between them: Add writes A, Inative writes I, and the query only returns A.
 */
using System;
using System.Data;

using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.DataBase;
using ItemType = CYREVIA.Framework.DataBase.ItemType;
namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Descrição para UserImages 
    /// </summary>
    /// 
    [Serializable]
    [ClassDetails("Descrição para UserImages ") ]
    public class UserImages : CYREVIA.Mercury.Library.Base.Object 
    {
        #region SQL
        /// <summary>
        /// Only rows with status A come back, so images set inactive by Inative drop out of every
        /// later read.
        /// </summary>
        private const string QUERYUSERIMAGES = @"SELECT
                                                    UI.USR_ID,
                                                    UI.USRIMG_SEQNBR,
                                                    UI.USRIMG_DESC,
                                                    UI.USRIMG_IMAGE,
                                                    UI.USRIMG_STATUS,
                                                    UI.USRIMG_REGDATE,
                                                    UI.USRIMG_REGUSER
                                                FROM
                                                    USERIMAGES UI
                                                WHERE
                                                    UI.USRIMG_STATUS = 'A' AND
                                                    UI.USR_ID = >>USR_ID";

        #endregion
        private decimal _USR_ID;
        private decimal _USRIMG_SEQNBR;
        private string _USRIMG_DESC;
        private byte[] _USRIMG_IMAGE;
        private string _USRIMG_STATUS;
        private DateTime _USRIMG_REGDATE;
        private string _USRIMG_REGUSER;

        /// <summary>
        ///Construtor padrão
        /// </summary> 

        public UserImages()
        {

        }

        /// <summary>
        ///Construtor para o objeto
        /// </summary> 
        ///
        /// <param name="pUsr_id">USR_ID</param>
        /// <param name="pUsrimg_seqnbr">USRIMG_SEQNBR</param>
        /// <param name="pUsrimg_desc">USRIMG_DESC</param>
        /// <param name="pUsrimg_image">USRIMG_IMAGE</param>
        /// <param name="pUsrimg_status">USRIMG_STATUS</param>
        /// <param name="pUsrimg_regdate">USRIMG_REGDATE</param>
        /// <param name="pUsrimg_reguser">USRIMG_REGUSER</param>
        public UserImages(decimal pUsr_id, decimal pUsrimg_seqnbr, string pUsrimg_desc, byte[] pUsrimg_image, string pUsrimg_status, DateTime pUsrimg_regdate, string pUsrimg_reguser)
        {
            this.Build(pUsr_id, pUsrimg_seqnbr, pUsrimg_desc, pUsrimg_image, pUsrimg_status, pUsrimg_regdate, pUsrimg_reguser);
        }

        /// <summary>
        ///Construtor para o objeto
        /// </summary> 
        ///
        /// <param name="pUsr_id">USR_ID</param>
        /// <param name="pUsrimg_seqnbr">USRIMG_SEQNBR</param>
        /// <param name="pUsrimg_desc">USRIMG_DESC</param>
        /// <param name="pUsrimg_image">USRIMG_IMAGE</param>
        /// <param name="pUsrimg_status">USRIMG_STATUS</param>
        /// <param name="pUsrimg_regdate">USRIMG_REGDATE</param>
        /// <param name="pUsrimg_reguser">USRIMG_REGUSER</param>
        public void Build(decimal pUsr_id, decimal pUsrimg_seqnbr, string pUsrimg_desc, byte[] pUsrimg_image, string pUsrimg_status, DateTime pUsrimg_regdate, string pUsrimg_reguser)
        {
            this.USR_ID = pUsr_id;
            this.USRIMG_DESC = pUsrimg_desc;
            this.USRIMG_IMAGE = pUsrimg_image;
            this.USRIMG_SEQNBR = pUsrimg_seqnbr;
            this.USRIMG_STATUS = pUsrimg_status;
            this.USRIMG_REGDATE = pUsrimg_regdate;
            this.USRIMG_REGUSER = pUsrimg_reguser;

            // The array holds the values in the same column order that QUERYUSERIMAGES selects
            // them.
            this.BuildRow(this.Row, new object[] { pUsr_id, pUsrimg_seqnbr, pUsrimg_desc, pUsrimg_image, pUsrimg_status, pUsrimg_regdate, pUsrimg_reguser });	
        }

        #region Static Methods

        public static DataTable GetImages(decimal pUSR_ID)
        {
            // The user id is bound to the >>USR_ID marker in the query text as a parameter, not
            // spliced into it.
            SelectCommand lSelectCommand = new SelectCommand(QUERYUSERIMAGES);
            lSelectCommand.Fields.Add("USR_ID", pUSR_ID, ItemType.Decimal);

            // Runs on a database newly created from the shared instance, so the read is not part
            // of any caller's transaction.
            return lSelectCommand.ReturnData(DataBase.Instance.CreateDatabase());
        }

        #endregion

        #region Methods

        /// <summary>
        /// Although this is an instance method, it neither reads nor sets this object's properties;
        /// the new row's values come only from the arguments.
        /// </summary>
        public void Add(decimal pUSR_ID, string pUSRIMG_DESC, byte[] pUSRIMG_IMAGE, string pUSRIMG_REGUSER, Transaction pTransaction)
        {
            try
            {
                decimal lUSRIMG_SEQNBR = 0;
                // No user filter is passed, so the next sequence number comes from the
                // USRIMG_SEQNBR column across the whole table, read within the given transaction.
                lUSRIMG_SEQNBR = Max.NextValue("USERIMAGES", "USRIMG_SEQNBR", pTransaction);
                CYREVIA.Framework.DataBase.InsertCommand lInsertCommand = new CYREVIA.Framework.DataBase.InsertCommand("USERIMAGES");
                lInsertCommand.Fields.Add("USR_ID", pUSR_ID, ItemType.Decimal);
                lInsertCommand.Fields.Add("USRIMG_SEQNBR", lUSRIMG_SEQNBR, ItemType.Decimal);
                lInsertCommand.Fields.Add("USRIMG_DESC", pUSRIMG_DESC, ItemType.String);
                lInsertCommand.Fields.Add("USRIMG_IMAGE", pUSRIMG_IMAGE, ItemType.Blob);
                // New images always start with status A, and the current time as their
                // registration date.
                lInsertCommand.Fields.Add("USRIMG_STATUS", "A", ItemType.String);
                lInsertCommand.Fields.Add("USRIMG_REGDATE", DateTime.Now, ItemType.Date);
                lInsertCommand.Fields.Add("USRIMG_REGUSER", pUSRIMG_REGUSER, ItemType.String);

                lInsertCommand.Execute(pTransaction);
            }
            catch (Exception lException)
            {
                // Wraps any failure, including one from the sequence lookup, and keeps only the
                // original message.
                throw new Exception("Erro ao inserir uma imagem " + lException.Message);
            }
        }

        public void Inative(decimal pUSR_ID, Transaction pTransaction)
        {
            CYREVIA.Framework.DataBase.UpdateCommand lUpdateCommand = new CYREVIA.Framework.DataBase.UpdateCommand("USERIMAGES");
            lUpdateCommand.Fields.Add("USRIMG_STATUS", "I", ItemType.String);
            // The condition text names the parameter that Conditions binds, so both must use
            // USR_ID.
            lUpdateCommand.Condition = "WHERE USR_ID = >>USR_ID";
            lUpdateCommand.Conditions.Add("USR_ID", pUSR_ID, ItemType.Decimal);

            lUpdateCommand.Execute(pTransaction);
        }

        #endregion

        #region Public Properties
        //
        // Propriedades públicas
        //
        
        [ReadOnly(), PropertyDetails("Id", VarType.Decimal, - 1), PrimaryKey(), Hidden(false, false, true)]
        public decimal USR_ID
        {
            get
            {
                return this._USR_ID;
            }
            set
            {
                this._USR_ID = value;
            }
        }

        [PropertyDetails("SEQNBR", VarType.Decimal, - 1)]
        public decimal USRIMG_SEQNBR
        {
            get
            {
                return this._USRIMG_SEQNBR;
            }
            set
            {
                this._USRIMG_SEQNBR = value;
            }
        }

        [PropertyDetails("Descrição", VarType.String, 30)]
        public string USRIMG_DESC
        {
            get
            {
                return this._USRIMG_DESC;
            }
            set
            {
                this._USRIMG_DESC = value;
            }
        }

        public byte[] USRIMG_IMAGE
        {
            get
            {
                return this._USRIMG_IMAGE;
            }
            set
            {
                this._USRIMG_IMAGE = value;
            }
        }

        /// <summary>
        /// Holds the status codes A and I, as written by Add and Inative.
        /// </summary>
        [PropertyDetails("Status", VarType.String, 1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
        public string USRIMG_STATUS
        {
            get
            {
                return this._USRIMG_STATUS;
            }
            set
            {
                this._USRIMG_STATUS = value;
            }
        }

        /// <summary>
        /// DefaultValue here holds the text REGDATE, not a date value.
        /// </summary>
        [PropertyDetails("Data Registro", VarType.DateTime, - 1, InterfaceType.Date), Hidden(false, true, true), System.ComponentModel.DefaultValue("REGDATE")]
        public DateTime USRIMG_REGDATE
        {
            get
            {
                return this._USRIMG_REGDATE;
            }
            set
            {
                this._USRIMG_REGDATE = value;
            }
        }

        [PropertyDetails("Usuário", VarType.String, 20), System.ComponentModel.DefaultValue("REGUSER"), Hidden(false, true, true)]
        public string USRIMG_REGUSER
        {
            get
            {
                return this._USRIMG_REGUSER;
            }
            set
            {
                this._USRIMG_REGUSER = value;
            }
        }

        #endregion
    }
}
