/*
 * Holds step progress bar items in an observable collection that reports changes, adding no
 * behaviour of its own.
 */
using System.Collections.ObjectModel;
using Syncfusion.Maui.ProgressBar;

namespace VelbeDex.Views.Notas
{
    public class CustomStepProgressBarItemCollection : ObservableCollection<StepProgressBarItem>
    {
        public CustomStepProgressBarItemCollection()
        {

        }
    }
}
