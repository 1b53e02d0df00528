/*
 * Supplies SQL that lists only the validator conditions whose VC_STATUS is 'A', giving ID and
 * description. Because the text ends inside its WHERE clause, further AND filters can be appended.
 */
namespace CYREVIA.Mercury.DataObjects
{
    #region QueryDictionary

    public static class ValidatorConditionsQd
    {

        #region qValidatorCond

        public static string qValidatorCond
        {
            get
            {
                return @"SELECT VC.VC_ID                        ,
                                VC.VC_DESC
                           FROM VALIDATORCONDITIONS VC
                          WHERE VC.VC_STATUS = 'A'              ";
            }
        }

        #endregion

    }
    #endregion
}
