/*
 * Contract for a startup step that reports whether it applies, then runs asynchronously.
 */
using System.Threading.Tasks;

namespace Gate.Contracts.Activation
{
    public interface IActivationHandler
    {
        bool CanHandle();

        Task HandleAsync();
    }
}
