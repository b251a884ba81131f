/*
 * Declares a single Configure step that takes an untyped argument.
 */
namespace DALVIZO.AppDesigner.Core.Interfaces
{
    public interface IConfigure
    {
        void Configure(object arg);
    }
}
