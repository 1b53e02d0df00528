/*
 * Pairs a read-only integer code, set only by the constructor, with a settable description. The
 * Obsolete attribute with false makes any use a compiler warning rather than an error.
 */
namespace CYREVIA.Mercury.Library.Class
{
	using CYREVIA.Mercury.Library;
	using System;

	[Obsolete("Não deve ser utilizada", false)]
	public class ParticularContractType
	{
		private int _CODE;
		private string _DESC;

		public int CODE
		{
			get { return this._CODE; }
		}

		public string DESC
		{
			get { return this._DESC; }
			set { this._DESC = value; }
		}

		public ParticularContractType(int pCode, string pDesc)
		{
			this._CODE = pCode;
			this._DESC = pDesc;
		}
	}
}
