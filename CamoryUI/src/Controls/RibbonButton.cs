using System.Windows.Controls;

namespace CamoryUI
{
    /// <summary>
    /// A ribbon button.
    /// </summary>
    public class RibbonButton : Button
    {
    }
}
