using VelbeDex.ViewModel;
using VelbeDex.Views.Incidencias;

namespace VelbeDex.Views.Notificaciones;

/// <summary>
/// The shell's first page: the user's notices and incidents of the local database, newest first.
/// A tap opens the item for review; "Nuevo" reports a new one.
/// </summary>
public partial class frmListaNotificaciones : ContentPage
{
    public frmListaNotificaciones()
    {
        InitializeComponent();
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        var repositorio = new NotificacionesPushRepository();
        lstNotificaciones.ItemsSource = repositorio.Detallecb;
        lblVacio.IsVisible = repositorio.Detallecb.Count == 0;
    }

    private async void lstNotificaciones_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if (e.CurrentSelection.FirstOrDefault() is not DetalleCB item)
            return;
        lstNotificaciones.SelectedItem = null;
        await Navigation.PushAsync(new IncidenciasNuevasTabPage(item.IdTipo, item.IdSubTipo, item.Descrip_SubTipo,
            item.Estado.ToString(), "", item.IdCont, item.Idincidencia));
    }

    private async void Nuevo_Clicked(object sender, EventArgs e)
    {
        await Navigation.PushAsync(new IncidenciasNuevasTabPage());
    }
}
