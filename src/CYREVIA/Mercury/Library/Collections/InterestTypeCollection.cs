/*
 * Holds the two InterestType choices, code 0 with "Valor" and code 1 with "Percentual", built in
 * memory without a query. It is obsolete as a warning only, so references still compile. Its
 * explicit ICollection members throw.
 */
namespace CYREVIA.Mercury.Library.Collections
{
    using CYREVIA.Mercury.Library.Class;
    using CYREVIA.Mercury.Library.Interface;
    using System;

    [Obsolete("Não deve ser utilizada", false)]
    public class InterestTypeCollection : System.Collections.CollectionBase, ICollection
    {
        /// <summary>
        /// The list starts empty and receives the items in code order, so each item's index equals
        /// its code; for example, index 1 holds the item made from 1 and "Percentual". The code is
        /// boxed as an int, so InterestType needs a public constructor accepting an int and a
        /// string, or Activator.CreateInstance throws MissingMethodException.
        /// </summary>
        public InterestTypeCollection(bool All)
        {
            System.Collections.ArrayList list = InnerList;
            var p = new object[2];
            p[0] = 0;
            p[1] = "Valor";
            object[] args = p;
            list.Add(Activator.CreateInstance(typeof(InterestType), args));
            list = InnerList;
            p = new object[2];
            p[0] = 1;
            p[1] = "Percentual";
            args = p;
            list.Add(Activator.CreateInstance(typeof(InterestType), args));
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

        int ICollection.Count()
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }
}
