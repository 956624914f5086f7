/*
 * Binds a PlanillaDataIOS store, created once in the constructor, to the view: its PlanillaasIOS
 * list is exposed read-only, with a command and a change-notification helper.
 */
namespace VelbeDex.Views.PlanillaAsistencia;

using System.Collections.Generic;
using System.ComponentModel;
using Microsoft.Maui.Controls;


	public  class PlanillaDataViewModelIOS : INotifyPropertyChanged
	{
		private readonly PlanillaDataIOS data;
	
			public event PropertyChangedEventHandler PropertyChanged;
			public IReadOnlyList<clsPlanillaAsistenciaIOS> PlanillaasIOS => data.PlanillaasIOS;
			
			public PlanillaDataViewModelIOS()
			{
				data = new PlanillaDataIOS();
			}

			protected void RaisePropertyChanged(string name)
			{
				if (PropertyChanged != null)
				{
					PropertyChanged(this, new PropertyChangedEventArgs(name));
				}
			}

			Command addCardCommand;
			/// <summary>
			/// The getter builds a new Command on each read, wrapping AddCardButtonClicked with an
			/// object parameter.
			/// </summary>
			public Command AddCardCommand =>
				new Command<object>(AddCardButtonClicked);

			private void AddCardButtonClicked(object parameter)
			{
			}
	}
