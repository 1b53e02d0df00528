/*
 * Maps rows of the USERPHOTOS table, where a user can have several numbered photo rows and the
 * queries read only those with status 'A'. Instances are filled in one of two ways: from explicit
 * values through Build, or by loading the user's active row and handing it to ReflectRow. The
 * static methods work on the table directly. GetPhoto reads the active photo bytes. The
 * InsertPhoto overloads first set every existing row of the user to 'I', then take the next
 * USRPH_SEQNBR for that user and insert the new row as 'A'. RemovePhotos sets all of the user's
 * rows to 'I'.
 */
using System;
using System.Collections.Generic;
using System.Data;
using CYREVIA.Framework;
using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.Exceptions;
using CYREVIA.Mercury.Library.Attributes;


namespace CYREVIA.Mercury.Library.Class
{

    #region Class UserPhotoS

    /// <summary>
    ///  Classe de modelagem da tabela UserPhotos
    /// </summary>
    ///  Nome da tabela : USERPHOTOS
    [Serializable()]
    [ClassDetails("Descrição para Userphotos ")]
    public sealed class UserPhoto : CYREVIA.Mercury.Library.Base.Object
    {
        #region Const Queries

        /// <summary>
        /// Consulta para selecionar a foto do colaborador pelo  ID
        /// </summary>
        private const string QUERYSELECTUSRPH_PHOTO = "SELECT USRPH_PHOTO FROM USERPHOTOS WHERE USR_ID = >>USR_ID AND USRPH_STATUS = 'A'";

        /// <summary>
        /// Recupera uma linha da tabela USERPHOTOS.
        /// </summary>
        private const string QUERYUSERPHOTO = "SELECT " +
                                      "USR_ID,USRPH_SEQNBR,USRPH_PHOTO,USRPH_STATUS,USRPH_REGDATE,USRPH_REGUSER " +
                                    "FROM " +
                                      "USERPHOTOS " +
                                    "WHERE " +
                                      "USR_ID = >>USR_ID AND USRPH_STATUS = 'A'";

        #endregion

        /// <summary>
        /// Backing fields for the properties below. Build assigns every one of them except
        /// _USRPH_PHOTO.
        /// </summary>
        decimal _USR_ID;
        decimal _USRPH_SEQNBR;
        string _USRPH_STATUS;
        byte[] _USRPH_PHOTO;
        DateTime _USRPH_REGDATE;
        string _USRPH_REGUSER;



        /// <summary>
        /// Builds an instance from explicit column values without touching the database, delegating
        /// the assignments to Build.
        /// </summary>
        public UserPhoto(decimal pUsr_id, decimal pUsrph_seqnbr, byte[] pUsrph_photo, string pUsrph_status, DateTime pUsrph_regdate, string pUsrph_reguser)
        {
            // chama o metodo de montagem de objeto
            this.Build(pUsr_id, pUsrph_seqnbr, pUsrph_status, pUsrph_regdate, pUsrph_reguser);
        }

        /// <summary>
        /// Loads the active row for the given user from USERPHOTOS. The &gt;&gt;USR_ID marker in
        /// QUERYUSERPHOTO is matched by the field added under the same name, the row is read
        /// through a database handle created for this call, and it is then passed to ReflectRow
        /// from the base class.
        /// </summary>
        public UserPhoto(decimal pUSsr_id)
        {
            CYREVIA.Framework.DataBase.SelectCommand lQuery = new CYREVIA.Framework.DataBase.SelectCommand(QUERYUSERPHOTO);
            lQuery.Fields.Add("USR_ID", pUSsr_id);
            System.Data.DataRow lData = lQuery.ReturnDataRow(DataBase.Instance.CreateDatabase());

            this.ReflectRow(lData);
        }

        /// <summary>
        /// Sets the five scalar properties, then passes the same values to BuildRow for the base
        /// Row as one object array. The array order is USR_ID, USRPH_SEQNBR, USRPH_STATUS,
        /// USRPH_REGDATE, USRPH_REGUSER.
        /// </summary>
        public void Build(decimal pUsr_id, decimal pUsrph_seqnbr, string pUsrph_status, DateTime pUsrph_regdate, string pUsrph_reguser)
        {

            USR_ID = pUsr_id;
            USRPH_SEQNBR = pUsrph_seqnbr;
            USRPH_STATUS = pUsrph_status;
            USRPH_REGDATE = pUsrph_regdate;
            USRPH_REGUSER = pUsrph_reguser;

            this.BuildRow(this.Row, new object[] { pUsr_id, pUsrph_seqnbr, pUsrph_status, pUsrph_regdate, pUsrph_reguser });
        }
        
        /// <summary>
        ///  Metodo que Retorna a Foto da Tabela UserPhotos  
        /// </summary>
        public static byte[] GetPhoto(int pUSR_ID)
        {
            // The Transaction only hosts the SqlQuery; the statement reads, and nothing here
            // commits.
            Transaction lTransaction = new Transaction(DataBase.Instance.CreateDatabase());
            SqlQuery selectCommand = new SqlQuery(lTransaction, QUERYSELECTUSRPH_PHOTO);
            // The parameter is typed Decimal even though pUSR_ID is an int, and its name matches
            // the >>USR_ID marker in QUERYSELECTUSRPH_PHOTO. ParseQuery runs after the parameter
            // is added and before execution.
            IDataParameter parameter = selectCommand.DataBase.CreateParameter();
            parameter.DbType = DbType.Decimal;
            parameter.ParameterName = "USR_ID";
            parameter.Value = pUSR_ID;
            selectCommand.Parameters.Add(parameter);
            selectCommand.ParseQuery();
            // The cast turns a null result into null, while a DBNull or any other non-byte[] value
            // throws InvalidCastException.
            return (byte[])selectCommand.ExecuteScalar();
        }

        /// <summary>
        /// Insere uma nova imagem vinculada ao registro de um colaborador
        /// </summary>
        /// <param name="pUSR_ID">USERS.USR_ID</param>
        /// <param name="pRegUser">nome do usuário que está registrando a nova imagem</param>
        public static void InsertPhoto(decimal pUSR_ID, byte[] pFileImage, string pRegUser = null)
        {
            byte[] imageBuffer = pFileImage;

            try
            {
                // Step one sets every row of this user to status 'I'. After the insert below, the
                // new row is then the one that GetPhoto and the loading constructor find by status
                // 'A'.
                UpdateCommand upd = new UpdateCommand("USERPHOTOS");
                upd.Fields.Add("USRPH_STATUS", "I", ItemType.String);
                upd.Condition = "WHERE USR_ID = <<USR_ID";
                upd.Conditions.Add("USR_ID", pUSR_ID, ItemType.String);
                upd.Execute(DataBase.Instance.CreateDatabase());

                List<DBItem> param = new List<DBItem>();
                param.Add(new DBItem("USR_ID", pUSR_ID));

                // The next USRPH_SEQNBR comes from DataBase.Max.NextValue, scoped by the USR_ID
                // item in param.
                decimal sequencial = DataBase.Max.NextValue("USERPHOTOS", "USRPH_SEQNBR", param);

                InsertCommand insert = new InsertCommand("USERPHOTOS");
                insert.Fields.Add("USR_ID", pUSR_ID, ItemType.Decimal);
                insert.Fields.Add("USRPH_SEQNBR", sequencial, ItemType.Decimal);
                insert.Fields.Add("USRPH_STATUS", "A", ItemType.String);
                insert.Fields.Add("USRPH_REGDATE", DateTime.Now, ItemType.Date);
                // A null pRegUser falls back to the literal BPLOADER; an empty string is stored as
                // given.
                insert.Fields.Add("USRPH_REGUSER", pRegUser ?? "BPLOADER", ItemType.String);
                insert.Fields.Add("USRPH_PHOTO", imageBuffer, ItemType.Blob);
                insert.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                // Any failure is rethrown as a plain Exception whose text appends the original
                // Message. The original exception is not attached as InnerException.
                throw new Exception("Erro ao inserir uma imagem " + ex.Message);
            }
        }

        /// <summary>
        /// Runs the same steps as the overload above, but the update and the insert use the
        /// caller's pTransaction. This method never commits, so the caller must commit afterwards.
        /// On failure it rolls pTransaction back before rethrowing, which also discards anything
        /// else the caller had done in that transaction.
        /// </summary>
        public static void InsertPhoto(decimal pUSR_ID, byte[] pFileImage, Transaction pTransaction, string pRegUser = null)
        {
            byte[] imageBuffer = pFileImage;

            try
            {
                UpdateCommand upd = new UpdateCommand("USERPHOTOS");
                upd.Fields.Add("USRPH_STATUS", "I", ItemType.String);
                upd.Condition = "WHERE USR_ID = <<USR_ID";
                upd.Conditions.Add("USR_ID", pUSR_ID, ItemType.String);
                upd.Execute(pTransaction);

                List<DBItem> param = new List<DBItem>();
                param.Add(new DBItem("USR_ID", pUSR_ID));

                decimal sequencial = DataBase.Max.NextValue("USERPHOTOS", "USRPH_SEQNBR", param);

                InsertCommand insert = new InsertCommand("USERPHOTOS");
                insert.Fields.Add("USR_ID", pUSR_ID, ItemType.Decimal);
                insert.Fields.Add("USRPH_SEQNBR", sequencial, ItemType.Decimal);
                insert.Fields.Add("USRPH_STATUS", "A", ItemType.String);
                insert.Fields.Add("USRPH_REGDATE", DateTime.Now, ItemType.Date);
                insert.Fields.Add("USRPH_REGUSER", pRegUser ?? "BPLOADER", ItemType.String);
                insert.Fields.Add("USRPH_PHOTO", imageBuffer, ItemType.Blob);
                insert.Execute(pTransaction);
            }
            catch (Exception e)
            {
                pTransaction.Rollback();
                throw new Exception("Erro ao inserir uma imagem " + e.Message);
            }
        }

        /// <summary>
        /// Insere uma nova imagem vinculada ao registro de um colaborador
        /// </summary>
        /// <param name="pUSR_ID">USERS.USR_ID</param>
        public static void InsertPhoto(decimal pUSR_ID, byte[] pFileImage, IDbTransaction pTransaction)
        {
            // In this overload pTransaction appears only in the catch block, where it is rolled
            // back. The update and the insert run on new CreateDatabase handles, REGUSER is always
            // BPLOADER, and only the photo field carries an explicit ItemType.
            byte[] imageBuffer = pFileImage;

            try
            {
                UpdateCommand upd = new UpdateCommand("USERPHOTOS");
                upd.Fields.Add("USRPH_STATUS", "I", ItemType.String);
                upd.Condition = " WHERE USR_ID = <<USR_ID";
                upd.Conditions.Add("USR_ID", pUSR_ID, ItemType.Decimal);
                upd.Execute(DataBase.Instance.CreateDatabase());

                List<DBItem> param = new List<DBItem>();
                param.Add(new DBItem("USR_ID", pUSR_ID));

                decimal sequencial = DataBase.Max.NextValue("USERPHOTOS", "USRPH_SEQNBR", param);

                InsertCommand insert = new InsertCommand("USERPHOTOS");
                insert.Fields.Add("USR_ID", pUSR_ID);
                insert.Fields.Add("USRPH_SEQNBR", sequencial);
                insert.Fields.Add("USRPH_PHOTO", imageBuffer, ItemType.Blob);
                insert.Fields.Add("USRPH_STATUS", "A");
                insert.Fields.Add("USRPH_REGDATE", DateTime.Now);
                insert.Fields.Add("USRPH_REGUSER", "BPLOADER");
                insert.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                pTransaction.Rollback();
                throw new Exception("Erro ao inserir uma imagem " + ex.Message);
            }
        }

        /// <summary>
        /// Remove (inativa) as imagempara a dados informados
        /// </summary>
        public static void RemovePhotos(decimal pUSR_ID, string pRegUser)
        {
            try
            {
                // One update sets every photo row of the user to 'I' and stamps USRPH_REGUSER and
                // USRPH_REGDATE on all of them, including rows that were already inactive.
                UpdateCommand upd = new UpdateCommand("USERPHOTOS");
                upd.Fields.Add("USRPH_STATUS", "I", ItemType.String);
                upd.Fields.Add("USRPH_REGUSER", pRegUser, ItemType.String);
                upd.Fields.Add("USRPH_REGDATE", DateTime.Now, ItemType.Date);
                upd.Condition = "WHERE USR_ID = <<USR_ID";
                upd.Conditions.Add("USR_ID", pUSR_ID, ItemType.String);
                upd.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                // As in InsertPhoto, only the original Message survives in the rethrown Exception.
                throw new Exception("Erro ao remover as imagens " + ex.Message);
            }
        }

        #region Properties

        /// <summary>
        /// USR_ID is the only property in this class marked PrimaryKey and ReadOnly.
        /// </summary>
        [PrimaryKey, ReadOnly, PropertyDetails("Id", VarType.Decimal), Hidden(false, false, true)]
        public decimal USR_ID
        {
            get { return _USR_ID; }
            set { _USR_ID = value; }
        }

        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal)]
        public decimal USRPH_SEQNBR
        {
            get { return _USRPH_SEQNBR; }
            set { _USRPH_SEQNBR = value; }
        }

        [PropertyDetails("DESCRICAODOCAMPO", VarType.String)]
        public byte[] USRPH_PHOTO
        {
            get { return _USRPH_PHOTO; }
            set { _USRPH_PHOTO = value; }
        }

        /// <summary>
        /// Declared with length 1 and a ComboBox tied to BaseStatusCollection. The code in this
        /// class writes only 'A' and 'I' to this column.
        /// </summary>
        [PropertyDetails("Status", VarType.String, 1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
        public string USRPH_STATUS
        {
            get { return _USRPH_STATUS; }
            set { _USRPH_STATUS = value; }
        }

        /// <summary>
        /// DefaultValue holds the text REGDATE rather than a date; USRPH_REGUSER follows the same
        /// pattern with REGUSER.
        /// </summary>
        [System.ComponentModel.DefaultValue("REGDATE")]
        [PropertyDetails("Data Registro", VarType.DateTime, -1, InterfaceType.Date), Hidden(false, true, true)]
        public DateTime USRPH_REGDATE
        {
            get { return _USRPH_REGDATE; }
            set { _USRPH_REGDATE = value; }
        }

        [PropertyDetails("Usuário", VarType.String, 20), Hidden(false, true, true), System.ComponentModel.DefaultValue("REGUSER")]
        public string USRPH_REGUSER
        {
            get { return _USRPH_REGUSER; }
            set { _USRPH_REGUSER = value; }
        }

        #endregion

    }


    #endregion

}
