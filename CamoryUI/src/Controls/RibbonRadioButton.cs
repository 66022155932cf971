using System.Windows.Controls;

namespace CamoryUI
{
    /// <summary>
    /// A ribbon button that is one choice of a group.
    /// </summary>
    public class RibbonRadioButton : RadioButton
    {
    }
}
