using VelbeDex.Helpers;
using System.Collections.ObjectModel;
using Microsoft.Maui.Storage;
using Newtonsoft.Json;

namespace VelbeDex.Views.PlanillaAsistencia;

public partial class MenuAsistenciaPage : ContentPage
{
    private int _encuestados = 0;
    private int _estudiantes = 0;

    ObservableCollection<clsPlanillaAsistencia> cnd_incidenciascb = new ObservableCollection<clsPlanillaAsistencia>();

    public MenuAsistenciaPage()
    {
        InitializeComponent();
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();

        // Mostrar subopciones de asistencia en el Shell usando el método público de AppShell
        MostrarSubopciones(true);
    }

    protected override void OnDisappearing()
    {
        base.OnDisappearing();

        // Solo ocultar subopciones si no estamos navegando a una subopción de asistencia
        if (!EsNavegacionASubopcion())
        {
            MostrarSubopciones(false);
        }
    }

    private async void OnCargarAsistenciaTapped(object sender, EventArgs e)
    {
        try
        {
            Shell.Current.FlyoutIsPresented = false;
            // The "//" prefix makes this an absolute route, replacing the navigation stack instead
            // of pushing onto it.
            await Shell.Current.GoToAsync("//CargaDeAsistencia");
        }
        catch (Exception ex)
        {
            await DisplayAlert("Error", $"No se pudo navegar a Cargar Asistencia: {ex.Message}", "OK");
        }
    }

    private async void OnVerPlanillaTapped(object sender, EventArgs e)
    {
        try
        {
            Shell.Current.FlyoutIsPresented = false;
            await Shell.Current.GoToAsync("//VerPlanillaAsistencia");
        }
        catch (Exception ex)
        {
            await DisplayAlert("Error", $"No se pudo navegar a Ver Planilla: {ex.Message}", "OK");
        }
    }

    // Método estático para navegación unificada desde AppShell
    public static async Task NavegarDesdeDrawer(string ruta)
    {
        try
        {
            Shell.Current.FlyoutIsPresented = false;

            // Pequeña espera para que el menú se cierre suavemente
            await Task.Delay(200);

            await Shell.Current.GoToAsync($"//{ruta}");
        }
        catch (Exception)
        {
            // Silenciar excepciones de navegación desde drawer
        }
    }

    // Método para mostrar/ocultar subopciones de asistencia en el Shell
    private void MostrarSubopciones(bool mostrar)
    {
        try
        {
            // Does nothing when the Shell is not an AppShell, so this page can be hosted in
            // another Shell without failing.
            if (Shell.Current is AppShell appShell)
            {
                appShell.MostrarSubopcionesAsistencia(mostrar);
            }
        }
        catch (Exception)
        {
            // Silenciar si no se encuentra AppShell
        }
    }

    // Indica si la ubicación actual corresponde a una subopción de asistencia
    private bool EsNavegacionASubopcion()
    {
        try
        {
            // Uses the Shell's current location, which during OnDisappearing reflects the route
            // being navigated to. A null state or location becomes an empty string, so the check
            // returns false and the sub-options are hidden.
            var currentLocation = Shell.Current.CurrentState?.Location?.OriginalString ?? "";
            // Substring match, so any route containing one of these names counts. MenuAsistencia
            // is included so that returning to this page keeps the sub-options visible.
            return currentLocation.Contains("CargaDeAsistencia") ||
                   currentLocation.Contains("VerPlanillaAsistencia") ||
                   currentLocation.Contains("MenuAsistencia");
        }
        catch (Exception)
        {
            return false;
        }
    }

    // Método simplificado para manejar navegación desde el drawer
    public static async Task ManejarNavegacionDrawer(string opcion)
    {
        try
        {
            // Accepts "cargar" or "ver" in any case. Any other value does nothing. A null opcion
            // throws here and is swallowed by the catch.
            switch (opcion.ToLower())
            {
                case "cargar":
                    await NavegarDesdeDrawer("CargaDeAsistencia");
                    break;
                case "ver":
                    await NavegarDesdeDrawer("VerPlanillaAsistencia");
                    break;
            }
        }
        catch (Exception)
        {
            // Silenciar excepciones de navegación
        }
    }
}
