/*
 * Constructs the page and loads its XAML-declared layout through InitializeComponent.
 */
namespace VelbeDex.Views.Programacion;

public partial class frmProgramacion : ContentPage
{
    public frmProgramacion()
    {
        InitializeComponent();
    }
}
