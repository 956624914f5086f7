// Platform stand-in for running the MAUI app on Linux as text: the app's main (UI) thread,
// its SynchronizationContext and MAUI's dispatcher on it, as Android's looper does.
using Microsoft.Maui.Dispatching;

namespace MauiHost.Platform;

/// <summary>
/// One thread that runs the app: every touch, every dispatched action and every continuation
/// of an awaited call made on it is queued here and run in order.
/// </summary>
public sealed class UiThread : SynchronizationContext
{
    readonly Queue<Action> queue = new();
    readonly object gate = new();
    readonly Thread thread;
    int running;
    bool stopped;
    int asyncVoids;
    long lastActivity = Environment.TickCount64;

    /// <summary>Errors that the app's code threw on this thread (Android would close the app).</summary>
    public List<Exception> Errors { get; } = new();

    public UiThread()
    {
        thread = new Thread(Loop) { IsBackground = true, Name = "MAUI main thread" };
        thread.Start();
    }

    public bool IsCurrent => Thread.CurrentThread == thread;

    /// <summary>True while an event handler written as async void has not finished.</summary>
    public bool HasOpenAsyncVoid => Volatile.Read(ref asyncVoids) > 0;

    public void Enqueue(Action action)
    {
        lock (gate)
        {
            queue.Enqueue(action);
            Monitor.Pulse(gate);
        }
    }

    /// <summary>Runs the function on this thread and waits for its result.</summary>
    public T Invoke<T>(Func<T> func)
    {
        if (IsCurrent)
        {
            return func();
        }
        var done = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
        Enqueue(() =>
        {
            try { done.SetResult(func()); }
            catch (Exception ex) { done.SetException(ex); }
        });
        return done.Task.GetAwaiter().GetResult();
    }

    public void Invoke(Action action) => Invoke(() => { action(); return 0; });

    /// <summary>
    /// Waits until the queue is empty, nothing runs, no async handler is open (or one waits for
    /// the user: <paramref name="waitsForUser"/>) and nothing new came for a short quiet time.
    /// Returns false if the app was still busy after <paramref name="limit"/>.
    /// </summary>
    public bool WaitIdle(TimeSpan limit, TimeSpan quiet, Func<bool> waitsForUser)
    {
        var end = Environment.TickCount64 + (long)limit.TotalMilliseconds;
        while (Environment.TickCount64 < end)
        {
            bool empty;
            lock (gate)
            {
                empty = queue.Count == 0 && running == 0;
            }
            if (empty && Environment.TickCount64 - Interlocked.Read(ref lastActivity) >= quiet.TotalMilliseconds
                && (!HasOpenAsyncVoid || waitsForUser()))
            {
                return true;
            }
            Thread.Sleep(10);
        }
        return false;
    }

    /// <summary>Ends the thread after what is queued.</summary>
    public void Stop() => Enqueue(() => stopped = true);

    void Loop()
    {
        SetSynchronizationContext(this);
        while (!stopped)
        {
            Action action;
            lock (gate)
            {
                while (queue.Count == 0)
                {
                    Monitor.Wait(gate);
                }
                action = queue.Dequeue();
                running = 1;
            }
            try
            {
                action();
            }
            catch (Exception ex)
            {
                Errors.Add(ex);
                Console.WriteLine("[app error] " + ex);
            }
            finally
            {
                Interlocked.Exchange(ref lastActivity, Environment.TickCount64);
                lock (gate)
                {
                    running = 0;
                }
            }
        }
    }

    public override void Post(SendOrPostCallback d, object? state) => Enqueue(() => d(state));

    public override void Send(SendOrPostCallback d, object? state) => Invoke(() => d(state));

    public override SynchronizationContext CreateCopy() => this;

    public override void OperationStarted() => Interlocked.Increment(ref asyncVoids);

    public override void OperationCompleted() => Interlocked.Decrement(ref asyncVoids);
}

/// <summary>MAUI's dispatcher for the main thread: actions go to its queue, as on Android's looper.</summary>
public sealed class UiDispatcher : IDispatcher, IDispatcherProvider
{
    readonly UiThread ui;

    public UiDispatcher(UiThread ui) => this.ui = ui;

    public bool IsDispatchRequired => !ui.IsCurrent;

    public bool Dispatch(Action action)
    {
        ui.Enqueue(action);
        return true;
    }

    public bool DispatchDelayed(TimeSpan delay, Action action)
    {
        Task.Delay(delay).ContinueWith(_ => ui.Enqueue(action), TaskScheduler.Default);
        return true;
    }

    public IDispatcherTimer CreateTimer() => new UiTimer(this);

    public IDispatcher GetForCurrentThread() => this;

    sealed class UiTimer : IDispatcherTimer
    {
        readonly UiDispatcher dispatcher;
        Timer? timer;

        public UiTimer(UiDispatcher dispatcher) => this.dispatcher = dispatcher;

        public TimeSpan Interval { get; set; }
        public bool IsRepeating { get; set; } = true;
        public bool IsRunning => timer != null;
        public event EventHandler? Tick;

        public void Start()
        {
            Stop();
            var period = IsRepeating ? Interval : Timeout.InfiniteTimeSpan;
            timer = new Timer(_ => dispatcher.Dispatch(OnTick), null, Interval, period);
        }

        public void Stop()
        {
            timer?.Dispose();
            timer = null;
        }

        void OnTick()
        {
            if (timer == null)
            {
                return;
            }
            if (!IsRepeating)
            {
                Stop();
            }
            Tick?.Invoke(this, EventArgs.Empty);
        }
    }
}
