/*
 * Base class giving models a PropertyChanged event and a helper that raises it only when there are
 * subscribers.
 */
using System.ComponentModel;


namespace VelbeDex;

public class ModelObject : INotifyPropertyChanged
{
    public event PropertyChangedEventHandler PropertyChanged;

    protected void RaisePropertyChanged(string name)
    {
        if (PropertyChanged != null)
        {
            PropertyChanged(this, new PropertyChangedEventArgs(name));
        }
    }
}
