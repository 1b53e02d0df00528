using System;
using System.Data;

namespace CYREVIA.Framework.DataBase
{
	/// <summary>
	/// Class holder for DataBase queries
	/// </summary>
	public class Data
	{

		/// <summary>
		/// Stores the Data
		/// </summary>
		public DataTable dataTable;

		/// <summary>
		/// Paging information
		/// </summary>
		public Paging paging;

		/// <summary>
		/// Construct
		/// </summary>
		public Data(DataTable dt, int atualpagenumber, int numberofpages, int numberofregisters, int registersperpage)
		{
			dataTable = dt;
			paging = new Paging();
			paging.atualpagenumber = atualpagenumber;
			paging.numberofpages = numberofpages;
			paging.numberofregisters = numberofregisters;
			paging.registersperpage = registersperpage;
		}

		/// <summary>
		/// Copies one page from the sorted view into a new table with the same schema; page 2 at 10
		/// per page copies view rows 10 to 19, stopping early at the end of the view.
		/// </summary>
		public Data(DataView dt, int atualpagenumber, int numberofpages, int numberofregisters, int registersperpage)
		{
			DataTable table = dt.Table.Clone();
			int currentIndex = (atualpagenumber - 1) * registersperpage;
			int lastIndex = currentIndex + registersperpage;
			for (int i = currentIndex; i < lastIndex && i < dt.Count; i++)
				table.Rows.Add(dt[i].Row.ItemArray);
			dataTable = table;
			paging = new Paging();
			paging.atualpagenumber = atualpagenumber;
			paging.numberofpages = numberofpages;
			paging.numberofregisters = numberofregisters;
			paging.registersperpage = registersperpage;
		}

		/// <summary>
		/// Class holder for paging DataBase queries
		/// </summary>
		[Serializable]
		public class Paging
		{
			/// <summary>
			/// Stores the atual page number
			/// </summary>
			public int atualpagenumber;

			/// <summary>
			/// Stores the number of pages
			/// </summary>
			public int numberofpages;

			/// <summary>
			/// Stores the number os registers
			/// </summary>
			public int numberofregisters;

			/// <summary>
			/// Stores the number os registers per page
			/// </summary>
			public int registersperpage;

			/// <summary>
			/// Stores the gridname to recreate the page action
			/// </summary>
			public string gridName;
		}
	}
}
