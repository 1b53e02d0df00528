namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.DataObjects.LineSync
{
	/// <summary>
	/// One detail line of a line-sync web service operation (WebServiceOperation.Details).
	/// Nothing in the code reads or writes its members yet, so it declares none.
	/// </summary>
	public class WebServiceDetail
	{
	}
}
