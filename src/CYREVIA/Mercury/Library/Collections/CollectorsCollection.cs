/*
 * Lists or pages COLLECTORS rows as Collectors objects through CollectionBase, but the obsolete
 * attribute has error set to true, so any reference to this type fails to compile.
 */
using System;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.Interface;
using CYREVIA.Mercury.Library.Attributes;

namespace CYREVIA.Mercury.Library.Collections
{

	[Serializable()]
[System.Obsolete("Não deve ser utilizada",true)]
public sealed class CollectorsCollection : CollectionBase
	{

	public CollectorsCollection() : base(new object[0])
	{
	}
	/// <summary>
	/// Filter is appended directly after FROM COLLECTORS, and the base receives NumberofRegs before
	/// Page.
	/// </summary>
	public CollectorsCollection(int Page,int NumberofRegs,string Filter) : base(typeof(CYREVIA.Mercury.Library.Class.Collectors),NumberofRegs,Page,new object[] {"SELECT COL_ID,COL_DESC,COL_VERSION,COL_STATUS,COL_REGDATE,COL_REGUSER FROM COLLECTORS "+ Filter})
	{}	

	public CollectorsCollection(bool All) : base(typeof(CYREVIA.Mercury.Library.Class.Collectors),new object[] {"SELECT COL_ID,COL_DESC,COL_VERSION,COL_STATUS,COL_REGDATE,COL_REGUSER FROM COLLECTORS "+All+" ORDER BY COL_DESC "})	{}	

	} 
}
