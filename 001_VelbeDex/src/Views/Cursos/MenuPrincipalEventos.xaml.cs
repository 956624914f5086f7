/*
 * Shows the current time, shifted back four hours when the shared ev_horaBol flag is set, and lets
 * a switch change that flag and refresh the text. Two buttons push other pages onto the main
 * page's navigation stack.
 */
namespace VelbeDex.Views.Cursos;

public partial class MenuPrincipalEventos : ContentPage
{
    bool Validado = false;
    public MenuPrincipalEventos()
    {
        InitializeComponent();

        if (Variables.ev_horaBol)
        {
            // For example, 15:30 shows as 11:30, and 02:00 shows as 22:00 on the previous date.
            horaActual.Text = DateTime.Now.AddHours(-4).ToString("dd-MM-yyyy HH:mm");
        }
        else
        {
            horaActual.Text = DateTime.Now.ToString("dd-MM-yyyy HH:mm");
        }

    }

    private async void PlanillasdeAsistencia_Clicked(object sender, EventArgs e)
    {
        await Application.Current!.MainPage!.Navigation.PushAsync(new frmMenuEventos());
    }

    private async void GrupoWhastapp_Clicked(object sender, EventArgs e)
    {
        await Application.Current!.MainPage!.Navigation.PushAsync(new frmSetHora());
        
    }

    private void Hora4_StateChanged(object? sender, Syncfusion.Maui.Buttons.SwitchStateChangedEventArgs e)
    {
        // Storing the switch state in the shared flag lets later instances of this page start with
        // the same offset in their constructor.
        Variables.ev_horaBol = (bool)e.NewValue!;

        if (Variables.ev_horaBol)
        {
            horaActual.Text = DateTime.Now.AddHours(-4).ToString("dd-MM-yyyy HH:mm");
        }
        else
        {
        horaActual.Text = DateTime.Now.ToString("dd-MM-yyyy HH:mm");
        }
    }

}
