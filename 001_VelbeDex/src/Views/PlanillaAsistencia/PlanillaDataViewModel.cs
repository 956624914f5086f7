/*
 * Wraps a PlanillaData store for data binding, built once in the constructor, exposing its
 * attendance list read-only plus a command and a change-notification helper.
 */
namespace VelbeDex.Views.PlanillaAsistencia;

using System.Collections.Generic;
using System.ComponentModel;
using Microsoft.Maui.Controls;


	public  class PlanillaDataViewModel : INotifyPropertyChanged
	{
		private readonly PlanillaData data;
	
			public event PropertyChangedEventHandler PropertyChanged;
			/// <summary>
			/// Reads through to the store on every access, so no copy of the list is held here.
			/// </summary>
			public IReadOnlyList<clsPlanillaAsistencia> Planillaas => data.Planillaas;
			
			public PlanillaDataViewModel()
			{
				data = new PlanillaData();
			}

			protected void RaisePropertyChanged(string name)
			{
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
