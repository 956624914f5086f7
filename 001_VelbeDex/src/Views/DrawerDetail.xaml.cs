/*
 * Code-behind for a content page that only loads its XAML layout.
 */
using Microsoft.Maui.Controls;

using Microsoft.Maui.Controls.Xaml;

namespace VelbeDex.Views;

public partial class DrawerDetail : ContentPage
{
    public DrawerDetail()
    {
        InitializeComponent();
    }
}
