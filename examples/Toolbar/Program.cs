// An example of the toolbar control library (004_SyncfusionMauiToolbar): it builds a toolbar of six
// items, lays it out 300 wide so that the last items overflow into the more button, taps an item, taps
// the more button and an item in its menu, and prints what happened.
using System.Collections.ObjectModel;
using MauiHost.Platform;
using Syncfusion.Maui.Core.Internals;
using Syncfusion.Maui.Popup;
using Syncfusion.Maui.Toolbar;

var names = new[] { "Bold", "Italic", "Underline", "Cut", "Copy", "Paste" };
var toolbar = new SfToolbar
{
    OverflowMode = ToolbarItemOverflowMode.MoreButton,
    Items = new ObservableCollection<BaseToolbarItem>(names.Select(name => new SfToolbarItem
    {
        Name = name,
        ToolTipText = name,
        Icon = new FontImageSource { Glyph = name.Substring(0, 1) },
    })),
};

toolbar.MoreItemsChanged += (sender, e) => Console.WriteLine($"More items changed: {Names(e.ToolbarItems)}");
toolbar.Tapped += (sender, e) => Console.WriteLine($"Tapped {e.NewToolbarItem?.Name} (selected before: {e.PreviousToolbarItem?.Name ?? "none"})");
toolbar.SelectionChanged += (sender, e) => Console.WriteLine($"Selection changed: +[{Names(e.NewToolbarItems)}] -[{Names(e.OldToolbarItems)}]");
toolbar.MoreButtonTapped += (sender, e) => Console.WriteLine($"More button tapped, menu: {Names(e.ToolbarItems)}");

// There is no platform here: HeadlessHandler stands in for one, so the toolbar builds its views.
toolbar.Handler = new HeadlessHandler();
LayOut();

var layout = toolbar.Children.OfType<Layout>().First(child => child.GetType().Name == "SfToolbarLayout");
var itemViews = layout.Children.OfType<View>().ToList();
var moreButton = toolbar.Children.OfType<SfIconButton>().First();
Console.WriteLine($"Laid out at {toolbar.Width} x {toolbar.Height}: {itemViews.Count} items in the bar at x = {string.Join(", ", itemViews.Select(v => layout.Frame.X + v.Frame.X))}, the more button at x = {moreButton.Frame.X}");

var italic = itemViews[1];
Console.WriteLine("Tap the second item:");
InputSimulator.Tap(toolbar, new Point(layout.Frame.X + italic.Frame.Center.X, italic.Frame.Center.Y));

Console.WriteLine("Tap the more button:");
InputSimulator.Tap(toolbar, moreButton.Frame.Center);
LayOut();
var popup = toolbar.Children.OfType<SfPopup>().Single();
Console.WriteLine($"Menu open: {popup.IsOpen}, at {popup.Frame}");

Console.WriteLine("Tap its first row:");
InputSimulator.Tap(toolbar, new Point(popup.Frame.X + 20, popup.Frame.Y + 20));
Console.WriteLine($"Menu open: {popup.IsOpen}");

void LayOut()
{
    // The overflow is worked out when the toolbar gets its size, so a second pass places the more button.
    for (int pass = 0; pass < 2; pass++)
    {
        ((IView)toolbar).Measure(300, 56);
        ((IView)toolbar).Arrange(new Rect(0, 0, 300, 56));
    }
}

static string Names<T>(IEnumerable<T>? items) => string.Join(", ", items?.OfType<SfToolbarItem>().Select(item => item.Name) ?? []);
