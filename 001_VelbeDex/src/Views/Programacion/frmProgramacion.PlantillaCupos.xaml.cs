/*
 * Builds, in code, a DataTemplate whose factory creates a new Grid of labels for each item it
 * displays. The labels bind by property name to that item's BindingContext, so each path here must
 * match a property on the bound item type.
 */
namespace VelbeDex.Views.Programacion;

public partial class frmProgramacion : ContentPage
{
    /// <summary>
    /// Each call returns a new template. The lambda runs every time the template creates content,
    /// so no control is shared between items.
    /// </summary>
    private DataTemplate LoadDataTemplate() =>
     new DataTemplate(() =>
     {
         Grid grid = new Grid();
         // All four rows are Auto-sized to their content, but only rows 0 and 1 receive labels
         // below.
         grid.RowDefinitions = new RowDefinitionCollection
    {
        new RowDefinition { Height = GridLength.Auto },
        new RowDefinition { Height = GridLength.Auto },
        new RowDefinition { Height = GridLength.Auto },
        new RowDefinition { Height = GridLength.Auto },
    };

         Label lbl_topeins = new Label() { };
         lbl_topeins.SetBinding(Label.TextProperty, new Binding("grp_topeinscritos"));
         lbl_topeins.TextColor = Colors.Black;
         lbl_topeins.FontSize = Device.GetNamedSize(NamedSize.Small, lbl_topeins.GetType());
         lbl_topeins.HorizontalOptions = LayoutOptions.Center;
         lbl_topeins.HorizontalTextAlignment = TextAlignment.Center;
         grid.Children.Add(lbl_topeins);
         lbl_topeins.SetValue(Grid.ColumnProperty, 0);
         lbl_topeins.SetValue(Grid.RowProperty, 0);
         Label lbl_insc = new Label() { };
         lbl_insc.SetBinding(Label.TextProperty, new Binding("grp_nroinscritos"));
         lbl_insc.TextColor = Colors.Black;
         lbl_insc.FontSize = Device.GetNamedSize(NamedSize.Small, lbl_insc.GetType());
         lbl_insc.HorizontalOptions = LayoutOptions.Center;
         lbl_insc.HorizontalTextAlignment = TextAlignment.Center;
         grid.Children.Add(lbl_insc);
         lbl_insc.SetValue(Grid.ColumnProperty, 0);
         lbl_insc.SetValue(Grid.RowProperty, 0);
         // Shares row 0, column 0 with lbl_topeins and starts hidden, so that cell shows
         // grp_topeinscritos while grp_nroinscritos stays bound.
         lbl_insc.IsVisible = false;
         Label lbl_bimodular = new Label() { };
         lbl_bimodular.SetBinding(Label.TextProperty, new Binding("Bimodular"));
         lbl_bimodular.TextColor = Colors.Red;
         lbl_bimodular.FontSize = Device.GetNamedSize(NamedSize.Small, lbl_bimodular.GetType());
         lbl_bimodular.FontAttributes = FontAttributes.Bold;
         lbl_bimodular.HorizontalOptions = LayoutOptions.Center;
         lbl_bimodular.HorizontalTextAlignment = TextAlignment.Center;
         grid.Children.Add(lbl_bimodular);
         lbl_bimodular.SetValue(Grid.ColumnProperty, 0);
         // Row 1 places this bold red text under the row-0 labels.
         lbl_bimodular.SetValue(Grid.RowProperty, 1);
         lbl_bimodular.IsVisible = true;

         // The grid becomes the root view of one item.
         return grid;
     });
}
