/*
 * Lists the cards linked to a user in two ways. The first builds a join from the user's card links
 * to a per-type table chosen by the card type, and returns Card objects through the inherited
 * List. The second runs a parameterized query over card, user and application links and returns
 * the rows in an OperationResult's DataTable. The two-argument overload delegates to the
 * three-argument one, passing -1 to drop the type-specific id filter.
 */
using System;
using System.Collections.Generic;

using CYREVIA.Mercury.Library.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.Library.Interface;
using CYREVIA.Framework.DataBase;
using Instance = CYREVIA.Mercury.Library.DataBase.Instance;


namespace CYREVIA.Mercury.Library.Class
{
    ///
    /// <summary>
    /// Implemementa os métodos da entidade Cartão.
    /// </summary>
    public partial class Card : Base.Object
    {
        #region Querys
        /// <summary>
        /// The &gt;&gt;-prefixed placeholders are filled by name through AddParameter. The query
        /// returns the ISS_ID, CD_ID, CRD_SNR key of each matching card.
        /// </summary>
        private const string QUERY_Cards_Handicapped =
        @"SELECT C.ISS_ID,
                  C.CD_ID,
                  C.CRD_SNR
             FROM CARDS C
            INNER JOIN CARDSXUSERSXAPPLICATIONS CUA
               ON CUA.ISS_ID   = C.ISS_ID
              AND CUA.CD_ID    = C.CD_ID
              AND CUA.CRD_SNR  = C.CRD_SNR
            WHERE CUA.USR_ID   = >>USR_ID
              AND CUA.HCUSR_ID = >>HCUSR_ID";
        #endregion
        public decimal RI_ID;

        /// <summary>
        /// Retorna a lista de cartões de acordo com a informação de usuário
        /// </summary>
        /// <param name="USR_ID">Identificado único do usuário</param>
        /// <param name="cardType">Tipo do cartão</param>
        /// <returns>Ojeto do tipo IObject[]</returns>
        public static IObject[] List(decimal USR_ID, InsertCardType cardType, decimal TYPEUSERID)
        {
            try
            {
                /// Chaves primárias das entidades
                string Tablename = string.Empty;
                string ID = string.Empty;
                // Each card type picks the table holding that kind of user and its key column;
                // Professor and Student share STUDENTS. Example: Handicapped with TYPEUSERID 7
                // yields the fragment " AND HANDICAPPED.HC_ID = 7".
                if (cardType == InsertCardType.Elders)
                {
                    Tablename = "ELDERLIES";
                    ID = "EY_ID";
                }
                else if (cardType == InsertCardType.Handicapped)
                {
                    Tablename = "HANDICAPPED";
                    ID = "HC_ID";
                }
                else if (cardType == InsertCardType.RechargeInfo)
                {
                    Tablename = "RECHARGEINFO";
                    ID = "RI_ID";
                }
                else if (cardType == InsertCardType.Professor || cardType == InsertCardType.Student)
                {
                    Tablename = "STUDENTS";
                    ID = "STU_ID";
                }
                else if (cardType == InsertCardType.Personnel)
                {
                    Tablename = "PERSONNEL";
                    ID = "PRS_ID";
                }
                else if (cardType == InsertCardType.SystemUser)
                {
                    Tablename = "SYSTEMUSERS";
                    ID = "SU_ID";
                }

                // The fragments and USR_ID are handed, in order, to the inherited List together
                // with the Card type. DISTINCT keeps one row per card key when the joined table
                // has several rows for the user. When TYPEUSERID is -1 the last fragment is empty,
                // so only USR_ID filters.
                return List(typeof(Card), new object[] { "SELECT DISTINCT CARDSXUSERS.ISS_ID, CARDSXUSERS.CD_ID, CARDSXUSERS.CRD_SNR FROM CARDSXUSERS ",
                                                         "JOIN " + Tablename + " ON CARDSXUSERS.USR_ID = " + Tablename + ".USR_ID ",
                                                         "JOIN CARDS ON CARDSXUSERS.ISS_ID = CARDS.ISS_ID ",
                                                         "AND CARDSXUSERS.CD_ID  = CARDS.CD_ID ",
                                                         "AND CARDSXUSERS.CRD_SNR = CARDS.CRD_SNR ",
                                                         "WHERE CARDSXUSERS.USR_ID =  ",
                                                         USR_ID,
                                                         TYPEUSERID == -1 ? "" : " AND " + Tablename + "." + ID + " = " + TYPEUSERID,
                                                         });
            }
            catch (Exception ex)
            {
                // Any failure, including one raised inside the inherited List, is rethrown with
                // the original as inner exception.
                throw new Exception("Erro ao retornar a lista de um Cartão", ex);
            }

        }
        public static IObject[] List(decimal USR_ID, InsertCardType cardType)
        {
            // -1 is the value the three-argument overload treats as "no type-specific id filter".
            return List(USR_ID, cardType, -1);
        }


        public static OperationResult List(decimal pUSR_ID
                                             , decimal pHCUSR_ID)
        {
            OperationResult result = new OperationResult();

            // A new database instance is created for each call. The query runs immediately, and
            // its DataTable is the only value set on the result.
            SqlQuery query = new SqlQuery(Instance.CreateDatabase(), QUERY_Cards_Handicapped);
            query.AddParameter("USR_ID", pUSR_ID);
            query.AddParameter("HCUSR_ID", pHCUSR_ID);
            result.ReturnObjectDataTable = query.ExecuteDataTable();

            return result;
        }
    }
}
