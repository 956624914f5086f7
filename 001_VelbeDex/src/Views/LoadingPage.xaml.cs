/*
 * Page that only builds its XAML-defined layout when constructed.
 */
using Microsoft.Maui.Controls;

namespace VelbeDex.Views
{
    public partial class LoadingPage : ContentPage
    {
        public LoadingPage()
        {
            InitializeComponent();

        }
    }
}
