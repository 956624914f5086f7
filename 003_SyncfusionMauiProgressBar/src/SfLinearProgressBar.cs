using System.Diagnostics;
using Syncfusion.Maui.Core;

namespace Syncfusion.Maui.ProgressBar
{
    /// <summary>
    /// A straight progress bar: a track filled up to <see cref="Progress"/> (0 to 100). In the <see cref="SfStepProgressBar"/>
    /// it is the connector between two steps. A new progress value is shown by an animation over
    /// <see cref="AnimationDuration"/> milliseconds, after which <see cref="ProgressChanged"/> is raised.
    /// </summary>
    public class SfLinearProgressBar : SfView
    {
        /// <summary>
        /// Identifies the <see cref="Progress"/> bindable property.
        /// </summary>
        public static readonly BindableProperty ProgressProperty = BindableProperty.Create(nameof(Progress), typeof(double), typeof(SfLinearProgressBar), 0.0);

        /// <summary>
        /// Identifies the <see cref="ProgressFill"/> bindable property.
        /// </summary>
        public static readonly BindableProperty ProgressFillProperty = BindableProperty.Create(nameof(ProgressFill), typeof(Color), typeof(SfLinearProgressBar), Color.FromArgb("#6750A4"), propertyChanged: OnAppearanceChanged);

        /// <summary>
        /// Identifies the <see cref="TrackFill"/> bindable property.
        /// </summary>
        public static readonly BindableProperty TrackFillProperty = BindableProperty.Create(nameof(TrackFill), typeof(Brush), typeof(SfLinearProgressBar), null, propertyChanged: OnAppearanceChanged);

        const double FrameInterval = 16;
        IDispatcherTimer? animationTimer;
        double actualProgress;

        /// <summary>
        /// Initializes a new instance of the <see cref="SfLinearProgressBar"/> class.
        /// </summary>
        public SfLinearProgressBar()
        {
            DrawingOrder = DrawingOrder.BelowContent;
        }

        /// <summary>
        /// Occurs when the bar has finished showing a new progress value.
        /// </summary>
        public event EventHandler<ProgressValueEventArgs>? ProgressChanged;

        /// <summary>
        /// Gets or sets the progress, from 0 to 100.
        /// </summary>
        public double Progress
        {
            get { return (double)GetValue(ProgressProperty); }
            set { SetValue(ProgressProperty, value); }
        }

        /// <summary>
        /// Gets or sets the color of the filled part.
        /// </summary>
        public Color ProgressFill
        {
            get { return (Color)GetValue(ProgressFillProperty); }
            set { SetValue(ProgressFillProperty, value); }
        }

        /// <summary>
        /// Gets or sets the brush of the track behind the filled part.
        /// </summary>
        public Brush? TrackFill
        {
            get { return (Brush?)GetValue(TrackFillProperty); }
            set { SetValue(TrackFillProperty, value); }
        }

        /// <summary>
        /// Gets or sets how long, in milliseconds, a change of progress takes to show. Zero shows it at once.
        /// </summary>
        public double AnimationDuration { get; set; }

        /// <summary>
        /// Gets or sets the easing of the progress animation.
        /// </summary>
        public Easing AnimationEasing { get; set; } = Easing.Linear;

        /// <summary>
        /// Gets or sets a value indicating whether the bar fills from top to bottom instead of from left to right.
        /// </summary>
        internal bool IsVertical { get; set; }

        /// <inheritdoc/>
        protected override void OnDraw(ICanvas canvas, RectF dirtyRect)
        {
            var bounds = new RectF(0, 0, (float)Width, (float)Height);
            if (bounds.Width <= 0 || bounds.Height <= 0)
            {
                return;
            }

            canvas.SaveState();
            if (TrackFill != null)
            {
                canvas.SetFillPaint(TrackFill, bounds);
                canvas.FillRectangle(bounds);
            }

            var ratio = (float)(Math.Clamp(actualProgress, 0, 100) / 100);
            var filled = IsVertical
                ? new RectF(bounds.X, bounds.Y, bounds.Width, bounds.Height * ratio)
                : new RectF(bounds.X, bounds.Y, bounds.Width * ratio, bounds.Height);
            if (ProgressFill != null && ratio > 0)
            {
                canvas.FillColor = ProgressFill;
                canvas.FillRectangle(filled);
            }

            canvas.RestoreState();
        }

        static void OnAppearanceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((SfLinearProgressBar)bindable).InvalidateDrawable();
        }

        /// <inheritdoc/>
        protected override void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string? propertyName = null)
        {
            // PropertyChanged goes out first, and only then does the animation start, so listeners
            // always hear of a new progress value before it has been reached.
            base.OnPropertyChanged(propertyName);
            if (propertyName == nameof(Progress))
            {
                AnimateTo(Progress);
            }
        }

        /// <summary>
        /// Moves the shown progress to the new value over the animation duration, then raises ProgressChanged.
        /// A newer value replaces an animation still running.
        /// </summary>
        void AnimateTo(double target)
        {
            animationTimer?.Stop();
            animationTimer = null;
            if (AnimationDuration <= 0)
            {
                FinishAnimation(target);
                return;
            }

            var start = actualProgress;
            var easing = AnimationEasing ?? Easing.Linear;
            var duration = AnimationDuration;
            var clock = Stopwatch.StartNew();
            var timer = Dispatcher.CreateTimer();
            timer.Interval = TimeSpan.FromMilliseconds(FrameInterval);
            timer.IsRepeating = true;
            timer.Tick += (sender, e) =>
            {
                if (animationTimer != timer)
                {
                    return;
                }

                var time = Math.Min(1, clock.Elapsed.TotalMilliseconds / duration);
                if (time >= 1)
                {
                    timer.Stop();
                    animationTimer = null;
                    FinishAnimation(target);
                    return;
                }

                actualProgress = start + ((target - start) * easing.Ease(time));
                InvalidateDrawable();
            };
            animationTimer = timer;
            timer.Start();
        }

        void FinishAnimation(double target)
        {
            actualProgress = target;
            InvalidateDrawable();
            ProgressChanged?.Invoke(this, new ProgressValueEventArgs() { Progress = target });
        }
    }
}
