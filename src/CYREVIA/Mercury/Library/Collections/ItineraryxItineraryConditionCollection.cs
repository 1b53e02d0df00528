using System;

namespace CYREVIA.Mercury.Library.Collections
{
    /// <summary>
    /// Coleção de ItineraryxItineraryCondition. Only the parameter type of the obsolete
    /// Itinerary.Add/Update overloads; like the other legacy collections it must not be used.
    /// </summary>
    [Obsolete("Não deve ser utilizada", true)]
    [Serializable()]
    public sealed class ItineraryxItineraryConditionCollection : CollectionBase
    {
        /// <summary>
        ///     Constructor not parameterized 
        /// </summary>
        public ItineraryxItineraryConditionCollection() : base() { }
    }
}
