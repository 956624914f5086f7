// Platform stand-in for running the MAUI app on Linux as text: a handler for views that have no platform
// view, which measures and arranges layouts through MAUI's cross-platform layout code.
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace MauiHost.Platform;

/// <summary>
/// Stands in for a platform's handler: it gives every view under its view a handler and measures and
/// arranges layouts through MAUI's cross-platform layout code; other views take their requested size.
/// </summary>
public sealed class HeadlessHandler : IViewHandler
{
    public IView? VirtualView { get; private set; }

    IElement? IElementHandler.VirtualView => VirtualView;

    public object? PlatformView => null;

    public object? ContainerView => null;

    public bool HasContainer { get; set; }

    public IMauiContext? MauiContext { get; private set; }

    public void SetMauiContext(IMauiContext mauiContext) => MauiContext = mauiContext;

    public void SetVirtualView(IElement view) => VirtualView = (IView)view;

    public void UpdateValue(string property)
    {
    }

    public void Invoke(string command, object? args = null)
    {
        if (VirtualView != null)
        {
            Attach(VirtualView);
        }
    }

    public void DisconnectHandler() => VirtualView = null;

    public Size GetDesiredSize(double widthConstraint, double heightConstraint)
    {
        var view = VirtualView!;
        Attach(view);
        var size = view is ICrossPlatformLayout layout ? layout.CrossPlatformMeasure(widthConstraint, heightConstraint) : Size.Zero;
        return new Size(view.Width >= 0 ? view.Width : size.Width, view.Height >= 0 ? view.Height : size.Height);
    }

    public void PlatformArrange(Rect frame)
    {
        if (VirtualView is ICrossPlatformLayout layout)
        {
            layout.CrossPlatformArrange(new Rect(Point.Zero, frame.Size));
        }
    }

    static void Attach(IView view)
    {
        foreach (var child in ((IVisualTreeElement)view).GetVisualChildren().OfType<VisualElement>())
        {
            if (child.Handler == null)
            {
                child.Handler = new HeadlessHandler();
                Attach(child);
            }
        }
    }
}
