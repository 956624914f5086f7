namespace VelbeDex.Views.Cursos;

/// <summary>
/// The code a student presents at an event's entrance: the registration, ten digits, which
/// frmEntradaEventos reads and records.
/// </summary>
public partial class frmEstudianteCursosQR : ContentPage
{
    public frmEstudianteCursosQR()
    {
        InitializeComponent();
        lblNombre.Text = Variables.g_nombre;
        lblCodigoQR.Text = (Variables.g_alm_registro ?? "").Trim().PadLeft(10, '0');
    }
}
