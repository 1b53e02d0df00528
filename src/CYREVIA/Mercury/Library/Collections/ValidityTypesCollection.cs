using System;
using CYREVIA.Mercury.Library.Class;

namespace CYREVIA.Mercury.Library.Collections {
   /// <summary>
	/// Class that defines collection
   /// </summary>   
	[Serializable()]
    [Obsolete ("Não deve ser utilizada",true)]
	public sealed class ValidityTypesCollection: CollectionBase
	{	
        /// <summary>
        /// Creates an empty validity-type collection. Any use fails to compile because the class is
        /// marked obsolete as an error.
        /// </summary>
        public ValidityTypesCollection()
			: base()
		{
            	///<summary>
            	/// It constructs a empty collection 
            	///<para>Cria uma coleção vazia</para>
            	///</summary>
            	///<parameter>
             	/// No parameters
            	///<para>Sem parametros</para>
            	///</parameter>
		}
		/// <summary>
		/// Filter is concatenated directly after the table name, so it has to start with a SQL
		/// clause or be empty. Note that the base constructor takes the record count before the
		/// page number.
		/// </summary>
		public ValidityTypesCollection(Int32 Page, Int32 NumberofRegs, String Filter) : 
			base( typeof(ValidityTypes),
			NumberofRegs,
			Page,
			"SELECT VT_ID,VT_DESC FROM VALIDITYTYPES "  + Filter)
		{
            	///<summary>
            	/// It constructs a collection according to the filter condition
            	///<para>Cria uma coleção de acordo com o filtro de condição</para>
            	///</summary> 
           		///<parameter>
            	/// Page
            	///<para>Página</para>
            	///</parameter>
            	///<parameter>
            	/// Number of regs
            	///<para>Número de registros</para>
            	///</parameter>
            	///<parameter> 
            	/// Filter
            	///<para>Filtro</para>
            	///</parameter>
		}
		
		/// <summary>
		/// The All flag produces an empty string either way, so both values return every row sorted
		/// by VT_DESC.
		/// </summary>
		public ValidityTypesCollection(bool All) : 
			base( typeof(ValidityTypes),
			     "SELECT VT_ID,VT_DESC FROM VALIDITYTYPES  " + (All ? "" : "") + " ORDER BY VT_DESC ")
		{
            	///<summary>
            	/// It constructs a collection according to the filter condition
            	///<para>Cria uma coleção de acordo com o filtro de condição</para>
            	///</summary>
            	///<parameter>
            	/// Flag used to control status of register ("ENABLED" or "DISABLED")
            	///<para>Flag para controlar o status do registro ("ENABLED" ou "DISABLED")</para>
            	///</parameter>  
		}
	}
}
