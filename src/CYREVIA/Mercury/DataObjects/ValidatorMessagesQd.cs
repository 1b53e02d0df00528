/*
 * Supplies SQL that lists the active validator messages, with their description, colour, LED,
 * blink, beep, comment and data-binding columns.
 */
namespace CYREVIA.Mercury.DataObjects
{
    public static class ValidatorMessagesQd
    {

        #region qList

        public static string qList
        {
            get
            {
                // Only rows with MSG_STATUS 'A' are returned. The text ends inside its WHERE
                // clause with no ORDER BY, so further AND conditions can be appended, and row
                // order is left to the database.
                return @"
                        SELECT MSG.MSG_ID,
                               MSG.MSG_DESC,
                               MSG.MSG_KIND,
                               MSG.MSG_COLOR,
                               MSG.MSG_BLINKYELLOW,
                               MSG.MSG_BLINKRED,
                               MSG.MSG_SHORTBEEP,
                               MSG.MSG_RED,
                               MSG.MSG_YELLOW,
                               MSG.MSG_GREEN,
                               MSG.MSG_LONGBEEP,
                               MSG.MSG_SETLEDS,
                               MSG.MSG_ORLEDS,
                               MSG.MSG_COMMENT,
                               MSG.MSG_BLINKGREEN,
                               MSG.MSG_STATUS,
                               MSG.MSG_REGDATE,
                               MSG.MSG_REGUSER,
                               MSG.MSG_DATABIND
                          FROM VALIDATORMESSAGES MSG
                         WHERE MSG.MSG_STATUS = 'A'
						";
            }
        }

        #endregion

    }
}
