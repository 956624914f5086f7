/*
 * Shows the current time as day-month-year hours:minutes, shifted back four hours while a shared
 * flag is on; a switch sets that flag and refreshes the shown time.
 */
namespace VelbeDex.Views.Cursos;

public partial class frmSetHora : ContentPage
{
	public	frmSetHora()
	{
		InitializeComponent();
		if (Variables.ev_horaBol)
		{
			horaActual.Text = DateTime.Now.AddHours(-4).ToString("dd-MM-yyyy HH:mm");
		}
		else
		{
			horaActual.Text = DateTime.Now.ToString("dd-MM-yyyy HH:mm");
		}
	}

    private void Hora4_StateChanged(object sender, Syncfusion.Maui.Buttons.SwitchStateChangedEventArgs e)
    {
		// The flag lives in Variables, so the constructor shows the same shift the next time the
		// page opens.
		Variables.ev_horaBol = (bool)e.NewValue;
		if (Variables.ev_horaBol)
		{
			// For example, 14:30 shows as 10:30.
			horaActual.Text = DateTime.Now.AddHours(-4).ToString("dd-MM-yyyy HH:mm");
		}
		else
		{
			horaActual.Text = DateTime.Now.ToString("dd-MM-yyyy HH:mm");
		}
	}
}
