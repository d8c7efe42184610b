// Stand-in for MahApps.Metro's HamburgerMenu (not served here): a pane of items beside the content.
// The pane shows nothing (Inline, closed), the glyph column only (CompactInline, closed) or glyphs
// and labels (open); a click on one of its own items selects it and then runs ItemCommand.
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace MahApps.Metro.Controls;

public class HamburgerMenu : ContentControl
{
    public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(nameof(ItemsSource), typeof(IEnumerable), typeof(HamburgerMenu));
    public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register(nameof(SelectedItem), typeof(object), typeof(HamburgerMenu), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
    public static readonly DependencyProperty ItemCommandProperty = DependencyProperty.Register(nameof(ItemCommand), typeof(ICommand), typeof(HamburgerMenu));
    public static readonly DependencyProperty ItemTemplateSelectorProperty = DependencyProperty.Register(nameof(ItemTemplateSelector), typeof(DataTemplateSelector), typeof(HamburgerMenu));
    public static readonly DependencyProperty DisplayModeProperty = DependencyProperty.Register(nameof(DisplayMode), typeof(SplitViewDisplayMode), typeof(HamburgerMenu), new PropertyMetadata(SplitViewDisplayMode.Inline, OnPaneChanged));
    public static readonly DependencyProperty IsPaneOpenProperty = DependencyProperty.Register(nameof(IsPaneOpen), typeof(bool), typeof(HamburgerMenu), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnPaneChanged));
    public static readonly DependencyProperty CompactPaneLengthProperty = DependencyProperty.Register(nameof(CompactPaneLength), typeof(double), typeof(HamburgerMenu), new PropertyMetadata(48.0, OnPaneChanged));
    public static readonly DependencyProperty OpenPaneLengthProperty = DependencyProperty.Register(nameof(OpenPaneLength), typeof(double), typeof(HamburgerMenu), new PropertyMetadata(240.0, OnPaneChanged));
    private static readonly DependencyPropertyKey PaneWidthKey = DependencyProperty.RegisterReadOnly(nameof(PaneWidth), typeof(double), typeof(HamburgerMenu), new PropertyMetadata(0.0));

    static HamburgerMenu()
    {
        DefaultStyleKeyProperty.OverrideMetadata(typeof(HamburgerMenu), new FrameworkPropertyMetadata(typeof(HamburgerMenu)));
    }

    public HamburgerMenu()
    {
        AddHandler(MouseLeftButtonUpEvent, new MouseButtonEventHandler(OnItemClick), true);
    }

    public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
    public object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }
    public ICommand ItemCommand { get => (ICommand)GetValue(ItemCommandProperty); set => SetValue(ItemCommandProperty, value); }
    public DataTemplateSelector ItemTemplateSelector { get => (DataTemplateSelector)GetValue(ItemTemplateSelectorProperty); set => SetValue(ItemTemplateSelectorProperty, value); }
    public SplitViewDisplayMode DisplayMode { get => (SplitViewDisplayMode)GetValue(DisplayModeProperty); set => SetValue(DisplayModeProperty, value); }
    public bool IsPaneOpen { get => (bool)GetValue(IsPaneOpenProperty); set => SetValue(IsPaneOpenProperty, value); }
    public double CompactPaneLength { get => (double)GetValue(CompactPaneLengthProperty); set => SetValue(CompactPaneLengthProperty, value); }
    public double OpenPaneLength { get => (double)GetValue(OpenPaneLengthProperty); set => SetValue(OpenPaneLengthProperty, value); }

    /// <summary>The pane's width for the current display mode and open state; the template binds it.</summary>
    public double PaneWidth => (double)GetValue(PaneWidthKey.DependencyProperty);

    private static void OnPaneChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var menu = (HamburgerMenu)d;
        menu.SetValue(PaneWidthKey, menu.IsPaneOpen ? menu.OpenPaneLength
            : menu.DisplayMode == SplitViewDisplayMode.CompactInline ? menu.CompactPaneLength : 0.0);
    }

    /// <summary>
    /// In MahApps.Metro a click on an item also raises the menu's ItemClick event. This stub raises
    /// no event; it only sets SelectedItem and runs ItemCommand with the item's DataContext.
    /// </summary>
    private void OnItemClick(object sender, MouseButtonEventArgs e)
    {
        for (var element = e.OriginalSource as DependencyObject; element != null && element != this; element = VisualTreeHelper.GetParent(element))
        {
            if (element is ListBoxItem item && ItemsControl.ItemsControlFromItemContainer(item)?.TemplatedParent == this)
            {
                SelectedItem = item.DataContext;
                if (ItemCommand?.CanExecute(item.DataContext) == true) ItemCommand.Execute(item.DataContext);
                return;
            }
        }
    }
}
