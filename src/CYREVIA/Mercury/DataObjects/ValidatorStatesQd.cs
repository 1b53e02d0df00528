/*
 * Supplies SQL that lists active validator states by ID and short description, sorted
 * alphabetically by that description.
 */
namespace CYREVIA.Mercury.DataObjects
{
	public static class ValidatorStatesQd
	{

		#region QueryDictionary

		#region qValidatorStates

		public static string qValidatorStates
		{
			get
			{
				// Because the text ends in ORDER BY, any extra condition must be inserted before
				// that clause rather than appended.
				return @"SELECT VS.VS_ID                     ,
                                VS.VS_SHORTDESC
                           FROM VALIDATORSTATES VS
                          WHERE VS.VS_STATUS = 'A'           
                          ORDER BY VS.VS_SHORTDESC ASC        ";
			}
		}

		#endregion

		#endregion

	}
}
