/*
 * Declares a single Initialize step that takes an untyped argument.
 */
namespace DALVIZO.AppDesigner.Core.Interfaces
{
    public interface IInitialize
    {
        void Initialize(object arg);
    }
}
