using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Graphics;

namespace VelbeDex.Views.Programacion;

public partial class frmProgramacion : ContentPage
{
    private sealed class FechasTemplate
    {
        internal object LoadDataTemplate()
        {
            var c_fecini = new Label();
            var c_fecfin = new Label();
            var grid = new Grid();

            var nameScope = new NameScope();
            NameScope.SetNameScope(grid, nameScope);
            ((INameScope)nameScope).RegisterName("c_fecini", c_fecini);
            if (c_fecini.StyleId == null)
                c_fecini.StyleId = "c_fecini";
            ((INameScope)nameScope).RegisterName("c_fecfin", c_fecfin);
            if (c_fecfin.StyleId == null)
                c_fecfin.StyleId = "c_fecfin";

            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            Grid.SetColumn(c_fecini, 0);
            Grid.SetRow(c_fecini, 0);
            c_fecini.SetBinding(Label.TextProperty, new Binding("mdu_fchInicio", stringFormat: "{0:dd-MM}"));
            c_fecini.TextColor = Colors.Black;
            c_fecini.FontSize = Device.GetNamedSize(NamedSize.Small, c_fecini.GetType());
            c_fecini.HorizontalOptions = LayoutOptions.Center;
            c_fecini.HorizontalTextAlignment = TextAlignment.Center;
            grid.Children.Add(c_fecini);

            Grid.SetColumn(c_fecfin, 0);
            Grid.SetRow(c_fecfin, 1);
            c_fecfin.SetBinding(Label.TextProperty, new Binding("mdu_fchFinal", stringFormat: "{0:dd-MM}"));
            c_fecfin.TextColor = Colors.Black;
            c_fecfin.FontSize = Device.GetNamedSize(NamedSize.Small, c_fecfin.GetType());
            c_fecfin.IsVisible = false;
            c_fecfin.HorizontalOptions = LayoutOptions.Center;
            c_fecfin.HorizontalTextAlignment = TextAlignment.Center;
            grid.Children.Add(c_fecfin);

            return grid;
        }
    }
}
