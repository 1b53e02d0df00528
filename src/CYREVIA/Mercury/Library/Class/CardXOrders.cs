/*
 * Holds one detail line of a recharge order for a card: the card's issuer, card and serial values,
 * the transaction, amount, provider and receipt, the order's master status, its detail status and
 * its date. Both constructors pass their values to Build, which writes the fields directly, turns
 * the one-character status text into an OrderStatusType, maps a database-null receipt number to 0
 * and converts the date, then fills the inherited Row with nine of the values. The query constants
 * read five order columns for one card and provider by joining CARDSXUSERS, RECHARGEORDERDT,
 * RECHARGEORDERMT and PROVIDERS, taking PRV_ID, ISS_ID, CD_ID and CRD_SNR through their >>
 * markers. The properties are plain accessors over the fields and never touch Row.
 */
using System;
using CYREVIA.Mercury.Library;
using CYREVIA.Mercury.Library.Attributes;

namespace CYREVIA.Mercury.Library.Class
{
     /// <summary>
     /// Detalhe da ordem de recarga
     /// </summary>
     /// 
     public sealed class CardXOrders : CYREVIA.Mercury.Library.Base.Object
     {
          #region Query

          /// <summary>
          /// Recharge orders of one card with one provider, newest transaction first. Only master
          /// records with ROM_RECSTAT 'A' are joined. The {0} marker takes an extra filter through
          /// string.Format, so any literal brace added to this text must be doubled.
          /// </summary>
          public const string CONST_OrdersToCard_AsyncGrid = "SELECT RECHARGEORDERMT.ROM_RECEIPTNBR, \r\n                                               RECHARGEORDERDT.ROD_AMOUNT,\r\n                                               RECHARGEORDERMT.ROM_STATUS,\r\n                                               RECHARGEORDERDT.ROD_STATUS,\r\n                                               RECHARGEORDERMT.ROM_DATE\r\n                                        FROM CARDSXUSERS \r\n                                                INNER JOIN RECHARGEORDERDT  \r\n                                                    ON CARDSXUSERS.ISS_ID = RECHARGEORDERDT.ISS_ID\r\n                                                    AND CARDSXUSERS.CD_ID = RECHARGEORDERDT.CD_ID\r\n                                                    AND CARDSXUSERS.CRD_SNR = RECHARGEORDERDT.CRD_SNR\r\n                                                INNER JOIN RECHARGEORDERMT\r\n                                                    ON RECHARGEORDERDT.ROM_TRANID = RECHARGEORDERMT.ROM_TRANID\r\n                                                    AND RECHARGEORDERDT.ROM_SEQNBR = RECHARGEORDERMT.ROM_SEQNBR\r\n                                                    AND RECHARGEORDERDT.PRV_ID = RECHARGEORDERMT.PRV_ID\r\n                                                INNER JOIN PROVIDERS \r\n                                                    ON RECHARGEORDERDT.PRV_ID = PROVIDERS.PRV_ID \r\n                                                    AND RECHARGEORDERMT.ROM_RECSTAT = 'A'\r\n                                        WHERE RECHARGEORDERDT.PRV_ID = >>PRV_ID \r\n                                                AND CARDSXUSERS.ISS_ID = >>ISS_ID\r\n                                                AND CARDSXUSERS.CD_ID = >>CD_ID\r\n                                                AND CARDSXUSERS.CRD_SNR = >>CRD_SNR\r\n                                                {0}\r\n                                        ORDER BY CARDSXUSERS.ISS_ID, CARDSXUSERS.CD_ID, CARDSXUSERS.CRD_SNR,RECHARGEORDERDT.ROM_TRANID DESC";
          /// <summary>
          /// Same query as the grid version, without the extra filter marker, so it can be used
          /// without formatting.
          /// </summary>
          public const string CONST_OrdersToCard_Async = "SELECT RECHARGEORDERMT.ROM_RECEIPTNBR, \r\n                                               RECHARGEORDERDT.ROD_AMOUNT,\r\n                                               RECHARGEORDERMT.ROM_STATUS,\r\n                                               RECHARGEORDERDT.ROD_STATUS,\r\n                                               RECHARGEORDERMT.ROM_DATE\r\n                                        FROM CARDSXUSERS \r\n                                                INNER JOIN RECHARGEORDERDT  \r\n                                                    ON CARDSXUSERS.ISS_ID = RECHARGEORDERDT.ISS_ID\r\n                                                    AND CARDSXUSERS.CD_ID = RECHARGEORDERDT.CD_ID\r\n                                                    AND CARDSXUSERS.CRD_SNR = RECHARGEORDERDT.CRD_SNR\r\n                                                INNER JOIN RECHARGEORDERMT\r\n                                                    ON RECHARGEORDERDT.ROM_TRANID = RECHARGEORDERMT.ROM_TRANID\r\n                                                    AND RECHARGEORDERDT.ROM_SEQNBR = RECHARGEORDERMT.ROM_SEQNBR\r\n                                                    AND RECHARGEORDERDT.PRV_ID = RECHARGEORDERMT.PRV_ID\r\n                                                INNER JOIN PROVIDERS \r\n                                                    ON RECHARGEORDERDT.PRV_ID = PROVIDERS.PRV_ID \r\n                                                    AND RECHARGEORDERMT.ROM_RECSTAT = 'A'\r\n                                        WHERE RECHARGEORDERDT.PRV_ID = >>PRV_ID \r\n                                                AND CARDSXUSERS.ISS_ID = >>ISS_ID\r\n                                                AND CARDSXUSERS.CD_ID = >>CD_ID\r\n                                                AND CARDSXUSERS.CRD_SNR = >>CRD_SNR\r\n                                        ORDER BY CARDSXUSERS.ISS_ID, CARDSXUSERS.CD_ID, CARDSXUSERS.CRD_SNR,RECHARGEORDERDT.ROM_TRANID DESC";
          /// <summary>
          /// Its text is the same as CONST_OrdersToCard_Async, but the two are separate literals,
          /// so an edit to one query does not reach the other; any change to the join or the
          /// columns has to be repeated in all three constants.
          /// </summary>
          private const string QUERY_OrdersToCard_Async = "SELECT RECHARGEORDERMT.ROM_RECEIPTNBR, \r\n                                               RECHARGEORDERDT.ROD_AMOUNT,\r\n                                               RECHARGEORDERMT.ROM_STATUS,\r\n                                               RECHARGEORDERDT.ROD_STATUS,\r\n                                               RECHARGEORDERMT.ROM_DATE\r\n                                        FROM CARDSXUSERS \r\n                                                INNER JOIN RECHARGEORDERDT  \r\n                                                    ON CARDSXUSERS.ISS_ID = RECHARGEORDERDT.ISS_ID\r\n                                                    AND CARDSXUSERS.CD_ID = RECHARGEORDERDT.CD_ID\r\n                                                    AND CARDSXUSERS.CRD_SNR = RECHARGEORDERDT.CRD_SNR\r\n                                                INNER JOIN RECHARGEORDERMT\r\n                                                    ON RECHARGEORDERDT.ROM_TRANID = RECHARGEORDERMT.ROM_TRANID\r\n                                                    AND RECHARGEORDERDT.ROM_SEQNBR = RECHARGEORDERMT.ROM_SEQNBR\r\n                                                    AND RECHARGEORDERDT.PRV_ID = RECHARGEORDERMT.PRV_ID\r\n                                                INNER JOIN PROVIDERS \r\n                                                    ON RECHARGEORDERDT.PRV_ID = PROVIDERS.PRV_ID \r\n                                                    AND RECHARGEORDERMT.ROM_RECSTAT = 'A'\r\n                                        WHERE RECHARGEORDERDT.PRV_ID = >>PRV_ID \r\n                                                AND CARDSXUSERS.ISS_ID = >>ISS_ID\r\n                                                AND CARDSXUSERS.CD_ID = >>CD_ID\r\n                                                AND CARDSXUSERS.CRD_SNR = >>CRD_SNR\r\n                                        ORDER BY CARDSXUSERS.ISS_ID, CARDSXUSERS.CD_ID, CARDSXUSERS.CRD_SNR,RECHARGEORDERDT.ROM_TRANID DESC";

          #endregion

          #region Properties

          /// <summary>
          /// Together with _CD_ID and _CRD_SNR, this matches the three CARDSXUSERS columns that the
          /// queries join on and filter by.
          /// </summary>
          private decimal _ISS_ID;
          private decimal _CD_ID;
          private decimal _CRD_SNR;
          /// <summary>
          /// Filled only through Build. The queries sort by ROM_TRANID but do not select it, so
          /// their rows do not carry this value.
          /// </summary>
          private decimal _ROM_TRANID;
          /// <summary>
          /// Copied as given with no range check, so zero or negative amounts are kept unchanged.
          /// </summary>
          private decimal _ROD_AMOUNT;
          /// <summary>
          /// Stored as an enum built from the first character of the status text.
          /// </summary>
          private OrderStatusType _ROM_STATUS;
          /// <summary>
          /// Matches the &gt;&gt;PRV_ID parameter, which limits the query rows to a single
          /// provider.
          /// </summary>
          private decimal _PRV_ID;
          /// <summary>
          /// Filled only through Build. PROVIDERS is joined in the queries, but no description
          /// column is selected, so a null passed to Build stays null.
          /// </summary>
          private string _PRV_DESC;
          /// <summary>
          /// 0 here can mean either a real receipt number of 0 or a database null, because Build
          /// maps both to 0.
          /// </summary>
          private decimal _ROM_RECEIPTNBR;
          /// <summary>
          /// Kept as raw text, unlike _ROM_STATUS, so a string of any length or null is accepted.
          /// </summary>
          private string _ROD_STATUS;
          /// <summary>
          /// DateTime.MinValue marks either the constructor that takes no date or a null date
          /// passed to Build.
          /// </summary>
          private DateTime _ROM_DATE;

          /// <summary>
          /// Like every other property here, the setter writes only the field and does not call
          /// BuildRow, so values set after construction are not copied into Row.
          /// </summary>
          public decimal ISS_ID
          {
               get { return _ISS_ID; }
               set { _ISS_ID = value; }
          }

          public decimal PRV_ID
          {
               get { return _PRV_ID; }
               set { _PRV_ID = value; }
          }

          public string PRV_DESC
          {
               get { return _PRV_DESC; }
               set { _PRV_DESC = value; }
          }

          public decimal CD_ID
          {
               get { return _CD_ID; }
               set { _CD_ID = value; }
          }

          public decimal CRD_SNR
          {
               get { return _CRD_SNR; }
               set { _CRD_SNR = value; }
          }

          public decimal ROM_TRANID
          {
               get { return _ROM_TRANID; }
               set { _ROM_TRANID = value; }
          }

          public decimal ROM_RECEIPTNBR
          {
               get { return _ROM_RECEIPTNBR; }
               set { _ROM_RECEIPTNBR = value; }
          }

          public decimal ROD_AMOUNT
          {
               get { return _ROD_AMOUNT; }
               set { _ROD_AMOUNT = value; }
          }

          /// <summary>
          /// The value is the character code of the status text: "A" gives the cast value 65,
          /// whether or not OrderStatusType has a named member with that value.
          /// </summary>
          public OrderStatusType ROM_STATUS
          {
               get { return _ROM_STATUS; }
               set { _ROM_STATUS = value; }
          }

          public string ROD_STATUS
          {
               get { return _ROD_STATUS; }
               set { _ROD_STATUS = value; }
          }

          public DateTime ROM_DATE
          {
               get { return _ROM_DATE; }
               set { _ROM_DATE = value; }
          }

          #endregion

          #region Constructors

          /// <summary>
          /// Used when no order date is known; the date is set to DateTime.MinValue.
          /// </summary>
          public CardXOrders(decimal pISS_ID, decimal pCD_ID, decimal pCRD_SNR, decimal pROM_TRANID, decimal pROD_AMOUNT, string pROM_STATUS, decimal pPRV_ID, string pPRV_DESC, object pROM_RECEIPTNBR, string pROD_STATUS)
          {
               // The boxed DateTime.MinValue goes through Convert.ToDateTime in Build unchanged,
               // so _ROM_DATE ends up as MinValue.
               Build(pISS_ID, pCD_ID, pCRD_SNR, pROM_TRANID, pROD_AMOUNT, pROM_STATUS, pPRV_ID, pPRV_DESC, pROM_RECEIPTNBR, DateTime.MinValue, pROD_STATUS);
          }

          /// <summary>
          /// The date parameter is an object, so a value read from a data row can be passed
          /// straight in; only null or a value that Convert.ToDateTime accepts will work.
          /// </summary>
          public CardXOrders(decimal pISS_ID, decimal pCD_ID, decimal pCRD_SNR, decimal pROM_TRANID, decimal pROD_AMOUNT, string pROM_STATUS, decimal pPRV_ID, string pPRV_DESC, object pROM_RECEIPTNBR, object pROM_DATE, string pROD_STATUS)
          {
               Build(pISS_ID, pCD_ID, pCRD_SNR, pROM_TRANID, pROD_AMOUNT, pROM_STATUS, pPRV_ID, pPRV_DESC, pROM_RECEIPTNBR, pROM_DATE, pROD_STATUS);
          }

          #endregion

          #region Custom Methods

          /// <summary>
          /// Sets every field directly from the given values and builds the backing row.
          /// </summary>
          public void Build(decimal pISS_ID, decimal pCD_ID, decimal pCRD_SNR, decimal pROM_TRANID, decimal pROD_AMOUNT, string pROM_STATUS, decimal pPRV_ID, string pPRV_DESC, object pROM_RECEIPTNBR, object pROM_DATE, string pROD_STATUS)
          {
               // Build assigns the backing fields directly instead of going through the
               // properties; because those setters are plain, the result is the same.
               _ISS_ID = pISS_ID;
               _CD_ID = pCD_ID;
               _CRD_SNR = pCRD_SNR;
               _ROM_TRANID = pROM_TRANID;
               _ROD_AMOUNT = pROD_AMOUNT;
               // The status text must be exactly one character, or Convert.ToChar throws; that
               // character's code becomes the enum value.
               _ROM_STATUS = (OrderStatusType)(Convert.ToChar(pROM_STATUS));
               // The provider id and description are stored without checking that they belong to
               // each other.
               _PRV_ID = pPRV_ID;
               _PRV_DESC = pPRV_DESC;
               // A database null receipt number is stored as 0. Any other value must convert to
               // decimal.
               _ROM_RECEIPTNBR = pROM_RECEIPTNBR == DBNull.Value ? 0 : Convert.ToDecimal(pROM_RECEIPTNBR);
               // No conversion is done here, whereas _ROM_STATUS is cast to the enum on the line
               // above.
               _ROD_STATUS = pROD_STATUS;
               // A null date gives DateTime.MinValue, while DBNull makes Convert.ToDateTime throw,
               // so callers must pass null or a real date.
               _ROM_DATE = Convert.ToDateTime(pROM_DATE);

               // The row gets nine values: the raw status text and the raw receipt argument,
               // without the order date or the detail status.
               BuildRow(Row, new object[] { pISS_ID, pCD_ID, pCRD_SNR, pROM_TRANID, pROD_AMOUNT, pROM_STATUS, pPRV_ID, pPRV_DESC, pROM_RECEIPTNBR });
          }

          #endregion

          #region Select Methods

          /// <summary>
          /// Names the query variants of this class; the enum has a single member.
          /// </summary>
          public enum SelectType
          {
               /// <summary>
               /// The member name matches the OrdersToCard_Async suffix shared by the three query
               /// constants above.
               /// </summary>
               OrdersToCard_Async
          }

          #endregion
     }
}
