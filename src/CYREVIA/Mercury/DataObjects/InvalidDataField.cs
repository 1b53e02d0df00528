/*
 * Records one failed field check: the column name, the validation error, the rejected value and a
 * message key built from the error and the column.
 */
using System;

namespace CYREVIA.Mercury.DataObjects
{
	[Serializable]
	public class InvalidDataField
	{
		#region Private Properties
		private string _DBFieldName;
		private string _ValidationError;
		private string _MessageKey;
		private object _InvalidValue;
		#endregion
		#region Public Accessors
		public string DBFieldName
		{
			get { return this._DBFieldName; }
			set { this._DBFieldName = value; }
		}
		public string ValidationError
		{
			get { return this._ValidationError; }
			set { this._ValidationError = value; }
		}
		public string MessageKey
		{
			get { return this._MessageKey; }
			set { this._MessageKey = value; }
		}
		public object InvalidValue
		{
			get { return this._InvalidValue; }
			set { this._InvalidValue = value; }
		}
		#endregion

		public InvalidDataField()
		{
			
		}

		/// <summary>
		/// DBFieldName and ValidationError keep the untrimmed inputs, and only the key uses trimmed
		/// copies, e.g. ("NAME_", "_REQUIRED") gives MessageKey "REQUIRED_NAME". A null name or
		/// error throws on EndsWith or StartsWith.
		/// </summary>
		public InvalidDataField(string pFieldDBName, string pValidationError, object pInvalidValue)
		{
			this.DBFieldName = pFieldDBName;
			this.ValidationError = pValidationError;
			this.InvalidValue = pInvalidValue;

			if (pFieldDBName.EndsWith("_"))
				pFieldDBName = pFieldDBName.TrimEnd('_');

			if (pValidationError.StartsWith("_"))
				pValidationError = pValidationError.TrimStart('_');

			this.MessageKey = pValidationError + "_" + pFieldDBName;
		}
	}
}
