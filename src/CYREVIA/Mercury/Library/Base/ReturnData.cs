/*
 * Static helpers that run SELECT statements through SelectCommand and either bind the result to a
 * list control or return it. Named values come from a List_Data_Parameters copied into the
 * command's Fields, and each query runs on a new database from DataBase.Instance.CreateDatabase()
 * unless a Transaction is passed. The overloads differ only in which inputs they take: format
 * arguments spliced into the SQL with string.Format, named parameters, a page number and size, or
 * a sort expression. ReturnColumnDataType looks up a column's type in the catalog view matching
 * the current database type.
 */
using System.Data;
using CYREVIA.Framework.DataBase;
using System.Web.UI.WebControls;
using CYREVIA.Mercury.Globalization;
using System.Collections.Generic;
using CYREVIA.Mercury.Library;


namespace CYREVIA.Mercury.Library.Base
{
    public class ReturnData
    {
        /// <summary>
        /// {0} is replaced by the catalog view name in ReturnColumnDataType; the &gt;&gt;TABLE_NAME
        /// and &gt;&gt;COLUMN_NAME markers use the same names as the fields that method adds.
        /// </summary>
        private const string gQUERYCOLUMNTYPE = "SELECT DATA_TYPE FROM {0} WHERE TABLE_NAME = >>TABLE_NAME AND COLUMN_NAME = >>COLUMN_NAME";

        /// <summary>
        /// Shared by the PopulateCombo overloads that take a query. The extra item's text is
        /// translated through GlobalTranslator.Find_Key; a null or empty key adds no extra item.
        /// </summary>
        private static void InternalPopulateCombo(string pQuery, ListControl pDdl, string pDataTextField, string pDataValueField, string pPersonalizedItemKey, string pPersonalizedItemValue, List_Data_Parameters pList)
        {
            SelectCommand lSelectCommand = new SelectCommand(pQuery);
            
            // Each list entry becomes one named field on the command; an empty list adds none, as
            // the overloads without parameters pass new List_Data_Parameters().
            foreach (Data_Parameters lstrParams in pList)
            {
                lSelectCommand.Fields.Add(lstrParams.Name, lstrParams.Value);
            }

            // Binds the whole result; pDataTextField and pDataValueField must name columns the
            // query returns.
            pDdl.DataSource = lSelectCommand.ReturnData(DataBase.Instance.CreateDatabase());

            pDdl.DataTextField = pDataTextField;
            pDdl.DataValueField = pDataValueField;
            pDdl.DataBind();

            // Inserted after DataBind because binding replaces the items unless
            // AppendDataBoundItems is set; index 0 puts the extra entry above the data rows.
            if (!string.IsNullOrEmpty(pPersonalizedItemKey))
                pDdl.Items.Insert(0, new System.Web.UI.WebControls.ListItem(GlobalTranslator.Find_Key(pPersonalizedItemKey),pPersonalizedItemValue));
        }

        /// <summary>
        /// Same steps as InternalPopulateCombo, except that the extra item's text is the key
        /// itself, with no translation.
        /// </summary>
        public static void InternalPopulateComboUsingResouce(string pQuery, ListControl pDdl, string pDataTextField, string pDataValueField, string pPersonalizedItemKey, string pPersonalizedItemValue, List_Data_Parameters pList)
        {
            SelectCommand lSelectCommand = new SelectCommand(pQuery);

            foreach (Data_Parameters lstrParams in pList)
            {
                lSelectCommand.Fields.Add(lstrParams.Name, lstrParams.Value);
            }

            pDdl.DataSource = lSelectCommand.ReturnData(DataBase.Instance.CreateDatabase());

            pDdl.DataTextField = pDataTextField;
            pDdl.DataValueField = pDataValueField;
            pDdl.DataBind();
            
            if (!string.IsNullOrEmpty(pPersonalizedItemKey))            
                pDdl.Items.Insert(0, new System.Web.UI.WebControls.ListItem(pPersonalizedItemKey, pPersonalizedItemValue));
            
        }

        /// <summary>
        /// Appends one translated item per key after any items already present; arrays of different
        /// lengths throw before anything is added.
        /// </summary>
        public static void PopulateCombo(ListControl pDdl, string[] pPersonalizedItemKeys, string[] pPersonalizedItemValues)
        {
            if (pPersonalizedItemKeys.Length != pPersonalizedItemValues.Length)
                throw new System.Exception("O array de Keys e de Valores deve ter o mesmo tamanho");

            for (int i = 0; i < pPersonalizedItemKeys.Length; i++)
            {
                pDdl.Items.Add(new System.Web.UI.WebControls.ListItem(GlobalTranslator.Find_Key(pPersonalizedItemKeys[i]), pPersonalizedItemValues[i]));
            }
        }

        /// <summary>
        /// Keys are shown as given. Lengths are not compared: fewer values than keys throws
        /// IndexOutOfRangeException part-way, after the earlier items were added, and extra values
        /// are ignored.
        /// </summary>
        public static void PopulateComboUsingResouce(ListControl pDdl, string[] pPersonalizedItemKeys, string[] pPersonalizedItemValues)
        {            
            for (int i = 0; i < pPersonalizedItemKeys.Length; i++)
            {
                pDdl.Items.Add(new System.Web.UI.WebControls.ListItem(pPersonalizedItemKeys[i], pPersonalizedItemValues[i]));
            }
        }

        /// <summary>
        /// Passing "" as the key skips the extra item; the overloads below differ only in which
        /// arguments default to "" or to an empty parameter list.
        /// </summary>
        public static void PopulateCombo(string pQuery, ListControl pDdl, string pDataTextField, string pDataValueField)
        {
            InternalPopulateCombo(pQuery, pDdl, pDataTextField, pDataValueField, "", "", new List_Data_Parameters());
        }

        public static void PopulateCombo(string pQuery, ListControl pDdl, string pDataTextField, string pDataValueField, List_Data_Parameters pList)
        {
            InternalPopulateCombo(pQuery, pDdl, pDataTextField, pDataValueField, "", "", pList);
        }

        public static void PopulateCombo(string pQuery, ListControl pDdl, string pDataTextField, string pDataValueField, string pPersonalizedItemKey)
        {
            InternalPopulateCombo(pQuery, pDdl, pDataTextField, pDataValueField, pPersonalizedItemKey, "", new List_Data_Parameters());
        }

        public static void PopulateCombo(string pQuery, ListControl pDdl, string pDataTextField, string pDataValueField, string pPersonalizedItemKey, List_Data_Parameters pList)
        {
            InternalPopulateCombo(pQuery, pDdl, pDataTextField, pDataValueField, pPersonalizedItemKey, "", pList);
        }

        public static void PopulateCombo(string pQuery, ListControl pDdl, string pDataTextField, string pDataValueField, string pPersonalizedItemKey, string pPersonalizedItemValue)
        {
            InternalPopulateCombo(pQuery, pDdl, pDataTextField, pDataValueField, pPersonalizedItemKey, pPersonalizedItemValue, new List_Data_Parameters());
        }

        public static void PopulateCombo(string pQuery, ListControl pDdl, string pDataTextField, string pDataValueField, string pPersonalizedItemKey, string pPersonalizedItemValue, List_Data_Parameters pList)
        {
            InternalPopulateCombo(pQuery, pDdl, pDataTextField, pDataValueField, pPersonalizedItemKey, pPersonalizedItemValue, pList);
        }

        public static void PopulateComboUsingResouce(string pQuery, ListControl pDdl, string pDataTextField, string pDataValueField, string pPersonalizedItemKey)
        {
            InternalPopulateComboUsingResouce(pQuery, pDdl, pDataTextField, pDataValueField, pPersonalizedItemKey, "", new List_Data_Parameters());
        }

        public static void PopulateComboUsingResouce(string pQuery, ListControl pDdl, string pDataTextField, string pDataValueField, string pPersonalizedItemKey, List_Data_Parameters pList)
        {
            InternalPopulateComboUsingResouce(pQuery, pDdl, pDataTextField, pDataValueField, pPersonalizedItemKey, "", pList);
        }

        public static DataTable ReturnDataTable(string pQuery)
        {
            SelectCommand lOSelectCommand = new SelectCommand(pQuery);
            // Runs the query text unchanged, with no parameters, on a new database.
            return lOSelectCommand.ReturnData(DataBase.Instance.CreateDatabase());
        }


        /// <summary>
        /// Runs within the caller's Transaction rather than on a new database from CreateDatabase.
        /// </summary>
        public static DataTable ReturnDataTable(Transaction pTran, string pQuery)
        {
            SelectCommand lOSelectCommand = new SelectCommand(pQuery);
            return lOSelectCommand.ReturnData(pTran);
        }

        /// <summary>
        /// Passes the page number and page size to SelectCommand and returns its Data result
        /// instead of a DataTable.
        /// </summary>
        public static Data ReturnDataTable(string pQuery, int pCurrentPage, int pQuantRegistersInPage)
        {            
            SelectCommand lOSelectCommand = new SelectCommand(pQuery);
            return lOSelectCommand.ReturnData(DataBase.Instance.CreateDatabase(), pCurrentPage, pQuantRegistersInPage);
        }

        public static Data ReturnDataTable(Transaction pTran, string pQuery, int pCurrentPage, int pQuantRegistersInPage)
        {
            SelectCommand lOSelectCommand = new SelectCommand(pQuery);
            return lOSelectCommand.ReturnData(pTran, pCurrentPage, pQuantRegistersInPage);
        }
        
        /// <summary>
        /// The format arguments become part of the SQL text before the command is built, so any
        /// literal { or } in pQuery must be doubled, and a placeholder index beyond pStringFormat's
        /// length throws FormatException.
        /// </summary>
        public static DataTable ReturnDataTable(string pQuery, params string[] pStringFormat)
        {
            SelectCommand lOSelectCommand = new SelectCommand(string.Format(pQuery, pStringFormat));
            return lOSelectCommand.ReturnData(DataBase.Instance.CreateDatabase());
        }

        public static DataTable ReturnDataTable(Transaction pTran, string pQuery, params string[] pStringFormat)
        {                 
            SelectCommand lOSelectCommand = new SelectCommand(string.Format(pQuery, pStringFormat));
            return lOSelectCommand.ReturnData(pTran);
        }


        /// <summary>
        /// Formats the placeholders into the text first, then adds the named parameters to Fields.
        /// </summary>
        public static DataTable ReturnDataTable(string pQuery, List_Data_Parameters pList, params string[] pStringFormat)
        {
            SelectCommand lOSelectCommand = new SelectCommand(string.Format(pQuery, pStringFormat));
            foreach (Data_Parameters lstrParams in pList)
                lOSelectCommand.Fields.Add(lstrParams.Name, lstrParams.Value);
            return lOSelectCommand.ReturnData(DataBase.Instance.CreateDatabase());
        }

        public static DataTable ReturnDataTable(Transaction pTran, string pQuery, List_Data_Parameters pList, params string[] pStringFormat)
        {
            SelectCommand lOSelectCommand = new SelectCommand(string.Format(pQuery, pStringFormat));
            foreach (Data_Parameters lstrParams in pList)
                lOSelectCommand.Fields.Add(lstrParams.Name, lstrParams.Value);
            return lOSelectCommand.ReturnData(pTran);
        }

        /// <summary>
        /// The only overload that passes a sort expression, together with the page number and size.
        /// </summary>
        public static Data ReturnDataTable(string pQuery, string pSortExpression, int pCurrentPage, int pQuantRegistersInPage, params string[] pStringFormat)
        {
            SelectCommand lOSelectCommand = new SelectCommand(string.Format(pQuery, pStringFormat));
            return lOSelectCommand.ReturnData(DataBase.Instance.CreateDatabase(), pSortExpression, pCurrentPage, pQuantRegistersInPage);
        }


        public static Data ReturnDataTable(string pQuery, int pCurrentPage, int pQuantRegistersInPage, params string[] pStringFormat)
        {
            SelectCommand lOSelectCommand = new SelectCommand(string.Format(pQuery, pStringFormat));
            return lOSelectCommand.ReturnData(DataBase.Instance.CreateDatabase(), pCurrentPage, pQuantRegistersInPage);
        }
        public static Data ReturnDataTable(Transaction pTran, string pQuery, int pCurrentPage, int pQuantRegistersInPage, params string[] pStringFormat)
        {
            SelectCommand lOSelectCommand = new SelectCommand(string.Format(pQuery, pStringFormat));
            return lOSelectCommand.ReturnData(pTran, pCurrentPage, pQuantRegistersInPage);
        }

        /// <summary>
        /// Named parameters only; the SQL text is used unchanged, so braces in it need no escaping.
        /// </summary>
        public static DataTable ReturnDataTable(string pQuery, List_Data_Parameters pList)
        {
            SelectCommand lOSelectCommand = new SelectCommand(pQuery);

            foreach (Data_Parameters lstrParams in pList)
                lOSelectCommand.Fields.Add(lstrParams.Name, lstrParams.Value);

            return lOSelectCommand.ReturnData(DataBase.Instance.CreateDatabase());
        }

        public static DataTable ReturnDataTable(Transaction pTran, string pQuery, List_Data_Parameters pList)
        {
            SelectCommand lOSelectCommand = new SelectCommand(pQuery);

            foreach (Data_Parameters lstrParams in pList)
                lOSelectCommand.Fields.Add(lstrParams.Name, lstrParams.Value);

            return lOSelectCommand.ReturnData(pTran);
        }

        public static Data ReturnDataTable(string pQuery, List_Data_Parameters pList, int pCurrentPage, int pQuantRegistersInPage)
        {
            SelectCommand lOSelectCommand = new SelectCommand(pQuery);

            foreach (Data_Parameters lstrParams in pList)
                lOSelectCommand.Fields.Add(lstrParams.Name, lstrParams.Value);

            return lOSelectCommand.ReturnData(DataBase.Instance.CreateDatabase(), pCurrentPage, pQuantRegistersInPage);
        }

        public static Data ReturnDataTable(Transaction pTran, string pQuery, List_Data_Parameters pList, int pCurrentPage, int pQuantRegistersInPage)
        {
            SelectCommand lOSelectCommand = new SelectCommand(pQuery);

            foreach (Data_Parameters lstrParams in pList)
                lOSelectCommand.Fields.Add(lstrParams.Name, lstrParams.Value);

            return lOSelectCommand.ReturnData(pTran,pCurrentPage, pQuantRegistersInPage);
        }


        public static Data ReturnDataTable(string pQuery, List_Data_Parameters pList, int pCurrentPage, int pQuantRegistersInPage, params string[] pStringFormat)
        {
            SelectCommand lOSelectCommand = new SelectCommand(string.Format(pQuery, pStringFormat));

            foreach (Data_Parameters lstrParams in pList)
                lOSelectCommand.Fields.Add(lstrParams.Name, lstrParams.Value);

            return lOSelectCommand.ReturnData(DataBase.Instance.CreateDatabase(), pCurrentPage, pQuantRegistersInPage);
        }

        public static Data ReturnDataTable(Transaction pTran, string pQuery, List_Data_Parameters pList, int pCurrentPage, int pQuantRegistersInPage, params string[] pStringFormat)
        {
            SelectCommand lOSelectCommand = new SelectCommand(string.Format(pQuery, pStringFormat));

            foreach (Data_Parameters lstrParams in pList)
                lOSelectCommand.Fields.Add(lstrParams.Name, lstrParams.Value);

            return lOSelectCommand.ReturnData(pTran, pCurrentPage, pQuantRegistersInPage);
        }

        /// <summary>
        /// Picks ALL_TAB_COLS for Oracle and INFORMATION_SCHEMA.COLUMNS for any other database
        /// type, then returns the single value the command yields for DATA_TYPE. Table and column
        /// names go in as named parameters rather than into the SQL text.
        /// </summary>
        public static object ReturnColumnDataType(string pTableName, string pColumnName)
        {
            object lobjRetono;

            Data_Parameters lOTableName = new Data_Parameters("TABLE_NAME", pTableName);
            Data_Parameters lOColumnName = new Data_Parameters("COLUMN_NAME", pColumnName);

            // The same database object supplies the type check and runs the query.
            CYREVIA.Framework.DataBase.DataBase lODatabase = DataBase.Instance.CreateDatabase();

            DataBaseType lODataBaseType = lODatabase.DataBaseType;

            SelectCommand lOSelectCommand = new SelectCommand(string.Format(gQUERYCOLUMNTYPE, lODataBaseType == DataBaseType.Oracle ? "ALL_TAB_COLS" : "INFORMATION_SCHEMA.COLUMNS"));

            lOSelectCommand.Fields.Add(lOTableName.Name, lOTableName.Value);
            lOSelectCommand.Fields.Add(lOColumnName.Name, lOColumnName.Value);

            return lobjRetono = lOSelectCommand.ReturnScalar(lODatabase);
        }

        /// <summary>
        /// Name and value pair for one query parameter; Name is the key passed to
        /// SelectCommand.Fields and Value is held as object.
        /// </summary>
        public class Data_Parameters
        {
            private string _Name;
            private object _Value;

            public string Name
            {
                get
                {
                    return _Name;
                }
                set
                {
                    _Name = value;
                }
            }

            public object Value
            {
                get
                {
                    return _Value;
                }
                set
                {
                    _Value = value;
                }
            }

            public Data_Parameters(string pName, object pValue)
            {
                _Name = pName;
                _Value = pValue;
            }
        }

        /// <summary>
        /// Parameter list that the populate helpers and the ReturnDataTable overloads copy, in
        /// order, into a command's Fields.
        /// </summary>
        public class List_Data_Parameters : List<Data_Parameters>
        {
            /// <summary>
            /// Declared with new, so a call through a List&lt;Data_Parameters&gt; reference goes to
            /// the base Add instead; both add the item the same way.
            /// </summary>
            public new void Add(Data_Parameters pParam)
            {
                base.Add(pParam);
            }

            /// <summary>
            /// Wraps a name and value in a Data_Parameters before adding it.
            /// </summary>
            public void Add(string pName, object pValue)
            {
                this.Add(new Data_Parameters(pName, pValue));
            }
        }



    }
}
