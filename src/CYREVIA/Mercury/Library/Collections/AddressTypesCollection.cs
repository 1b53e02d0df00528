/*
 * Defines an obsolete, paged collection of address types, read from ADDRESSTYPES with a
 * caller-supplied filter clause appended to the query.
 */
namespace CYREVIA.Mercury.Library.Collections
{
	[System.Obsolete("Não deve ser utilizada", true)]
	public sealed class AddressTypesCollection : CollectionBase
	{
		public AddressTypesCollection(int Page, int NumberofRegs, string Filter) : base( typeof(Library.Class.AddressTypes), NumberofRegs, Page, "SELECT AT_ID,AT_SHORTDESC,AT_LONGDESC " +
				"FROM ADDRESSTYPES " + Filter) {}

		public AddressTypesCollection() : base() {}
	}
}
