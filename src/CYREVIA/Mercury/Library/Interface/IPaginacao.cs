/*
 * Single parameterless void method, so grid filling works from the implementer's own state.
 */
namespace CYREVIA.Mercury.Library.Interface
{
    public interface IPaginacao
    {
        void PopulaGrid();
    }
}
