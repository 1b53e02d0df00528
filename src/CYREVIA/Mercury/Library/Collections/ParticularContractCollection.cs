/*
 * Holds two ParticularContractType options, codes 0 and 1, each with a fixed Portuguese label,
 * created in memory rather than read from a table. It is obsolete as a warning only, so references
 * still compile. Its explicit ICollection members throw, so the items are read through the
 * inherited list.
 */
namespace CYREVIA.Mercury.Library.Collections
{
    using CYREVIA.Mercury.Library.Class;
    using CYREVIA.Mercury.Library.Interface;
    using System;

    [Obsolete("Não deve ser utilizada", false)]
    public class ParticularContractCollection : System.Collections.CollectionBase, ICollection
    {
        /// <summary>
        /// Items are added in code order, so the index equals the code; for example, index 0 holds
        /// the item built from 0 and the "Incluir" label. Activator.CreateInstance needs a public
        /// ParticularContractType constructor taking an int and a string and throws
        /// MissingMethodException otherwise.
        /// </summary>
        public ParticularContractCollection(bool All)
        {
            System.Collections.ArrayList list = InnerList;
            var p = new object[2];
            p[0] = 0;
            p[1] = "Incluir valores de multa no arquivo de Remessa";
            object[] args = p;
            list.Add(Activator.CreateInstance(typeof(ParticularContractType), args));
            list = InnerList;
            p = new object[2];
            p[0] = 1;
            p[1] = "Excluir valores de multa no arquivo de Remessa";
            args = p;
            list.Add(Activator.CreateInstance(typeof(ParticularContractType), args));
        }

        /// <summary>
        /// These explicit members are reached only through an ICollection reference, and none of
        /// them reads or changes the list.
        /// </summary>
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
