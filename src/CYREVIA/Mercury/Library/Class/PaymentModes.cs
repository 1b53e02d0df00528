/*
 * Lists active payment modes and checks whether a payment-mode code appears in a delimited setting
 * value. ReturnComboPaymentModes runs the stored query on a database object created for each call.
 * ContainsInParameter reads the setting through Settings and compares each piece with the code.
 */
using System;

using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.DataBase;
using CYREVIA.Mercury.Globalization;

using CYREVIA.Framework.Math;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.Library.Class
{
    [Serializable]
    public static class PaymentModes
    {
        #region Strings SQL

        /// <summary>
        /// Selects the code and description of each payment mode whose status is 'A'.
        /// ReturnComboPaymentModes runs this query.
        /// </summary>
        public const string gReturnPlanClose =
                                                "SELECT\r\n" +
                                                "                                                     PM_CODE, PM_DESC\r\n" +
                                                "                                                 FROM\r\n" +
                                                "                                                     PAYMENTMODES\r\n" +
                                                "                                                 WHERE\r\n" +
                                                "                                                     PM_STATUS = 'A'";
        #endregion

        public static System.Data.DataTable ReturnComboPaymentModes()
        {
            SelectCommand qryData = new SelectCommand(gReturnPlanClose);
            return qryData.ReturnData(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
        }

        public static bool ContainsInParameter(String pPmCode, String pParameter, char pDelimiter)
        {
            // The match is exact and case-sensitive, with no trimming. For the value "DIN;CHQ" and
            // delimiter ';', the pieces are "DIN" and "CHQ", so "CHQ" matches but "chq" and " CHQ"
            // do not.
            string[] arrayParameterValues = Settings.ReturnSPValue(pParameter).Split(pDelimiter);
            for (int i = 0; i <= (arrayParameterValues.Length - 1); i++)
            {
                if (arrayParameterValues[i].ToString() == pPmCode)
                    return true;
            }

            return false;
        }
    }
}
