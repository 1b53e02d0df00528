/*
 * Reads and writes security groups in SECURITYUSERSGROUPS. An object is either loaded by group id
 * or filled from values through the five-argument constructor. Add inserts it with a new id from
 * Sequence.NextValue, and Update rewrites its non-key columns by id. UpdateUsers sets the group's
 * users through the stored procedure WADM_UPD_SECURITYUSERSGROUPS. Unlike Add and Update, it
 * reports failures in an OperationResult instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.Library.Attributes;

namespace CYREVIA.Mercury.Library.Class
{
    #region ClassDetails
    [Serializable()]
    [ClassDetails("Grupos de Segurança")]
    public sealed class SecurityUsersGroups : CYREVIA.Mercury.Library.Base.Object
    {
        #region Enums
        /// <summary>
        /// Names the two kinds of listing served by the public query constants below.
        /// </summary>
        public enum SelectType
        {
            PopulateCombo,
            Get_Groups
        }
        #endregion

        #region Selects
        /// <summary>
        /// The {0} slot between FROM and ORDER BY takes text placed before the ordering, so results
        /// stay sorted by description.
        /// </summary>
        public const string CONST_Get_Groups = @"SELECT SG_GROUPID,SG_DESC
                                                    FROM SECURITYUSERSGROUPS
                                                    {0}
                                                    ORDER BY SG_DESC";
        public const string CONST_PopulateCombo = @"SELECT SG_GROUPID, SG_DESC
                                                        FROM SECURITYUSERSGROUPS
                                                        ORDER BY SG_DESC";
        #endregion

        #region SQLs
        private const string QUERY_Get_Groups = @"SELECT SG_GROUPID,SG_DESC
                                                    FROM SECURITYUSERSGROUPS";

        private const string QUERY_PopulateCombo = @"SELECT SG_GROUPID, SG_DESC
                                                        FROM SECURITYUSERSGROUPS
                                                        ORDER BY SG_DESC";

        /// <summary>
        /// Loads one group by id; the &gt;&gt;SG_GROUPID marker is filled from the Fields entry of
        /// the same name.
        /// </summary>
        private const string QUERYSECURITYUSERSGROUPS= "SELECT SG_GROUPID,SG_DESC,SG_STATUS,SG_REGDATE,SG_REGUSER FROM SECURITYUSERSGROUPS WHERE SG_GROUPID = >>SG_GROUPID";
        #endregion

        #region Properties

        private decimal _SG_GROUPID;
        public decimal SG_GROUPID
        {
            get { return _SG_GROUPID; }
            set { _SG_GROUPID = value; }
        }

        private String _SG_DESC;
        public String SG_DESC
        {
            get { return _SG_DESC; }
            set { _SG_DESC = value; }
        }

        private String _SG_STATUS;
        public String SG_STATUS
        {
            get { return _SG_STATUS; }
            set { _SG_STATUS = value; }
        }

        private DateTime _SG_REGDATE;
        public DateTime SG_REGDATE
        {
            get { return _SG_REGDATE; }
            set { _SG_REGDATE = value; }
        }

        private String _SG_REGUSER;
        public String SG_REGUSER
        {
            get { return _SG_REGUSER; }
            set { _SG_REGUSER = value; }
        }

        #endregion

        #region DataBase Functions

        #region Constructors
        public SecurityUsersGroups() { }

        public SecurityUsersGroups(Decimal pSG_GROUPID)
        {
            // Uses its own database connection; ReflectRow receives the single matching row.
            SelectCommand dsCommand = new SelectCommand(QUERYSECURITYUSERSGROUPS);
            dsCommand.Fields.Add("SG_GROUPID", pSG_GROUPID);
            ReflectRow(dsCommand.ReturnDataRow(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase()));
        }
        /// <summary>
        /// Sets the properties from the values and then also builds the row. A DBNull user becomes
        /// an empty string on the property but reaches Build as passed.
        /// </summary>
        public SecurityUsersGroups(decimal pSg_groupid, String pSg_desc, String pSg_status, DateTime pSg_regdate, object pSg_reguser)
        {
            SG_GROUPID = pSg_groupid;
            SG_DESC = pSg_desc;
            SG_STATUS = pSg_status;
            SG_REGDATE = pSg_regdate;
            // Convert.ToString turns null into an empty string, so SG_REGUSER is never null after
            // this constructor.
            SG_REGUSER = pSg_reguser == DBNull.Value ? "" : Convert.ToString(pSg_reguser);
            Build(pSg_groupid, pSg_desc, pSg_status, pSg_regdate, pSg_reguser);
        }
        #endregion

        #region Build
        /// <summary>
        /// Fills only the underlying Row through BuildRow; the properties are left as they are.
        /// </summary>
        public void Build(Decimal pSG_GROUPID, String pSG_DESC, String pSG_STATUS, DateTime pSG_REGDATE, object pSG_REGUSER)
        {
            BuildRow(this.Row, pSG_GROUPID, pSG_DESC, pSG_STATUS, pSG_REGDATE, pSG_REGUSER);
        }
        #endregion

        #region Insert
        public void Add()
        {
            try
            {
                // The id is taken before the insert and stays on the object even if the insert
                // fails.
                SG_GROUPID = CYREVIA.Mercury.Library.DataBase.Sequence.NextValue("SG_GROUPID");
                InsertCommand insertCommand = new InsertCommand("SECURITYUSERSGROUPS");
                insertCommand.Fields.Add("SG_GROUPID", SG_GROUPID);
                insertCommand.Fields.Add("SG_DESC", SG_DESC);
                insertCommand.Fields.Add("SG_STATUS", SG_STATUS);
                insertCommand.Fields.Add("SG_REGDATE", SG_REGDATE);
                insertCommand.Fields.Add("SG_REGUSER", SG_REGUSER);
                // Executed on a fresh connection with no transaction.
                insertCommand.Execute(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao inserir um Grupo de Segurança", ex);
            }
        }
        #endregion

        #region Update
        /// <summary>
        /// Writes every non-key column, so SG_REGDATE and SG_REGUSER are overwritten with whatever
        /// the object currently holds.
        /// </summary>
        public void Update()
        {
            try
            {
                UpdateCommand updateCommand = new UpdateCommand("SECURITYUSERSGROUPS");
                updateCommand.Fields.Add("SG_DESC", SG_DESC);
                updateCommand.Fields.Add("SG_STATUS", SG_STATUS);
                updateCommand.Fields.Add("SG_REGDATE", SG_REGDATE);
                updateCommand.Fields.Add("SG_REGUSER", SG_REGUSER);
                updateCommand.Condition = " WHERE SG_GROUPID = <<SG_GROUPID";
                updateCommand.Conditions.Add("SG_GROUPID", SG_GROUPID);
                updateCommand.Execute(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao atualizar um Grupo de Segurança", ex);
            }
        }

        /// <summary>
        /// Calls the stored procedure with the group id, the user list and the registering user.
        /// The parameters are added in a fixed order because the result code and message are read
        /// back by position, at indexes 1 and 2.
        /// </summary>
        public OperationResult UpdateUsers(Int32 pSG_GROUPID, String pUsers, String pRegUser)
        {
            OperationResult opResult = new OperationResult();

            try
            {
               
                SqlQuery comm;
                IDataParameter parameter;
                // Stored Procedure Parameters
                List<IDataParameter> DBParams = new List<IDataParameter>();

                //	Call the procedure
                comm = new SqlQuery(Library.DataBase.Instance.CreateDatabase(), "WADM_UPD_SECURITYUSERSGROUPS");

                //	Stored Procedure Parameters
                parameter = comm.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                parameter.ParameterName = "P_PROC_VERSION";
                parameter.Direction = ParameterDirection.Input;
                // Fixed value passed to the procedure as P_PROC_VERSION.
                parameter.Value = 12001;
                DBParams.Add(parameter);

                parameter = comm.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                // Output result code; "0" means success and is checked after the call.
                parameter.ParameterName = "P_RESULT";
                parameter.Direction = ParameterDirection.Output;
                DBParams.Add(parameter);

                parameter = comm.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                ((OracleParameter)parameter).Size = 1000;
                parameter.ParameterName = "P_RESULT_MSG";
                parameter.Direction = ParameterDirection.Output;
                DBParams.Add(parameter);

                parameter = comm.DataBase.CreateParameter();
                // The group id is sent as a decimal, although the method takes an Int32.
                parameter.DbType = DbType.Decimal;
                parameter.ParameterName = "P_SG_GROUPID";
                parameter.Direction = ParameterDirection.Input;
                parameter.Value = pSG_GROUPID;
                DBParams.Add(parameter);

                parameter = comm.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Char;
                parameter.ParameterName = "P_USERS";
                parameter.Direction = ParameterDirection.Input;
                // A null or empty user list is sent as DBNull rather than as an empty string.
                if (!String.IsNullOrEmpty(pUsers))
                    parameter.Value = pUsers;
                else
                    parameter.Value = DBNull.Value;
                DBParams.Add(parameter);

                parameter = comm.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Char;
                parameter.ParameterName = "P_REGUSER";
                parameter.Direction = ParameterDirection.Input;
                parameter.Value = pRegUser;
                DBParams.Add(parameter);

                comm.Parameters.AddRange(DBParams);
                comm.ExecuteNonQueryProc();

                // A non-zero code adds the procedure's message as an error; with "0" the result is
                // returned without errors.
                if (comm.Parameters[1].Value.ToString() != "0")
                    opResult.AddErrorMessage(comm.Parameters[2].Value.ToString());
            }
            catch (Exception exc)
            {
                // Exceptions are stored in the result, not thrown, so callers must inspect the
                // returned OperationResult.
                opResult.OperationException = new SerializableException(exc);
            }

            return opResult;
        }


        #endregion
      
        #endregion
    }
    #endregion
}
