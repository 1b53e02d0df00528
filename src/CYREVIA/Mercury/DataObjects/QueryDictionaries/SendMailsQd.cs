/*
 * Returns the latest SMA_REGDATE among SENDMAILS rows with the given recipient and subject. MAX
 * yields a single row, and its value is null when no mail matches.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class SendMailsQd
    {
        public static string qGetSendMails
        {
            get
            {
                string sql;

                return sql =
                    @"
                        SELECT MAX(SMA_REGDATE)
                          FROM SENDMAILS
                         WHERE SMA_TO      = >>SMA_TO
                           AND SMA_SUBJECT = >>SMA_SUBJECT
						";
            }
        }
    }
}
