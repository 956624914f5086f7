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
        // The form loads the report by these globals and saves it through its title-and-description
        // checks (g_tipoTrx of 900 and above); it sets r_esNuevo to false itself.
        Variables.g_idIncidencia = item.Idincidencia;
        Variables.g_idsubtipo = item.IdSubTipo;
        Variables.r_Descrip_Tipo = item.Tipo;
        Variables.r_Descrip_SubTipo = item.Descrip_SubTipo;
        Variables.g_tipoTrx = Variables.r_transacciones;
        await Navigation.PushAsync(new IncidenciasNuevasTabPage(item.IdTipo, item.IdSubTipo, item.Descrip_SubTipo,
            item.Estado.ToString(), "transacciones", item.IdCont, item.Idincidencia));
    }

    /// <summary>
    /// An incident is reported on the type and classification pickers (form 9999, g_tipoTrx below
    /// 900); a suggestion (903, subtype 10) and a lost object (902) on the title form.
    /// </summary>
    private async void Nuevo_Clicked(object sender, EventArgs e)
    {
        string opcion = await DisplayActionSheet("Nuevo", "Cancelar", null, "Incidente", "Sugerencia", "Objeto perdido");
        int tipo = opcion switch { "Incidente" => 9999, "Sugerencia" => 903, "Objeto perdido" => 902, _ => 0 };
        if (tipo == 0)
            return;
        Variables.r_esNuevo = true;
        Variables.g_tipoTrx = tipo == 9999 ? 0 : tipo;
        Variables.g_idsubtipo = tipo == 903 ? 10 : 0;
        Variables.r_Descrip_Tipo = "";
        Variables.r_Descrip_SubTipo = opcion;
        await Navigation.PushAsync(new IncidenciasNuevasTabPage(tipo, Variables.g_idsubtipo, opcion, "0", "transacciones"));
    }
}
