/*
 * Runs SQL queries and turns each result row into an object of a given type by passing the row's
 * values to that type's constructor, retrying with nulls in place of DBNull cells. Constructors
 * pick plain, transactional or paged loading. Paging uses a data adapter's skip/take fill, or on
 * Oracle a stored procedure that returns one page plus the total count. The element type kept in
 * gType drives the later reflection-based searching, filtering and sorting. InnerList's capacity
 * doubles as the total record count that Count and Paginacao read.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;


using System.Data;
using System.Web.Configuration;

using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.Library.Collections
{
  [Serializable]
  [Obsolete("Não deve ser utilizada. Não sofreu migração ainda", false)]
  public abstract class CollectionBase : System.Collections.CollectionBase, System.Collections.IComparer, Interface.ICollection
  {
    /// <summary>
    /// Result table of the last load; it is not serialized, and the paged loaders clear and dispose
    /// it once the items are built.
    /// </summary>
    [NonSerialized]
    protected DataTable gTable;
    [NonSerialized]
    protected DataRow gRow;
    /// <summary>
    /// Statement run by the instance Execute before it adds or removes an item.
    /// </summary>
    protected string gQuery;
    /// <summary>
    /// Element type used to build items and to look up properties by name in Search, Filter and
    /// Compare.
    /// </summary>
    protected Type gType;
    protected CYREVIA.Mercury.Library.Interface.IObject _Owner;

    /// <summary>
    /// The query parts are concatenated into one SQL string. A null or empty array only writes a
    /// debug message and leaves gTable null.
    /// </summary>
    protected CollectionBase(params object[] pQuery)
    {
      if ((pQuery != null) && (pQuery.Length > 0))
      {
        CYREVIA.Framework.DataBase.DataBase db = DataBase.Instance.CreateDatabase();
        SqlQuery result = null;

        // On Oracle, the session date format is set through the same database object before the
        // main query, so date values are handled as month/day/year with 24-hour time.
        if (db.DataBaseType == DataBaseType.Oracle)
        {
          string query = string.Format(@"ALTER SESSION SET NLS_DATE_FORMAT = '{0}'", "MM/dd/yyyy HH24:mi:ss");
          result = new SqlQuery(db, query);
          result.ExecuteNonQuery();
        }

        result = new SqlQuery(db, string.Concat(pQuery));
        gTable = result.ExecuteDataTable();
        // Reserves list space for every returned row; no items are added here, the typed
        // constructors do that.
        InnerList.Capacity = gTable.Rows.Count;
      }
      else
      {
        Debug.WriteLine("Nulo passado no construtor da coleção no parametro query");
      }
    }

    /// <summary>
    /// Runs inside the given transaction when there is one, otherwise on a fresh database instance.
    /// Unlike the query-only constructor, this path does no empty-query check and sets no Oracle
    /// date format.
    /// </summary>
    protected CollectionBase(CYREVIA.Framework.DataBase.Transaction transaction, params object[] query)
    {
      SqlQuery sqlQuery;
      if (transaction == null)
      {
        sqlQuery = new SqlQuery(DataBase.Instance.CreateDatabase(), string.Concat(query));
        gTable = sqlQuery.ExecuteDataTable();
      }
      else
      {
        sqlQuery = new SqlQuery(transaction, string.Concat(query));
        gTable = sqlQuery.ExecuteDataTable();
      }
      InnerList.Capacity = gTable.Rows.Count;
    }

    /// <summary>
    /// Each row's values are passed, in column order, as constructor arguments of pType, so the
    /// query's column list must match one of that type's constructors.
    /// </summary>
    protected CollectionBase(CYREVIA.Framework.DataBase.Transaction transaction, Type pType, params object[] pQuery)
      : this(transaction, pQuery)
    {
      try
      {
        gType = pType;
        object[] row;
        for (int i = 0; i < gTable.Rows.Count; i++)
        {
          row = gTable.Rows[i].ItemArray;
          try
          {
            InnerList.Add(Activator.CreateInstance(pType, row));
          }
          catch
          {
            for (int j = 0; j < row.Length; j++)
            {
              if (row[j].GetType() == typeof(DBNull)) row[j] = null;
            }
            InnerList.Add(Activator.CreateInstance(pType, row));
          }
        }
      }
      catch (Exception ex)
      {
        throw ex;
      }
    }

    /// <summary>
    /// Same row-to-object build as the transactional version, but the query runs outside any
    /// transaction.
    /// </summary>
    protected CollectionBase(Type pType, params object[] pQuery)
      : this(pQuery)
    {
      try
      {
        gType = pType;
        object[] row;
        for (int i = 0; i < gTable.Rows.Count; i++)
        {
          row = gTable.Rows[i].ItemArray;
          try
          {
            InnerList.Add(Activator.CreateInstance(pType, row));
          }
          catch
          {
            for (int j = 0; j < row.Length; j++)
            {
              if (row[j].GetType() == typeof(DBNull)) row[j] = null;
            }
            InnerList.Add(Activator.CreateInstance(pType, row));
          }
        }
      }
      catch (Exception ex)
      {
        throw ex;
      }
    }

    /// <summary>
    /// Paged load with no FIELD value; the page number is 1-based.
    /// </summary>
    protected CollectionBase(Type pType, int numeroRegistros, int numeroPagina, params object[] pQuery)
      : this(pType, "", numeroRegistros, numeroPagina, pQuery)
    {
    }

    /// <summary>
    /// Loads one page and records the total row count as InnerList's capacity. Example: page 3 with
    /// 20 rows per page makes numeroPagina 2 and registerFROM 40, so rows 41 to 60 are kept.
    /// </summary>
    protected CollectionBase(Type pType, string FIELD, int numeroRegistros, int numeroPagina, params object[] pQuery)
    {
      try
      {
        int numberofregisters = 0;
        object[] row;
        CYREVIA.Framework.DataBase.DataBase DB = DataBase.Instance.CreateDatabase();
        numeroPagina--;
        gType = pType;
        //calcula os registros a ignorar FROM
        int registerFROM = numeroPagina * numeroRegistros;
        string query = string.Concat(pQuery);

        // Without Oracle, the full result is filled once only to count its rows, then refilled
        // taking numeroRegistros rows from registerFROM.
        if (!Oracle)
        {
          System.Data.Common.DbDataAdapter dbDataAdapter = DB.CreateDataAdapter();
          dbDataAdapter.SelectCommand = DB.CreateCommand();
          dbDataAdapter.SelectCommand.Connection = DB.CreateConnection();
          dbDataAdapter.SelectCommand.CommandText = query;
          dbDataAdapter.SelectCommand.CommandTimeout = 300;

          DataSet dst = new DataSet();

          dbDataAdapter.Fill(dst);
          numberofregisters = dst.Tables[0].Rows.Count;

          dst.Clear();

          dbDataAdapter.Fill(dst, registerFROM, numeroRegistros, "Table");
          gTable = dst.Tables[0];
        }
        else
        {
          // Oracle paging goes through the WADM_SEL_WITHPAGING procedure. The order of the
          // parameters added below matters, because the results are read back by position: index 1
          // is P_RESULT and index 6 is P_ROWCOUNT.
          Data data = null;
          List<System.Data.IDataParameter> parameters = new List<System.Data.IDataParameter>();
          Int32 p_result = 0;
          string p_result_msg = string.Empty;
          SqlQuery drp = new SqlQuery(DB, "WADM_SEL_WITHPAGING");
          System.Data.IDataParameter parameter;

          //Para Proc
          parameter = drp.DataBase.CreateParameter();
          ((System.Data.OracleClient.OracleParameter)parameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
          parameter.ParameterName = "P_PROC_VERSION";
          parameter.Direction = ParameterDirection.Input;
          parameter.Value = "11001";
          parameters.Add(parameter);

          parameter = drp.DataBase.CreateParameter();
          ((System.Data.OracleClient.OracleParameter)parameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
          parameter.ParameterName = "P_RESULT";
          parameter.Direction = ParameterDirection.Output;
          parameter.Value = p_result;
          parameters.Add(parameter);

          parameter = drp.DataBase.CreateParameter();
          ((System.Data.OracleClient.OracleParameter)parameter).OracleType = System.Data.OracleClient.OracleType.VarChar;
          ((System.Data.OracleClient.OracleParameter)parameter).Size = 1000;
          parameter.ParameterName = "P_RESULT_MSG";
          parameter.Direction = ParameterDirection.Output;
          parameter.Value = p_result_msg;
          parameters.Add(parameter);

          parameter = drp.DataBase.CreateParameter();
          ((System.Data.OracleClient.OracleParameter)parameter).OracleType = System.Data.OracleClient.OracleType.VarChar;
          ((System.Data.OracleClient.OracleParameter)parameter).Size = 32767;
          parameter.ParameterName = "P_SQLQUERY";
          parameter.Direction = ParameterDirection.Input;
          // Line breaks and tabs become spaces, and each double space is reduced once, before the
          // query text is handed to the procedure.
          parameter.Value = query.Replace("\n", " ").Replace("\r", " ").Replace("\t", " ").Replace("  ", " ");
          parameters.Add(parameter);

          parameter = drp.DataBase.CreateParameter();
          ((System.Data.OracleClient.OracleParameter)parameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
          parameter.ParameterName = "P_CURRENTPAG";
          parameter.Direction = ParameterDirection.Input;
          // The procedure gets the zero-based page, since the number was already decremented.
          parameter.Value = numeroPagina;
          parameters.Add(parameter);

          parameter = drp.DataBase.CreateParameter();
          ((System.Data.OracleClient.OracleParameter)parameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
          parameter.ParameterName = "P_ROWPERPAG";
          parameter.Direction = ParameterDirection.Input;
          parameter.Value = numeroRegistros;
          parameters.Add(parameter);

          parameter = drp.DataBase.CreateParameter();
          ((System.Data.OracleClient.OracleParameter)parameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
          parameter.ParameterName = "P_ROWCOUNT";
          parameter.Direction = ParameterDirection.Output;
          parameter.Value = DBNull.Value;
          parameters.Add(parameter);

          parameter = drp.DataBase.CreateParameter();
          ((System.Data.OracleClient.OracleParameter)parameter).OracleType = System.Data.OracleClient.OracleType.Cursor;
          parameter.ParameterName = "P_CUR";
          parameter.Direction = ParameterDirection.Output;
          parameter.Value = data;
          parameters.Add(parameter);

          drp.Parameters.AddRange(parameters);
          gTable = drp.ExecuteDataTableProc();

          // The total count is taken only when P_RESULT comes back as "0"; otherwise the capacity,
          // and so Count, stays 0.
          if (drp.Parameters[1].Value.ToString() == "0")
            numberofregisters = Convert.ToInt32(drp.Parameters[6].Value);
        }

        InnerList.Capacity = numberofregisters;

        // The LINHA column is dropped so it is not passed as an extra constructor argument.
        if(gTable.Columns.Contains("LINHA"))
          gTable.Columns.Remove("LINHA");

        foreach (DataRow dr in gTable.Rows)
        {
          row = dr.ItemArray;
          try
          {
            try
            {
              InnerList.Add(Activator.CreateInstance(pType, row));
            }
            catch
            {
              for (int j = 0; j < row.Length; j++)
              {
                if (row[j].GetType() == typeof(DBNull)) row[j] = null;
              }
              InnerList.Add(Activator.CreateInstance(pType, row));
            }
          }
          finally
          {
            row = null;
          }
        }
      }
      catch (Exception ex)
      {
        throw ex;
      }
      finally
      {
        // The table is emptied and disposed on success or failure, so afterwards only InnerList
        // holds the loaded data.
        gTable?.Clear();
        gTable?.Dispose();
      }
    }

    /// <summary>
    /// Loads through the query-only constructor, then records the owning object, which Owner
    /// returns.
    /// </summary>
    protected CollectionBase(Base.Object owner, params object[] query)
      : this(query)
    {
      _Owner = owner;
    }

    /// <summary>
    /// A valid index whose item is not an IObject yields null through the as cast; any index
    /// outside 0 to Count-1 throws.
    /// </summary>
    public CYREVIA.Mercury.Library.Interface.IObject this[int index]
    {
      get
      {
        if ((index < InnerList.Count) && (index >= 0))
          return InnerList[index] as CYREVIA.Mercury.Library.Interface.IObject;
        else
          throw new IndexOutOfRangeException();
      }
    }

    public CYREVIA.Mercury.Library.Interface.IObject Owner
    {
      get
      {
        return _Owner;
      }
    }

    /// <summary>
    /// Appends B's items to A and returns A itself, so the left operand is modified and no new
    /// collection is created.
    /// </summary>
    public static CollectionBase operator +(CollectionBase pCollectionA, CollectionBase pCollectionB)
    {
      pCollectionA.InnerList.AddRange(pCollectionB);
      return pCollectionA;
    }

    public void Add(object item)
    {
      List.Add(item);
    }

    public void Insert(int index, object item)
    {
      List.Insert(index, item);
    }

    /// <summary>
    /// Linear scan using each stored item's Equals.
    /// </summary>
    public bool Contains(object item)
    {
      for (int i = 0; i < InnerList.Count; i++)
      {
        if (InnerList[i].Equals(item))
          return true;
      }
      return false;
    }

    /// <summary>
    /// Reads property pMember of gType from every item. Operators other than NotEqual are treated
    /// as Equal, and the matches are returned as a new array.
    /// </summary>
    public Interface.IObject[] Search(string pMember, object pMemberValue, Operator pOperatorType)
    {
      bool pass;
      Interface.IObject[] vArray;
      object vInnerListItem;
      object innerListValue;
      System.Collections.ArrayList vResult = new System.Collections.ArrayList();

      for (int i = 0; i < InnerList.Count; i++)
      {
        vInnerListItem = InnerList[i];
        innerListValue = gType.GetProperty(pMember).GetValue(vInnerListItem, null);
        switch (pOperatorType)
        {
          case Operator.Equal:
            pass = innerListValue.Equals(pMemberValue);
            break;
          case Operator.NotEqual:
            pass = !(innerListValue.Equals(pMemberValue));
            break;
          default:
            pass = innerListValue.Equals(pMemberValue);
            break;
        }
        if (pass) vResult.Add(vInnerListItem);
      }
      vArray = new CYREVIA.Mercury.Library.Interface.IObject[vResult.Count];
      vResult.CopyTo(vArray);
      return vArray;
    }

    public void Filter(string[] pMembers, object[] pValues)
    {
      Filter(pMembers, pValues, Operator.Equal);
    }

    /// <summary>
    /// Rebuilds the items from gTable's default view after applying a DataView row-filter
    /// expression, using the same DBNull fallback as loading.
    /// </summary>
    public void Filter(string pFilter)
    {
      object[] row;
      DataView dv = gTable.DefaultView;
      dv.RowFilter = pFilter;
      InnerList.Clear();
      InnerList.Capacity = dv.Count;

      for (int i = 0; i < dv.Count; i++)
      {
        row = dv[i].Row.ItemArray;
        try
        {
          InnerList.Add(Activator.CreateInstance(gType, row));
        }
        catch
        {
          for (int j = 0; j < row.Length; j++)
          {
            if (row[j].GetType() == typeof(DBNull)) row[j] = null;
          }
          InnerList.Add(Activator.CreateInstance(gType, row));
        }
      }
    }

    /// <summary>
    /// An item is kept only if every listed member passes, and checking stops at the first failure.
    /// Arrays of different lengths leave the list unchanged.
    /// </summary>
    public void Filter(string[] pMembers, object[] pValues, Operator pOperatorType)
    {
      bool pass;
      object vInnerListItem = null;
      object innerListValue;
      System.Collections.ArrayList vResult = new System.Collections.ArrayList();
      if (!(pMembers.Length == pValues.Length)) return;
      for (int i = 0; i < InnerList.Count; i++)
      {
        pass = true;
        for (int x = 0; x < pMembers.Length; x++)
        {
          innerListValue = gType.GetProperty(pMembers[x]).GetValue(vInnerListItem = InnerList[i], null);
          switch (pOperatorType)
          {
            case Operator.Equal:
              {
                pass = (pValues[x].Equals(innerListValue));
                break;
              }
            case Operator.NotEqual:
              {
                pass = !(pValues[x].Equals(innerListValue));
                break;
              }
            default:
              {
                pass = (pValues[x].Equals(innerListValue));
                break;
              }
          }
          if (!(pass)) break;
        }
        if (pass) vResult.Add(vInnerListItem);
      }
      InnerList.Clear();
      InnerList.Capacity = vResult.Count;
      InnerList.AddRange(vResult);
    }

    /// <summary>
    /// Runs gQuery as a non-query on a new database instance, then mirrors the change in memory by
    /// adding or removing pItem.
    /// </summary>
    protected void Execute(ExecuteType pAction, Interface.IObject pItem, params object[] pQuery)
    {
      SqlQuery vSqlQuery = new SqlQuery(DataBase.Instance.CreateDatabase(), gQuery + "");
      vSqlQuery.ExecuteNonQuery();
      switch (pAction)
      {
        case ExecuteType.Add:
          InnerList.Add(pItem);
          break;
        case ExecuteType.Remove:
          InnerList.Remove(pItem);
          break;
      }
    }

    /// <summary>
    /// Builds an array of pType instances from a query without touching any collection.
    /// </summary>
    protected static object[] Execute(Type pType, params object[] pQuery)
    {
      object[] row;
      SqlQuery vSqlQuery = new SqlQuery(DataBase.Instance.CreateDatabase(), string.Concat(pQuery));
      DataTable dataSource = vSqlQuery.ExecuteDataTable();
      object[] InnerList = new object[dataSource.Rows.Count];
      for (int i = 0; i < dataSource.Rows.Count; i++)
      {
        row = dataSource.Rows[i].ItemArray;
        try
        {
          InnerList[i] = Activator.CreateInstance(pType, row);
        }
        catch
        {
          for (int j = 0; j < row.Length; j++)
          {
            if (row[j].GetType() == typeof(DBNull)) row[j] = null;
          }
          InnerList[i] = Activator.CreateInstance(pType, row);
        }
      }
      return InnerList;
    }

    /// <summary>
    /// The sort key and direction are stored here by Sort because IComparer.Compare receives only
    /// the two items.
    /// </summary>
    string member;

    Direction direction;

    public void Sort(string pMember, Direction pDirection)
    {
      member = pMember;
      direction = pDirection;
      // Passes this collection as the comparer, so Compare uses the stored member and direction.
      InnerList.Sort(this);
    }

    /// <summary>
    /// Keeps only the requested 1-based page in the list and returns "pages|total", using capacity
    /// as the total. Example: capacity 45 and 20 per page gives 2 pages with remainder 5, so 3
    /// pages and "3|45". Page 2 keeps indexes 20 to 39.
    /// </summary>
    public string Paginacao(int RegistrosPorPagina, int Pagina)
    {
      int count = InnerList.Capacity;
      int vPaginas = count / RegistrosPorPagina;
      int vResto = count % RegistrosPorPagina;
      if (vResto != 0)
      {
        vPaginas++;
      }
      System.Collections.ArrayList vResultado = (System.Collections.ArrayList)InnerList.Clone();
      InnerList.Clear();
      if (vResultado.Count > 0)
      {
        InnerList.Capacity = RegistrosPorPagina;
        // Indexes beyond the saved items are skipped, so a last or out-of-range page can hold
        // fewer items or none.
        for (int i = (Pagina * RegistrosPorPagina) - RegistrosPorPagina; i <= (Pagina * RegistrosPorPagina) - 1; i++)
        {
          if (vResultado.Count > i)
          {
            InnerList.Add(vResultado[i]);
          }
        }
      }
      return vPaginas + "|" + count;
    }

    [Obsolete("Use o filter de objetos, nao esse")]
    public void Filtro(string filter)
    {
      throw new Exception("Obsoleto: Utilizar Member");
    }

    public void Ordenacao(string member, Direction tipoOrdenacao)
    {
      Sort(member, tipoOrdenacao);
    }

    /// <summary>
    /// Returns capacity, which the paged loaders set to the total record count, rather than the
    /// number of items loaded.
    /// </summary>
    public int Count()
    {
      return InnerList.Capacity;
    }

    /// <summary>
    /// Number of items actually held, for example those on the current page.
    /// </summary>
    public int CountList()
    {
      return InnerList.Count;
    }

    /// <summary>
    /// The member's value on x must be IComparable. The comparison result is multiplied by the
    /// integer value of direction, so that value's sign decides the order.
    /// </summary>
    public int Compare(object x, object y)
    {
      return (int)direction
          *
          (gType.GetProperty(member).GetValue(x, null) as System.IComparable)
          .CompareTo(gType.GetProperty(member).GetValue(y, null)
      );
    }

    /// <summary>
    /// Creates a database instance on each read just to check its type.
    /// </summary>
    public bool Oracle
    {
      get
      {
        return (DataBase.Instance.CreateDatabase().DataBaseType == DataBaseType.Oracle);
      }
    }

    /// <summary>
    /// Same paged load as the FIELD constructor, but it reuses an existing instance, adds to its
    /// current items, and returns this for chaining.
    /// </summary>
    public CollectionBase GetCollection(Type pType, string FIELD, int numeroRegistros, int numeroPagina, params object[] pQuery)
    {
      try
      {
        int numberofregisters = 0;
        object[] row;
        CYREVIA.Framework.DataBase.DataBase DB = DataBase.Instance.CreateDatabase();
        numeroPagina--;
        gType = pType;
        //calcula os registros a ignorar FROM
        int registerFROM = numeroPagina * numeroRegistros;
        string query = string.Concat(pQuery);

        if (!Oracle)
        {
          System.Data.Common.DbDataAdapter dbDataAdapter = DB.CreateDataAdapter();
          dbDataAdapter.SelectCommand = DB.CreateCommand();
          dbDataAdapter.SelectCommand.Connection = DB.CreateConnection();
          dbDataAdapter.SelectCommand.CommandText = query;
          dbDataAdapter.SelectCommand.CommandTimeout = 300;

          DataSet dst = new DataSet();

          dbDataAdapter.Fill(dst);
          numberofregisters = dst.Tables[0].Rows.Count;

          dst.Clear();

          dbDataAdapter.Fill(dst, registerFROM, numeroRegistros, "Table");
          gTable = dst.Tables[0];
        }
        else
        {
          Data data = null;
          List<System.Data.IDataParameter> parameters = new List<System.Data.IDataParameter>();
          Int32 p_result = 0;
          string p_result_msg = string.Empty;
          SqlQuery drp = new SqlQuery(DB, "WADM_SEL_WITHPAGING");
          System.Data.IDataParameter parameter;

          //Para Proc
          parameter = drp.DataBase.CreateParameter();
          ((System.Data.OracleClient.OracleParameter)parameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
          parameter.ParameterName = "P_PROC_VERSION";
          parameter.Direction = ParameterDirection.Input;
          parameter.Value = "11001";
          parameters.Add(parameter);

          parameter = drp.DataBase.CreateParameter();
          ((System.Data.OracleClient.OracleParameter)parameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
          parameter.ParameterName = "P_RESULT";
          parameter.Direction = ParameterDirection.Output;
          parameter.Value = p_result;
          parameters.Add(parameter);

          parameter = drp.DataBase.CreateParameter();
          ((System.Data.OracleClient.OracleParameter)parameter).OracleType = System.Data.OracleClient.OracleType.VarChar;
          ((System.Data.OracleClient.OracleParameter)parameter).Size = 1000;
          parameter.ParameterName = "P_RESULT_MSG";
          parameter.Direction = ParameterDirection.Output;
          parameter.Value = p_result_msg;
          parameters.Add(parameter);

          parameter = drp.DataBase.CreateParameter();
          ((System.Data.OracleClient.OracleParameter)parameter).OracleType = System.Data.OracleClient.OracleType.VarChar;
          ((System.Data.OracleClient.OracleParameter)parameter).Size = 32767;
          parameter.ParameterName = "P_SQLQUERY";
          parameter.Direction = ParameterDirection.Input;
          parameter.Value = query.Replace("\n", " ").Replace("\r", " ").Replace("\t", " ").Replace("  ", " ");
          parameters.Add(parameter);

          parameter = drp.DataBase.CreateParameter();
          ((System.Data.OracleClient.OracleParameter)parameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
          parameter.ParameterName = "P_CURRENTPAG";
          parameter.Direction = ParameterDirection.Input;
          parameter.Value = numeroPagina ;
          parameters.Add(parameter);

          parameter = drp.DataBase.CreateParameter();
          ((System.Data.OracleClient.OracleParameter)parameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
          parameter.ParameterName = "P_ROWPERPAG";
          parameter.Direction = ParameterDirection.Input;
          parameter.Value = numeroRegistros;
          parameters.Add(parameter);

          parameter = drp.DataBase.CreateParameter();
          ((System.Data.OracleClient.OracleParameter)parameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
          parameter.ParameterName = "P_ROWCOUNT";
          parameter.Direction = ParameterDirection.Output;
          parameter.Value = DBNull.Value;
          parameters.Add(parameter);

          parameter = drp.DataBase.CreateParameter();
          ((System.Data.OracleClient.OracleParameter)parameter).OracleType = System.Data.OracleClient.OracleType.Cursor;
          parameter.ParameterName = "P_CUR";
          parameter.Direction = ParameterDirection.Output;
          parameter.Value = data;
          parameters.Add(parameter);

          drp.Parameters.AddRange(parameters);
          gTable = drp.ExecuteDataTableProc();

          if (drp.Parameters[1].Value.ToString() == "0")
            numberofregisters = Convert.ToInt32(drp.Parameters[6].Value);
        }

        InnerList.Capacity = numberofregisters;
        if (gTable.Columns.Contains("LINHA"))
          gTable.Columns.Remove("LINHA");

        foreach (DataRow dr in gTable.Rows)
        {
          row = dr.ItemArray;
          try
          {
            InnerList.Add(Activator.CreateInstance(pType, row));
          }
          catch
          {
            for (int j = 0; j < row.Length; j++)
            {
              if (row[j].GetType() == typeof(DBNull)) row[j] = null;
            }
            InnerList.Add(Activator.CreateInstance(pType, row));
          }
        }
      }
      catch (Exception ex)
      {
        throw ex;
      }
      finally
      {
        gTable?.Clear();
        gTable?.Dispose();
      }
      return this;
    }

    /// <summary>
    /// The page number is passed unchanged to ReturnDataTable, and the total count comes from the
    /// returned paging data.
    /// </summary>
    public CollectionBase GetCollectionByData(Type pType, int numeroRegistros, int numeroPagina, params object[] pQuery)
    {
      CYREVIA.Framework.DataBase.Data data = null;
      try
      {
        int numberofregisters = 0;
        object[] row;
        string query = string.Concat(pQuery);

        data = Base.ReturnData.ReturnDataTable(query, numeroPagina, numeroRegistros);
        gType = pType;
        gTable = data.dataTable;
        numberofregisters = data.paging.numberofregisters;

        InnerList.Capacity = numberofregisters;
        // The rnum column is dropped so it is not passed as a constructor argument.
        if (gTable.Columns.Contains("rnum"))
          gTable.Columns.Remove("rnum");

        foreach (DataRow dr in gTable.Rows)
        {
          row = dr.ItemArray;
          try
          {
            InnerList.Add(Activator.CreateInstance(pType, row));
          }
          catch
          {
            for (int j = 0; j < row.Length; j++)
            {
              if (row[j].GetType() == typeof(DBNull)) row[j] = null;
            }
            InnerList.Add(Activator.CreateInstance(pType, row));
          }
        }
      }
      catch (Exception ex)
      {
        throw ex;
      }
      finally
      {
        gTable?.Clear();
        gTable?.Dispose();
      }
      return this;
    }
  }
}
