namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.DataObjects.LineSync
{
	/// <summary>
	/// Status answer of a line-sync web service, carried by WebServiceResponse.Result.
	/// Nothing in the code reads or writes its members yet, so it declares none.
	/// </summary>
	public class GetServiceStatusResponse
	{
	}
}
