/*
 * Maps one row of PROVIDERGROUPS (sequence number, description, status) and holds the SQL used to
 * read a provider's groups, always restricted to rows whose PRVGRPTP_ID is null. Callers either
 * fill the three properties or use the full constructor, then call Add or Update with the provider
 * id and user name. Each write opens its own Transaction, builds a command from the current field
 * values, and commits, or on error rolls back and rethrows wrapped. ProviderTicketeira is a
 * separate static lookup that counts the provider's rows in PROVIDERSXPROVIDERTYPES for one fixed
 * type code.
 */
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Utility;
using System;
using System.Collections.Generic;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Class Object Base for Provider Groups
    /// </summary>
    public sealed class ProviderGroups : Base.Object
    {
        #region [RegularExpression Querys]

        /// <summary>
        /// Returns only groups whose status is 'A' or 'F', sorted by description; the
        /// &gt;&gt;PRV_ID placeholder is filled from a parameter of the same name.
        /// </summary>
        public const string CONST_Groups = @"SELECT PRVGRP_SEQNBR,
        				  						    PRVGRP_DESC,
        						  			        PRVGRP_STATUS 
        							           FROM PROVIDERGROUPS 
        							          WHERE PRV_ID =>>PRV_ID 
                                                AND (PRVGRP_STATUS = 'A' 
                                                 OR PRVGRP_STATUS = 'F' )
                                                AND PRVGRPTP_ID IS NULL
        							          ORDER BY PRVGRP_DESC";

        /// <summary>
        /// Same as CONST_Groups but with no status filter, so groups of every status come back.
        /// </summary>
        public const string CONST_Groups_Everyone = @"SELECT PRVGRP_SEQNBR,
        					                                     PRVGRP_DESC,
        						  			                     PRVGRP_STATUS 
        								                    FROM PROVIDERGROUPS 
        								                   WHERE PRV_ID =>>PRV_ID
                                                         AND PRVGRPTP_ID IS NULL
        							                     ORDER BY PRVGRP_DESC";

        /// <summary>
        /// Returns description and status only, without PRVGRP_SEQNBR, so results can't be tied
        /// back to a specific group row.
        /// </summary>
        public const string CONST_Groups_Desc_Status_By_Provider = @"SELECT PRVGRP_DESC, 
                        							                         PRVGRP_STATUS
        						  				                        FROM PROVIDERGROUPS 
        								                                    WHERE PRV_ID = >>PRV_ID
                                                                        AND PRVGRPTP_ID IS NULL
        							                                    ORDER BY PRVGRP_DESC";

        /// <summary>
        /// Sorted by sequence number rather than description, and returns no status column.
        /// </summary>
        public const string CONST_Groups_By_Provider = @"SELECT PRVGRP_SEQNBR, 
        											                PRVGRP_DESC
                                                           FROM PROVIDERGROUPS
                                                          WHERE PRV_ID = >>PRV_ID
                                                            AND PRVGRPTP_ID IS NULL
                                                          ORDER BY PRVGRP_SEQNBR";

        /// <summary>
        /// Narrows to a single group by both PRV_ID and PRVGRP_SEQNBR, so at most the rows of that
        /// one pair come back.
        /// </summary>
        public const string CONST_Groups_By_Provider_Group = @"SELECT PRVGRP_SEQNBR, 
        					                                          PRVGRP_DESC, 
        				 			                                  PRVGRP_STATUS
                                                                 FROM PROVIDERGROUPS
                                                                WHERE PRV_ID = >>PRV_ID 
                                                                  AND PRVGRP_SEQNBR =>>PRVGRP_SEQNBR
                                                                  AND PRVGRPTP_ID IS NULL
                                                                ORDER BY PRVGRP_SEQNBR";
        #endregion

        #region [Property]
        /// <summary>
        /// Group sequence number; it is a key only together with the provider id, as the Update
        /// condition shows.
        /// </summary>
        private Decimal _PRVGRP_SEQNBR;
        private String _PRVGRP_DESC;
        private String _PRVGRP_STATUS;

        public Decimal PRVGRP_SEQNBR
        {
            get { return _PRVGRP_SEQNBR; }
            set { _PRVGRP_SEQNBR = value; }
        }
        public String PRVGRP_DESC
        {
            get { return _PRVGRP_DESC; }
            set { _PRVGRP_DESC = value; }
        }
        public String PRVGRP_STATUS
        {
            get { return _PRVGRP_STATUS; }
            set { _PRVGRP_STATUS = value; }
        }


        #endregion

        #region [Auxiliary Enumeration]
        /// <summary>
        /// Members line up by name with the CONST_ queries above, one query per member.
        /// </summary>
        public enum SelectType
        {
            Groups_By_Provider,
            Groups,
            Groups_Desc_Status_By_Provider,
            Groups_Everyone,
            Groups_By_Provider_Group
        }

        /// <summary>
        /// Explicit underlying values are set, so code that casts or stores these values depends on
        /// them staying unchanged.
        /// </summary>
        public enum StatusGroupsType { Everyone = 0x45, Active = 0x41, Inactive = 0x49 };
        #endregion

        #region [Object Builder]
        /// <summary>
        /// Objeto para desenvolvimento da interface do modulo de grupo de provider, existe a possibilidade de ser instanciando
        /// sem nenhum parametro que será atribuido depois, ou podemos instanciar passando todos os parametros já atribuindo todos os valores
        /// passados como parametros.
        /// </summary>
        /// <param name="pPRVGRP_SEQNBR">ID do grupo do provider [retorna a sequencia id_groups]</param>
        /// <param name="pPRVGRP_DESC">Descrição do grupo do provider [nome para o grupo]</param>
        /// <param name="pPRVGRP_STATUS">Status do grupo do provider [ativo, incativo, everyone (modulo)]</param>
        public ProviderGroups(Decimal pPRVGRP_SEQNBR, String pPRVGRP_DESC, String pPRVGRP_STATUS)
        {
            PRVGRP_SEQNBR = pPRVGRP_SEQNBR;
            PRVGRP_DESC = pPRVGRP_DESC;
            PRVGRP_STATUS = pPRVGRP_STATUS;
        }

        public ProviderGroups()
        {
        }
        #endregion

        #region [Metodos Publicos]


        /// <summary>
        /// Writes description, status, user and a local-time timestamp to the row matching this
        /// object's PRVGRP_SEQNBR and the given provider id; the sequence number must already be
        /// set.
        /// </summary>
        public void Update(Decimal pPRV_ID, String pREGUSER)
        {
            // Created outside the try, so a failure opening the database propagates as-is, without
            // rollback or wrapping.
            Transaction _Trx = new Transaction(DataBase.Instance.CreateDatabase());
            try
            {
                UpdateCommand Update = new UpdateCommand("PROVIDERGROUPS");
                Update.Fields.Add("PRVGRP_DESC", this._PRVGRP_DESC);
                Update.Fields.Add("PRVGRP_STATUS", this._PRVGRP_STATUS);
                Update.Fields.Add("PRVGRP_REGUSER", pREGUSER);
                Update.Fields.Add("PRVGRP_REGDATE", DateTime.Now);
                // The <<PRVGRP_SEQNBR and <<PRV_ID placeholders are matched by name to the two
                // Conditions added next, so the names must stay in step.
                Update.Condition = "WHERE PRVGRP_SEQNBR= <<PRVGRP_SEQNBR AND PRV_ID= <<PRV_ID";
                Update.Conditions.Add("PRVGRP_SEQNBR", this._PRVGRP_SEQNBR);
                Update.Conditions.Add("PRV_ID", pPRV_ID);
                Update.Execute(_Trx);
                // Commit happens only after Execute returns, so a failed update leaves nothing
                // committed.
                _Trx.Commit();
            }
            catch (Exception _Exception)
            {
                // If Rollback itself throws, that exception replaces the wrapped one below and the
                // original error is lost.
                _Trx.Rollback();
                // The original exception is kept as InnerException.
                throw new Exception("Erro ao atualizar um grupo", _Exception);
            }
        }

        /// <summary>
        /// Inserts a new group for the provider with a freshly generated sequence number, using
        /// this object's description and status.
        /// </summary>
        public void Add(decimal pPRV_ID, String pREGUSER)
        {
            Transaction _Trx = new Transaction(DataBase.Instance.CreateDatabase());
            // Passed to the sequence lookup so the next number is computed under the PRV_ID
            // condition.
            List<DBItem> Conditions = new List<DBItem>();
            Conditions.Add(new DBItem("PRV_ID", pPRV_ID));
            try
            {
                InsertCommand Insert = new InsertCommand("PROVIDERGROUPS");
                Insert.Fields.Add("PRV_ID", pPRV_ID);
                // The next number is read through the same transaction's database before the
                // insert runs. It goes straight into the insert and is not stored in this object,
                // so PRVGRP_SEQNBR keeps its earlier value after Add.
                Insert.Fields.Add("PRVGRP_SEQNBR", DataBaseSequence.GetNext(
                    ProviderGroupTd.TableName,
                    ProviderGroupTd._PRVGRP_SEQNBR.Name,
                    _Trx.DataBase, Conditions));
                Insert.Fields.Add("PRVGRP_DESC", this._PRVGRP_DESC);
                Insert.Fields.Add("PRVGRP_STATUS", this._PRVGRP_STATUS);
                Insert.Fields.Add("PRVGRP_REGDATE", DateTime.Now);
                Insert.Fields.Add("PRVGRP_REGUSER", pREGUSER);
                Insert.Execute(_Trx);
                _Trx.Commit();
            }
            catch (Exception _Exception)
            {
                // The generated sequence number is part of the rolled-back work, so nothing from a
                // failed insert is committed.
                _Trx.Rollback();
                throw new Exception("Erro ao inserir um grupo", _Exception);
            }
        }
        #endregion

        #region [Querys RegularExpression]

        /// <summary>
        /// Same SQL text as CONST_Groups; editing one copy does not change the other.
        /// </summary>
        private const String QUERY_Groups = @"SELECT PRVGRP_SEQNBR,
        				  						     PRVGRP_DESC,
        						  			         PRVGRP_STATUS 
        							            FROM PROVIDERGROUPS 
        							           WHERE PRV_ID =>>PRV_ID 
                                                 AND (PRVGRP_STATUS = 'A' 
                                                  OR PRVGRP_STATUS = 'F' )
                                                 AND PRVGRPTP_ID IS NULL
        							           ORDER BY PRVGRP_DESC";

        private const string QUERY_Groups_Everyone = @"SELECT PRVGRP_SEQNBR,
        														  PRVGRP_DESC,
        						  			                      PRVGRP_STATUS 
        								                     FROM PROVIDERGROUPS 
        								                    WHERE PRV_ID =>>PRV_ID
                                                          AND PRVGRPTP_ID IS NULL
        							                      ORDER BY PRVGRP_DESC";

        private const String QUERY_Groups_Desc_Status_By_Provider = @"SELECT PRVGRP_DESC, 
        							                                         PRVGRP_STATUS
        						  				                        FROM PROVIDERGROUPS 
        								                                       WHERE PRV_ID = >>PRV_ID
                                                                         AND PRVGRPTP_ID IS NULL
        							                                     ORDER BY PRVGRP_DESC";

        private const String QUERY_Groups_By_Provider = @"SELECT PRVGRP_SEQNBR, 
        											              PRVGRP_DESC
                                                            FROM PROVIDERGROUPS
                                                           WHERE PRV_ID = >>PRV_ID
                                                             AND PRVGRPTP_ID IS NULL
                                                           ORDER BY PRVGRP_SEQNBR";

        private const String QUERY_Groups_By_Provider_Group = @"SELECT PRVGRP_SEQNBR, 
        														  PRVGRP_DESC, 
        				 			                              PRVGRP_STATUS
                                                                  FROM PROVIDERGROUPS
                                                                 WHERE PRV_ID = >>PRV_ID 
                                                                   AND PRVGRP_SEQNBR =>>PRVGRP_SEQNBR
                                                                   AND PRVGRPTP_ID IS NULL
                                                                 ORDER BY PRVGRP_SEQNBR";

        /// <summary>
        /// COUNT(*) always yields one row, so the scalar is zero when the provider has no link with
        /// that type code.
        /// </summary>
        private const string QUERY_Provider_Exists = "SELECT COUNT(*) FROM PROVIDERSXPROVIDERTYPES WHERE PRVT_CODE = >>PRVT_CODE AND PRV_ID = >>PRV_ID";
        #endregion

        /// <summary>
        /// Returns how many PROVIDERSXPROVIDERTYPES rows link pPRV_ID to provider type code "8".
        /// For example, one matching link returns 1 and no link returns 0.
        /// </summary>
        public static Decimal ProviderTicketeira(Decimal pPRV_ID)
        {
            Decimal Result;
            SelectCommand _Select = new SelectCommand(QUERY_Provider_Exists);
            _Select.Fields.Add("PRV_ID", pPRV_ID);
            // The code is passed as the string "8", not as a number, to fill >>PRVT_CODE.
            _Select.Fields.Add("PRVT_CODE", "8");
            // Convert.ToDecimal turns the scalar into a decimal, giving 0 when the scalar is null.
            // The database is created here and not tied to any transaction.
            Result = Convert.ToDecimal(_Select.ReturnScalar(DataBase.Instance.CreateDatabase()));

            return Result;
        }
    }
}
