using System.Windows.Controls.Primitives;

namespace CamoryUI
{
    /// <summary>
    /// A ribbon button that stays down until pressed again.
    /// </summary>
    public class RibbonToggleButton : ToggleButton
    {
    }
}
