using System;
using System.Collections;


using CYREVIA.Mercury.Library.Class;
using CYREVIA.Mercury.Library.Interface;

using Direction = CYREVIA.Mercury.Library.Collections.Direction;

namespace CYREVIA.Mercury.Library.Collections
{
    /// <summary>
    /// Classe base de coleções dos tipos de RPS por Fornecedor 
    /// OBSOLETE.
    // NÃO É USADA.
    [Obsolete("Não deve ser utilizada", true)]
    /// </summary>
    [Serializable()]
    public class ProviderDocumentsExceptionsCollection : CollectionBase
    {
        /// <summary>
        /// Construtor de classe da coleção
        /// </summary>
        /// <param name="page">Página inicial</param>
        /// <param name="NumberOfRegs">Número de registros a serem retornados</param>
        /// <param name="Filter">Filtro de campos</param>
        public ProviderDocumentsExceptionsCollection(int page, int NumberOfRegs, string Filter)
            : base(typeof(ProviderDocumentsExceptions), NumberOfRegs, page, @"SELECT PDE_ID, DT_ID, PDE_DOCUMENT, 
                                        PDE_REGDATE, PDE_REGUSER, PDE_STATUS
                                FROM PROVIDERDOCUMENTSEXCEPTIONS " + Filter + " ORDER BY PDE_ID")
        {	}
    }
}
