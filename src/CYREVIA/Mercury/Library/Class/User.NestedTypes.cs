/*
 * Defines the nested types of the User class and a handful of data-access methods on it. The
 * nested types are result and action codes for a user-existence check, a result object for that
 * check with overloaded constructors, a private holder for application validity dates, and
 * selection and enablement enums. The methods load one user row by id, count matching permission
 * rows, and read or add registration history rows. Each method opens its own database through
 * DataBase.Instance.CreateDatabase(), so no connection or other state is shared between calls and
 * they can be called in any order.
 */
using System;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using System.Security.Cryptography;
using System.Collections.Generic;
using DataObjectsDo = CYREVIA.Mercury.DataObjects.DataObjectsDo;

namespace CYREVIA.Mercury.Library.Class
{
    public partial class User: Base.Object
    {
        #region Fields - User


        #endregion



        #region Querys

        #endregion

        #region Enums

        public enum ExistsUserResult : int
        {
            UserNotFound = 0,
            UserFoundWithDocument = 1,
            UserFoundWithoutDocument = 2
        }

        /// <summary>
        /// Apart from NoAction, the members take their values from character codes, so a char code
        /// read from storage can be cast straight to this enum: (ExistsUserAction)'L' gives
        /// WarningWithLink.
        /// </summary>
        public enum ExistsUserAction : int
        {
            NoAction = 0,
            WarningWithoutLink = 'W',
            WarningWithLink = 'L',
            Error = 'E'
        }

        /// <summary>
        /// No constructor sets Result or Action, so they stay at their 0 defaults, UserNotFound and
        /// NoAction, until a caller assigns them.
        /// </summary>
        public class ExistsUserClass
        {
            public string RET = string.Empty;
            public string NAMEMOTHER = string.Empty;
            /// <summary>
            /// Stays -1 unless the constructor that takes pUserId is used; the string fields start
            /// empty instead.
            /// </summary>
            public decimal USERID = -1;
            public string NAMEUSER = string.Empty;
            public string BIRTHDATE = string.Empty;
            public string RG = string.Empty;
            public string VALIDATEMSG = string.Empty;
            public ExistsUserResult Result { get; set; }
            public ExistsUserAction Action { get; set; }
            public string ErrorMessge = string.Empty;

            public ExistsUserClass() { }

            /// <summary>
            /// Each overload sets RET and then a growing subset of the other fields; anything not
            /// passed keeps its empty or -1 default.
            /// </summary>
            public ExistsUserClass(string pRet, string pVALIDATEMSG)
            {
                this.RET = pRet;
                this.VALIDATEMSG = pVALIDATEMSG;
            }

            public ExistsUserClass(string pRet, string pNamemother, string pNameuser)
            {
                this.RET = pRet;
                this.NAMEMOTHER = pNamemother;
                this.NAMEUSER = pNameuser;
            }

            public ExistsUserClass(string pRet, string pNamemother, string pNameuser, decimal pUserId)
            {
                this.RET = pRet;
                this.NAMEMOTHER = pNamemother;
                this.NAMEUSER = pNameuser;
                this.USERID = pUserId;
            }

            public ExistsUserClass(string pRet, string pNamemother, string pNameuser, string pBirthDate)
            {
                this.RET = pRet;
                this.NAMEMOTHER = pNamemother;
                this.NAMEUSER = pNameuser;
                this.BIRTHDATE = pBirthDate;
            }

            public ExistsUserClass(string pRet, string pNamemother, string pNameuser, string pBirthDate, string pRG)
            {
                this.RET = pRet;
                this.NAMEMOTHER = pNamemother;
                this.NAMEUSER = pNameuser;
                this.BIRTHDATE = pBirthDate;
                this.RG = pRG;
            }
        }

        /// <summary>
        /// Keeps the validity start and end dates as raw strings; nothing here parses or checks
        /// them.
        /// </summary>
        private class CrdApplications
        {
            public string AppId { get; set; }
            public string ValStaDate { get; set; }
            public string ValEndDate { get; set; }
        }

        #endregion

        public enum SelectType : int
        {
            User_Info_Reduced = 0,
            User_Info_Reduced_Without_Filter = 1,
            User_Count = 2
        }

        public enum Charter : int
        {
            Desabilitado = 0,
            Habilitado = 1
        }

        /// <summary>
        /// Runs QUERYUSERS with USR_ID bound as a number and maps the returned row onto a new User,
        /// not onto this instance.
        /// </summary>
        public User GetUserById(decimal pUSR_ID)
        {
            SelectCommand cmd = new SelectCommand(QUERYUSERS);
            cmd.Fields.Add("USR_ID", pUSR_ID, ItemType.Number);

            DataRow resultUserInfo = cmd.ReturnDataRow(DataBase.Instance.CreateDatabase());

            // Nullable columns fall back to defaults: decimals to 0, strings to string.Empty, and
            // the birth date to new DateTime(), which is DateTime.MinValue. USR_ID and USR_STATUS
            // have no DBNull check. USR_STATUS must hold a one-character string, because
            // Convert.ToChar(string) throws on any other length; "A" becomes 'A', which is then
            // cast to UserStatusType.
            return new User()
            {
                USR_ID = Convert.ToDecimal(resultUserInfo["USR_ID"]),
                NAT_ID = resultUserInfo["NAT_ID"] != DBNull.Value ? Convert.ToDecimal(resultUserInfo["NAT_ID"]) : 0,
                CS_ID = resultUserInfo["CS_ID"] != DBNull.Value ? Convert.ToDecimal(resultUserInfo["CS_ID"]) : 0,
                USR_NAME = resultUserInfo["USR_NAME"] != DBNull.Value ? resultUserInfo["USR_NAME"].ToString() : string.Empty,
                USR_GENDER = resultUserInfo["USR_GENDER"] != DBNull.Value ? resultUserInfo["USR_GENDER"].ToString() : string.Empty,
                USR_BIRTHDATE = resultUserInfo["USR_BIRTHDATE"] == DBNull.Value ? new DateTime() : (DateTime)resultUserInfo["USR_BIRTHDATE"],
                USR_NAMEMOTHER = resultUserInfo["USR_NAMEMOTHER"] != DBNull.Value ? resultUserInfo["USR_NAMEMOTHER"].ToString() : string.Empty,
                USR_NAMEFATHER = resultUserInfo["USR_NAMEFATHER"] != DBNull.Value ? resultUserInfo["USR_NAMEFATHER"].ToString() : string.Empty,
                USR_STATUS = (UserStatusType)Convert.ToChar(resultUserInfo["USR_STATUS"].ToString()),
                USR_REGUSER = resultUserInfo["USR_REGUSER"] != DBNull.Value ? resultUserInfo["USR_REGUSER"].ToString() : string.Empty,
                USR_RESPONSIBLE = resultUserInfo["USR_RESPONSIBLE"] != DBNull.Value ? resultUserInfo["USR_RESPONSIBLE"].ToString() : string.Empty,
                USR_PERSONALGAIN = resultUserInfo["USR_PERSONALGAIN"] != DBNull.Value ? Convert.ToDecimal(resultUserInfo["USR_PERSONALGAIN"]) : 0,
                USR_FAMILYGAIN = resultUserInfo["USR_FAMILYGAIN"] != DBNull.Value ? Convert.ToDecimal(resultUserInfo["USR_FAMILYGAIN"]) : 0,
                USR_USERCAD = resultUserInfo["USR_USERCAD"] != DBNull.Value ? resultUserInfo["USR_USERCAD"].ToString() : string.Empty,
                FG_ID = resultUserInfo["FG_ID"] != DBNull.Value ? Convert.ToDecimal(resultUserInfo["FG_ID"]) : 0,
                SC_ID = resultUserInfo["SC_ID"] != DBNull.Value ? Convert.ToDecimal(resultUserInfo["SC_ID"]) : 0,
            };
        }


        //Verifica se existe permissão O no Security
        /// <summary>
        /// Returns true when at least one matching permission row exists for the security user.
        /// Several matching rows still give true.
        /// </summary>
        public bool HasOwnersPermission(object pSU_ID)
        {
            SelectCommand cmd = new SelectCommand(CONST_HASOWNERSPERMISSION);
            cmd.Fields.Add("SU_ID", pSU_ID);

            // The scalar is read as a count; a null result converts to 0 and so gives false.
            decimal VALUE = Convert.ToDecimal(cmd.ReturnScalar(DataBase.Instance.CreateDatabase()));

            // Any positive count means the permission exists, for example 3 gives true and 0 gives
            // false.
            if (VALUE > 0)
                return true;
            else return false;
        }

        /// <summary>
        /// Busca uma linha na tabela USER_REGISTRATION_HISTORY utilizada para auditoria de alteração de dados de cadastro de usuários.
        /// </summary>
        /// <returns>OperationResult(Result = DataTable).</returns>
        public OperationResult GetUserRegistrationHistory(decimal pUSR_ID)
        {
            // Passes straight through to UserRegistrationHistoryDo.List with a newly created
            // database; this method does no filtering or mapping of its own.
            return DataObjectsDo.UserRegistrationHistoryDo.List(DataBase.Instance.CreateDatabase(), pUSR_ID);
        }

        /// <summary>
        /// Inclui uma linha na tabela USER_REGISTRATION_HISTORY utilizada para auditoria de alteração de dados de cadastro de usuários.
        /// </summary>
        public OperationResult AddUserRegistrationHistory(DataFieldCollection pFields)
        {
            // The caller must fill pFields with the history columns; this method only forwards
            // them with a fresh database and returns the Save result unchanged.
            return DataObjectsDo.UserRegistrationHistoryDo.Save(pFields, DataBase.Instance.CreateDatabase());
        }
    }
}
