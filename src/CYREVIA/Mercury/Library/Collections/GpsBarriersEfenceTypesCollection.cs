/*
 * Builds a fixed in-memory list of seven GpsBarriersEfenceTypes items, each made from a one-letter
 * code and a label, with no query. The class derives from System.Collections.CollectionBase and
 * also implements the library ICollection. Every paging, sorting, filtering and count member of
 * that interface throws, so the items are read through the inherited list members such as the
 * indexer, enumeration and the Count property.
 */
namespace CYREVIA.Mercury.Library.Collections
{
    using CYREVIA.Mercury.Library.Class;
    using CYREVIA.Mercury.Library.Interface;
    using System;

    public class GpsBarriersEfenceTypesCollection : System.Collections.CollectionBase, ICollection
    {
        /// <summary>
        /// Items are added in a fixed order, so index 0 holds "I", index 6 holds "C", and the
        /// inherited Count property reports 7. Adding through InnerList skips the OnInsert and
        /// OnValidate hooks of CollectionBase. Activator.CreateInstance needs a public constructor
        /// accepting two strings and throws MissingMethodException if none fits.
        /// </summary>
        public GpsBarriersEfenceTypesCollection(bool All)
        {
            base.InnerList.Add(Activator.CreateInstance(typeof(GpsBarriersEfenceTypes), new object[] { "I", "Inicio" }));
            base.InnerList.Add(Activator.CreateInstance(typeof(GpsBarriersEfenceTypes), new object[] { "F", "Final" }));
            base.InnerList.Add(Activator.CreateInstance(typeof(GpsBarriersEfenceTypes), new object[] { "P", "Ponto" }));
            base.InnerList.Add(Activator.CreateInstance(typeof(GpsBarriersEfenceTypes), new object[] { "G", "Garagem" }));
            base.InnerList.Add(Activator.CreateInstance(typeof(GpsBarriersEfenceTypes), new object[] { "D", "Desconto" }));
            base.InnerList.Add(Activator.CreateInstance(typeof(GpsBarriersEfenceTypes), new object[] { "S", "Suspenso" }));
            base.InnerList.Add(Activator.CreateInstance(typeof(GpsBarriersEfenceTypes), new object[] { "C", "Comercial" }));
        }

        string ICollection.Paginacao(int RegistrosPorPagina, int Pagina)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        void ICollection.Ordenacao(string Coluna, Direction ordenacao)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        void ICollection.Filtro(string Filtro)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// This explicit member is distinct from CollectionBase.Count and is reached only through
        /// an ICollection reference.
        /// </summary>
        int ICollection.Count()
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }
}
