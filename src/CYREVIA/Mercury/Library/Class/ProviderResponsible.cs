/*
 * Holds one pre-registration operator record as a property bag and carries the SQL text that reads
 * such records and the active profession list. No method here runs a query. The constructor copies
 * its eleven arguments into the properties, and the operator queries carry a >>PRV_ID placeholder
 * that must be bound before they run.
 */
using System;
using System.Data.OracleClient;

using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.TableDefinitions;


namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Provider Responsible Entity.
    /// </summary>
    public sealed class ProviderResponsible : Base.Object
    {
        /// <summary>
        /// Type of search / return results from the database
        /// </summary>
        public enum SelectType
        {
            /// <summary>
            /// Obtém todos os responsáveis pelo prestador informado
            /// </summary>
            /// <param name="PRV_ID">ID Prestador</param>
            Active_Responsible_By_PRV_ID = 0,
        }

        #region PROPERTIES

        /// <summary>
        /// Backing fields for the properties below; each setter stores its value with no check.
        /// </summary>
        private decimal _PRO_ID;
        private decimal _SG_GROUPID;
        private string _PRO_NAME;
        private string _PRO_LOGIN;
        private string _PRO_PASSWORD;
        private string _PRO_DOCNBR;
        private string _PRO_FUNCTION;        
        private string _PRO_STATUS;
        private DateTime _PRO_REGDATE;
        private string _PRO_REGUSER;
        private string _PRO_TYPE;


        /// <summary>
        /// Arguments are assigned through the property setters, which only store values, so the
        /// order of the assignments has no effect.
        /// </summary>
        public ProviderResponsible(decimal pPRO_ID, decimal pSG_GROUPID, string pPRO_NAME,
                                 string pPRO_LOGIN, string pPRO_PASSWORD, string pPRO_DOCNBR,
                                 string pPRO_FUNCTION, string pPRO_STATUS,
                                 DateTime pPRO_REGDATE, string pPRO_REGUSER, string pPRO_TYPE)
        {
            // Every argument is kept as given, including null strings; nothing is trimmed or
            // checked.
            PRO_ID = pPRO_ID;
            SG_GROUPID = pSG_GROUPID;
            PRO_NAME = pPRO_NAME;
            PRO_LOGIN = pPRO_LOGIN;
            PRO_PASSWORD = pPRO_PASSWORD;
            PRO_DOCNBR = pPRO_DOCNBR;
            PRO_FUNCTION = pPRO_FUNCTION;            
            PRO_STATUS = pPRO_STATUS;
            PRO_REGDATE = pPRO_REGDATE;
            PRO_REGUSER = pPRO_REGUSER;
            PRO_TYPE = pPRO_TYPE;
        }

        public decimal PRO_ID
        {
            get { return _PRO_ID; }
            set
            {
                _PRO_ID = value;
            }
        }

        public decimal SG_GROUPID
        {
            get { return _SG_GROUPID; }
            set
            {
                _SG_GROUPID = value;
            }
        }

        public string PRO_NAME
        {
            get { return _PRO_NAME; }
            set
            {
                _PRO_NAME = value;
            }
        }

        public string PRO_LOGIN
        {
            get { return _PRO_LOGIN; }
            set
            {
                _PRO_LOGIN = value;
            }
        }

        /// <summary>
        /// The value is stored as passed, with no transformation in this class.
        /// </summary>
        public string PRO_PASSWORD
        {
            get { return _PRO_PASSWORD; }
            set
            {
                _PRO_PASSWORD = value;
            }
        }

        public string PRO_DOCNBR
        {
            get { return _PRO_DOCNBR; }
            set
            {
                _PRO_DOCNBR = value;
            }
        }

        public string PRO_FUNCTION
        {
            get { return _PRO_FUNCTION; }
            set
            {
                _PRO_FUNCTION = value;
            }
        }

        public string PRO_STATUS
        {
            get { return _PRO_STATUS; }
            set
            {
                _PRO_STATUS = value;
            }
        }

        public string PRO_REGUSER
        {
            get { return _PRO_REGUSER; }
            set
            {
                _PRO_REGUSER = value;
            }
        }

        /// <summary>
        /// DateTime is a value type, so a record built without a date still holds DateTime.MinValue
        /// rather than null.
        /// </summary>
        public DateTime PRO_REGDATE
        {
            get { return _PRO_REGDATE; }
            set
            {
                _PRO_REGDATE = value;
            }
        }

        public string PRO_TYPE
        {
            get { return _PRO_TYPE; }
            set
            {
                _PRO_TYPE = value;
            }
        }

        #endregion

        /// <summary>
        /// Returns active operators of one provider, filtered on PRO_STATUS 'A'. The columns do not
        /// match the properties one to one: PROF_ID and PRO_USERBLOCK have no property here, and no
        /// column is named PRO_FUNCTION.
        /// </summary>
        public const string CONST_Active_Addresses_By_PRV_ID_AT_ID = @" SELECT  PRO_ID, SG_GROUPID, PRO_NAME, PRO_LOGIN,  PRO_PASSWORD, PRO_DOCNBR, PROF_ID, PRO_STATUS, PRO_REGDATE, PRO_REGUSER, PRO_TYPE, PRO_USERBLOCK
                                                                        FROM PREREGISTRATIONOPERATOR 
                                                                        WHERE PRV_ID = >>PRV_ID
                                                                            AND  PRO_STATUS = 'A'";

        /// <summary>
        /// Same statement as the public constant above apart from whitespace, so a change to one
        /// needs the same change in the other to keep results alike.
        /// </summary>
        private const string QUERY_Active_Addresses_By_PRV_ID_AT_ID = @"SELECT  PRO_ID, SG_GROUPID, PRO_NAME, PRO_LOGIN,  PRO_PASSWORD, PRO_DOCNBR, PROF_ID, PRO_STATUS, PRO_REGDATE, PRO_REGUSER, PRO_TYPE, PRO_USERBLOCK
                                                                FROM PREREGISTRATIONOPERATOR 
                                                                  WHERE PRV_ID = >>PRV_ID
                                                                    AND  PRO_STATUS = 'A'";

        /// <summary>
        /// Takes no parameters and lists active professions as PROF_ID and short description;
        /// PROF_ID is the same column name the operator queries return.
        /// </summary>
        public const string QUERY_Active_Prefession = @" SELECT  PROF_ID, PROF_DESCSHORT 
                                                             FROM  PREREGISTRATIONOPERFUNCTION 
                                                            WHERE  PROF_STATUS = 'A' ";
    }
}
