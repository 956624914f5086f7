/*
 * Base class that raises PropertyChanged with a given property name so bound views refresh.
 */
using System.ComponentModel;

namespace VelbeDex
{
	public class NotificationObject:INotifyPropertyChanged
	{
		public void RaisePropertyChanged(string propName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propName));
			}
		}
		public event PropertyChangedEventHandler PropertyChanged;
	}
}
