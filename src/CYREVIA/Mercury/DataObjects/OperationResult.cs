/*
 * Collects the outcome of an operation as a tree: each result holds invalid fields, error and
 * operation messages, timestamped trace lines, an exception and returned objects, plus child
 * results. Message, field and trace lists start null and are created by the first add, while every
 * constructor creates the empty child list that the recursive members walk. IsValid and the
 * GetFull methods aggregate over the children, and the Clear methods reset each node.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Xml.Serialization;

namespace CYREVIA.Mercury.DataObjects
{
	[Serializable]
	public class OperationResult
	{
		[NonSerialized]
		private const int gTraceDefaultLevel = 5;

		#region Private Properties
		private string _TargetTable;
		private string _SourceObjectName;
		private string _ReturnAuthenticationKey;
		private object _ReturnObject;
		private DataSet _ReturnObjectDataSet;
		private DataTable _ReturnObjectDataTable;
		private List<InvalidDataField> _InvalidFields;
		private List<OperationResult> _ChildOperationResults;
		private SerializableException _OperationException;
		private List<string> _TraceMessages;
		private List<string> _OperationMessages;
		private List<string> _ErrorMessages;
		private bool _UseTicksOnTrace;
		private int _LogLevel;
		private Dictionary<string, string[]> _OperationMessagesWithParam;
		private Dictionary<string, string[]> _ErrorMessagesWithParam;
		#endregion
		#region Computed Properties
		/// <summary>
		/// Any InvalidFields list, even one left empty, makes the node invalid because only null
		/// passes; a valid node then asks each child in turn and stops at the first invalid one.
		/// </summary>
		public bool IsValid
		{
			// Invalid if any in the tree has an exception or invalid fields or error messages 
			get {
				// Each list stays null until its first entry, so null means "nothing recorded"; an
				// empty error list left by a Clear method also counts as nothing recorded.
				bool bResult = ((this._InvalidFields == null) && (this._OperationException == null) && (this._ErrorMessages == null || this._ErrorMessages.Count == 0) && (this._ErrorMessagesWithParam == null || this._ErrorMessagesWithParam.Count == 0));
				if (bResult)
				{
					foreach (OperationResult childOperationResult in ChildOperationResults)
					{
						if (!childOperationResult.IsValid)
						{
							bResult = false;
							break;
						}
					}
				}
				return bResult;
			}
		}

		/// <summary>
		/// Same test as IsValid, except that errors added with parameters are ignored, so a node
		/// holding only those is externally valid but not valid. The setter discards its value.
		/// </summary>
		public bool IsValidExternal
		{
			// Invalid External if any in the tree has an exception or invalid fields or error messages
			get {
				bool bResult = ((this._InvalidFields == null) && (this._OperationException == null) && (this._ErrorMessages == null || this._ErrorMessages.Count == 0));
				if (bResult)
				{
					foreach (OperationResult childOperationResult in ChildOperationResults)
					{
						if (!childOperationResult.IsValidExternal)
						{
							bResult = false;
							break;
						}
					}
				}
				return bResult;
			}
			set { }
		}
		#endregion
		#region Public Accessors
		public string TargetTableName
		{
			get { return this._TargetTable; }
			set { this._TargetTable = value; }
		}
		public string SourceObjectName
		{
			get { return this._SourceObjectName; }
			set { this._SourceObjectName = value; }
		}
		public string ReturnAuthenticationKey
		{
			get { return this._ReturnAuthenticationKey; }
			set { this._ReturnAuthenticationKey = value; }
		}
		public object ReturnObject
		{
			get { return this._ReturnObject; }
			set { this._ReturnObject = value; }
		}
		public DataSet ReturnObjectDataSet
		{
			get { return this._ReturnObjectDataSet; }
			set { this._ReturnObjectDataSet = value; }
		}
		public DataTable ReturnObjectDataTable
		{
			get { return this._ReturnObjectDataTable; }
			set { this._ReturnObjectDataTable = value; }
		}
		public List<InvalidDataField> InvalidFields
		{
			get { return this._InvalidFields; }
			set { this._InvalidFields = value; }
		}
		/// <summary>
		/// Every constructor sets this to an empty list, and the recursive members iterate it
		/// without a null check, so it must not be set to null.
		/// </summary>
		public List<OperationResult> ChildOperationResults
		{
			get { return this._ChildOperationResults; }
			set { this._ChildOperationResults = value; }
		}
		public SerializableException OperationException
		{
			get { return this._OperationException; }
			set { this._OperationException = value; }
		}
		public List<string> TraceMessages
		{
			get { return this._TraceMessages; }
			set { this._TraceMessages = value; }
		}
		public List<string> OperationMessages
		{
			get { return this._OperationMessages; }
			set { this._OperationMessages = value; }
		}
		public List<string> ErrorMessages
		{
			get { return this._ErrorMessages; }
			set { this._ErrorMessages = value; }
		}
		public bool UseTicksOnTrace
		{
			get { return this._UseTicksOnTrace; }
			set { this._UseTicksOnTrace = value; }
		}
		public int LogLevel
		{
			get { return this._LogLevel; }
			set { this._LogLevel = value; }
		}
		/// <summary>
		/// XmlSerializer cannot handle Dictionary, so both parameterised-message maps are left out
		/// of XML output.
		/// </summary>
		[XmlIgnore]
		public Dictionary<string, string[]> OperationMessagesWithParam
		{
			get { return _OperationMessagesWithParam; }
			set { _OperationMessagesWithParam = value; }
		}
		[XmlIgnore]
		public Dictionary<string, string[]> ErrorMessagesWithParam
		{
			get { return _ErrorMessagesWithParam; }
			set { _ErrorMessagesWithParam = value; }
		}
		#endregion
		#region Constructors
		/// <summary>
		/// LogLevel decides which traces are kept; the other constructors leave it at 0, so
		/// default-level (5) traces are dropped there.
		/// </summary>
		public OperationResult(int pLogLevel)
		{
			LogLevel = pLogLevel;
			ChildOperationResults = new List<OperationResult>();
			this.UseTicksOnTrace = true ;
		}

		public OperationResult()
		{
			ChildOperationResults = new List<OperationResult>();
			this.UseTicksOnTrace = true;
		}

		public OperationResult(string pTargetTableName, string pSourceObjectName)
		{
			ChildOperationResults = new List<OperationResult>();
			this.UseTicksOnTrace = true;
			TargetTableName   = pTargetTableName;
			SourceObjectName  = pSourceObjectName;
		}
		#endregion

		#region Update Methods
		/// <summary>
		/// Creating the list here, even once, makes IsValid false.
		/// </summary>
		public void InvalidField(string pFieldDBName, string pValidationError, object pInvalidValue)
		{
			if (InvalidFields == null)
				InvalidFields = new List<InvalidDataField>() ;

			InvalidFields.Add(new InvalidDataField(pFieldDBName, pValidationError, pInvalidValue));
		}

		/// <summary>
		/// Joins the field names with ", " and cuts the final separator, so NAME and CITY give
		/// "NAME, CITY"; the cut assumes InvalidFields holds at least one entry.
		/// </summary>
		public StringBuilder GetFullInvalidField()
		{
			StringBuilder sbResult = new StringBuilder();

			foreach (InvalidDataField invalidField in InvalidFields)
			{
				sbResult.Append(invalidField.DBFieldName + ", ");
			}
			sbResult = sbResult.Remove(sbResult.ToString().Length - 2, 2);
			return sbResult;
		}

		public void Trace(string pMessage)
		{
			this.Trace(gTraceDefaultLevel, pMessage);
		}

		public void Trace(string pMessage, params object[] pStringFormatParams)
		{
			this.Trace(gTraceDefaultLevel, string.Format(pMessage, pStringFormatParams));
		}

		public void Trace(int pLogLevel, string pMessage, params object[] pStringFormatParams)
		{
			this.Trace(pLogLevel, string.Format(pMessage, pStringFormatParams));
		}

		/// <summary>
		/// Keeps the message only when pLogLevel &lt;= LogLevel, so with LogLevel 3 a level-2 trace
		/// is stored and a level-5 one is dropped. Each stored line blocks the thread for 11 ms
		/// before the clock is read.
		/// </summary>
		public void Trace(int pLogLevel, string pMessage)
		{
			if (pLogLevel <= this.LogLevel)
			{
				if (TraceMessages == null)
					TraceMessages = new List<string>();

				System.Threading.Thread.Sleep(11);
				System.DateTime NowTime = System.DateTime.Now;

				// The line holds the local time as yy/MM/dd HH:mm:ss, then the same instant's
				// Ticks when UseTicksOnTrace is set (constructors default it to true), then the
				// message.
				if (this.UseTicksOnTrace)
					TraceMessages.Add(string.Format("{0} {1}: {2}", NowTime.ToString("yy/MM/dd HH:mm:ss"), NowTime.Ticks, pMessage));
				else
					TraceMessages.Add(string.Format("{0}: {1}", NowTime.ToString("yy/MM/dd HH:mm:ss"), pMessage));
			}
		}

		/// <summary>
		/// Flattens only one level: this node's traces, each direct child's own traces, then this
		/// node's exception. Grandchildren and children's exceptions are left out, unlike
		/// GetFullTrace().
		/// </summary>
		public List<string> GetFullTrace( int pFlag)
		{
			List<string> lsResult = new List<string>();

			if (TraceMessages != null)
			{
				lsResult.AddRange(TraceMessages);
			}

			foreach (OperationResult opResult in ChildOperationResults)
			{
				if (opResult.TraceMessages != null)
				{
					lsResult.AddRange(opResult.TraceMessages);
				}
			}

			if (OperationException != null)
			{
				lsResult.Add(OperationException.Message);
				lsResult.Add(OperationException.StackTrace);
			}

			return lsResult;
		}

		/// <summary>
		/// Walks the whole tree depth-first: each node writes its traces, then its children's full
		/// text, then its own exception, so a child's exception appears before its parent's.
		/// </summary>
		public string GetFullTrace()
		{
			StringBuilder sbResult = new StringBuilder();

			if (TraceMessages != null)
			{
				foreach (string sMessage in TraceMessages)
				{
					sbResult.AppendLine(sMessage);
				}
			}

			foreach (OperationResult opResult in ChildOperationResults)
			{
				sbResult.Append(opResult.GetFullTrace());
			}

			if (OperationException != null)
			{
				sbResult.AppendLine(OperationException.Message);
				sbResult.AppendLine(OperationException.StackTrace);
			}

			return sbResult.ToString();
		}

		/// <summary>
		/// Replaces the lists rather than emptying them, so a list read earlier from TraceMessages
		/// keeps its old lines.
		/// </summary>
		public void TraceClear()
		{
			TraceMessages = new List<string>();
			for (int i = 0; i < ChildOperationResults.Count; i++)
			{
				ChildOperationResults[i].TraceClear();
			}
		}

		/// <summary>
		/// Covers OperationMessages only, not entries added with parameters. A child with no
		/// messages returns the placeholder, so that text can appear inside a parent's result.
		/// </summary>
		public string GetFullOperationMessages()
		{
			StringBuilder sbResult = new StringBuilder();

			if (OperationMessages != null)
			{
				foreach (string sMessage in OperationMessages)
				{
					sbResult.AppendLine(sMessage);
				}
			}

			foreach (OperationResult opResult in ChildOperationResults)
			{
				sbResult.Append(opResult.GetFullOperationMessages());
			}

			string result = sbResult.ToString();
			if (result == "") result = "<No Operation Messages>";
			return result;
		}

		public void OperationMessageClear()
		{
			OperationMessages = new List<string>();
			OperationMessagesWithParam = new Dictionary<string, string[]>();
			for (int i = 0; i < ChildOperationResults.Count; i++)
			{
				ChildOperationResults[i].OperationMessageClear();
			}
		}

		/// <summary>
		/// Every message is also traced at level 5, so it appears in the trace only when LogLevel
		/// is 5 or more.
		/// </summary>
		public void AddOperationMessage(string pMessage)
		{
			Trace(pMessage);
			if (OperationMessages == null)
				OperationMessages = new List<string>();
			OperationMessages.Add(pMessage);
		}

		/// <summary>
		/// The message is a dictionary key, so adding the same message twice to one node throws
		/// ArgumentException. These entries never reach OperationMessages or
		/// GetFullOperationMessages.
		/// </summary>
		public void AddOperationMessage(string pMessage, params string[] pMessageParam)
		{
			Trace(pMessage);
			if (OperationMessagesWithParam == null)
				OperationMessagesWithParam = new Dictionary<string, string[]>();
			OperationMessagesWithParam.Add(pMessage, pMessageParam);
		}

		/// <summary>
		/// Uses the same walk as GetFullOperationMessages: errors added with parameters are left
		/// out, and empty children contribute "&lt;No Error Messages&gt;".
		/// </summary>
		public string GetFullErrorMessages()
		{
			StringBuilder sbResult = new StringBuilder();

			if (ErrorMessages != null)
			{
				foreach (string sMessage in ErrorMessages)
				{
					sbResult.AppendLine(sMessage);
				}
			}

			foreach (OperationResult opResult in ChildOperationResults)
			{
				sbResult.Append(opResult.GetFullErrorMessages());
			}

			string result = sbResult.ToString();
			if (result == "") result = "<No Error Messages>";
			return result;
		}

		public void ErrorMessageClear()
		{
			// After this, ErrorMessages is an empty list, which IsValid and IsValidExternal treat
			// as no errors.
			ErrorMessages = new List<string>();
			ErrorMessagesWithParam = new Dictionary<string, string[]>();
			for (int i = 0; i < ChildOperationResults.Count; i++)
			{
				ChildOperationResults[i].ErrorMessageClear();
			}
		}

		public void AddErrorMessage(string pMessage)
		{
			Trace(pMessage);
			if (ErrorMessages == null)
				ErrorMessages = new List<string>();
			ErrorMessages.Add(pMessage);
		}

		/// <summary>
		/// A duplicate message in one node throws ArgumentException; an entry here makes IsValid
		/// false but leaves IsValidExternal true.
		/// </summary>
		public void AddErrorMessage(string pMessage, params string[] pMessageParam)
		{
			Trace(pMessage);
			if (ErrorMessagesWithParam == null)
				ErrorMessagesWithParam = new Dictionary<string, string[]>();
			ErrorMessagesWithParam.Add(pMessage, pMessageParam);
		}

		#endregion
	}
}
