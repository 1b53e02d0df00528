using System;
using System.Collections;
using CYREVIA.Mercury.Library.Class;

namespace CYREVIA.Mercury.Library.Collections
{
    /// <summary>
    /// Coleção de StudentsInfo 
    /// </summary>
    [System.Obsolete("Não deve ser utilizada", true)]
    [Serializable()]
    public sealed class StudentsInfoCollection : CollectionBase
    {
        /// <summary>
        ///     Constructor not parameterized 
        /// </summary>
        public StudentsInfoCollection() : base() { }

        /// <summary>
        ///     Constructor parameterized 
        /// </summary>
        /// <param name="STU_ID">Numero do aluno a pesquisar</param>
        public StudentsInfoCollection(Decimal STU_ID)
            : base(typeof(StudentsInfo),
                "SELECT STU_ID,STUINF_SEQNBR,STUDENTSINFO.IMPFIL_ID,STUINF_DOCNBR,STUINF_BATCHNBR,STUINF_PAYMENTCODE,STUINF_STATUS,STUINF_REGDATE,STUINF_REGUSER, IMPFIL_NAME FROM STUDENTSINFO ",
                " LEFT JOIN IMP_FILES ON STUDENTSINFO.IMPFIL_ID = IMP_FILES.IMPFIL_ID" +
                " WHERE STU_ID = " + STU_ID + " and STUINF_STATUS = 'A'") { }
    }
}
