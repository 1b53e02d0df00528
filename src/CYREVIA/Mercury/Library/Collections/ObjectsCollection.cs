using System;
using System.Collections;

namespace CYREVIA.Mercury.Library.Collections
{
	/// <summary>
	/// Coleção de Objects
	/// </summary>
    [Serializable]
    [Obsolete("Não deve ser utilizada", true)]
    public sealed class ObjectsCollection : CollectionBase
	{
        /// <summary>
		/// Construtor vazio
		/// </summary>
		public ObjectsCollection() : base(new object[0])
		{
		}

		/// <summary>
		/// Construtor por página
		/// </summary>
		/// <param name="Page">Página desejada</param>
		/// <param name="NumberofRegs">Número de registros</param>
		/// <param name="Filter">Filtro - string formatada do tipo "WHERE STATUS = 'E'"</param>
		public ObjectsCollection(int Page, int NumberofRegs, string Filter) : base(typeof(Class.Objects), NumberofRegs, Page, new object[]{"SELECT OBJ_ID,DT_ID,OTM_ID,OT_ID,OBJ_DESC,OBJ_NAME,OBJ_FIELDNAME,OBJ_STATUS,OBJ_REGDATE,OBJ_REGUSER FROM OBJECTS " + Filter})
		{
		}

		/// <summary>
		/// Construtor por página
		/// </summary>
		/// <param name="All">bool true - todos os registros, false - somente ativos</param>
		public ObjectsCollection(bool All) : base(typeof(Class.Objects), new object[]{"SELECT OBJ_ID,DT_ID,OTM_ID,OT_ID,OBJ_DESC,OBJ_NAME,OBJ_FIELDNAME,OBJ_STATUS,OBJ_REGDATE,OBJ_REGUSER FROM OBJECTS   " + (All ? " " : "WHERE OBJ_STATUS = 'A'")})
		{
		}
	}
}
