/*
 * Declares a paged collection of Class.ProviderCard records. Each record is a card held by an
 * active user who has an active matching document, optionally joined to that user's active
 * recharge info for one provider. The constructor builds a fixed query with string.Format, then
 * appends the two clauses returned by the helpers (first the join condition, then the card-status
 * condition) and ends with ORDER BY CRD_SNR.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.DataBase;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.Class;

namespace CYREVIA.Mercury.Library.Collections
{
    [Obsolete("Não deve ser utilizada",true)]
    public sealed class ProviderCardCollection : CollectionBase
    {		
        /// <summary>
        /// In the format string, {0} receives prv_id. {1} receives providerdocument with each
        /// single quote doubled, so O'B becomes O''B, and a null document becomes an empty string.
        /// {2} receives the value from Settings.ReturnSPValue and is placed as-is inside the IN
        /// list for CD_ID. Because both joins to RECHARGEINFO are LEFT JOINs, a card still appears
        /// when it has no recharge info.
        /// </summary>
        public ProviderCardCollection(string providerdocument, decimal prv_id, int numberregs, int page, ProviderCard.TypeOfCardCollection type, ProviderCard.TypeOfCard typeofcard) 
            :base(typeof(Class.ProviderCard), numberregs, page, string.Format(@"SELECT USERS.USR_ID,
                 CARDSXUSERS.CD_ID,
                 CARDSXUSERS.ISS_ID, 
                CARDSXUSERS.CRD_SNR, 
                USERS.USR_NAME,
                CARDSXUSERS.CRDUSR_STATUS ,
                RECHARGEINFO.RI_ID,
                RECHARGEINFOSTAFFS.RISTF_NAME
                FROM USERS  
                JOIN CARDSXUSERS ON USERS.USR_ID = CARDSXUSERS.USR_ID
				LEFT JOIN RECHARGEINFO ON RECHARGEINFO.USR_ID = USERS.USR_ID AND RECHARGEINFO.RI_STATUS = 'A' AND RECHARGEINFO.PRV_ID = {0} LEFT JOIN RECHARGEINFOSTAFFS ON RECHARGEINFOSTAFFS.RI_ID = RECHARGEINFO.RI_ID AND RISTF_STATUS = 'A'
                WHERE USERS.USR_STATUS = 'A'
				AND (select count(1) from userdocuments where dt_id in (6,8) and userdocuments.usr_id = USERS.USR_ID and usrdoc_number = '{1}' and USRDOC_STATUS = 'A') >= 1
                AND CARDSXUSERS.CD_ID in ({2}) ", prv_id, (providerdocument ?? "").Replace("'", "''"), Settings.ReturnSPValue("SUPPCDIDRECHARGEINFO", "VTWEB")) + ReturnStringJoin(type) + ReturnStringTypeofCard(typeofcard) + " ORDER BY CRD_SNR")
        { }
        
      /// <summary>
      /// Returns a clause that limits rows by CARDSXUSERS.crdusr_status. For example,
      /// NotInHotListAndInactive adds "not in ('H','I')", which excludes both statuses. All, and
      /// any enum value not listed here, adds nothing.
      /// </summary>
      private static string ReturnStringTypeofCard(ProviderCard.TypeOfCard type)
      {
           switch(type)
           {
               case ProviderCard.TypeOfCard.All:
                   return "";
               case ProviderCard.TypeOfCard.NotInHotList:
                   return " AND CARDSXUSERS.crdusr_status != 'H' ";
               case ProviderCard.TypeOfCard.NotInHotListAndInactive:
                   return " AND CARDSXUSERS.crdusr_status not in ('H','I') ";
               default:
                   return "";
           }
      }
      
      /// <summary>
      /// Builds the condition on the left-joined RECHARGEINFO row. Associate keeps rows where
      /// RI_TEMP is 0, or where RI_TEMP is 1 and USR_ID is null; a card with no recharge info has
      /// null in both columns and is dropped. Unassociate keeps cards with no recharge info or with
      /// a temporary one. All, and any unlisted value, adds nothing.
      /// </summary>
      private static string ReturnStringJoin(ProviderCard.TypeOfCardCollection type)
      {
          switch(type)
          {
                case ProviderCard.TypeOfCardCollection.All:
                    return "";
                case ProviderCard.TypeOfCardCollection.Associate:
                    return "  AND (RECHARGEINFO.RI_TEMP = 0 OR (RECHARGEINFO.RI_TEMP = 1 and RECHARGEINFO.USR_ID is null)) ";
                case ProviderCard.TypeOfCardCollection.Unassociate:
                    return " AND (RECHARGEINFO.RI_ID is null or RECHARGEINFO.RI_TEMP = 1)";
                default:
                    return "";
          }
      }
    }
}
