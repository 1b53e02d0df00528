/*
 * Maintains the rules in CARDDESIGNTRANSFER that pair an origin card design with a destination
 * design, along with a status and audit fields. An instance either loads one rule by id or carries
 * the data and message strings for a save. InsertCardDesignTransfer checks the pair against
 * CardDesign and the existing rules and collects validation messages. Inside one transaction it
 * then updates the rule when CDT_ID is non-zero, or inserts a new one. List builds a filtered,
 * paged query from the keys present in a DataFieldCollection and reports errors through
 * OperationResult rather than throwing.
 */
namespace CYREVIA.Mercury.Library.Class
{
    using System;
    using System.Collections.Generic;
    using DataBase;
    using Framework.DataBase;
    using Globalization;
    using Utility;
    using CYREVIA.Mercury.DataObjects;
    using CYREVIA.Mercury.Library.Base;
    using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
    using ItemType = CYREVIA.Framework.DataBase.ItemType;

    [Serializable]
    public class CardDesignTransfer : CYREVIA.Mercury.Library.Base.Object
    {
        /// <summary>
        /// Reads one rule by primary key; both the loading constructor and
        /// GetCardDesignTransferById use it.
        /// </summary>
        private const string QUERYGETCARDDESIGNTRANSFERBYID = @"SELECT            CDT_ID,
                                                                                  CD_ID_ORIG,
                                                                                  CD_ID_DEST,
                                                                                  CDT_STATUS,
                                                                                  CDT_REGDATE,
                                                                                  CDT_REGUSER
                                                                             FROM CARDDESIGNTRANSFER
                                                                            WHERE CDT_ID = >>CDT_ID";

        /// <summary>
        /// Selects a constant 1 for each rule with the given origin and destination. Callers only
        /// test whether a row came back, and treat a null row as meaning the pair is not
        /// registered.
        /// </summary>
        private const string QUERYGETCOUNTBYORIGINANDDESTINATION = @"SELECT            1
                                                                                  FROM CARDDESIGNTRANSFER
                                                                                 WHERE CD_ID_ORIG = >>CD_ID_ORIG
                                                                                   AND CD_ID_DEST = >>CD_ID_DEST";

        /// <summary>
        /// WHERE 1 = 1 lets List append each optional filter as " AND ..." without tracking which
        /// condition comes first.
        /// </summary>
        private const string QUERYGETCARDDESIGNTRANSFER =
                                           @"SELECT                CDT_ID,
                                                                                  CD_ID_ORIG,
                                                                                  CD_ID_DEST,
                                                                                  CDT_STATUS,
                                                                                  CDT_REGDATE,
                                                                                  CDT_REGUSER
                                                                             FROM CARDDESIGNTRANSFER
                                                                            WHERE 1 = 1";

        /// <summary>
        /// Campo: CDT_ID
        /// </summary>
        public decimal CDT_ID;

        /// <summary>
        /// Campo: CD_ID_ORIG
        /// </summary>
        public decimal CD_ID_ORIG;

        /// <summary>
        /// Campo: CD_ID_DEST
        /// </summary>
        public decimal CD_ID_DEST;

        /// <summary>
        /// Campo: CDT_STATUS
        /// </summary>
        public string CDT_STATUS;

        /// <summary>
        /// Campo: CDT_REGDATE
        /// </summary>
        public DateTime CDT_REGDATE;

        /// <summary>
        /// Campo: CDT_REGUSER
        /// </summary>
        public string CDT_REGUSER;

        /// <summary>
        /// String com a mensagem de retorno
        /// </summary>
        public string gCDIDOriginNotExists;
        /// <summary>
        /// These message strings are set only by the four-argument constructor, and they are what
        /// InsertCardDesignTransfer adds to its result list. It reads them from the object passed
        /// in, so that object must carry them, or the list gets null entries.
        /// </summary>
        public string gCDIDDestinationNotExists;
        public string gCDIDOriginEqualCDIDDestination;
        public string gPermissionAlreadyExists;
        
        /// <summary>
        /// Construtor
        /// </summary>
        public CardDesignTransfer()
        {
        }

        /// <summary>
        /// Construtor
        /// </summary>
        public CardDesignTransfer(string pCDIDOriginNotExists, string pCDIDDestinationNotExists, string pCDIDOriginEqualCDIDDestination, string pPermissionAlreadyExists)
        {
            // Only the four message strings are set here; the data fields keep their defaults of
            // 0, null and DateTime.MinValue.
            gCDIDOriginNotExists = pCDIDOriginNotExists;
            gCDIDDestinationNotExists = pCDIDDestinationNotExists;
            gCDIDOriginEqualCDIDDestination = pCDIDOriginEqualCDIDDestination;
            gPermissionAlreadyExists = pPermissionAlreadyExists;
        }

        /// <summary>
        /// Construtor
        /// </summary>
        /// <param name="pId">CDT_ID</param>
        public CardDesignTransfer(decimal pId)
        {
            // Loads the rule with the given id. The id must exist, because the returned row is
            // read without a null check.
            SelectCommand sel = new SelectCommand(QUERYGETCARDDESIGNTRANSFERBYID);
            sel.Fields.Add("CDT_ID", pId, ItemType.Integer);
            System.Data.DataRow dr = sel.ReturnDataRow(Library.DataBase.Instance.CreateDatabase());
            // CDT_ID and CDT_REGDATE are read without a DBNull test, while the other columns fall
            // back to 0 or an empty string.
            CDT_ID = Convert.ToDecimal(dr["CDT_ID"]);
            CD_ID_ORIG = dr["CD_ID_ORIG"] != System.DBNull.Value ? decimal.Parse(dr["CD_ID_ORIG"].ToString()) : 0;
            CD_ID_DEST = dr["CD_ID_DEST"] != System.DBNull.Value ? Convert.ToDecimal(dr["CD_ID_DEST"]) : 0;
            CDT_STATUS = dr["CDT_STATUS"] != System.DBNull.Value ? dr["CDT_STATUS"].ToString() : string.Empty;
            CDT_REGDATE = DateTime.Parse(dr["CDT_REGDATE"].ToString());
            CDT_REGUSER = dr["CDT_REGUSER"] != System.DBNull.Value ? dr["CDT_REGUSER"].ToString() : string.Empty;
        }

        /// <summary>
        /// Busca uam DataRow de CardDesignTransfer de acordo com o seu CDT_ID
        /// </summary>
        public System.Data.DataRow GetCardDesignTransferById(decimal pId)
        {
            SelectCommand sel = new SelectCommand(QUERYGETCARDDESIGNTRANSFERBYID);
            sel.Fields.Add("CDT_ID", pId, ItemType.Integer);
            return sel.ReturnDataRow(Library.DataBase.Instance.CreateDatabase());
        }

        /// <summary>
        /// Inseri uma nova transferencia de desing de cartão
        /// </summary>
        public List<string> InsertCardDesignTransfer(CardDesignTransfer pCardDesignTransfer, string pRegUser)
        {
            // The transaction covers only the update, the key generation and the insert. Each
            // existence check below runs on its own database instance outside it.
            Transaction tr = new Transaction(Library.DataBase.Instance.CreateDatabase());
            CardDesign carddesign = new CardDesign();
            // Collects every validation message found, so one call can report several problems at
            // once.
            List<string> SPReturnCode = new List<string>();
            System.Data.DataRow dr = null;
            try
            {
                //Verifica se CD_ID_ORIG existe em CardDesign
                dr = carddesign.GetCardDesign(pCardDesignTransfer.CD_ID_ORIG);

                // A null row from GetCardDesign is taken to mean the design does not exist.
                if (dr == null)
                    SPReturnCode.Add(pCardDesignTransfer.gCDIDOriginNotExists);

                dr = null;

                //Verifica se CD_ID_DEST existe em CardDesign
                dr = carddesign.GetCardDesign(pCardDesignTransfer.CD_ID_DEST);

                // Checks continue after a failure. For example, with origin and destination both 5
                // and no design 5, the list gets three messages: origin missing, destination
                // missing, and origin equal to destination.
                if (dr == null)
                    SPReturnCode.Add(pCardDesignTransfer.gCDIDDestinationNotExists);

                //Compara CD_ID_ORIG e CD_ID_DEST se são diferentes
                if (pCardDesignTransfer.CD_ID_ORIG == pCardDesignTransfer.CD_ID_DEST)
                    SPReturnCode.Add(pCardDesignTransfer.gCDIDOriginEqualCDIDDestination);

                dr = null;

                // A non-zero CDT_ID means an existing rule is updated; zero means a new rule is
                // inserted.
                if (pCardDesignTransfer.CDT_ID != 0)
                {
                    // A stored rule must exist for this id, because its row is read without a null
                    // check.
                    dr = pCardDesignTransfer.GetCardDesignTransferById(pCardDesignTransfer.CDT_ID);

                    // The duplicate-pair check runs only when the origin or destination changed.
                    // This way, saving a rule with the same pair and a new status does not collide
                    // with its own row. For example, rule 7 stored as 3→4 and saved as 3→5 is
                    // rejected if another rule already holds 3→5.
                    if (Convert.ToDecimal(dr["CD_ID_ORIG"]) != pCardDesignTransfer.CD_ID_ORIG
                        || Convert.ToDecimal(dr["CD_ID_DEST"]) != pCardDesignTransfer.CD_ID_DEST)
                    {
                        SelectCommand sel = new SelectCommand(QUERYGETCOUNTBYORIGINANDDESTINATION);
                        sel.Fields.Add("CD_ID_ORIG", pCardDesignTransfer.CD_ID_ORIG, ItemType.Integer);
                        sel.Fields.Add("CD_ID_DEST", pCardDesignTransfer.CD_ID_DEST, ItemType.Integer);
                        dr = sel.ReturnDataRow(Library.DataBase.Instance.CreateDatabase());
                        if (dr != null)
                            SPReturnCode.Add(pCardDesignTransfer.gPermissionAlreadyExists);
                    }

                    // The transaction is rolled back before returning.
                    // A non-empty list means nothing was written.
                    if (SPReturnCode != null && SPReturnCode.Count > 0)
                    {
                        tr.Rollback();
                        return SPReturnCode;
                    }

                    // Rewrites the origin, destination and status from the argument. CDT_REGDATE
                    // is stamped with the local time of the running process and CDT_REGUSER with
                    // pRegUser.
                    UpdateCommand up = new UpdateCommand(@"CARDDESIGNTRANSFER");
                    up.Fields.Add(@"CD_ID_ORIG", pCardDesignTransfer.CD_ID_ORIG);
                    up.Fields.Add(@"CD_ID_DEST", pCardDesignTransfer.CD_ID_DEST);
                    up.Fields.Add(@"CDT_STATUS", pCardDesignTransfer.CDT_STATUS);
                    up.Fields.Add(@"CDT_REGDATE", DateTime.Now);
                    up.Fields.Add(@"CDT_REGUSER", pRegUser);
                    up.Conditions.Add(@"CDT_ID", pCardDesignTransfer.CDT_ID, ItemType.Integer);
                    // The condition text refers to the CDT_ID value added to Conditions just
                    // above, so the two names must match.
                    up.Condition = @"WHERE CDT_ID = <<CDT_ID";
                    up.Execute(tr);
                }
                else
                {
                    //Pesquisa se permição já existe na tabela CARDDESIGNTRANSFER
                    SelectCommand sel = new SelectCommand(QUERYGETCOUNTBYORIGINANDDESTINATION);
                    sel.Fields.Add("CD_ID_ORIG", pCardDesignTransfer.CD_ID_ORIG, ItemType.Integer);
                    sel.Fields.Add("CD_ID_DEST", pCardDesignTransfer.CD_ID_DEST, ItemType.Integer);
                    // This is the same duplicate-pair check as in the update branch, but it always
                    // runs here, since a new rule has no stored pair to compare against.
                    dr = sel.ReturnDataRow(Library.DataBase.Instance.CreateDatabase());
                    if (dr != null)
                        SPReturnCode.Add(pCardDesignTransfer.gPermissionAlreadyExists);

                    if (SPReturnCode != null && SPReturnCode.Count > 0)
                    {
                        tr.Rollback();
                        return SPReturnCode;
                    }

                    // The new key comes from Library.DataBase.Max.NextValue, inside the same
                    // transaction as the insert that uses it.
                    decimal aux = Library.DataBase.Max.NextValue(@"CARDDESIGNTRANSFER", @"CDT_ID", tr);

                    InsertCommand ins = new InsertCommand(@"CARDDESIGNTRANSFER");
                    ins.Fields.Add(@"CDT_ID", aux);
                    ins.Fields.Add(@"CD_ID_ORIG", pCardDesignTransfer.CD_ID_ORIG);
                    ins.Fields.Add(@"CD_ID_DEST", pCardDesignTransfer.CD_ID_DEST);
                    ins.Fields.Add(@"CDT_STATUS", pCardDesignTransfer.CDT_STATUS);
                    ins.Fields.Add(@"CDT_REGDATE", DateTime.Now);
                    ins.Fields.Add(@"CDT_REGUSER", pRegUser);
                    ins.Execute(tr);
                }

                // Reached only when the message list is empty, so every commit is paired with an
                // empty return value.
                tr.Commit();
            }
            catch (Exception)
            {
                // Errors are rethrown after rollback so the caller cannot mistake them for a
                // successful save.
                tr.Rollback();
                throw;
            }

            return SPReturnCode;
        }

        /// <summary>
        /// Lista as permissões de alteração de desing de cartão
        /// </summary>
        /// <param name="pPage">Número da página</param>
        /// <param name="pRowCount">Número de linhas por página</param>
        public static OperationResult List(DataFieldCollection pCardDesignTransfer, int pPage, int pRowCount)
        {
            DataBase db;
            SelectCommand sel;
            FieldList sel_param = new FieldList();

            string aux;
            var opRes = new OperationResult();
            try
            {
                db = Library.DataBase.Instance.CreateDatabase();
                aux = QUERYGETCARDDESIGNTRANSFER;

                // Each optional filter appends " AND column = >>column" and binds its value under
                // the same name. For example, with CD_ID_ORIG 3 and CDT_STATUS 'A' present, the
                // text ends "WHERE 1 = 1 AND CD_ID_ORIG = >>CD_ID_ORIG AND CDT_STATUS =
                // >>CDT_STATUS ORDER BY CDT_ID DESC". Keys absent from the collection add no
                // condition, so an empty collection lists every rule.
                if (pCardDesignTransfer.ContainsKey(TableDefinitions.CardDesignTransferTd._CD_ID_ORIG))
                {
                    aux += " AND " + TableDefinitions.CardDesignTransferTd._CD_ID_ORIG.Name + " = >>" + TableDefinitions.CardDesignTransferTd._CD_ID_ORIG.Name;
                    sel_param.Add(TableDefinitions.CardDesignTransferTd._CD_ID_ORIG.Name, pCardDesignTransfer[TableDefinitions.CardDesignTransferTd._CD_ID_ORIG]);
                }

                if (pCardDesignTransfer.ContainsKey(TableDefinitions.CardDesignTransferTd._CD_ID_DEST))
                {
                    aux += " AND " + TableDefinitions.CardDesignTransferTd._CD_ID_DEST.Name + " = >>" + TableDefinitions.CardDesignTransferTd._CD_ID_DEST.Name;
                    sel_param.Add(TableDefinitions.CardDesignTransferTd._CD_ID_DEST.Name, pCardDesignTransfer[TableDefinitions.CardDesignTransferTd._CD_ID_DEST]);
                }

                if (pCardDesignTransfer.ContainsKey(TableDefinitions.CardDesignTransferTd._CDT_STATUS))
                {
                    aux += " AND " + TableDefinitions.CardDesignTransferTd._CDT_STATUS.Name + " = >>" + TableDefinitions.CardDesignTransferTd._CDT_STATUS.Name;
                    sel_param.Add(TableDefinitions.CardDesignTransferTd._CDT_STATUS.Name, pCardDesignTransfer[TableDefinitions.CardDesignTransferTd._CDT_STATUS]);
                }

                aux += " ORDER BY CDT_ID DESC";
                sel = new SelectCommand(aux);
                // Parameters are gathered in sel_param while the text is built, and attached only
                // once the final SelectCommand exists.
                sel.Fields.AddRange(sel_param);
                // pPage and pRowCount go straight to ReturnData for paging over the list, which is
                // ordered by CDT_ID descending.
                opRes.ReturnObject = sel.ReturnData(db, pPage, pRowCount);
            }
            catch (Exception ex)
            {
                // On any error ReturnObject is left unset, and the exception travels in the
                // OperationResult instead of being thrown.
                opRes.OperationException = new SerializableException(ex);
            }

            return opRes;
        }
    } // End of class
} // End of namespace
