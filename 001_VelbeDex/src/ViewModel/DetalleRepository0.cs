/*
 * Abstract base that creates one readonly ObservableCollection of DetalleCB0 in its constructor
 * and exposes that same instance through Detallecb0 for subclasses to fill.
 */
using VelbeDex.ModelViews;
using System.Collections.ObjectModel;
using SQLite;
using Microsoft.Maui.Controls;
using VelbeDex.ViewModel;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.ApplicationModel.Communication;
using Microsoft.Maui.Graphics;


namespace VelbeDex.ViewModel
{
    public abstract class DetalleRepository0
    {
        public readonly ObservableCollection<DetalleCB0> detallecb0;



        public DetalleRepository0()
        {
            detallecb0 = new ObservableCollection<DetalleCB0>();
        }

        public ObservableCollection<DetalleCB0> Detallecb0 => detallecb0;

    }
}
