using System;
using System.Collections.Generic;
using System.Data;

namespace CYREVIA.Mercury.DataObjects.EOD.DataObjects
{
	/// <summary>
	/// One field of a binary file layout (a row of the EOD_LAYOUT cursor).
	/// </summary>
	public class BinaryField
	{
		/// <summary>
		/// EFD_DBFIELDNAME: the data column, or the literal text of header, filler and
		/// dynamic ('#') fields.
		/// </summary>
		public string Name;

		/// <summary>
		/// EFD_DATATYPE: .NET type name, e.g. "System.Int32".
		/// </summary>
		public string ValueType;

		/// <summary>
		/// EFD_FIELDSIZE: bytes taken in the file.
		/// </summary>
		public int Size;

		/// <summary>
		/// EFD_FIELDORDER: 0 = header, 99 = filler.
		/// </summary>
		public int Order;
	}

	/// <summary>
	/// A field and the text of its value, in file order.
	/// </summary>
	public class BinaryRecordValue
	{
		public BinaryField Field;
		public string Value;

		public BinaryRecordValue(BinaryField pField, string pValue)
		{
			Field = pField;
			Value = pValue;
		}
	}

	/// <summary>
	/// One level of a binary file layout (EFL_LEVELORDER). Level 1 is the file; each deeper level
	/// is a record nested in the records of the level above. The data rows are read in order and
	/// a change in the values of a level's data fields (key break) starts a new record of that
	/// level. Per record the level writes its fields in EFD_FIELDORDER order: header fields
	/// (order 0) and dynamic fields (containing '#') as their literal text, #QTY fields as the
	/// number of records of the next level inside it, data fields from the record's first row;
	/// then the records of the next level, then its fillers (order 99, literal text).
	/// </summary>
	public class BinaryLevel
	{
		private const int gOrderHeader = 0;
		private const int gOrderFiller = 99;

		private int gLevel;
		private List<BinaryField> gFields = new List<BinaryField>();
		private BinaryLevel gChild;
		private DataTable gData;

		public BinaryLevel(int pLevel)
		{
			gLevel = pLevel;
		}

		/// <summary>
		/// Takes this level's fields from the layout rows (kept in the given order) and hands the
		/// rows of deeper levels to the next level.
		/// </summary>
		public void SetLayout(DataRow[] pLayout)
		{
			List<DataRow> lDeeper = new List<DataRow>();

			foreach (DataRow lRow in pLayout)
			{
				int lLevel = Convert.ToInt32(lRow["EFL_LEVELORDER"]);
				if (lLevel == gLevel)
				{
					BinaryField lField = new BinaryField();
					lField.Name = lRow["EFD_DBFIELDNAME"].ToString();
					lField.ValueType = lRow["EFD_DATATYPE"].ToString();
					lField.Size = Convert.ToInt32(lRow["EFD_FIELDSIZE"]);
					lField.Order = Convert.ToInt32(lRow["EFD_FIELDORDER"]);
					gFields.Add(lField);
				}
				else if (lLevel > gLevel)
					lDeeper.Add(lRow);
			}

			if (lDeeper.Count > 0)
			{
				int lNext = int.MaxValue;
				foreach (DataRow lRow in lDeeper)
					lNext = Math.Min(lNext, Convert.ToInt32(lRow["EFL_LEVELORDER"]));
				gChild = new BinaryLevel(lNext);
				gChild.SetLayout(lDeeper.ToArray());
			}
		}

		/// <summary>
		/// Data rows of the file (EOD_DATAFILES cursor), already in file order.
		/// </summary>
		public void AddData(DataTable pData)
		{
			gData = pData;
		}

		/// <summary>
		/// All field values of the file in write order.
		/// </summary>
		public IList<BinaryRecordValue> GetValues(ref StatusBinaryFile pStatus)
		{
			List<BinaryRecordValue> lValues = new List<BinaryRecordValue>();
			List<DataRow> lRows = new List<DataRow>();
			if (gData != null)
				foreach (DataRow lRow in gData.Rows)
					lRows.Add(lRow);

			List<List<DataRow>> lGroups = Group(lRows);
			if (pStatus != null)
				pStatus.CalculateQtySync(lGroups.Count);

			for (int i = 0; i < lGroups.Count; i++)
			{
				AddRecord(lGroups[i], lValues);
				if (pStatus != null)
					pStatus.Refresh(i + 1, lGroups.Count, BinaryFileStep.GetValues);
			}
			if (pStatus != null)
				pStatus.Finish(BinaryFileStep.GetValues);

			return lValues;
		}

		private void AddValues(List<DataRow> pRows, List<BinaryRecordValue> pValues)
		{
			foreach (List<DataRow> lGroup in Group(pRows))
				AddRecord(lGroup, pValues);
		}

		private void AddRecord(List<DataRow> pGroup, List<BinaryRecordValue> pValues)
		{
			foreach (BinaryField lField in gFields)
			{
				if (lField.Order == gOrderFiller)
					continue;
				if (lField.Name.StartsWith("#QTY", StringComparison.OrdinalIgnoreCase))
					pValues.Add(new BinaryRecordValue(lField, (gChild == null ? pGroup.Count : gChild.Group(pGroup).Count).ToString()));
				else if (!IsDataField(lField))
					pValues.Add(new BinaryRecordValue(lField, lField.Name));
				else
					pValues.Add(new BinaryRecordValue(lField, pGroup.Count > 0 ? pGroup[0][lField.Name].ToString() : string.Empty));
			}

			if (gChild != null)
				gChild.AddValues(pGroup, pValues);

			foreach (BinaryField lField in gFields)
				if (lField.Order == gOrderFiller)
					pValues.Add(new BinaryRecordValue(lField, lField.Name));
		}

		/// <summary>
		/// Splits the rows into this level's records: consecutive rows with the same values in
		/// the level's data fields. A level without data fields is a single record of all rows.
		/// </summary>
		private List<List<DataRow>> Group(List<DataRow> pRows)
		{
			List<List<DataRow>> lGroups = new List<List<DataRow>>();
			List<BinaryField> lKeys = gFields.FindAll(IsDataField);

			if (lKeys.Count == 0)
			{
				lGroups.Add(pRows);
				return lGroups;
			}

			string lLastKey = null;
			foreach (DataRow lRow in pRows)
			{
				string lKey = string.Empty;
				foreach (BinaryField lField in lKeys)
					lKey += lRow[lField.Name].ToString() + "\u0001";

				if (lGroups.Count == 0 || lKey != lLastKey)
					lGroups.Add(new List<DataRow>());
				lGroups[lGroups.Count - 1].Add(lRow);
				lLastKey = lKey;
			}
			return lGroups;
		}

		private static bool IsDataField(BinaryField pField)
		{
			return pField.Order != gOrderHeader && pField.Order != gOrderFiller && !BinaryFieldValidation.IsDynamicField(pField.Name);
		}
	}
}
