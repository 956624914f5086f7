// Platform stand-in for running the MAUI app on Linux as text: the pages' alerts, action sheets and
// prompts (DisplayAlert, DisplayActionSheet, DisplayPromptAsync) and the photo picker, as dialogs that
// wait for an answer typed by the user or given by a test.
using System.Reflection;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Storage;

namespace MauiHost.Platform;

public enum DialogKind { Alert, ActionSheet, Prompt, File }

/// <summary>A dialog on screen. <see cref="Choices"/> are its buttons (a prompt and a file dialog take any text).</summary>
public sealed class Dialog
{
    internal Func<string, string?> Resolve = _ => null;

    public DialogKind Kind { get; init; }
    public string? Title { get; init; }
    public string? Message { get; init; }
    public IReadOnlyList<string> Choices { get; init; } = Array.Empty<string>();

    public override string ToString()
    {
        var head = Kind switch
        {
            DialogKind.Alert => "alert",
            DialogKind.ActionSheet => "action sheet",
            DialogKind.Prompt => "prompt",
            _ => "file",
        };
        var text = $"{head}: {Title}";
        if (!string.IsNullOrEmpty(Message))
        {
            text += " | " + Message;
        }
        return Kind switch
        {
            DialogKind.Prompt => text + $"  -> answer TEXT (or '{Choices.LastOrDefault()}' to cancel)",
            DialogKind.File => text + "  -> answer PATH (or nothing to cancel)",
            _ => text + "  -> answer " + string.Join(" | ", Choices),
        };
    }
}

/// <summary>The dialogs waiting for an answer; the newest is on top.</summary>
public sealed class Dialogs
{
    readonly List<Dialog> open = new();

    /// <summary>The dialog on top, or null.</summary>
    public Dialog? Top
    {
        get
        {
            lock (open)
            {
                return open.LastOrDefault();
            }
        }
    }

    /// <summary>Answers the dialog on top; returns an error text if there is none or the answer is not one of its buttons.</summary>
    public string? Answer(string text)
    {
        var dialog = Top;
        if (dialog == null)
        {
            return "no dialog is open";
        }
        var error = dialog.Resolve(text);
        if (error == null)
        {
            lock (open)
            {
                open.Remove(dialog);
            }
        }
        return error;
    }

    /// <summary>
    /// Puts this host behind the window's alert manager. Pages hand their DisplayAlert... calls to
    /// <c>Window.AlertManager</c> (internal <c>IAlertManager</c> in MAUI 10); without a platform handler its
    /// subscription is never made, so the window gets a proxy of that interface that opens dialogs here.
    /// </summary>
    public void Install(Window window)
    {
        var property = typeof(Window).GetProperty("AlertManager", BindingFlags.Instance | BindingFlags.NonPublic)
            ?? throw new MissingMemberException("Window.AlertManager");
        var proxy = DispatchProxy.Create(property.PropertyType, typeof(AlertManagerProxy));
        ((AlertManagerProxy)proxy).Owner = this;
        property.SetValue(window, proxy);
    }

    public Task<FileResult?> AskForFile(string title)
    {
        var result = new TaskCompletionSource<FileResult?>();
        Add(new Dialog
        {
            Kind = DialogKind.File,
            Title = title,
            Resolve = text =>
            {
                if (string.IsNullOrWhiteSpace(text))
                {
                    result.SetResult(null);
                    return null;
                }
                if (!File.Exists(text))
                {
                    return "no such file: " + text;
                }
                result.SetResult(new FileResult(Path.GetFullPath(text)));
                return null;
            },
        });
        return result.Task;
    }

    internal void Alert(AlertArguments args)
    {
        var choices = new[] { args.Accept, args.Cancel }.Where(c => !string.IsNullOrEmpty(c)).ToArray();
        Add(new Dialog
        {
            Kind = DialogKind.Alert,
            Title = args.Title,
            Message = args.Message,
            Choices = choices!,
            Resolve = text =>
            {
                if (Same(text, args.Accept))
                {
                    args.SetResult(true);
                    return null;
                }
                if (Same(text, args.Cancel))
                {
                    args.SetResult(false);
                    return null;
                }
                return "answer one of: " + string.Join(" | ", choices);
            },
        });
    }

    internal void ActionSheet(ActionSheetArguments args)
    {
        var choices = (args.Buttons ?? Enumerable.Empty<string>()).Append(args.Destruction).Append(args.Cancel)
            .Where(c => !string.IsNullOrEmpty(c)).ToArray();
        Add(new Dialog
        {
            Kind = DialogKind.ActionSheet,
            Title = args.Title,
            Choices = choices!,
            Resolve = text =>
            {
                var chosen = choices.FirstOrDefault(c => Same(text, c));
                if (chosen == null)
                {
                    return "answer one of: " + string.Join(" | ", choices);
                }
                args.SetResult(chosen);
                return null;
            },
        });
    }

    internal void Prompt(PromptArguments args)
    {
        Add(new Dialog
        {
            Kind = DialogKind.Prompt,
            Title = args.Title,
            Message = args.Message,
            Choices = new[] { args.Accept, args.Cancel },
            Resolve = text =>
            {
                args.SetResult(Same(text, args.Cancel) ? null : text);
                return null;
            },
        });
    }

    void Add(Dialog dialog)
    {
        lock (open)
        {
            open.Add(dialog);
        }
    }

    static bool Same(string text, string? choice) =>
        choice != null && string.Equals(text.Trim(), choice.Trim(), StringComparison.OrdinalIgnoreCase);
}

/// <summary>The window's alert manager: requests of the pages become dialogs.</summary>
public class AlertManagerProxy : DispatchProxy
{
    internal Dialogs Owner = null!;

    protected override object? Invoke(MethodInfo? targetMethod, object?[]? args)
    {
        switch (targetMethod?.Name)
        {
            case "RequestAlert":
                Owner.Alert((AlertArguments)args![1]!);
                break;
            case "RequestActionSheet":
                Owner.ActionSheet((ActionSheetArguments)args![1]!);
                break;
            case "RequestPrompt":
                Owner.Prompt((PromptArguments)args![1]!);
                break;
        }
        return null;
    }
}
