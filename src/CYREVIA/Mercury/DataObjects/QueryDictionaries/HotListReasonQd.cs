namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    /// <summary>
    /// Query Dictionary - HotListReason
    /// 
    /// Mantém centralizado todas as queries da tabela HOTLISTREASON
    /// 
    /// </summary>
    public static partial class HotListReasonQd
    {
        #region qHotListReasonByExtcode
        /// <summary>
        /// Seleciona as informações de determinado extcode 
        /// </summary>
        public static string qHotListReasonByExtcode
        {
            get
            {
                // Filters on HLR_EXTCODE alone, so rows of any HLR_STATUS are returned, and a
                // repeated extcode returns one row per match.
                return @"
                        SELECT HLR_EXTCODE, 
                               HLR_EXTACTION, 
                               HLR_ID, 
                               HLR_DESC, 
                               HLR_TYPE, 
                               HLR_ACTION, 
                               HLR_STATUS, 
                               HLR_REGDATE, 
                               HLR_REGUSER 
                        FROM   HOTLISTREASON 
                        WHERE  HLR_EXTCODE = >>HLR_EXTCODE
						";
            }
        }
        #endregion
    }
}
