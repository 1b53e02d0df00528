using System;
using System.Globalization;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Holds database connection settings. A string value that starts with "_CRPY=" is decrypted
    /// when assigned, so the fields and getters always hold the decrypted text.
    /// </summary>
    [Serializable()]
    public class ConnectionInfo
    {
        private string gConnectionString = string.Empty;
        private string gDataBaseName = string.Empty;
        private string gDataSource = string.Empty;
        private string gUser = string.Empty;
        private string gPassword = string.Empty;
        /// <summary>
        /// DataBaseType and BridgeMode are plain ints and stay 0 unless set. DBCulture stays null
        /// unless given.
        /// </summary>
        private int gDataBaseType;
        private int gBridgeMode;
        private CultureInfo gDBCulture;
        private bool gHomologModeOn;

        #region Properties

        /// <summary>
        /// String de conexao do banco de dados
        /// </summary>
        public string ConnectionString
        {
            get 
            { 
                return this.gConnectionString; 
            }
            set 
            {
                // The prefix check ignores case and needs at least one character after the prefix.
                // "_CRPY=abc" stores Crypto.Decrypt("abc"), while "_CRPY=" alone is stored as is.
                // A null value throws here.
                if (value.Length > 6 && value.Substring(0, 6).ToUpper() == "_CRPY=")
                    this.gConnectionString = CYREVIA.Mercury.Utility.Crypto.Decrypt(value.Substring(6));
                else
                    this.gConnectionString = value;
            }
        }

        /// <summary>
        /// Tipo de Banco de Dados a se trabalhar
        /// </summary>
        public int DataBaseType
        {
            get { return gDataBaseType; }
            set { this.gDataBaseType = value; }
        }

        /// <summary>
        /// Modo de BridgeMode habilitado
        /// </summary>
        public int BridgeMode
        {
            get { return this.gBridgeMode; }
            set { this.gBridgeMode = value; }
        }

        /// <summary>
        /// Nome do banco de dados
        /// </summary>
        public string DataBaseName
        {
            get 
            { 
                return gDataBaseName; 
            }
            set 
            {
                // Follows the same prefix rule as ConnectionString.
                if (value.Length > 6 && value.Substring(0, 6).ToUpper() == "_CRPY=")
                        this.gDataBaseName = CYREVIA.Mercury.Utility.Crypto.Decrypt(value.Substring(6));
                    else
                        this.gDataBaseName = value;
            }
        }
        /// <summary>
        /// Sistema que parametrizou a conexao
        /// </summary>
        public string DataSource
        {
            get
            {
                return this.gDataSource;
            }
            set
            {
                if (value.Length > 6 && value.Substring(0, 6).ToUpper() == "_CRPY=")
                    this.gDataSource = CYREVIA.Mercury.Utility.Crypto.Decrypt(value.Substring(6));
                else
                    this.gDataSource = value;
            }
        }


        /// <summary>
        /// Usuario para autenticacao na base
        /// </summary>
        public string User
        {
            get
            {
                return this.gUser;
            }
            set
            {
                if (value.Length > 6 && value.Substring(0, 6).ToUpper() == "_CRPY=")
                        this.gUser = CYREVIA.Mercury.Utility.Crypto.Decrypt(value.Substring(6));
                    else
                        this.gUser = value;
            }
        }

        /// <summary>
        /// Senha para autenticacao na base
        /// </summary>
        public string Password
        {
            get
            {
                return this.gPassword;
            }
            set
            {
                if (value.Length > 6 && value.Substring(0, 6).ToUpper() == "_CRPY=")
                    this.gPassword = CYREVIA.Mercury.Utility.Crypto.Decrypt(value.Substring(6));
                else
                    this.gPassword = value;
            }
        }

        /// <summary>
        /// Culture da conexao com banco de dados
        /// </summary>
        public CultureInfo DBCulture
        {
            get { return gDBCulture; }
            set { gDBCulture = value; }
        }

        /// <summary>
        /// Indica se o modo Homologacao esta habilitado no sistema
        /// </summary>
        public bool HomologModeOn
        {
            get { return gHomologModeOn; }
            set { gHomologModeOn = value; }
        }

        #endregion

        #region Construtores

        /// <summary>
        /// All strings start empty, DBCulture starts null and HomologModeOn starts false.
        /// </summary>
        public ConnectionInfo()
        {
            
        }

        /// <summary>
        /// Inicializa a classe de conexao com as informacoes de conexao (string de conexao e tipo de base)
        /// </summary>
        /// <param name="pConnectionString">String de conexao</param>
        /// <param name="pDataBaseType">Tipo de Base</param>
        public ConnectionInfo(string pConnectionString, int pDataBaseType, int pBridgeMode, CultureInfo pDBCulture)
        {

            // The constructors apply the prefix rule to the field directly rather than through the
            // setter. A null connection string throws here.
            if (pConnectionString.Length > 6 && pConnectionString.Substring(0, 6).ToUpper() == "_CRPY=")
                this.gConnectionString = CYREVIA.Mercury.Utility.Crypto.Decrypt(pConnectionString.Substring(6));
            else
                this.gConnectionString = pConnectionString;
            // No constructor sets HomologModeOn, so it is false after construction until assigned.
            this.DataBaseType = pDataBaseType;
            this.BridgeMode = pBridgeMode;
            this.DBCulture = pDBCulture;
        }

        /// <summary>
        /// Inicializa a classe de conexao com as informacoes de conexao (string de conexao e tipo de base)
        /// </summary>
        /// <param name="pConnectionString">String de conexao</param>
        /// <param name="pDataBaseType">Tipo de Base</param>
        public ConnectionInfo(string pConnectionString, int pDataBaseType, CultureInfo pDBCulture)
        {

            // BridgeMode stays 0 with this overload.
            if (pConnectionString.Length > 6 && pConnectionString.Substring(0, 6).ToUpper() == "_CRPY=")
                this.gConnectionString = CYREVIA.Mercury.Utility.Crypto.Decrypt(pConnectionString.Substring(6));
            else
                this.gConnectionString = pConnectionString;
            this.DataBaseType = pDataBaseType;
            this.DBCulture = pDBCulture;
        }


        /// <summary>
        /// Inicializa a classe de conexao com as informacoes de conexao (string de conexao e tipo de base)
        /// </summary>
        /// <param name="pConnectionString">String de conexao</param>
        /// <param name="pDataBaseType">Tipo de Base</param>
        public ConnectionInfo(string pConnectionString, int pDataBaseType, CultureInfo pDBCulture, string pUser, string pPassword)
        {
            // The connection string, user and password each follow the prefix rule, and any of
            // them being null throws. DataSource and DataBaseName stay empty.
            if (pConnectionString.Length > 6 && pConnectionString.Substring(0, 6).ToUpper() == "_CRPY=")
                this.gConnectionString = CYREVIA.Mercury.Utility.Crypto.Decrypt(pConnectionString.Substring(6));
            else
                this.gConnectionString = pConnectionString;
            this.DataBaseType = pDataBaseType;
            this.DBCulture = pDBCulture;
            if (pUser.Length > 6 && pUser.Substring(0, 6).ToUpper() == "_CRPY=")
                this.gUser = CYREVIA.Mercury.Utility.Crypto.Decrypt(pUser.Substring(6));
            else
                this.gUser = pUser;

            if (pPassword.Length > 6 && pPassword.Substring(0, 6).ToUpper() == "_CRPY=")
                this.gPassword = CYREVIA.Mercury.Utility.Crypto.Decrypt(pPassword.Substring(6));
            else
                this.gPassword = pPassword;

        }
        #endregion

        /// <summary>
        /// Database of these connection settings (Instance.CreateDatabase).
        /// </summary>
        public CYREVIA.Framework.DataBase.DataBase CreateDatabase()
        {
            return Instance.CreateDatabase(this);
        }
        

    }
}
