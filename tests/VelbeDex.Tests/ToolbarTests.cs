/*
 * Exercises SfToolbar without a platform: Bar builds the items, logs every event as a short string
 * and lays the toolbar out by measuring and arranging it at a given width. Tests tap or long-press
 * at toolbar coordinates through InputSimulator and compare the whole log with an expected
 * sequence, which checks both which events fire and their order. Item frames are relative to the
 * inner layout, so points are offset by its origin before they are sent.
 */
#nullable enable
using System.Collections.ObjectModel;
using MauiHost.Platform;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Syncfusion.Maui.Core.Internals;
using Syncfusion.Maui.Popup;
using Syncfusion.Maui.Toolbar;
using Xunit;

namespace VelbeDex.Tests;

/// <summary>
/// The toolbar control library (004): items laid out with the overflow in the more menu, taps and
/// selection by mode, long press; then the rules they rest on. Six 40-wide items: at 300 four fit
/// beside the more button, at 600 all do.
/// </summary>
public class ToolbarTests
{
    [Fact]
    public void Items_that_do_not_fit_go_into_the_more_menu_and_are_tapped_there()
    {
        var bar = new Bar();
        bar.LayOut(300);

        // Overflow is reported once, naming the two items that did not fit, in item order.
        Assert.Equal(["More Copy,Paste"], bar.Log);
        var views = bar.ItemViews;
        Assert.Equal(4, views.Count);
        // Each shown item ends at or before the point where the next one starts.
        Assert.All(views.Zip(views.Skip(1)), pair => Assert.True(pair.First.Frame.Right <= pair.Second.Frame.Left));
        // The last item's right edge is moved into toolbar coordinates by adding the layout's left
        // edge.
        Assert.True(bar.MoreButton.IsVisible && bar.MoreButton.Frame.Left >= bar.Layout.Frame.Left + views[^1].Frame.Right);

        bar.Tap(bar.MoreButton.Frame.Center);
        // Lays out again after the tap, before the popup's frame is read.
        bar.LayOut(300);
        var popup = bar.Toolbar.Children.OfType<SfPopup>().Single();
        Assert.True(popup.IsOpen);
        // A point 20 across and 60 down into the popup; the log shows that it lands on Paste, the
        // second overflowed item.
        bar.Tap(new Point(popup.Frame.X + 20, popup.Frame.Y + 40 + 20));

        Assert.Equal(["More Copy,Paste", "MoreButton Copy,Paste", "Tapped Paste<-none", "Selection +Paste -"], bar.Log);
        Assert.False(popup.IsOpen);
    }

    /// <summary>
    /// Single ignores a second tap on the selected item for selection, SingleDeselect unselects it,
    /// and Multiple unselects Bold while Italic stays; in each case Tapped names the item tapped
    /// before.
    /// </summary>
    [Theory]
    [InlineData(ToolbarSelectionMode.Single, new[] { 0, 1, 1 }, "Tapped Bold<-none|Selection +Bold -|Tapped Italic<-Bold|Selection +Italic -Bold|Tapped Italic<-Italic")]
    [InlineData(ToolbarSelectionMode.SingleDeselect, new[] { 0, 0 }, "Tapped Bold<-none|Selection +Bold -|Tapped Bold<-Bold|Selection + -Bold")]
    [InlineData(ToolbarSelectionMode.Multiple, new[] { 0, 1, 0 }, "Tapped Bold<-none|Selection +Bold -|Tapped Italic<-Bold|Selection +Italic -|Tapped Bold<-Italic|Selection + -Bold")]
    public void Taps_raise_Tapped_and_select_by_the_selection_mode(ToolbarSelectionMode mode, int[] taps, string expected)
    {
        var bar = new Bar(mode);
        bar.LayOut(600);

        foreach (var index in taps)
        {
            bar.Tap(bar.ItemCenter(index));
        }

        Assert.Equal(expected.Split('|'), bar.Log);
    }

    [Fact]
    public void A_long_press_raises_ItemLongPressed_and_no_tap()
    {
        var bar = new Bar();
        bar.LayOut(600);

        InputSimulator.LongPress(bar.Toolbar, bar.ItemCenter(1));

        // Only LongPressed is logged; neither Tapped nor SelectionChanged follows.
        Assert.Equal(["LongPressed Italic"], bar.Log);
    }

    [Fact]
    public void Widening_brings_the_overflowed_items_back_and_hides_the_more_button()
    {
        var bar = new Bar();
        bar.LayOut(300);
        bar.LayOut(600);

        // Widening raises MoreItemsChanged again with no items, which logs as "More ".
        Assert.Equal(["More Copy,Paste", "More "], bar.Log);
        Assert.Equal(6, bar.ItemViews.Count);
        Assert.False(bar.MoreButton.IsVisible);
    }

    [Fact]
    public void A_disabled_item_ignores_taps_and_long_presses()
    {
        var bar = new Bar();
        // Disabled before layout; neither gesture on it logs anything.
        bar.Items[1].IsEnabled = false;
        bar.LayOut(600);

        bar.Tap(bar.ItemCenter(1));
        InputSimulator.LongPress(bar.Toolbar, bar.ItemCenter(1));

        Assert.Empty(bar.Log);
    }

    [Fact]
    public void A_tap_between_items_raises_nothing()
    {
        var bar = new Bar();
        bar.LayOut(600);
        var views = bar.ItemViews;

        // The midpoint of the gap between items 0 and 1, at their vertical center, moved into
        // toolbar coordinates.
        bar.Tap(new Point(bar.Layout.Frame.X + ((views[0].Frame.Right + views[1].Frame.Left) / 2), views[0].Frame.Center.Y));

        Assert.Empty(bar.Log);
    }

    [Fact]
    public void A_tap_reports_the_pointer_entering_and_releasing_the_item()
    {
        var bar = new Bar();
        bar.Toolbar.ItemTouchInteraction += (sender, e) => bar.Log.Add($"{e.PointerActions} {e.ToolbarItem?.Name}");
        bar.LayOut(600);

        bar.Tap(bar.ItemCenter(1));

        // Entered and Released come before Tapped and SelectionChanged.
        Assert.Equal(["Entered Italic", "Released Italic", "Tapped Italic<-none", "Selection +Italic -"], bar.Log);
    }

    [Fact]
    public void Cancelling_the_more_button_tap_keeps_the_menu_closed()
    {
        var bar = new Bar();
        // Bar's own handler still logs the tap; setting Cancel keeps the popup from opening.
        bar.Toolbar.MoreButtonTapped += (sender, e) => e.Cancel = true;
        bar.LayOut(300);

        bar.Tap(bar.MoreButton.Frame.Center);

        Assert.Equal(["More Copy,Paste", "MoreButton Copy,Paste"], bar.Log);
        Assert.DoesNotContain(bar.Toolbar.Children.OfType<SfPopup>(), popup => popup.IsOpen);
    }

    [Fact]
    public void ClearSelection_unselects_the_item_in_single_mode()
    {
        var bar = new Bar();
        bar.LayOut(600);
        bar.Tap(bar.ItemCenter(0));

        bar.Toolbar.ClearSelection();
        bar.Log.Clear();
        bar.Tap(bar.ItemCenter(0));

        // After ClearSelection the same tap selects Bold again, yet Tapped still names Bold as the
        // previous item, so the previous item follows taps rather than selection.
        Assert.Equal(["Tapped Bold<-Bold", "Selection +Bold -"], bar.Log);
    }

    /// <summary>
    /// A toolbar of six items, in MoreButton mode, that logs its events.
    /// </summary>
    private sealed class Bar
    {
        public readonly SfToolbar Toolbar;

        public readonly SfToolbarItem[] Items;

        /// <summary>
        /// Every handler appends here; tests compare it whole and may clear it or add to it.
        /// </summary>
        public readonly List<string> Log = new List<string>();

        public Bar(ToolbarSelectionMode mode = ToolbarSelectionMode.Single)
        {
            // Each glyph is the first letter of the item's name.
            Items = new[] { "Bold", "Italic", "Underline", "Cut", "Copy", "Paste" }
                .Select(name => new SfToolbarItem { Name = name, Icon = new FontImageSource { Glyph = name.Substring(0, 1) } })
                .ToArray();
            Toolbar = new SfToolbar
            {
                OverflowMode = ToolbarItemOverflowMode.MoreButton,
                SelectionMode = mode,
                Items = new ObservableCollection<BaseToolbarItem>(Items),
            };
            // At width 300 this logs "More Copy,Paste".
            Toolbar.MoreItemsChanged += (sender, e) => Log.Add($"More {Names(e.ToolbarItems)}");
            Toolbar.MoreButtonTapped += (sender, e) => Log.Add($"MoreButton {Names(e.ToolbarItems)}");
            Toolbar.Tapped += (sender, e) => Log.Add($"Tapped {e.NewToolbarItem?.Name}<-{e.PreviousToolbarItem?.Name ?? "none"}");
            Toolbar.SelectionChanged += (sender, e) => Log.Add($"Selection +{Names(e.NewToolbarItems)} -{Names(e.OldToolbarItems)}");
            Toolbar.ItemLongPressed += (sender, e) => Log.Add($"LongPressed {e.ToolbarItem?.Name}");
            Toolbar.Handler = new HeadlessHandler();
        }

        /// <summary>
        /// Found by its runtime type name; the frames of the item views are relative to it.
        /// </summary>
        public Layout Layout => Toolbar.Children.OfType<Layout>().First(child => child.GetType().Name == "SfToolbarLayout");

        /// <summary>
        /// Only the items laid out in the bar, in order; overflowed items are absent, so at width
        /// 300 this holds four.
        /// </summary>
        public List<View> ItemViews => Layout.Children.OfType<View>().ToList();

        /// <summary>
        /// Single throws unless exactly one icon button child exists.
        /// </summary>
        public View MoreButton => Toolbar.Children.OfType<SfIconButton>().Single();

        /// <summary>
        /// Lays the toolbar out at a width, twice: the overflow is worked out when it gets its size.
        /// </summary>
        public void LayOut(double width)
        {
            // The height is fixed at 56 on both passes.
            for (int pass = 0; pass < 2; pass++)
            {
                ((IView)Toolbar).Measure(width, 56);
                ((IView)Toolbar).Arrange(new Rect(0, 0, width, 56));
            }
        }

        public Point ItemCenter(int index)
        {
            var view = ItemViews[index];
            // Moves the item's center from layout to toolbar coordinates.
            return new Point(Layout.Frame.X + view.Frame.Center.X, Layout.Frame.Y + view.Frame.Center.Y);
        }

        public void Tap(Point point)
        {
            InputSimulator.Tap(Toolbar, point);
        }

        private static string Names<T>(IEnumerable<T>? items)
        {
            // A null list gives an empty string, and entries that are not SfToolbarItem are
            // skipped.
            return string.Join(",", items?.OfType<SfToolbarItem>().Select(item => item.Name) ?? []);
        }
    }
}
