// Stand-in for the vendor's listener registration (Syncfusion.Maui.Core.Internals): AddTouchListener,
// AddGestureListener, AddKeyboardListener and their Remove*, called on a view.
// On a device MAUI's gesture recognizers feed the listeners (a PointerGestureRecognizer for the pointer
// actions, a TapGestureRecognizer for taps, and a press held 0.5 s or longer for a long press, delivered
// when it is released). InputSimulator feeds the same listeners by hand: a host or a test.
using System.Runtime.CompilerServices;

namespace Syncfusion.Maui.Core.Internals
{
    public static class ListenerExtensions
    {
        static readonly TimeSpan LongPressTime = TimeSpan.FromSeconds(0.5);

        static readonly ConditionalWeakTable<View, Listeners> table = new ConditionalWeakTable<View, Listeners>();

        public static void AddTouchListener(this View view, ITouchListener listener)
        {
            Add(Wire(view).Touch, listener);
        }

        public static void RemoveTouchListener(this View view, ITouchListener listener)
        {
            Get(view)?.Touch.Remove(listener);
        }

        public static void AddGestureListener(this View view, IGestureListener listener)
        {
            var listeners = Wire(view);
            Add(listeners.Gesture, listener);
            if (listener is ITapGestureListener && listeners.TapRecognizer == null)
            {
                listeners.TapRecognizer = new TapGestureRecognizer();
                listeners.TapRecognizer.Tapped += (sender, e) => Tap(view, e.GetPosition(view) ?? Point.Zero);
                view.GestureRecognizers.Add(listeners.TapRecognizer);
            }
        }

        public static void RemoveGestureListener(this View view, IGestureListener listener)
        {
            Get(view)?.Gesture.Remove(listener);
        }

        /// <summary>
        /// The listener is not stored anywhere, so nothing keeps it alive or calls it; the vendor's
        /// version passes key presses from the platform's keyboard to keyboard listeners where the
        /// platform has one.
        /// </summary>
        public static void AddKeyboardListener(this View view, IKeyboardListener listener)
        {
            // There are no cross-platform key events in MAUI: no key reaches the listener.
        }

        internal static Listeners? Get(View view)
        {
            return table.TryGetValue(view, out var listeners) ? listeners : null;
        }

        internal static void Touch(View view, PointerActions action, Point point)
        {
            if (Get(view) is not Listeners listeners)
            {
                return;
            }

            if (action == PointerActions.Pressed)
            {
                listeners.PressedAt = DateTime.UtcNow;
                listeners.LongPressed = false;
            }

            foreach (var listener in listeners.Touch.ToList())
            {
                listener.OnTouch(new PointerEventArgs(action, point));
            }

            if (action == PointerActions.Released && listeners.PressedAt != default)
            {
                var held = DateTime.UtcNow - listeners.PressedAt;
                listeners.PressedAt = default;
                if (held >= LongPressTime && listeners.Gesture.Any(g => g is ILongPressGestureListener))
                {
                    listeners.LongPressed = true;
                    LongPress(view, point);
                }
            }
        }

        internal static void Tap(View view, Point point)
        {
            if (Get(view) is not Listeners listeners)
            {
                return;
            }

            // The tap that ends a long press is not a tap.
            if (listeners.LongPressed)
            {
                listeners.LongPressed = false;
                return;
            }

            foreach (var listener in listeners.Gesture.OfType<ITapGestureListener>().ToList())
            {
                listener.OnTap(new TapEventArgs(point));
            }
        }

        internal static void LongPress(View view, Point point)
        {
            foreach (var listener in Get(view)?.Gesture.OfType<ILongPressGestureListener>().ToList() ?? [])
            {
                listener.OnLongPress(new LongPressEventArgs(point));
            }
        }

        static void Add<T>(List<T> list, T listener)
        {
            if (!list.Contains(listener))
            {
                list.Add(listener);
            }
        }

        static Listeners Wire(View view)
        {
            if (Get(view) is Listeners listeners)
            {
                return listeners;
            }

            listeners = table.GetValue(view, v => new Listeners());
            var pointer = new PointerGestureRecognizer();
            pointer.PointerEntered += (sender, e) => Touch(view, PointerActions.Entered, e.GetPosition(view) ?? Point.Zero);
            pointer.PointerMoved += (sender, e) => Touch(view, PointerActions.Moved, e.GetPosition(view) ?? Point.Zero);
            pointer.PointerPressed += (sender, e) => Touch(view, PointerActions.Pressed, e.GetPosition(view) ?? Point.Zero);
            pointer.PointerExited += (sender, e) => Touch(view, PointerActions.Exited, e.GetPosition(view) ?? Point.Zero);
            pointer.PointerReleased += (sender, e) => Touch(view, PointerActions.Released, e.GetPosition(view) ?? Point.Zero);
            view.GestureRecognizers.Add(pointer);
            return listeners;
        }

        internal sealed class Listeners
        {
            internal readonly List<ITouchListener> Touch = new List<ITouchListener>();

            internal readonly List<IGestureListener> Gesture = new List<IGestureListener>();

            internal TapGestureRecognizer? TapRecognizer;

            internal DateTime PressedAt;

            internal bool LongPressed;
        }
    }
}
