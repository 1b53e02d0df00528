/*
 * Declares a collection of PersonnelTypesxValidatorFcts records, each joined to vehicletypes. Both
 * constructors keep only rows whose vehicle type has veht_status 'A'. The paged constructor
 * returns grouped distinct triples, while the other constructor returns full rows.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.DataBase;
using CYREVIA.Mercury.Library.Base;

namespace CYREVIA.Mercury.Library.Collections
{
    [Serializable()]    
    [Obsolete("Não deve ser utilizada",true)]
    public sealed class PersonneltypesxValidatorFctsCollection : CollectionBase
    {
        public PersonneltypesxValidatorFctsCollection() : base() { }
		
        /// <summary>
        /// Filter lands between the fixed WHERE condition and GROUP BY, so it must start with AND.
        /// Grouping on TP_ID, PRST_ID and VEHT_ID collapses duplicate triples into a single row.
        /// </summary>
        public PersonneltypesxValidatorFctsCollection(int Page, int NumberofRegs, string Filter) 
            :base(typeof(PersonnelTypesxValidatorFcts), NumberofRegs, Page, "select TP_ID,PRST_ID,prst.VEHT_ID from PERSONNELTYPESXVALIDATORFCTS prst join vehicletypes vht on prst.veht_id = vht.veht_id where vht.veht_status ='A' " + Filter + " group by TP_ID,PRST_ID,prst.VEHT_ID")
        { }
        
        /// <summary>
        /// This constructor selects seven columns, including VF_ID, VS_ID, ACT_CODE and
        /// PTVF_SORTORDER, with no grouping and no ordering.
        /// </summary>
        public PersonneltypesxValidatorFctsCollection(bool All) : base(typeof(PersonnelTypesxValidatorFcts), "SELECT TP_ID,PRST_ID,VF_ID,VS_ID,prst.VEHT_ID,ACT_CODE,PTVF_SORTORDER FROM PERSONNELTYPESXVALIDATORFCTS prst join vehicletypes vht on prst.veht_id = vht.veht_id where vht.veht_status ='A'" + (All ? " " : ""))
        { }
        
    }
}
