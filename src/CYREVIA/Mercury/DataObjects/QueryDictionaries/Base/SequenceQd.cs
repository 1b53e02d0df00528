namespace CYREVIA.Mercury.DataObjects.QueryDictionaries.Base
{
    public static class SequenceQd
    {
        /// <summary>
        /// Value of a SEQUENCES row; the caller appends the WHERE on SEQ_NAME.
        /// </summary>
        public static string qSequencesBySeqName
        {
            get
            {
                return @"SELECT SEQ_VALUE 
                           FROM SEQUENCES 
                          ";
            }
        }
    }
}
