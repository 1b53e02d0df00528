/*
 * Single parameterless void method, so implementers must act on their own state.
 */
namespace CYREVIA.Mercury.Library.Interface
{
    public interface IControle
    {
        void SetaPaginaAtual();
    }
}
