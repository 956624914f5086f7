// Platform stand-in for running the MAUI app on Linux as text: the typed commands that stand for the
// user's touches (tap, type, pick, row, menu, back, answer, scan) and the screen they leave.
using System.Collections;
using System.Globalization;
using System.Reflection;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using ZXing.Net.Maui.Controls;

namespace MauiHost.Platform;

public sealed partial class HostPlatform
{
    public const string Help =
        "show | tap NAME|TEXT | type NAME TEXT | pick NAME ITEM | row NAME N | row2 NAME N | menu TITLE | back | answer TEXT | scan CODE | quit";

    /// <summary>The top page as the user sees it, laid out, with the HUD and the dialog on top.</summary>
    public string Show()
    {
        Ui.Invoke(LayOut);
        WaitIdle();
        return Ui.Invoke(Text);
    }

    string Text()
    {
        var text = new Screen(Window).ToString();
        if (Hud() is { } hud)
        {
            text += "\nhud: " + hud;
        }
        if (Dialogs.Top is { } dialog)
        {
            text += "\n" + dialog;
        }
        return text;
    }

    /// <summary>The page on top (modal, navigation or Shell page).</summary>
    public Page? TopPage => Ui.Invoke(() => Screen.TopPage(Window));

    /// <summary>
    /// Runs one command, lets the app work until it is idle (or waits for the user), and returns the
    /// new screen. Throws <see cref="CommandException"/> when the command cannot be done; what the app's
    /// code throws is printed and kept in <see cref="Errors"/>, as a crash would end the app on Android.
    /// </summary>
    public string Run(string line)
    {
        line = line.Trim();
        var space = line.IndexOf(' ');
        var command = (space < 0 ? line : line[..space]).ToLowerInvariant();
        var rest = space < 0 ? "" : line[(space + 1)..].Trim();
        Action? touch = command switch
        {
            "" or "show" => null,
            "answer" => () => Reply(rest),
            "tap" => () => Tap(Find(rest)),
            "type" => () => TypeText(rest),
            "pick" => () => Pick(rest),
            "row" or "row2" => () => Row(rest, command == "row2"),
            "menu" => () => Menu(rest),
            "back" => Back,
            "scan" => () => Scan(rest),
            _ => throw new CommandException("unknown command; commands: " + Help),
        };
        if (touch != null)
        {
            Ui.Invoke(() =>
            {
                try
                {
                    touch();
                }
                catch (Exception ex) when (ex is not CommandException)
                {
                    var error = ex is TargetInvocationException { InnerException: { } inner } ? inner : ex;
                    Ui.Errors.Add(error);
                    Output.WriteLine("[app error] " + error);
                }
            });
        }
        if (navigation != null)
        {
            ((IAsyncResult)navigation).AsyncWaitHandle.WaitOne(BusyLimit);
            navigation = null;
        }
        if (!WaitIdle())
        {
            Output.WriteLine("(the app is still busy)");
        }
        return Show();
    }

    /// <summary>Answers the dialog on top (a button's text, a prompt's text or a file path); returns the new screen.</summary>
    public string Answer(string text) => Run("answer " + text);

    void Reply(string text)
    {
        var error = Dialogs.Answer(text);
        if (error != null)
        {
            throw new CommandException(error);
        }
    }

    /// <summary>Touches on the page wait until the open dialog is answered.</summary>
    void NoDialog()
    {
        if (Dialogs.Top != null)
        {
            throw new CommandException("a dialog is open: answer it first");
        }
    }

    /// <summary>An element of the top page (or a toolbar item) by x:Name, StyleId, AutomationId or shown text.</summary>
    Element Find(string key)
    {
        NoDialog();
        var screen = new Screen(Window);
        var elements = screen.Elements().ToList();
        return elements.FirstOrDefault(e => screen.NameOf(e) == key)
            ?? elements.FirstOrDefault(e => string.Equals(Screen.TextOf(e)?.Trim(), key, StringComparison.OrdinalIgnoreCase))
            ?? throw new CommandException("nothing named or showing '" + key + "' on the page");
    }

    static void Tap(Element element)
    {
        if (element is VisualElement { IsEnabled: false } || element is MenuItem { IsEnabled: false })
        {
            throw new CommandException("it is disabled");
        }
        switch (element)
        {
            case Button button:
                button.SendClicked();
                return;
            case ImageButton image:
                image.SendClicked();
                return;
            case MenuItem item:
                ((IMenuItemController)item).Activate();
                return;
            case Switch sw:
                sw.IsToggled = !sw.IsToggled;
                return;
            case CheckBox box:
                box.IsChecked = !box.IsChecked;
                return;
            case RadioButton radio:
                radio.IsChecked = true;
                return;
        }
        if (!SendTap(element, 1))
        {
            throw new CommandException("nothing happens on a tap there");
        }
    }

    /// <summary>
    /// Raises the tap gesture of the element or of the nearest parent that has one.
    /// TapGestureRecognizer.SendTapped is internal in MAUI 10: reached by reflection.
    /// </summary>
    static bool SendTap(Element? element, int taps)
    {
        var send = typeof(TapGestureRecognizer).GetMethod("SendTapped", BindingFlags.Instance | BindingFlags.NonPublic)!;
        for (; element != null; element = element.Parent)
        {
            if (element is View view)
            {
                var gestures = view.GestureRecognizers.OfType<TapGestureRecognizer>().Where(g => g.NumberOfTapsRequired == taps).ToList();
                foreach (var gesture in gestures)
                {
                    send.Invoke(gesture, new object?[] { view, null });
                }
                if (gestures.Count > 0)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>Splits "NAME REST": the longest name of an element on the page that starts the text, else the first word.</summary>
    (Element Element, string Value) Target(string text)
    {
        var words = text.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        for (int n = words.Length - 1; n >= 1; n--)
        {
            var key = string.Join(' ', words.Take(n));
            try
            {
                return (Find(key), string.Join(' ', words.Skip(n)));
            }
            catch (CommandException) when (n > 1)
            {
            }
        }
        throw new CommandException("say what: NAME and a value");
    }

    void TypeText(string text)
    {
        var (element, value) = Target(text);
        if (element is not InputView input)
        {
            throw new CommandException("not a text field");
        }
        if (!input.IsEnabled || input.IsReadOnly)
        {
            throw new CommandException("it is disabled");
        }
        input.Text = value;
    }

    void Pick(string text)
    {
        var (element, value) = Target(text);
        if (element is VisualElement { IsEnabled: false })
        {
            throw new CommandException("it is disabled");
        }
        switch (element)
        {
            case Picker picker:
                var index = picker.Items.Select(i => i.Trim()).ToList().FindIndex(i => string.Equals(i, value, StringComparison.OrdinalIgnoreCase));
                if (index < 0)
                {
                    throw new CommandException("no such item; items: " + string.Join(" | ", picker.Items));
                }
                picker.SelectedIndex = index;
                break;
            case DatePicker date:
                date.Date = DateTime.Parse(value, CultureInfo.InvariantCulture);
                break;
            case TimePicker time:
                time.Time = TimeSpan.Parse(value, CultureInfo.InvariantCulture);
                break;
            default:
                throw new CommandException("not a picker");
        }
    }

    /// <summary>Taps (or double-taps) row N of a list or grid, numbered as the screen shows them.</summary>
    void Row(string text, bool twice)
    {
        var (element, value) = Target(text);
        if (!int.TryParse(value, out var number) || number < 0)
        {
            throw new CommandException("row NAME N, with N a row's number");
        }
        var rows = Screen.Rows(element);
        if (!rows.Any(r => r.Number == number))
        {
            throw new CommandException("it has no row " + number);
        }
        var (_, item, view) = rows.First(r => r.Number == number);
        switch (element)
        {
            case var grid when Screen.GridTap(grid) is { } gridTap:
                gridTap.Invoke(grid, new object[] { number, 0, twice });
                break;
            case SelectableItemsView list when list.SelectionMode != SelectionMode.None:
                if (list.SelectionMode == SelectionMode.Multiple)
                {
                    list.SelectedItems.Add(item);
                }
                else
                {
                    list.SelectedItem = item;
                }
                break;
            case ListView listView:
                TapListRow(listView, number - 1);
                break;
            default:
                var taps = twice ? 2 : 1;
                var tappable = view == null ? null : Screen.Walk(view).FirstOrDefault(e =>
                    e is View v && v.GestureRecognizers.OfType<TapGestureRecognizer>().Any(g => g.NumberOfTapsRequired == taps));
                if (tappable == null || !SendTap(tappable, taps))
                {
                    throw new CommandException("nothing happens on a tap there");
                }
                break;
        }
    }

    static void TapListRow(ListView listView, int index)
    {
        if (!listView.IsGroupingEnabled)
        {
            listView.NotifyRowTapped(index, null);
            return;
        }
        int group = 0;
        foreach (IEnumerable items in listView.ItemsSource)
        {
            var count = items.Cast<object>().Count();
            if (index < count)
            {
                listView.NotifyRowTapped(group, index, null);
                return;
            }
            index -= count;
            group++;
        }
    }

    void Menu(string title)
    {
        NoDialog();
        var screen = new Screen(Window);
        var shell = screen.Shell ?? throw new CommandException("no flyout menu on this page");
        var item = screen.FlyoutItems().FirstOrDefault(i => string.Equals(i.Title?.Trim(), title, StringComparison.OrdinalIgnoreCase))
            ?? throw new CommandException("no menu item '" + title + "'");
        navigation = ((IShellController)shell).OnFlyoutItemSelectedAsync(item);
    }

    // The shell's navigation of the last menu touch: Run waits for it before it looks for idleness.
    Task? navigation;

    /// <summary>Android's back button: the top modal page first (closed if it does not handle it), then the window's page.</summary>
    void Back()
    {
        NoDialog();
        var modal = Window.Navigation.ModalStack;
        if (modal.Count > 0)
        {
            if (!modal[^1].SendBackButtonPressed())
            {
                _ = Window.Navigation.PopModalAsync();
            }
            return;
        }
        if (!((IWindow)Window).BackButtonClicked())
        {
            Output.WriteLine("(back leaves the app)");
        }
    }

    /// <summary>The camera of the top page's barcode reader sees the code (the reader stand-in's Detect).</summary>
    void Scan(string code)
    {
        var reader = new Screen(Window).Elements().OfType<CameraBarcodeReaderView>().FirstOrDefault()
            ?? throw new CommandException("no camera reader on the page");
        if (!reader.Detect(code))
        {
            throw new CommandException("the camera reader is not reading");
        }
    }

    /// <summary>The loading HUD's text, if the UserDialogs stand-in shows one.</summary>
    static string? Hud() => Controls.UserDialogs.Maui.UserDialogs.Instance.CurrentLoading;
}

/// <summary>A command that cannot be done on the screen as it is (nothing of that name, a dialog open...).</summary>
public sealed class CommandException : InvalidOperationException
{
    public CommandException(string message)
        : base(message)
    {
    }
}
