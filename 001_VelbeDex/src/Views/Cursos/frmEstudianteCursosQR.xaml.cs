namespace VelbeDex.Views.Cursos;

/// <summary>
/// The code a student presents at an event's entrance: the registration, ten digits, as a QR code,
/// which frmEntradaEventos reads with the camera and records.
/// </summary>
public partial class frmEstudianteCursosQR : ContentPage
{
    public frmEstudianteCursosQR()
    {
        InitializeComponent();
        lblNombre.Text = Variables.g_nombre;
        qrCodigo.Value = (Variables.g_alm_registro ?? "").Trim().PadLeft(10, '0');
    }
}
