// Stand-in for MaterialDesignThemes' XAML namespace mapping: maps MaterialDesignThemes.Wpf to its XAML namespace.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://materialdesigninxaml.net/winfx/xaml/themes", "MaterialDesignThemes.Wpf")]
