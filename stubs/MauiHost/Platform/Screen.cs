// Platform stand-in for running the MAUI app on Linux as text: what the screen shows, read from the
// top page's visual tree (the app has no platform views here), and the named elements on it.
using System.Collections;
using System.Reflection;
using System.Text;
using Microsoft.Maui.Controls;
using Syncfusion.Maui.ProgressBar;
using ZXing.Net.Maui.Controls;

namespace MauiHost.Platform;

/// <summary>The top page of a window and its elements, as text.</summary>
public sealed class Screen
{
    const int MaxRows = 100;

    readonly Window window;
    readonly Dictionary<object, string> fieldNames = new(ReferenceEqualityComparer.Instance);

    public Screen(Window window)
    {
        this.window = window;
        Page = TopPage(window);
        if (Page != null)
        {
            CollectFieldNames(Page);
        }
    }

    /// <summary>The page on top: the last modal page, else the current page of the window's page.</summary>
    public Page? Page { get; }

    /// <summary>The Shell of the window, when the top page is inside it (not modal).</summary>
    public Shell? Shell => window.Navigation.ModalStack.Count == 0 ? Inner(window.Page).OfType<Shell>().FirstOrDefault() : null;

    public static Page? TopPage(Window window)
    {
        var modal = window.Navigation.ModalStack;
        return Inner(modal.Count > 0 ? modal[^1] : window.Page).LastOrDefault();
    }

    /// <summary>A page and the pages it shows, outermost first (Shell, navigation, flyout and tabbed pages).</summary>
    public static IEnumerable<Page> Inner(Page? page)
    {
        while (page != null)
        {
            yield return page;
            page = page switch
            {
                Shell shell => shell.CurrentPage,
                NavigationPage navigation => navigation.CurrentPage,
                FlyoutPage flyout => flyout.Detail,
                TabbedPage tabbed => tabbed.CurrentPage,
                _ => null,
            };
        }
    }

    /// <summary>The name the app gave an element: x:Name (its field), StyleId or AutomationId.</summary>
    public string? NameOf(Element element) =>
        fieldNames.TryGetValue(element, out var name) ? name
        : !string.IsNullOrEmpty(element.StyleId) ? element.StyleId
        : element.AutomationId;

    /// <summary>Every element on the page, depth first (visible ones only), with the toolbar items.</summary>
    public IEnumerable<Element> Elements()
    {
        if (Page == null)
        {
            yield break;
        }
        foreach (var item in ToolbarItems())
        {
            yield return item;
        }
        foreach (var element in Walk(Page))
        {
            yield return element;
        }
    }

    public IEnumerable<ToolbarItem> ToolbarItems()
    {
        var pages = window.Navigation.ModalStack.Count > 0 ? new[] { Page! } : Inner(window.Page).ToArray();
        return pages.SelectMany(p => p.ToolbarItems).Distinct();
    }

    /// <summary>The flyout items that the user can see: visible items and their sections when shown as several items.</summary>
    public IEnumerable<BaseShellItem> FlyoutItems()
    {
        if (Shell == null)
        {
            yield break;
        }
        foreach (var item in Shell.Items)
        {
            // an item whose only contents are hidden (IsVisible="False" on its ShellContent) is not listed either
            if (!item.IsVisible || !item.FlyoutItemIsVisible ||
                (item.Items.Count > 0 && item.Items.All(s => !s.IsVisible || s.Items.All(c => !c.IsVisible))))
            {
                continue;
            }
            if (item is FlyoutItem && item.FlyoutDisplayOptions == FlyoutDisplayOptions.AsMultipleItems)
            {
                foreach (var section in item.Items.Where(s => s.IsVisible && s.FlyoutItemIsVisible))
                {
                    yield return section;
                }
            }
            else if (item is not TabBar)
            {
                yield return item;
            }
        }
    }

    /// <summary>
    /// An element and its visible descendants, depth first. Lists made from templates (CollectionView,
    /// ListView) have no views of their rows; rows of laid-out lists are walked when <paramref name="intoRows"/>.
    /// </summary>
    public static IEnumerable<Element> Walk(Element element, bool intoRows = true)
    {
        if (element is VisualElement { IsVisible: false })
        {
            yield break;
        }
        yield return element;
        if (element is ItemsView or ListView or SfStepProgressBar || (!intoRows && IsList(element)))
        {
            yield break;
        }
        foreach (var child in Children(element))
        {
            foreach (var inner in Walk(child, intoRows))
            {
                yield return inner;
            }
        }
    }

    static IEnumerable<Element> Children(Element element) => element switch
    {
        ContentPage page => page.Content == null ? Array.Empty<Element>() : new Element[] { page.Content },
        Microsoft.Maui.Controls.Page => Array.Empty<Element>(),
        _ => ((IVisualTreeElement)element).GetVisualChildren().OfType<Element>(),
    };

    /// <summary>A list or grid: its rows are shown numbered and tapped with <c>row</c>.</summary>
    public static bool IsList(Element element) =>
        element is ItemsView or ListView || GridTap(element) != null
        || (element is Layout layout && BindableLayout.GetItemsSource(layout) != null);

    /// <summary>The vendor grid stand-in's tap: <c>TapRow(int rowIndex, int columnIndex, bool doubleTap)</c>.</summary>
    public static MethodInfo? GridTap(Element element) =>
        element.GetType().GetMethod("TapRow", new[] { typeof(int), typeof(int), typeof(bool) });

    /// <summary>
    /// The rows of a list or grid, numbered as <c>row</c> takes them: from 1, except in the grid, whose
    /// rows are the children of its first vertical stack, numbered as laid out (0 is the header row).
    /// CollectionView and ListView rows are made from the item template for each item.
    /// </summary>
    public static IReadOnlyList<(int Number, object? Item, Element? View)> Rows(Element list)
    {
        var rows = new List<(int, object?, Element?)>();
        switch (list)
        {
            case ItemsView items:
                foreach (var item in Flatten(items.ItemsSource, items is GroupableItemsView { IsGrouped: true }))
                {
                    rows.Add((rows.Count + 1, item, Realize(items.ItemTemplate, item, items)));
                }
                break;
            case ListView listView:
                foreach (var item in Flatten(listView.ItemsSource, listView.IsGroupingEnabled))
                {
                    rows.Add((rows.Count + 1, item, Realize(listView.ItemTemplate, item, listView)));
                }
                break;
            case Layout layout when BindableLayout.GetItemsSource(layout) != null:
                foreach (var child in layout.Children.OfType<Element>())
                {
                    rows.Add((rows.Count + 1, child.BindingContext, child));
                }
                break;
            default:
                var stack = Walk(list).Skip(1).OfType<VerticalStackLayout>().FirstOrDefault();
                foreach (var child in stack?.Children.OfType<Element>() ?? Enumerable.Empty<Element>())
                {
                    rows.Add((rows.Count, child.BindingContext, child));
                }
                break;
        }
        return rows;
    }

    static IEnumerable<object?> Flatten(IEnumerable? source, bool grouped)
    {
        foreach (var item in source ?? Array.Empty<object>())
        {
            if (grouped && item is IEnumerable group and not string)
            {
                foreach (var inner in group)
                {
                    yield return inner;
                }
            }
            else
            {
                yield return item;
            }
        }
    }

    static Element? Realize(DataTemplate? template, object? item, BindableObject container)
    {
        if (template is DataTemplateSelector selector)
        {
            template = selector.SelectTemplate(item, container);
        }
        if (template?.CreateContent() is not Element view)
        {
            return null;
        }
        view.BindingContext = item;
        if (container is Element parent)
        {
            view.Parent = parent;
        }
        return view;
    }

    /// <summary>The screen as text.</summary>
    public override string ToString()
    {
        var text = new StringBuilder();
        if (Page == null)
        {
            return "(no page)";
        }
        var modal = window.Navigation.ModalStack.Count;
        text.Append("== ").Append(Page.Title).Append(" [").Append(Page.GetType().Name).Append(']');
        if (modal > 0)
        {
            text.Append(" (modal ").Append(modal).Append(')');
        }
        text.AppendLine();
        var toolbar = ToolbarItems().Select(t => t.Text).ToList();
        if (toolbar.Count > 0)
        {
            text.Append("toolbar: ").AppendLine(string.Join(" | ", toolbar));
        }
        var flyout = FlyoutItems().Select(f => f.Title).ToList();
        if (flyout.Count > 0)
        {
            text.Append("menu: ").AppendLine(string.Join(" | ", flyout));
        }
        foreach (var element in Walk(Page, intoRows: false).Skip(1))
        {
            var line = Describe(element);
            if (line != null)
            {
                text.Append("  ").AppendLine(line);
            }
            if (IsList(element))
            {
                AppendRows(text, element);
            }
        }
        return text.ToString().TrimEnd();
    }

    void AppendRows(StringBuilder text, Element list)
    {
        var rows = Rows(list);
        if (rows.Count == 0 && list is ItemsView { EmptyView: string empty })
        {
            text.Append("    (").Append(empty).AppendLine(")");
        }
        foreach (var (number, item, view) in rows.Take(MaxRows))
        {
            text.Append("    [").Append(number).Append("] ").AppendLine(view == null ? item?.ToString() : RowText(view));
        }
        if (rows.Count > MaxRows)
        {
            text.Append("    ... ").Append(rows.Count - MaxRows).AppendLine(" more rows");
        }
    }

    /// <summary>A row's texts on one line.</summary>
    public static string RowText(Element view) => view switch
    {
        TextCell cell => string.Join(" | ", new[] { cell.Text, cell.Detail }.Where(t => !string.IsNullOrEmpty(t))),
        ViewCell cell => cell.View == null ? "" : RowText(cell.View),
        _ => string.Join(" | ", Walk(view).Select(TextOf).Where(t => !string.IsNullOrEmpty(t))),
    };

    /// <summary>The text an element shows (the text the user would read or tap).</summary>
    public static string? TextOf(Element element) => element switch
    {
        Label label => label.FormattedText != null ? string.Concat(label.FormattedText.Spans.Select(s => s.Text)) : label.Text,
        Button button => button.Text,
        RadioButton radio => radio.Content?.ToString(),
        InputView input => input.Text,
        Picker picker => picker.SelectedIndex >= 0 && picker.SelectedIndex < picker.Items.Count ? picker.Items[picker.SelectedIndex] : null,
        ToolbarItem item => item.Text,
        BaseShellItem item => item.Title,
        _ => null,
    };

    string? Describe(Element element)
    {
        var name = NameOf(element);
        string Head(string kind) => name == null ? kind : kind + " " + name;
        string state = element is VisualElement { IsEnabled: false } ? " (disabled)" : "";
        string tap = element is View view && view.GestureRecognizers.OfType<TapGestureRecognizer>().Any() ? " (tap)" : "";
        return element switch
        {
            Label label => Head("label") + ": " + TextOf(label) + tap,
            Button button => Head("button") + ": " + button.Text + state,
            ImageButton => Head("imagebutton") + state,
            Entry entry => Head("entry") + ": " + (entry.IsPassword ? new string('*', entry.Text?.Length ?? 0) : entry.Text)
                + (string.IsNullOrEmpty(entry.Placeholder) ? "" : " (" + entry.Placeholder + ")") + state,
            InputView input => Head(input.GetType().Name.ToLowerInvariant()) + ": " + input.Text + state,
            Picker picker => Head("picker") + ": " + TextOf(picker) + " [" + string.Join(" | ", picker.Items) + "]" + state,
            Switch sw => Head("switch") + ": " + (sw.IsToggled ? "on" : "off") + state,
            CheckBox box => Head("checkbox") + ": " + (box.IsChecked ? "on" : "off") + state,
            RadioButton radio => Head("radio") + ": " + TextOf(radio) + (radio.IsChecked ? " (on)" : " (off)") + state,
            DatePicker date => Head("date") + ": " + date.Date?.ToString("yyyy-MM-dd") + state,
            TimePicker time => Head("time") + ": " + time.Time?.ToString(@"hh\:mm") + state,
            ActivityIndicator { IsRunning: true } => Head("busy"),
            ProgressBar bar => Head("progress") + ": " + bar.Progress.ToString("0.##"),
            BarcodeGeneratorView code => Head("qr") + ": " + code.Value,
            SfStepProgressBar steps => Head("steps") + ":" + string.Concat(((IEnumerable?)steps.ItemsSource ?? Array.Empty<object>())
                .OfType<StepProgressBarItem>().Select(i => "\n    " + string.Join(" | ", new[] { i.Status.ToString(), i.PrimaryText, i.SecondaryText }.Where(t => !string.IsNullOrEmpty(t))))),
            _ when IsList(element) => Head(GridTap(element) != null ? "grid" : "list") + ":",
            View other when tap != "" || (name != null && other.GetType().Assembly != typeof(View).Assembly) => Head(other.GetType().Name) + tap,
            _ => null,
        };
    }

    /// <summary>
    /// x:Name gives the page (or a view of the app made of XAML) a field for the element: read the
    /// fields of the app's own classes.
    /// </summary>
    void CollectFieldNames(Element root)
    {
        var app = Application.Current?.GetType().Assembly;
        foreach (var element in Walk(root))
        {
            for (var type = element.GetType(); type != null && type.Assembly == app; type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.GetValue(element) is Element value && !fieldNames.ContainsKey(value) && !field.Name.Contains('<'))
                    {
                        fieldNames[value] = field.Name;
                    }
                }
            }
        }
    }
}
