/*
 * Holds one requested card line of a session card order as plain settable values, with no checks
 * or behaviour of its own. SessionCardOrderMt creates these in Add, finds them by WpdId, sums
 * their CardValue and joins their RiId across its list.
 */
namespace CYREVIA.Mercury.DataObjects
{
    public class SessionCardOrderDt
    {
        /// <summary>
        /// WpdId is the value SessionCardOrderMt.SearchItem matches on, so SessionCardOrderMt.Add
        /// refuses a second line with the same WpdId.
        /// </summary>
        private decimal _WpdId;
        private decimal _RiId;
        private decimal _IssId;
        private decimal _AppId;
        private decimal _CdId;
        private decimal _CrdSnr;
        private decimal _UtId;
        private decimal _CteId;
        /// <summary>
        /// SessionCardOrderMt.CardValue sums this over all lines; for example, lines worth 10 and
        /// 15.5 give 25.5.
        /// </summary>
        private decimal _CardValue;
        /// <summary>
        /// When SessionCardOrderMt.Add builds the line, this holds the item description followed by
        /// the short description in parentheses, so "Card" and "ST" give "Card (ST)".
        /// </summary>
        private string _ItemDesc;
        private bool _SecondCard;
        private bool _InactivateCard;
        private decimal _HlrId;

        public decimal WpdId
        {
            get { return _WpdId; }
            set { _WpdId = value; }
        }

        public decimal RiId
        {
            get { return _RiId; }
            set { _RiId = value; }
        }

        public decimal IssId
        {
            get { return _IssId; }
            set { _IssId = value; }
        }

        public decimal AppId
        {
            get { return _AppId; }
            set { _AppId = value; }
        }

        public decimal CdId
        {
            get { return _CdId; }
            set { _CdId = value; }
        }

        public decimal CrdSnr
        {
            get { return _CrdSnr; }
            set { _CrdSnr = value; }
        }

        public decimal UtId
        {
            get { return _UtId; }
            set { _UtId = value; }
        }

        public decimal CteId
        {
            get { return _CteId; }
            set { _CteId = value; }
        }

        public decimal CardValue
        {
            get { return _CardValue; }
            set { _CardValue = value; }
        }

        public string ItemDesc
        {
            get { return _ItemDesc; }
            set { _ItemDesc = value; }
        }

        public bool SecondCard
        {
            get { return _SecondCard; }
            set { _SecondCard = value; }
        }

        public bool InactivateCard
        {
            get { return _InactivateCard; }
            set { _InactivateCard = value; }
        }

        public decimal HlrId
        {
            get { return _HlrId; }
            set { _HlrId = value; }
        }

        /// <summary>
        /// Each argument is copied into its property in order and nothing is checked, so zero or
        /// null values are stored as given.
        /// </summary>
        public SessionCardOrderDt(decimal pWpdId, decimal pRiId, decimal pIssId, decimal pAppId, decimal pCdId,
            decimal pCrdSnr, decimal pUtId, decimal pCteId, decimal pCardValue, string pItemDesc, bool pSecondCard,
            bool pInactivateCard, decimal pHlrId)
        {
            WpdId = pWpdId;
            RiId = pRiId;
            IssId = pIssId;
            AppId = pAppId;
            CdId = pCdId;
            CrdSnr = pCrdSnr;
            UtId = pUtId;
            CteId = pCteId;
            CardValue = pCardValue;
            ItemDesc = pItemDesc;
            SecondCard = pSecondCard;
            InactivateCard = pInactivateCard;
            HlrId = pHlrId;
        }
    }
}
