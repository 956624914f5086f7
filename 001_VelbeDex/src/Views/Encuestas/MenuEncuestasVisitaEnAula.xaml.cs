
/*
 * Menu page for classroom-visit surveys: one button opens the attendance sheet inside a new modal
 * NavigationPage, another pushes the survey list onto the current navigation stack.
 */
namespace VelbeDex.Views.Encuestas;

public partial class MenuEncuestasVisitaEnAula : ContentPage
{
    private bool Validado = false;
    public MenuEncuestasVisitaEnAula()
	{
		InitializeComponent();
        
        var _TipoPersona = Variables.g_tipoPerso;
    }
    private async void PlanillasdeAsistencia_Clicked(object sender, EventArgs e)
    {
        await Navigation.PushModalAsync(new NavigationPage(new Views.PlanillaAsistencia.PlanillaAsistencia()));
    }
    private async void GrupoWhastapp_Clicked(object sender, EventArgs e)
    {
        
    }
    private async void misDocentesAsistencia_Clicked(object sender, EventArgs e)
    {
        
    }

    private async void VisitasenAula_Clicked(object sender, EventArgs e)
    {
        // PushAsync needs this page to be hosted in a NavigationPage.
        await Navigation.PushAsync(new frmMisEncuestas());
    }
}
