/*
 * Carries the ten values of one recharge order detail line: nine decimal identifiers and amounts,
 * plus a text description. All are set once by the constructor and stay writable through public
 * properties. The class does no validation or computation of its own.
 */
namespace CYREVIA.Mercury.DataObjects
{
    public class SessionRechargeOrderDt
    {
        private decimal _IssId;

        public decimal IssId
        {
            get { return _IssId; }
            set { _IssId = value; }
        }

        private decimal _CdId;

        public decimal CdId
        {
            get { return _CdId; }
            set { _CdId = value; }
        }

        private decimal _CrdSnr;

        public decimal CrdSnr
        {
            get { return _CrdSnr; }
            set { _CrdSnr = value; }
        }

        private decimal _AppId;

        public decimal AppId
        {
            get { return _AppId; }
            set { _AppId = value; }
        }

        private decimal _AppIssId;

        public decimal AppIssId
        {
            get { return _AppIssId; }
            set { _AppIssId = value; }
        }

        /// <summary>
        /// RechargeValue is a decimal like the identifiers, so amounts keep exact decimal precision
        /// instead of binary floating point.
        /// </summary>
        private decimal _RechargeValue;

        public decimal RechargeValue
        {
            get { return _RechargeValue; }
            set { _RechargeValue = value; }
        }

        private decimal _WpdId;

        public decimal WpdId
        {
            get { return _WpdId; }
            set { _WpdId = value; }
        }

        private string _ItemDesc;

        public string ItemDesc
        {
            get { return _ItemDesc; }
            set { _ItemDesc = value; }
        }

        private decimal _PrvId;

        public decimal PrvId
        {
            get { return _PrvId; }
            set { _PrvId = value; }
        }

        private decimal _UsrId;

        public decimal UsrId
        {
            get { return _UsrId; }
            set { _UsrId = value; }
        }

        /// <summary>
        /// Nine of the ten parameters are decimal, so arguments passed in the wrong order still
        /// compile; callers must follow this exact sequence, with pItemDesc as the eighth argument.
        /// No value is checked, so a null description or a zero identifier is stored unchanged.
        /// </summary>
        public SessionRechargeOrderDt(decimal pIssId, decimal pCdId, decimal pCrdSnr, decimal pAppId, decimal pAppIssId,
            decimal pRechargeValue, decimal pWpdId, string pItemDesc, decimal pPrvId, decimal pUsrId)
        {
            IssId = pIssId;
            CdId = pCdId;
            CrdSnr = pCrdSnr;
            AppId = pAppId;
            AppIssId = pAppIssId;
            RechargeValue = pRechargeValue;
            WpdId = pWpdId;
            ItemDesc = pItemDesc;
            PrvId = pPrvId;
            UsrId = pUsrId;
        }
    }
}
