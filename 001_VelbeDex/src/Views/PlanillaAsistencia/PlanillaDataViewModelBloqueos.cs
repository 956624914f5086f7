/*
 * Backed by PlanillaDataBloqueos, this exposes its PlanillaasBloqueos list read-only to bindings,
 * plus a command and a change-notification helper; the store is built once in the constructor.
 */
namespace VelbeDex.Views.PlanillaAsistencia;

using System.Collections.Generic;
using System.ComponentModel;
using Microsoft.Maui.Controls;


	public  class PlanillaDataViewModelBloqueos : INotifyPropertyChanged
	{
		private readonly PlanillaDataBloqueos data;
	
			public event PropertyChangedEventHandler PropertyChanged;
			public IReadOnlyList<clsPlanillaAsistenciaBloqueos> PlanillaasBloqueos => data.PlanillaasBloqueos;
			
			public PlanillaDataViewModelBloqueos()
			{
				data = new PlanillaDataBloqueos();
			}

			protected void RaisePropertyChanged(string name)
			{
				// With no subscribers the event is null, so the check avoids invoking a null
				// delegate.
				if (PropertyChanged != null)
				{
					PropertyChanged(this, new PropertyChangedEventArgs(name));
				}
			}

			Command addCardCommand;
			public Command AddCardCommand =>
				new Command<object>(AddCardButtonClicked);

			private void AddCardButtonClicked(object parameter)
			{
			}
	}
