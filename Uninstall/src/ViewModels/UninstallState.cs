/*
 * Declares the uninstall progress states and the step signature taking a context, which Kill and
 * Unstall both match.
 */
namespace Uninstall.ViewModels
{
    public delegate void UninstallAction(UninstallContext context);
    public enum UninstallState
    {
        Unstart,

        Uninstalling,
        Uninstalled,
    }
}
