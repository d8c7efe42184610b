// Stand-in for MahApps.Metro.Controls (not served here): the window, menu items and display modes
// that the Gate program uses.
using System.Windows;
using System.Windows.Media;

[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]

namespace MahApps.Metro.Controls;

public class MetroWindow : Window
{
}

public enum SplitViewDisplayMode
{
    Inline,
    CompactInline,
}

public class HamburgerMenuItem
{
    public string? Label { get; set; }
    public Type? TargetPageType { get; set; }
    public object? CommandParameter { get; set; }
}

public class HamburgerMenuGlyphItem : HamburgerMenuItem
{
    public string? Glyph { get; set; }
}

public class HamburgerMenuImageItem : HamburgerMenuItem
{
    public ImageSource? Thumbnail { get; set; }
}
