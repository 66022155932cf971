/*
 * Registers a lookless control whose default style is looked up by its own type in the theme
 * resources.
 */
using System.Windows;
using System.Windows.Controls;

namespace Screenshots
{
    public class CustomControl1 : Control
    {
        static CustomControl1()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CustomControl1), new FrameworkPropertyMetadata(typeof(CustomControl1)));
        }
    }
}
