/*
 * Finds or creates the link between a user and a user type in USERSXUSERTYPES, inside a caller's
 * transaction. UsagePlanClosure only holds a query for a provider's bill closures. A
 * UsersXUserTypes instance acts both as the row being returned and as the service that inserts it.
 * Both GetUserXUserTypesUtByUsrId overloads first look for the exact user and type pair. When no
 * sequence number comes back, they insert a new active row whose sequence number is one more than
 * the user's highest.
 */
using System;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Framework.Exceptions;
using CYREVIA.Mercury.Library.Base;
using ItemType = CYREVIA.Framework.DataBase.ItemType;

namespace CYREVIA.Mercury.Library.Class
{
    [System.Serializable]
    public class UsagePlanClosure : Base.Object
    {

        #region Constants

        /// <summary>
        /// Lists every bill closure for the usage plans linked to one provider, with limit date and
        /// status.
        /// </summary>
        public const string gReturnPlanClose = @"SELECT
                                                      UPBC.UPBC_ID, UPBC.UPBC_PAYLIMITDATE, UPBC.UPBC_STATUS, PRVUP.PRV_ID, UPBC.UPBC_GENERATIONDATE
                                                  FROM
                                                      USAGEPLANBILLCLOSURE UPBC INNER JOIN PROVIDERXUSAGEPLAN PRVUP ON PRVUP.PRVUP_ID = UPBC.PRVUP_ID
                                                  WHERE
                                                      PRVUP.PRV_ID = >>PRV_ID";

        #endregion

    }

    public class UsersXUserTypes
    {
        #region Const new

        /// <summary>
        /// Returns the sequence number of the exact user and type pair. The callers treat a result
        /// of 0 as no link.
        /// </summary>
        public const string CONST_UserXUserTypes = @"SELECT USRUT_SEQNBR FROM USERSXUSERTYPES WHERE USR_ID = >>USR_ID AND UT_ID = >>UT_ID";

        /// <summary>
        /// NVL turns "no rows for this user" into 0, so the caller's +1 gives 1 for a first link.
        /// </summary>
        public const string CONST_UserXUserTypes_SEQNBR = @"SELECT NVL(MAX(USRUT_SEQNBR),0) USRUT_SEQNBR FROM USERSXUSERTYPES WHERE USR_ID = >>USR_ID ORDER BY USRUT_SEQNBR DESC";

        /// <summary>
        /// Finds the user's active links whose type shares a UT_TYPE with the given UT_ID, with the
        /// highest sequence number first.
        /// </summary>
        public const string CONST_UserXUserTypes_UT = @"SELECT USRXUT.UT_ID, 
                                                                USRXUT.USRUT_SEQNBR
                                                          FROM  USERSXUSERTYPES USRXUT
                                                          JOIN  USERTYPES UT
                                                            ON  USRXUT.UT_ID  = UT.UT_ID
                                                         WHERE  USRXUT.USR_ID = >>USR_ID
                                                           AND  UT.UT_TYPE = (SELECT UT_TYPE FROM USERTYPES WHERE UT_ID = >>UT_ID)
                                                           AND  USRXUT.USRUT_STATUS = 'A'
                                                         ORDER  BY USRXUT.USRUT_SEQNBR DESC";

        #endregion

        #region Atributos
        private decimal _usrId;
        private decimal _utId;
        private decimal _usrutSeqnbr;
        private string _usrutStatus;
        private DateTime _usrutRegdate;
        private string _usrutReguser;
        #endregion

        #region Propriedades

        public decimal USR_ID { get => _usrId; set => _usrId = value; }

        public decimal UT_ID { get => _utId; set => _utId = value; }

        public decimal USRUT_SEQNBR { get => _usrutSeqnbr; set => _usrutSeqnbr = value; }

        public string USRUT_STATUS { get => _usrutStatus; set => _usrutStatus = value; }

        public DateTime USRUT_REGDATE { get => _usrutRegdate; set => _usrutRegdate = value; }

        public string USRUT_REGUSER { get => _usrutReguser; set => _usrutReguser = value; }

        #endregion

        #region NewMethods

        /// <summary>
        /// Adiciona um registro na tabela UserXUserTypes
        /// </summary>
        /// <param name="obj">Objeto a ser adicionado</param>
        /// <returns>void</returns>
        public void Add(UsersXUserTypes obj, Transaction pTransaction)
        {
            try {
                // Inserts one row from obj's properties. Nothing is read from the instance this is
                // called on.
                InsertCommand insertCommand = new InsertCommand("USERSXUSERTYPES");
                insertCommand.Fields.Add("USR_ID", obj.USR_ID, ItemType.Decimal);
                insertCommand.Fields.Add("UT_ID", obj.UT_ID, ItemType.Decimal);
                insertCommand.Fields.Add("USRUT_SEQNBR", obj.USRUT_SEQNBR, ItemType.Decimal);
                insertCommand.Fields.Add("USRUT_STATUS", obj.USRUT_STATUS, ItemType.String);
                insertCommand.Fields.Add("USRUT_REGDATE", obj.USRUT_REGDATE, ItemType.Date);
                insertCommand.Fields.Add("USRUT_REGUSER", obj.USRUT_REGUSER, ItemType.String);

                // Runs inside the caller's transaction, so committing or rolling back the insert
                // is left to the caller.
                insertCommand.Execute(pTransaction);
            }
            catch (Exception ex)
            {
                // Wraps any insert failure, keeping the original as the inner exception.
                throw new Exception("Erro ao inserir User na UserTypes", ex);
            }
        }

        public UsersXUserTypes GetUserXUserTypesUtByUsrId(decimal pUSR_ID, Transaction pTransaction)
        {
            
            UsersXUserTypes user = new UsersXUserTypes();
            // The type id comes from the USERTYPE setting as text. It is converted to decimal for
            // the exact match but passed as text to the UT_TYPE query.
            string userType = Settings.ReturnSPValue("USERTYPE", "VTWEB");
            decimal seqNbr = 0;
           
            SelectCommand cmdSeqNbr = new SelectCommand(CONST_UserXUserTypes);
            cmdSeqNbr.Fields.Add("USR_ID", pUSR_ID, ItemType.Decimal);
            cmdSeqNbr.Fields.Add("UT_ID", Convert.ToDecimal(userType), ItemType.Decimal);
            // Every query and the possible insert run on pTransaction, so they see each other's
            // uncommitted changes.
            seqNbr = Convert.ToDecimal(cmdSeqNbr.ReturnScalar(pTransaction));

            // 0 means no exact user and type link was found.
            if (seqNbr == 0)
            {
                // Falls back to an existing active link of the same UT_TYPE. For example, if the
                // setting's type shares a UT_TYPE with type 7 and the user holds type 7 with
                // sequence 2, the method returns UT_ID 7 and USRUT_SEQNBR 2 and inserts nothing.
                // USR_ID is left at its default in this branch.
                SqlQuery sqlQuery = new SqlQuery(pTransaction, CONST_UserXUserTypes_UT);
                sqlQuery.AddParameter("USR_ID", pUSR_ID);
                sqlQuery.AddParameter("UT_ID", userType);
                DataTable DataTable = sqlQuery.ExecuteDataTable();
                if (DataTable.Rows.Count > 0)
                {
                    user.UT_ID = Convert.ToDecimal(DataTable.Rows[0]["UT_ID"]);
                    user.USRUT_SEQNBR = Convert.ToDecimal(DataTable.Rows[0]["USRUT_SEQNBR"]);
                }
                else
                {
                    SelectCommand cmdMaxUSRUT = new SelectCommand(CONST_UserXUserTypes_SEQNBR);
                    cmdMaxUSRUT.Fields.Add("USR_ID", pUSR_ID, ItemType.Decimal);
                    seqNbr = Convert.ToDecimal(cmdMaxUSRUT.ReturnScalar(pTransaction));
                    user.USR_ID = pUSR_ID;
                    user.UT_ID = Convert.ToDecimal(userType);
                    // With a highest sequence of 3 the new row gets 4. With no rows, NVL gives 0
                    // and the new row gets 1.
                    user.USRUT_SEQNBR = seqNbr != 0 ? seqNbr + 1 : 1;
                    user.USRUT_STATUS = "A";
                    user.USRUT_REGDATE = DateTime.Now;
                    // New links are always marked active, stamped with the local time, and
                    // registered under a fixed user name.
                    user.USRUT_REGUSER = "APBSERVICO";

                    try
                    {
                        // The object inserts itself through Add within the same transaction.
                        user.Add(user, pTransaction);
                    }
                    catch (Exception exception)
                    {
                        // The insert failure is passed on as the inner exception of a
                        // CYREVIAException.
                        throw new CYREVIAException("Erro ao Adicionar um Funcionário na UserXUserTypes", exception);
                    }
                }
            }
            else
            {
                // The exact link exists. Only the type id and sequence number are filled, and
                // USR_ID is left at its default.
                user.UT_ID = Convert.ToDecimal(userType);
                user.USRUT_SEQNBR = seqNbr;
            }

            return user;
        }

        public UsersXUserTypes GetUserXUserTypesUtByUsrId(RechargeInfo pRI, Transaction pTransaction)
        {

            UsersXUserTypes user = new UsersXUserTypes();
            decimal seqNbr = 0;
            // A non-zero UT_ID on pRI wins. For example, UT_ID 5 is used as is, while 0 falls back
            // to the USERTYPE setting.
            decimal userType = pRI.UT_ID != 0 ? pRI.UT_ID : Convert.ToDecimal(Settings.ReturnSPValue("USERTYPE", "VTWEB"));

            SelectCommand cmdSeqNbr = new SelectCommand(CONST_UserXUserTypes);
            cmdSeqNbr.Fields.Add("USR_ID", pRI.USR_ID, ItemType.Decimal);
            cmdSeqNbr.Fields.Add("UT_ID", userType, ItemType.Decimal);
            seqNbr = Convert.ToDecimal(cmdSeqNbr.ReturnScalar(pTransaction));

            // Unlike the other overload, there is no same-UT_TYPE fallback here: a missing exact
            // link always leads to an insert.
            if (seqNbr == 0)
            {
                SelectCommand cmdMaxUSRUT = new SelectCommand(CONST_UserXUserTypes_SEQNBR);
                cmdMaxUSRUT.Fields.Add("USR_ID", pRI.USR_ID, ItemType.Decimal);
                seqNbr = Convert.ToDecimal(cmdMaxUSRUT.ReturnScalar(pTransaction));
                user.USR_ID = pRI.USR_ID;
                user.UT_ID = userType;
                // Same numbering as the other overload: the user's highest sequence plus one, or 1
                // when the user has none.
                user.USRUT_SEQNBR = seqNbr != 0 ? seqNbr + 1 : 1;
                user.USRUT_STATUS = "A";
                user.USRUT_REGDATE = DateTime.Now;
                user.USRUT_REGUSER = "APBSERVICO";

                try
                {
                    // Inserted in the caller's transaction, so the caller decides whether it is
                    // kept.
                    user.Add(user, pTransaction);
                }
                catch (Exception exception)
                {
                    throw new CYREVIAException("Erro ao Adicionar um Funcionário na UserXUserTypes", exception);
                }
             }
            else
            {
                // Returns the existing link's sequence number without inserting anything.
                user.UT_ID = userType;
                user.USRUT_SEQNBR = seqNbr;
            }

            // Only a newly inserted link comes back with USR_ID, status, date and user filled in.
            return user;
        }

        #endregion

    }

}
