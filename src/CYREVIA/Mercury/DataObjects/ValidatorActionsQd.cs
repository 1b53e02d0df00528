/*
 * Supplies SQL that lists only the validator actions whose VA_STATUS is 'A', giving each one's ID
 * and description.
 */
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects
{
	#region QueryDictionary

	public static class ValidatorActionsQd
	{

		#region qValidatorAction

		public static string qValidatorAction
		{
			get
			{
				return @"SELECT VA.VA_ID                     ,
                                VA.VA_DESC
                           FROM VALIDATORACTIONS VA
                          WHERE VA.VA_STATUS = 'A'           ";
			}
		}

		#endregion

	}
	#endregion
}
