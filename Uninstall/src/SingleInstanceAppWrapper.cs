/*
 * Visual Basic application base set to single-instance, so a later launch raises
 * StartupNextInstance in the running process instead of Startup.
 */
using Microsoft.VisualBasic.ApplicationServices;

namespace Uninstall
{
    public class SingleInstanceAppWrapper : WindowsFormsApplicationBase
    {
        public SingleInstanceAppWrapper()
        {
            IsSingleInstance = true;
        }
    }
}
