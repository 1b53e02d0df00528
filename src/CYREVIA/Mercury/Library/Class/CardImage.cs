/*
 * Loads one card image row for a card, joined with its card design and, when one exists, its card
 * type, and exposes the values as read-only objects and settable fields. The card's issuer,
 * design, serial number and user select the row through CARDSXUSERS. The two constructors differ
 * only in where the query runs: on a database from DataBase.Instance or on a Transaction the
 * caller supplies.
 */
using System;
using System.Data.OleDb;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Framework.DataBase;
using ItemType = CYREVIA.Framework.DataBase.ItemType;

namespace CYREVIA.Mercury.Library.Class
{
    [Serializable]
    public sealed class CardImage : Base.Object
    {
        #region Private Fields
        /// <summary>
        /// Related objects built from the same joined row; type stays null when the image has no
        /// matching card type row.
        /// </summary>
        private CardType type = null;
        private CardDesign design = null;
        private Card card = null;

        private decimal _CI_ID;
        private StatusType _CI_STATUS;
        private DateTime _CI_REGDATE;
        private string _CI_REGUSER;

        /// <summary>
        /// CI_PROTOCOLNBR as text, or an empty string when that column is null.
        /// </summary>
        private string protocol;
        #endregion

        #region Query To Return All Card DataRow
        /// <summary>
        /// The inner join on CARDSXUSERS needs a link with the same CI_ID and USR_ID. The left join
        /// keeps images whose CTY_ID has no CARDTYPES row and leaves the card type columns null.
        /// </summary>
        private const string QUERYCARDIMAGEINTERN = @"
                                                    SELECT      CARDIMAGES.*, 
                                                                cardtypes.*, 
                                                                carddesign.* 
                                                      FROM      CARDIMAGES  
			                                    INNER JOIN      carddesign 
                                                        ON      (CARDIMAGES.cd_id   = carddesign.cd_id) 
			                                    INNER JOIN       CARDSXUSERS 
                                                        ON      (CARDIMAGES.CI_ID   = CARDSXUSERS.CI_ID 
                                                       AND      CARDIMAGES.USR_ID   = CARDSXUSERS.USR_ID) 
			                               LEFT OUTER JOIN      CARDTYPES 
                                                        ON      (CARDIMAGES.CTY_ID  = CARDTYPES.CTY_ID) 
			                                         WHERE      CARDSXUSERS.ISS_ID  = >>ISS_ID 
                                                       AND      CARDSXUSERS.CD_ID   = >>CD_ID
			                                           AND      CARDSXUSERS.CRD_SNR = >>CRD_SNR 
                                                       AND      CARDSXUSERS.USR_ID  = >>USR_ID";
        #endregion

        #region Construction
        /// <summary>
        /// Reads pCard's issuer, design, serial number and user to select the row, so all of them
        /// must be set; the row becomes Row and the fields are copied from it.
        /// </summary>
        internal CardImage(Card pCard)
        {
            SelectCommand objCommand = new SelectCommand(QUERYCARDIMAGEINTERN);

            objCommand.Fields.Add("ISS_ID", pCard.Issuer.ISS_ID, ItemType.Number);
            objCommand.Fields.Add("CD_ID", pCard.Design.CD_ID, ItemType.Number);
            objCommand.Fields.Add("CRD_SNR", pCard.CRD_SNR, ItemType.Number);
            objCommand.Fields.Add("USR_ID", pCard.USR_ID, ItemType.Number);

            this.Row = objCommand.ReturnDataRow(DataBase.Instance.CreateDatabase());

            _CI_ID = Convert.ToDecimal(Row["CI_ID"]);
            // The status character is converted to the enum by its character code, so 'A' gives
            // the StatusType whose underlying value is 65.
            _CI_STATUS = (StatusType)Convert.ToChar(Row["CI_STATUS"]);
            _CI_REGDATE = Convert.ToDateTime(Row["CI_REGDATE"]);
            _CI_REGUSER = Row["CI_REGUSER"].ToString();

            card = pCard;

            // Uses the two-value CardDesign constructor with columns from this row, so no further
            // query runs and only the design's id and description are set.
            design = new CardDesign(Convert.ToDecimal(Row["CD_ID"]), Row["CD_DESC"].ToString());

            protocol = (Row["CI_PROTOCOLNBR"] is System.DBNull) ? String.Empty : Row["CI_PROTOCOLNBR"].ToString();

            //Caso exista algum problema no cadastro deste registro e ele seja recuperado
            //via leitura no cartão este registro pode não existir então é passado nulo
            if (Row["CTY_SECTORQTY"] != DBNull.Value && Row["CTY_SECTORQTY"] != null)
            {
                type = new CardType(Convert.ToDecimal(Row["CTY_ID"]), Convert.ToDecimal(Row["CTY_SECTORQTY"]), Convert.ToDecimal(Row["CTY_BLOCKSIZE"]), Convert.ToDecimal(Row["CTY_BLOCKSPERSECTOR"]), Row["CTY_DESC"].ToString());
            }
        }

        /// <summary>
        /// Follows the same steps as the internal constructor, but the query runs on pTransaction
        /// instead of on a database from DataBase.Instance.
        /// </summary>
        public CardImage(Card pCard, Transaction pTransaction)
        {
            SelectCommand objCommand = new SelectCommand(QUERYCARDIMAGEINTERN);

            objCommand.Fields.Add("ISS_ID", pCard.Issuer.ISS_ID, ItemType.Number);
            objCommand.Fields.Add("CD_ID", pCard.Design.CD_ID, ItemType.Number);
            objCommand.Fields.Add("CRD_SNR", pCard.CRD_SNR, ItemType.Number);
            objCommand.Fields.Add("USR_ID", pCard.USR_ID, ItemType.Number);

            this.Row = objCommand.ReturnDataRow(pTransaction);

            _CI_ID = Convert.ToDecimal(Row["CI_ID"]);
            _CI_STATUS = (StatusType)Convert.ToChar(Row["CI_STATUS"]);
            _CI_REGDATE = Convert.ToDateTime(Row["CI_REGDATE"]);
            _CI_REGUSER = Row["CI_REGUSER"].ToString();

            card = pCard;

            design = new CardDesign(Convert.ToDecimal(Row["CD_ID"]), Row["CD_DESC"].ToString());

            protocol = (Row["CI_PROTOCOLNBR"] is System.DBNull) ? String.Empty : Row["CI_PROTOCOLNBR"].ToString();

            // As in the internal constructor, a card image whose card type row is missing leaves
            // type null. CTY_ID is the image's own column, so the test is on a CARDTYPES column.
            if (Row["CTY_SECTORQTY"] != DBNull.Value && Row["CTY_SECTORQTY"] != null)
            {
                type = new CardType(Convert.ToDecimal(Row["CTY_ID"]), Convert.ToDecimal(Row["CTY_SECTORQTY"]), Convert.ToDecimal(Row["CTY_BLOCKSIZE"]), Convert.ToDecimal(Row["CTY_BLOCKSPERSECTOR"]), Row["CTY_DESC"].ToString());
            }
        }
        #endregion

        #region Public Properties
        public Card Card
        {
            get { return card; }
        }

        public string Protocol
        {
            get { return protocol; }
        }

        /// <summary>
        /// Null when the image's card type row was missing.
        /// </summary>
        public CardType Type
        {
            get { return type; }
        }

        public CardDesign Design
        {
            get { return design; }
        }

        /// <summary>
        /// The CI_* setters change only this object; nothing in this class writes them back to the
        /// database.
        /// </summary>
        public decimal CI_ID
        {
            get { return _CI_ID; }
            set { _CI_ID = value; }
        }

        public StatusType CI_STATUS
        {
            get { return _CI_STATUS; }
            set { _CI_STATUS = value; }
        }

        public DateTime CI_REGDATE
        {
            get { return _CI_REGDATE; }
            set { _CI_REGDATE = value; }
        }

        public string CI_REGUSER
        {
            get { return _CI_REGUSER; }
            set { _CI_REGUSER = value; }
        }
        #endregion
    }
}
