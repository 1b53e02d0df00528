using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using CYREVIA.Mercury.Utility;
using System.Data;
using System.Diagnostics;
using System.Data.Common;


namespace CYREVIA.Framework.Exceptions
{
	public sealed class CYREVIAExceptionError
	{

		public string gRealMessage;
		public string gMessage;
		public string gInnerexception;
        public CYREVIAExceptionError(string pMessage, string pInnerexception)
        {
            gMessage = pMessage;
            gInnerexception = pInnerexception;
        }

		public CYREVIAExceptionError(string pMessage, string pRealMessage, string pInnerexception)
		{
			gMessage = pMessage;
			gRealMessage = pRealMessage;
			gInnerexception = pInnerexception; 
		}

       
		/// <summary>
		/// Looks for a CYREVIAException by exact type, first on pEx, then down the InnerException
		/// chain. Subclasses do not match.
		/// </summary>
		public static CYREVIAExceptionError TreatedError(Exception pEx)
        {
 			
            CYREVIAException pException = null;

            if (pEx.GetType() == typeof(CYREVIAException))
                pException = (CYREVIAException)pEx;
            else
            {
                bool lFound = false;
                Exception ex;
                // The loop stops before testing the innermost exception, so that exception is
                // tested separately below.
                for (ex = pEx; ex.InnerException != null; ex = ex.InnerException)
                    if (ex.GetType() == typeof(CYREVIAException))
                    {
                        lFound = true;
                        pException = (CYREVIAException)ex;
                        break;
                    }

                if (ex.GetType() == typeof(CYREVIAException))
                {
                    lFound = true;
                    pException = (CYREVIAException)ex;
                }

                // With no match, ex is the innermost exception, and its message is wrapped with
                // the "Erro :" prefix.
                if (!lFound) 
                    pException = new CYREVIAException("Erro :"+ ex.Message, ex);
            }


            string val = string.Empty;

            // Falls back to the exception's own Message only when gMessage is exactly empty; a
            // null gMessage is passed through as null.
            val = pException.error.gMessage == string.Empty ? pException.Message : pException.error.gMessage;

            // gRealMessage is not carried into the returned error.
            return new CYREVIAExceptionError(val, pException.error.gInnerexception);
        }
	}
}



namespace CYREVIA.Framework.DataBase
{

	/// <summary>
    /// Summary description for ConditionalList.
	/// </summary>
	/// 
    public class ConditionalList : System.Collections.Generic.List<DBItem>
	{
		#region Inner ACCESS
		/// <summary>
		/// Case-insensitive, whitespace-trimmed match on field name, used as the predicate for
		/// List.Find; Find returns the first match or null.
		/// </summary>
		protected class ConditionalWhere 
		{
			private string gName;
			public ConditionalWhere(string pName)
			{
				gName = pName;
			}

            public bool Execute(DBItem pItem)
			{
                if (pItem.fieldname.ToLower().Trim() == gName.ToLower().Trim()) return true;
				else return false;
			}
		}
		#endregion
		public ConditionalList()
		{
			
		}
        /// <summary>
        /// Returns null when no item has the name; with duplicates only the first added wins.
        /// </summary>
        public DBItem this[string pName]
		{
			get
			{
				ConditionalWhere lWhere = new ConditionalWhere(pName);
                return this.Find(lWhere.Execute);
				
			}
		}
		public void Add(string pName, object pValue, ItemType pType)
		{
            base.Add(new DBItem(pName, pValue, pType));
		}
		public void Add(string pName, object pValue)
		{
			base.Add(new DBItem(pName, pValue));
		}
	}




	/// <summary>
    /// Summary description for ConfigurationCache.
	/// </summary>
	public static class ConfigurationCache
	{
		/// <summary>
		/// Keyed by file name only, so a later Fetch with another instance name gets the reader
		/// built for the first instance. Hashtable is not synchronized for concurrent writers.
		/// </summary>
		private static Hashtable CachedFiles= new Hashtable();

        public static ConfigurationReader Fetch(string filename)
		{
			if(CachedFiles[filename]== null)
				CachedFiles[filename] = new ConfigurationReader(filename);

            return (ConfigurationReader)CachedFiles[filename];
		}

        /// <summary>
        /// The instance name only takes effect on the first fetch of a given file.
        /// </summary>
        public static ConfigurationReader Fetch(string pFileName, string pInstance)
		{
			if(CachedFiles[pFileName] == null)
                CachedFiles[pFileName] = new ConfigurationReader(pFileName, pInstance);

            return (ConfigurationReader)CachedFiles[pFileName];
		}
	}



	/// <summary>
    /// Summary description for ConfigurationReader.
	/// </summary>
	public sealed class ConfigurationReader
	{
        private XmlDocument gConfigXML = new XmlDocument();
        private string gInstanceName = string.Empty;

        public string Password = string.Empty;
        public string UserID = string.Empty;
        public string ServerName = string.Empty;
        public string DatabaseName = string.Empty;
        public bool IntegratedSecurity = false;

        private string gConnectionString = string.Empty;
        private string gProvider = string.Empty;
        private string gTrace = string.Empty;

		public ConfigurationReader(string filename, string instance)
		{
			Build(filename, instance);
        }

        public ConfigurationReader(string filename)
        {
            // The single-argument form always reads the instance named "Mercury".
            Build(filename, "Mercury");
        }

        public string ConnectionString
        {
            get { return gConnectionString; }
        }

        public string Provider
        {
            get { return gProvider; }
        }

        public bool Trace
        {
            get { return gTrace == "true"; }
        }

		[Obsolete("Obsoletado porque usa IF absoluto para Oracle e SQL - da throw de exception se utilizar.")]
		public string FactoryClass
		{
			get
			{
				throw (new Exception("Obsoletado porque usa IF absoluto para Oracle e SQL"));
			}
		}

        private void Build(string pFilename, string pInstance)
        {
            gConfigXML.Load(pFilename);
            gInstanceName = pInstance;

            XmlNode _instance;
            // The instance name is placed in the XPath literal as is, so a name containing a
            // single quote breaks the query. A missing instance leaves _instance null, and the
            // next line throws.
            _instance = gConfigXML.SelectSingleNode("/dataConfiguration/instances/instance[@name='" + pInstance + "']");

            StringBuilder sb = new StringBuilder();

            // The instance's connectionString attribute names the connectionString element whose
            // parameters build the connection string.
            XmlNode _connectionStringDetails = gConfigXML.SelectSingleNode(string.Format("/dataConfiguration/connectionStrings/connectionString[@name='{0}']/parameters", _instance.Attributes["connectionString"].Value));

            foreach (XmlNode _node in _connectionStringDetails.ChildNodes)
            {
                string _details = string.Empty;

                // Values prefixed "_CRPY=" (any case) are decrypted after the six-character
                // prefix. A value of exactly "_CRPY=" is kept literally, because the length test
                // requires more than six characters.
                if (_node.Attributes["value"].Value.Length > 6 && _node.Attributes["value"].Value.Substring(0, 6).ToUpper() == "_CRPY=")
                    _details = Crypto.Decrypt(_node.Attributes["value"].Value.Substring(6));
                else
                    _details = _node.Attributes["value"].Value;

                // Capturar valores
                if (_node.Attributes["name"].Value.ToLower() == "password")
                    Password = _details;

                if (_node.Attributes["name"].Value.ToLower() == "user id")
                    UserID = _details;

                // Both "data source" and "server" set ServerName; whichever appears later in the
                // file wins.
                if (_node.Attributes["name"].Value.ToLower() == "data source")
                    ServerName = _details;

                if (_node.Attributes["name"].Value.ToLower() == "server")
                    ServerName = _details;

                if (_node.Attributes["name"].Value.ToLower() == "database")
                    DatabaseName = _details;

                // Only "yes" (any case) means true; "true" or "sspi" leave IntegratedSecurity
                // false, though the raw value still goes into the connection string.
                if (_node.Attributes["name"].Value.ToLower() == "integrated security")
                    IntegratedSecurity = _details.ToLower() == "yes" ? true : false;

                // Compilar connection string
                sb.Append(_node.Attributes["name"].Value);
                sb.Append("=");
                sb.Append(_details);
                sb.Append(";");
            }

            gConnectionString = sb.ToString();

            // O tipo do provider no arquivo DataAccess.config esta no nivel connectionString
            XmlNode _connectionString = gConfigXML.SelectSingleNode(string.Format("/dataConfiguration/connectionStrings/connectionString[@name='{0}']", _instance.Attributes["connectionString"].Value));

            // Implementação nova com type=* na connectionString no DataAccess.config
            if (_connectionString.Attributes["type"] != null)
                gProvider = _connectionString.Attributes["type"].Value;
            else
            {
                System.Diagnostics.Debug.WriteLine("Este arquivo DataAccess.config ainda não faz uso do novo recurso de especificar o provider na propria connection string, atualize-o assim que possivel.");

                // Implementação antiga com type=* na instance
                if (_instance.Attributes["type"] != null)
                    gProvider = _instance.Attributes["type"].Value;
                else
                    gProvider = string.Empty;
            }

            // Trace stays false unless the attribute is present and equals "true", ignoring case.
            object _Trace = _instance.Attributes["trace"];
            if (_Trace != null)
                gTrace = ((XmlAttribute)_Trace).Value.ToLower();
        }
    }
    public class DataBase : IDisposable
    {
        public string ConnectionString
        {
            get { return gConnectionString; }
            set { gConnectionString = value; }
        }

        public DataBaseType DataBaseType
        {
            get { return gDataBaseType; }
            set { gDataBaseType = value;}
        }

        public int ConnectionTimeout
        {
            get { return gConnectionTimeout; }
            set { gConnectionTimeout = value; }
        }

        public Transaction Transaction
        {
            get { return gTransaction; }
            set { gTransaction = value; } 
        }

        public IDbConnection Connection
        {
            get { return gConnection; }
            set { gConnection = value;} 
        }

        private Guid gInstanceGuid = System.Guid.NewGuid();
        private DateTime gInstanceBirthTimeStamp = DateTime.Now;

        private string gConnectionString;
        private int gConnectionTimeout;

        private DataBaseType gDataBaseType;
        private Transaction gTransaction = null;
        private IDbConnection gConnection = null;

        private DbProviderFactory gProviderFactory = null;
        /// <summary>
        /// Connections created here are tracked until they are disposed, so Dispose can release any
        /// the caller left open.
        /// </summary>
        private List<DbConnection> gConnectionsServed = new List<DbConnection>();

        public DataBase(DataBaseType pDataBaseType, string pConnectionString)
        {
            gConnectionString = pConnectionString;
            gDataBaseType = pDataBaseType;
            // Default timeout of 120, stored but not applied to connections created here.
            gConnectionTimeout = 120;
            gProviderFactory = GetProviderFactory();

        }
        /// <summary>
        /// Only Oracle and SqlServer map to a provider; both invariant names must be registered in
        /// machine or app config or GetFactory throws.
        /// </summary>
        private DbProviderFactory GetProviderFactory()
        {
            switch (gDataBaseType)
            {
                case DataBaseType.Oracle:
                    return System.Data.Common.DbProviderFactories.GetFactory("System.Data.OracleClient");
                case DataBaseType.SqlServer:
                    return System.Data.Common.DbProviderFactories.GetFactory("System.Data.SqlClient");
                default:
                    throw new Exception("Não implementado, providers de banco suportados Oracle ou SQLServer!");
            }
        }
        public DbCommand CreateCommand()
        {
            return gProviderFactory.CreateCommand();
        }
        public DbParameter CreateParameter()
        {
            return gProviderFactory.CreateParameter();
        }
        public DbDataAdapter CreateDataAdapter()
        {
            return gProviderFactory.CreateDataAdapter();
        }
        public DbConnection CreateConnection()
        {
            DbConnection _connection = gProviderFactory.CreateConnection();

            // The Disposed handler removes the connection from gConnectionsServed. Dispose relies
            // on this to end its loop.
            _connection.Disposed += new EventHandler(lNewConnection_Disposed);
            _connection.ConnectionString = gConnectionString;
            gConnectionsServed.Add(_connection);
            
            return _connection;
        }
        private void lNewConnection_Disposed(object sender, EventArgs e)
        {
            try { gConnectionsServed.Remove((DbConnection)sender); }
            catch { }
        }
        /// <summary>
        /// Uses reflection because ClearAllPools is a static on the concrete provider connection
        /// type, not on DbConnection. Any failure, including open failure or a missing method,
        /// returns false.
        /// </summary>
        public bool ClearAllPools()
        {
            try
            {
                using (DbConnection conn = CreateConnection())
                {
                    conn.Open();
                    conn.GetType().GetMethod("ClearAllPools").Invoke(conn, null);
                    conn.Close();
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        
        #region dtor
        /// <summary>
        /// A finalizer calling Dispose touches managed connection objects that may already be
        /// finalized, hence the catch-all.
        /// </summary>
        ~DataBase()
        {
            try
            {
                Dispose();
            }
            catch (Exception e)
            {
                Debug.WriteLine(string.Format("ERRO DURANTE DISPOSE VIA FINALIZER - INVESTIGAR - {0}", e));
            }
        }
        #endregion
        #region Dispose
        /// <summary>
        /// Dispose is not suppressed from finalization, so it may run again from the finalizer; the
        /// count logged first is the number still tracked.
        /// </summary>
        public void Dispose()
        {
            Debug.WriteLine(string.Format("{0} Conexoes fornecidas por esta instancia aparentemente nao haviam sido disposed.", gConnectionsServed.Count));
            TimeSpan lLifeTime = new TimeSpan(DateTime.Now.Ticks - gInstanceBirthTimeStamp.Ticks);
            Debug.WriteLine(string.Format("CYREVIA.DataAccess Database finalizada por Dispose(). Identificador da instancia: {0}  Tempo de vida: {1}", gInstanceGuid, lLifeTime.ToString()));
            // Each Dispose raises Disposed, which removes element 0. A connection that throws before
            // raising the event is removed here, so the loop always shrinks the list.
            while (gConnectionsServed.Count > 0)
            {
                DbConnection _served = gConnectionsServed[0];
                try { _served.Dispose(); }
                catch { }
                gConnectionsServed.Remove(_served);
            }
        }
        #endregion
    }
    public class DBItemList : System.Collections.Generic.List<DBItem>
	{
        /// <summary>
        /// Arguments are read as name, value pairs; a trailing odd argument is ignored. Example:
        /// ("ID", 5, "NAME") yields one item, ID=5.
        /// </summary>
        public DBItemList(params object[] pMultipleItems)
		{
			for (int i = 0; i <= pMultipleItems.Length-2; i+=2)
				base.Add(new DBItem(pMultipleItems[i].ToString(), pMultipleItems[i+1]));
		}

 



	}
}

namespace CYREVIA.Framework.DataBase.Domain
{
    public partial class BaseDbCommand : Interface.IBaseDbCommand
    {
        private string _Object;
        private Dictionary<string, object> _Data;
        private Dictionary<string, object> _Conditions;
        private Transaction _Transaction;
        private List<KeyValuePair<string, object>> _ConditionValues = new List<KeyValuePair<string, object>>();
        private string _ParameterPrefix = ":";

        protected string Object
        {
            get => _Object;
            set => _Object = value;
        }

        protected Dictionary<string, object> Data
        {
            get => _Data;
            set => _Data = value;
        }

        protected Dictionary<string, object> Conditions
        {
            get => _Conditions;
            set => _Conditions = value;
        }

        protected Transaction Transaction
        {
            get => _Transaction;
            set => _Transaction = value;
        }

        public BaseDbCommand(string _object, Transaction transaction)
        {
            Object = _object;
            Data = new Dictionary<string, object>();
            Conditions = new Dictionary<string, object>();
            Transaction = transaction;
        }

        public void AddData(string dataKey, object dataValue)
        {
            Data.Add(dataKey, dataValue);
        }

        public void AddCondition(string conditionKey, object conditionValue)
        {
            Conditions.Add(conditionKey, conditionValue);
        }

        public void Execute()
        {
            // Conditions are built twice. The first pass only creates the SqlQuery, whose database
            // type decides the prefix. The list is cleared again so the second pass rebinds from
            // cond0 with the correct prefix.
            _ConditionValues.Clear();
            SqlQuery _command = new SqlQuery(Transaction, BuildCommand());
            _ParameterPrefix = _command.DataBase.DataBaseType == DataBaseType.SqlServer ? "@" : ":";
            _ConditionValues.Clear();
            _command.Query = BuildCommand();

            foreach (KeyValuePair<string, object> _value in _ConditionValues)
            {
                IDataParameter _parameter = _command.DataBase.CreateParameter();
                _parameter.ParameterName = _ParameterPrefix + _value.Key;
                // Null condition values are sent as DBNull; an equality test against NULL matches
                // no rows in SQL.
                _parameter.Value = _value.Value ?? DBNull.Value;
                _command.Parameters.Add(_parameter);
            }

            _command.ExecuteNonQuery();
        }

        /// <summary>
        /// Names are positional, cond0, cond1 and so on, in binding order, so each Execute must
        /// start from an empty list.
        /// </summary>
        private string BindConditionValue(object value)
        {
            string _name = "cond" + _ConditionValues.Count;
            _ConditionValues.Add(new KeyValuePair<string, object>(_name, value));
            return _ParameterPrefix + _name;
        }

        /// <summary>
        /// Keys are inserted as raw SQL; only the values are bound as parameters. Array values
        /// become IN lists. Example: {A=1, B=[2,3]} gives " WHERE A = :cond0 AND B IN (:cond1,
        /// :cond2)".
        /// </summary>
        protected virtual string GetConditions()
        {
            string _conditions = " WHERE ";

            foreach (KeyValuePair<string, object> _condition in Conditions)
            {
                // First is found by comparing keys, which works because dictionary keys are
                // unique.
                if (Conditions.First().Key == _condition.Key)
                {
                    if (_condition.Value != null && _condition.Value.GetType().IsArray)
                        _conditions += $"{_condition.Key}{GetInCondition((_condition.Value as IEnumerable).Cast<object>().ToArray())}";
                    else
                        _conditions += $"{_condition.Key} = {BindConditionValue(_condition.Value)}";
                }
                else if(_condition.Value != null && _condition.Value.GetType().IsArray)
                {
                    _conditions += $" AND {_condition.Key}{GetInCondition((_condition.Value as IEnumerable).Cast<object>().ToArray())}";
                }
                else
                {
                    _conditions += $" AND {_condition.Key} = {BindConditionValue(_condition.Value)}";
                }
            }

            return _conditions;
        }

        /// <summary>
        /// The first element is detected by reference or value-type equality with values.First(). A
        /// later element equal to the first boxed reference, such as a repeated string instance,
        /// gets no leading comma.
        /// </summary>
        protected virtual string GetInCondition(object[] values)
        {
            string _conditionField = " IN (";

            foreach(var _value in values)
            {
                if (values.First() == _value)
                    _conditionField += BindConditionValue(_value);
                else
                    _conditionField += $", {BindConditionValue(_value)}";
            }

            _conditionField += ")";

            return _conditionField;
        }
    }
}

namespace CYREVIA.Framework.DataBase
{
    /// <summary>
	/// Summary description for FieldList.
	/// </summary>
    public class FieldList : System.Collections.Generic.List<DBItem>
	{
		#region Inner ACCESS
		protected class FieldWhere 
		{
			private string gName;
			public FieldWhere(string pName)
			{
				gName = pName;
			}

			public bool Execute(DBItem pItem)
			{
				if (pItem.fieldname.ToLower().Trim() == gName.ToLower().Trim()) return true;
				else return false;
			}
		}
		#endregion
		public FieldList()
		{
			
		}
        public DBItem this[string pName]
		{
			get
			{
				FieldWhere lWhere = new FieldWhere(pName);
				return this.Find(lWhere.Execute);
				
			}
		}
		public void Add(string pName, object pValue, ItemType pType)
		{
            base.Add(new DBItem(pName, pValue, pType));
		}
		public void Add(string pName, object pValue)
		{
			base.Add(new DBItem(pName, pValue));
		}
	}

    /// <summary>
    /// Summary description for DBItem.
    /// </summary>
    public sealed class DBItem
    {
        public object value;
        public string fieldname;
        public ItemType type;

        public DBItem(string _fieldname, object _value, ItemType _type)
        {
            type = _type;
            fieldname = _fieldname.Trim();
            value = _value;
        }

        /// <summary>
        /// Unlisted types such as double, bool or byte[] keep ItemType.String from the chained
        /// constructor. Null becomes ItemType.Null.
        /// </summary>
        public DBItem(string _fieldname, object _value)
            : this(_fieldname, _value, ItemType.String)
        {
            if (_value != null)
            {
                if ((_value.GetType() == typeof(Decimal)) || (_value.GetType() == typeof(Int16))
                    || (_value.GetType() == typeof(Int32)) || (_value.GetType() == typeof(Int64))
                    || (_value.GetType() == typeof(byte)) || (_value.GetType() == typeof(UInt16))
                    || (_value.GetType() == typeof(UInt32)) || (_value.GetType() == typeof(UInt64)))
                    type = ItemType.Decimal;
                else if ((_value.GetType() == typeof(DateTime)))
                    type = ItemType.Date;
                else if ((_value.GetType() == typeof(String)) || (_value.GetType() == typeof(Char)))
                    type = ItemType.String;
            }
            else type = ItemType.Null;
        }
    }

    /// <summary>
	/// Summary description for BaseCommand.
	/// </summary>
    public abstract class BaseCommand
    {
        //ATRIBUTOS PROTECTED
        protected string gTableName = String.Empty;
        protected string _Condition = String.Empty;
        protected FieldList _Fields = new FieldList();
        protected ConditionalList _Conditions = new ConditionalList();

        public FieldList Fields
        {
            set
            {
                _Fields = value;
            }
            get
            {
                return _Fields;
            }
        }

        public string Condition
        {
            set
            {
                _Condition = value;
            }
            get
            {
                return _Condition;
            }
        }

        /// <summary>
        /// Formats values for inline SQL text. Strings get single quotes doubled; dates use the
        /// current culture's ToString. Unknown types return null.
        /// </summary>
        protected string ReturnFormattedValue(object pValue, ItemType pType)
        {
            switch (pType)
            {
                case ItemType.Decimal:
                    return pValue.ToString();
                case ItemType.String:
                    return "'" + pValue.ToString().Replace("'", "''") + "'";
                case ItemType.Date:
                    return "'" + System.Convert.ToDateTime(pValue).ToString() + "'";
                //BLOB aparentemente desnecessario, parte da biblioteca não utilizada. Essa funcao não tem side-efect no codigo.
                case ItemType.Blob:
                    return pValue.ToString();
                default:
                    return null;
            }
        }

        /// <summary>
        /// "&gt;&gt;" markers in the query become the provider's parameter prefix, and each field
        /// binds under its own name. When pUpper is set, string values are uppercased in the stored
        /// DBItem itself, not only in the parameter.
        /// </summary>
        protected void FillParameters(SqlQuery pSqlQuery, bool pUpper)
        {
            try
            {
                string tPar = ":";
                if (pSqlQuery.DataBase.DataBaseType == DataBaseType.SqlServer) tPar = "@";
                pSqlQuery.Query = pSqlQuery.Query.Replace(">>", tPar);

                foreach (DBItem iDBItem in _Fields)
                {
                    IDataParameter iDataParameter = pSqlQuery.DataBase.CreateParameter();
                    iDataParameter.ParameterName = tPar + iDBItem.fieldname;
                    if (iDBItem.value != null && iDBItem.value.GetType() == typeof(System.String) && pUpper) iDBItem.value = iDBItem.value.ToString().ToUpper();
                    iDataParameter.Value = iDBItem.value;
                    iDataParameter.DbType = FormatType(iDBItem.type);

                    // Null, DBNull and empty-string values are all still bound, but as DBNull.
                    if (iDataParameter.Value != null && iDataParameter.Value != System.DBNull.Value && iDataParameter.Value.ToString() != String.Empty)
                    {
                        pSqlQuery.Parameters.Add(iDataParameter);
                    }
                    else
                    {
                        iDataParameter.Value = System.DBNull.Value;
                        pSqlQuery.Parameters.Add(iDataParameter);
                    }
                }
            }
            catch (Exception e)
            {
                StackTrace _StackTrace = new StackTrace(e, true);
                StackFrame _StackFrame = _StackTrace.GetFrame(0);

                EventLog _EventLog;

                using (_EventLog = new EventLog("Application"))
                {
                    _EventLog.Source = "Application";
                    _EventLog.WriteEntry("FillParameters", System.Diagnostics.EventLogEntryType.Information, 101, 1);
                }

                using (_EventLog = new EventLog("Application"))
                {
                    _EventLog.Source = "Application";
                    _EventLog.WriteEntry("Frame: " + _StackFrame, System.Diagnostics.EventLogEntryType.Information, 101, 1);
                }

                using (_EventLog = new EventLog("Application"))
                {
                    _EventLog.Source = "Application";
                    _EventLog.WriteEntry("Linha: " + _StackFrame.GetFileLineNumber(), System.Diagnostics.EventLogEntryType.Information, 101, 1);
                }
            }
        }
        protected void FillParameters(SqlQuery pSqlQuery)
        {
            FillParameters(pSqlQuery, true);
        }
        /// <summary>
        /// "&lt;&lt;" markers are replaced with the prefix. String conditions are always uppercased
        /// in place. Empty or null conditions are skipped entirely, so their placeholders stay
        /// unbound.
        /// </summary>
        protected void FillConditionalParameters(SqlQuery pSqlQuery)
        {
            string tPar = ":";
            if (pSqlQuery.DataBase.DataBaseType == DataBaseType.SqlServer) tPar = "@";
            pSqlQuery.Query = pSqlQuery.Query.Replace("<<", tPar);

            foreach (DBItem iDBItem in _Conditions)
            {
                IDataParameter iDataParameter = pSqlQuery.DataBase.CreateParameter();
                iDataParameter.ParameterName = tPar + iDBItem.fieldname;
                if (iDBItem.value != null && iDBItem.value.GetType() == typeof(System.String)) iDBItem.value = iDBItem.value.ToString().ToUpper();
                iDataParameter.Value = iDBItem.value;
                System.Data.DbType _type = FormatType(iDBItem.type);
                iDataParameter.DbType = FormatType(iDBItem.type);

                if (iDataParameter.Value != null && iDataParameter.Value != System.DBNull.Value && iDataParameter.Value.ToString() != String.Empty) pSqlQuery.Parameters.Add(iDataParameter);
            }
        }

        /// <summary>
        /// Any unlisted ItemType falls back to DbType.String, the same as Null.
        /// </summary>
        protected System.Data.DbType FormatType(ItemType itemType)
        {
            System.Data.DbType _DbType = System.Data.DbType.String;

            switch (itemType)
            {
                case ItemType.Decimal:
                    _DbType = System.Data.DbType.Decimal;
                    break;

                case ItemType.String:
                    _DbType = System.Data.DbType.String;
                    break;

                case ItemType.Date:
                    _DbType = System.Data.DbType.DateTime;
                    break;

                case ItemType.Blob:
                    _DbType = System.Data.DbType.Binary;
                    break;

                case ItemType.Null:
                    _DbType = System.Data.DbType.String;
                    break;

                case ItemType.LongText:
                    _DbType = System.Data.DbType.AnsiString;
                    break;

                default:
                    break;
            }

            return _DbType;
        }

        /// <summary>
        /// Also resets the free-text Condition, so a command can be reused from a clean state.
        /// </summary>
        public void ClearFields_And_Conditions()
        {
            _Fields.Clear();
            _Conditions.Clear();
            _Condition = String.Empty;
        }
    }

    public enum ItemState
    {
        Inserting,
        Updating,
        Deleting
    }
#if false // ItemType and DataBaseType are built from DataBase/ItemType.cs and DataBase/DataBaseType.cs
    public enum ItemType
    {
        String,
        Date,
        Decimal,
        Blob,
        Null,
        LongText
    };
    public enum DataBaseType
    {
        Oracle,
        SqlServer
    }
#endif
}
