using System;

using CYREVIA.Mercury.Library.Class;

using Direction = CYREVIA.Mercury.Library.Collections.Direction;

namespace CYREVIA.Mercury.Library.Collections
{
	/// <summary>
	/// Classe de cursos de Universidades
    // OBSOLETE.
    [Obsolete("Não deve ser utilizada", true)]
	/// </summary>
	[Serializable()]
	public sealed class CoursesCollection : CollectionBase
	{
		/// <summary>
		/// Inicializa uma instância da classe <see cref="CoursesCollection"/> vazia
		/// </summary>
		public CoursesCollection () : base()
		{
		}
        /// <summary>
        /// Filter is appended right after the table name, so it must be empty or begin with WHERE;
        /// no ORDER BY is added here.
        /// </summary>
        public CoursesCollection(int Page, int NumberofRegs, string Filter)
            : base(typeof(Courses), NumberofRegs, Page, "SELECT COU_ID,COU_DESC,COU_STATUS,COU_REGDATE,COU_REGUSER FROM COURSES " + Filter)
		{
		}
	}	
}
