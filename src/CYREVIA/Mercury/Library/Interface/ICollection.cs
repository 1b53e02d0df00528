/*
 * Contract for counting, filtering, sorting by column and Direction, and returning one page as a
 * string.
 */
namespace CYREVIA.Mercury.Library.Interface
{
    using CYREVIA.Mercury.Library.Collections;

    public interface ICollection
    {
        int Count();
        string Paginacao(int RegistrosPorPagina, int Pagina);

        void Filtro(string Filtro);
        void Ordenacao(string Coluna, Direction ordenacao);
    }
}
