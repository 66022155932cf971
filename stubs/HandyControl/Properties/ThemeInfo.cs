// Stand-in for HandyControl (not served): the stand-in controls' default templates live in this
// assembly's Themes/Generic.xaml.
using System.Windows;

[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
