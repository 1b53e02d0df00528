/*
 * Holds a list of Class.ProviderNearZIPs records, loaded by page from PROVIDERNEARZIPS or filled
 * by hand with Add. The list can be written back to the database with Insert or removed from it
 * with Delete. Both methods either join a transaction the caller supplies or open and commit one
 * of their own. The class also offers typed access, membership checks and a comma-joined ZIP
 * string. Obsolete is set with error false, so references to this type only raise a warning.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.DataBase;
using CYREVIA.Mercury.Library.Base;

namespace CYREVIA.Mercury.Library.Collections
{
    [Serializable()]    
    [Obsolete("Não deve ser utilizada. Não sofreu migração ainda",false)]
    public sealed class ProviderNearZIPsCollection : CollectionBase
    {
        /// <summary>
        /// This constructor passes null to a two-argument base overload instead of calling the
        /// base's parameterless constructor.
        /// </summary>
        public ProviderNearZIPsCollection() : base((Base.Object)null, null) { }
		
        public ProviderNearZIPsCollection(int Page, int NumberofRegs, string Filter) 
            :base(typeof(Class.ProviderNearZIPs), NumberofRegs, Page, "SELECT PRV_ID, PNZ_ID, PNZ_STARTNUMBER, PNZ_ENDNUMBER, PNZ_ZIP, PNZ_STATUS, PNZ_REGDATE, PNZ_REGUSER FROM PROVIDERNEARZIPS " + Filter)
        { }

      	/// <summary>
      	/// Runs the insert in a transaction that this method opens and commits itself.
      	/// </summary>
      	public void Insert()
        {
            Insert(null);
        }

        /// <summary>
        /// commitRollBack is true when the caller supplied the transaction, and in that case the
        /// caller must commit it. When the caller passes null, a new transaction is opened on
        /// DataBase.Instance.CreateDatabase() and committed here. Items are added one at a time in
        /// list order. If any Add throws, the transaction is rolled back, even when it belongs to
        /// the caller, and the error is rethrown wrapped in a new Exception.
        /// </summary>
        public void Insert(Transaction transaction)
        {
            bool commitRollBack = true;

            if (transaction == null)
            {
                transaction = new Transaction(DataBase.Instance.CreateDatabase());
                commitRollBack = false;
            }

            try
            {
                foreach (Class.ProviderNearZIPs providernear in List)
                {
                    providernear.Add(transaction);
                }

                if (!commitRollBack)
                    transaction.Commit();

            }
            catch (Exception ex)
            {
                transaction.Rollback();
                throw new Exception("Erro ao inserir CEPs", ex);
            }
        }

        /// <summary>
        /// Runs the delete in a transaction that this method opens and commits itself.
        /// </summary>
        public void Delete()
        {
            Delete(null);
        }

        /// <summary>
        /// Builds a single DELETE statement that ORs together one PRV_ID and PNZ_ZIP pair per item,
        /// doubling any quotes in each ZIP. For example, items (1,'A') and (2,'B') produce "...
        /// WHERE (PRV_ID = 1 AND PNZ_ZIP = 'A') OR (PRV_ID = 2 AND PNZ_ZIP = 'B')". An empty list
        /// executes no statement but still commits a transaction that this method opened. Failure
        /// handling matches Insert.
        /// </summary>
        public void Delete(Transaction transaction)
        {
            bool commitRollBack = true;

            if (transaction == null)
            {
                transaction = new Transaction(DataBase.Instance.CreateDatabase());
                commitRollBack = false;
            }

            try
            {
                string addString = "DELETE FROM ProviderNearZIPs WHERE ";
                foreach (Class.ProviderNearZIPs providernear in List)
                {
                    addString +=
                        string.Format
                        (
                            " (PRV_ID = {0} AND PNZ_ZIP = '{1}') OR",
                            providernear.PRV_ID,
                            (providernear.PNZ_ZIP ?? "").Replace("'", "''")
                        );
                }

                // This guard matters because with no items the text ends in "WHERE " and contains
                // no "OR", so LastIndexOf would return -1 and Remove would throw. With items,
                // Remove cuts the text at the final "OR", which is always the trailing one added
                // by the loop.
                if (List.Count > 0)
                {
                    addString = addString.Remove(addString.LastIndexOf("OR"));
                    SqlQuery sql = new SqlQuery(transaction, addString);
                    sql.ExecuteNonQuery();
                }

                if (!commitRollBack)
                    transaction.Commit();
                
            }
            catch (Exception ex)
            {
                transaction.Rollback();
                throw new Exception("Erro ao inserir CEPs", ex);
            }
        }

        public void Add(Class.ProviderNearZIPs item)
        {
            List.Add(item);
        }

        public void Remove(Class.ProviderNearZIPs item)
        {
            List.Remove(item);
        }

        /// <summary>
        /// This indexer is read-only. The cast throws InvalidCastException if the element at that
        /// position is not a ProviderNearZIPs.
        /// </summary>
        public Class.ProviderNearZIPs this[int index]
        {
            get
            {
                return (Class.ProviderNearZIPs)List[index];
            }
        }

        /// <summary>
        /// Compares each element with == and stops at the first match. An empty list returns false.
        /// </summary>
        public bool Contains(Class.ProviderNearZIPs item)
        {
            for (int count = 0; count < List.Count; count++)
            {
                if (item == (Class.ProviderNearZIPs)List[count])
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Matches by PNZ_ZIP using string ==, which is case-sensitive and ordinal, and returns at
        /// the first hit.
        /// </summary>
        public bool Contains(string ZIP)
        {
            for (int count = 0; count < List.Count; count++)
            {
                if (ZIP == ((Class.ProviderNearZIPs)List[count]).PNZ_ZIP)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Retorna os CEPs visinhos  do provedor da coleção em forma de string, separados por vírgula
        /// </summary>
        public string ZipString
        {
            get
            {
                // Each ZIP is appended followed by a comma, and the single trailing comma is
                // removed at the end. For example, "01000" and "02000" become "01000,02000". An
                // empty list returns "".
                string ZIP = "";

                for (int count = 0; count < List.Count; count++)
                {
                    ZIP += ((Class.ProviderNearZIPs)List[count]).PNZ_ZIP + ",";
                }
                if (ZIP != "")
                    ZIP = ZIP.Substring(0, ZIP.Length - 1);

                return ZIP;
            }
        }   
    }
}
