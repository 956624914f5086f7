/*
 * Tests SfStepProgressBar on a UiThread each test owns. Bar builds the bar from items, and Show
 * lays it out at a width of 360. The tests then read the items' statuses, the children's frames
 * and the connector progress. Each step is a child Layout with its labels and, except for the last
 * step, a linear progress bar that connects it to the next.
 */
using System.Collections.ObjectModel;
using MauiHost.Platform;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Graphics;
using Syncfusion.Maui.ProgressBar;
using Xunit;

namespace VelbeDex.Tests;

/// <summary>
/// The step progress bar (003) that frmAvanceAcad shows: steps built and placed from the items, statuses
/// from ActiveStepIndex and ActiveStepProgressValue, and its events. There is no platform, so the tests
/// install the host's main thread and its dispatcher, drive measure and arrange on it themselves and then
/// let it run what the bar dispatched.
/// </summary>
public class StepProgressBarTests : IDisposable
{
    /// <summary>
    /// One UI thread per test instance, stopped in Dispose, so queued work can't spill into the
    /// next test.
    /// </summary>
    readonly UiThread _ui = new();

    public StepProgressBarTests()
    {
        // Replaces the process-wide dispatcher provider. Tests don't run in parallel, so the
        // replacement holds for this test.
        DispatcherProvider.SetCurrent(new UiDispatcher(_ui));
    }

    public void Dispose() => _ui.Stop();

    /// <summary>
    /// Items are titled Semestre 1 to Semestre n, all with the same track size.
    /// </summary>
    static ObservableCollection<StepProgressBarItem> Items(int count) =>
        new(Enumerable.Range(1, count).Select(i => new StepProgressBarItem { PrimaryText = "Semestre " + i, ProgressTrackSize = 10 }));

    /// <summary>
    /// An activeStepIndex of -1 leaves no step active. A zero animation duration lets connector
    /// progress be read once the queue is idle.
    /// </summary>
    SfStepProgressBar Bar(ObservableCollection<StepProgressBarItem> items, int activeStepIndex = -1, double activeStepProgressValue = 100)
    {
        return new SfStepProgressBar
        {
            ItemsSource = items,
            ActiveStepIndex = activeStepIndex,
            ActiveStepProgressValue = activeStepProgressValue,
            ProgressAnimationDuration = 0,
        };
    }

    // What the platform does for a page that shows the bar: measure, arrange, then the queued work.
    Size Show(SfStepProgressBar bar)
    {
        var size = _ui.Invoke(() =>
        {
            // Height is unbounded, so the measured height is what the steps need. Arranging at
            // that height gives each step its frame.
            var measured = bar.CrossPlatformMeasure(360, double.PositiveInfinity);
            bar.CrossPlatformArrange(new Rect(0, 0, 360, measured.Height));
            return measured;
        });
        // Fails if the queue isn't idle within five seconds or if anything is listed in
        // _ui.Errors.
        Assert.True(_ui.WaitIdle(TimeSpan.FromSeconds(5), TimeSpan.Zero, () => false));
        Assert.Empty(_ui.Errors);
        return size;
    }

    /// <summary>
    /// Single throws for the last step, which has no connector.
    /// </summary>
    static SfLinearProgressBar ConnectorAfter(SfStepProgressBar bar, int step) =>
        ((Layout)bar.Children[step]).OfType<SfLinearProgressBar>().Single();

    [Fact]
    public void Steps_are_laid_out_one_under_another_from_the_items()
    {
        var items = Items(4);
        // Only the second item gets secondary text, which appears as a second label.
        items[1].SecondaryText = "Aprobadas:7";
        var bar = Bar(items);

        var size = Show(bar);

        Assert.Equal(4, bar.Children.Count);
        var frames = bar.Children.Select(c => c.Frame).ToList();
        Assert.Equal(0, frames[0].Y);
        // Each step starts where the previous one ends, to six decimal places.
        for (int i = 1; i < frames.Count; i++)
            Assert.Equal(frames[i - 1].Bottom, frames[i].Y, 6);
        // The measured height equals the bottom of the last step.
        Assert.Equal(frames[^1].Bottom, size.Height, 6);
        Assert.All(frames, f => Assert.True(f.Width > 0 && f.Height > 0));

        var texts = bar.Children.Select(c => ((Layout)c).OfType<Label>().Select(l => l.Text).ToList()).ToList();
        Assert.Equal(new[] { "Semestre 1" }, texts[0]);
        Assert.Equal(new[] { "Semestre 2", "Aprobadas:7" }, texts[1]);
        // Four steps give three connectors; the last step has none.
        Assert.Equal(3, bar.Children.Count(c => ((Layout)c).OfType<SfLinearProgressBar>().Any()));
        Assert.Empty(((Layout)bar.Children[3]).OfType<SfLinearProgressBar>());
    }

    [Theory]
    [InlineData(50, StepStatus.InProgress)]
    [InlineData(100, StepStatus.Completed)]
    [InlineData(0, StepStatus.NotStarted)]
    public void Active_step_and_its_progress_give_each_step_its_status(double progress, StepStatus activeStatus)
    {
        var items = Items(4);
        var bar = Bar(items, activeStepIndex: 1, activeStepProgressValue: progress);

        Show(bar);

        // With step 1 active, step 0 is completed and steps 2 and 3 are not started. The active
        // step follows its progress: 50 is in progress, 100 completed, 0 not started.
        Assert.Equal(new[] { StepStatus.Completed, activeStatus, StepStatus.NotStarted, StepStatus.NotStarted },
            items.Select(i => i.Status));
        // The connector into the active step carries its progress, and the connector leaving it
        // stays at 0.
        Assert.Equal(progress, ConnectorAfter(bar, 0).Progress);
        Assert.Equal(0, ConnectorAfter(bar, 1).Progress);
    }

    [Fact]
    public void Tapping_a_step_raises_StepTapped_with_its_item()
    {
        var items = Items(3);
        var bar = Bar(items);
        Show(bar);
        var tapped = new List<(object Sender, StepProgressBarItem Item)>();
        bar.StepTapped += (s, e) => tapped.Add((s, e.StepItem));

        var step = (View)bar.Children[2];
        // Runs the tap recognizer's command directly, as a tap on the third step would.
        step.GestureRecognizers.OfType<TapGestureRecognizer>().Single().Command.Execute(null);

        Assert.Equal(new[] { ((object)bar, items[2]) }, tapped);
    }

    [Theory]
    [InlineData(140, 100, StepStatus.Completed)]
    [InlineData(-5, 0, StepStatus.NotStarted)]
    public void Active_step_progress_is_clamped_to_0_and_100(double progress, double shown, StepStatus activeStatus)
    {
        var items = Items(3);
        var bar = Bar(items, activeStepIndex: 1, activeStepProgressValue: progress);

        Show(bar);

        // 140 shows as 100 and -5 as 0, and the status follows the clamped value.
        Assert.Equal(shown, ConnectorAfter(bar, 0).Progress);
        Assert.Equal(activeStatus, items[1].Status);
    }

    [Fact]
    public void Each_status_change_raises_StepStatusChanged_once_with_old_and_new_status()
    {
        var items = Items(3);
        var bar = Bar(items, activeStepIndex: 1, activeStepProgressValue: 50);
        var changes = new List<(int Step, StepStatus Old, StepStatus New)>();
        // IndexOf maps the event's item back to its step number.
        bar.StepStatusChanged += (s, e) => changes.Add((items.IndexOf(e.StepItem), e.OldStatus, e.NewStatus));

        Show(bar);

        // Step 2 stays NotStarted, so it raises nothing, and each changed step is reported once.
        Assert.Equal(new[]
        {
            (0, StepStatus.NotStarted, StepStatus.Completed),
            (1, StepStatus.NotStarted, StepStatus.InProgress),
        }, changes);
    }

    [Fact]
    public void Steps_without_an_active_step_stay_not_started_and_connectors_empty()
    {
        var items = Items(3);
        var bar = Bar(items);

        Show(bar);

        Assert.All(items, i => Assert.Equal(StepStatus.NotStarted, i.Status));
        Assert.Equal(0, ConnectorAfter(bar, 0).Progress);
    }

    [Fact]
    public void Steps_before_the_active_one_are_completed()
    {
        var items = Items(5);
        var bar = Bar(items, activeStepIndex: 3, activeStepProgressValue: 50);

        Show(bar);

        // With index 3 active at 50, steps 0 to 2 are completed, step 3 is in progress and step 4
        // is not started.
        Assert.Equal(new[] { StepStatus.Completed, StepStatus.Completed, StepStatus.Completed, StepStatus.InProgress, StepStatus.NotStarted },
            items.Select(i => i.Status));
    }
}
