/*
 * Builds in code the visual tree for one item of a data template: a grid holding three labels
 * bound to fields of the item's binding context. Only the label bound to mdu_codigo is visible,
 * centered in a semibold font. The labels bound to mat_codigo and Row_ are hidden but still carry
 * those values in the tree. A name scope on the grid registers each label by name, so lookups by
 * name work per item.
 */
namespace VelbeDex.Views.Programacion;

using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Graphics;

public partial class frmProgramacion : ContentPage
{
    private sealed partial class ModuloItemTemplate
    {
        /// <summary>
        /// Each call creates a new grid with its own scope and labels, so items never share label
        /// instances.
        /// </summary>
        internal object LoadDataTemplate()
        {
            var grid = new Grid();
            var scope = new NameScope();
            // Names go into this grid's own scope, so every item can reuse the same three names
            // without clashing.
            NameScope.SetNameScope(grid, scope);

            var lblModulo = new Label();
            ((INameScope)scope).RegisterName("c_modulo", lblModulo);
            // StyleId takes the registered name only while it is still unset.
            if (lblModulo.StyleId == null)
            {
                lblModulo.StyleId = "c_modulo";
            }

            var lblCodMateria = new Label();
            ((INameScope)scope).RegisterName("c_codmateria", lblCodMateria);
            if (lblCodMateria.StyleId == null)
            {
                lblCodMateria.StyleId = "c_codmateria";
            }

            var lblPosicion = new Label();
            ((INameScope)scope).RegisterName("posicion", lblPosicion);
            if (lblPosicion.StyleId == null)
            {
                lblPosicion.StyleId = "posicion";
            }

            // All three labels occupy the same cell, row 0 and column 0, and overlap; the other
            // two are hidden, so only this one is seen.
            Grid.SetColumn(lblModulo, 0);
            Grid.SetRow(lblModulo, 0);
            lblModulo.SetBinding(Label.TextProperty, "mdu_codigo");
            lblModulo.TextColor = Colors.Black;
            lblModulo.FontFamily = "MontserratSemiBold";
            lblModulo.HorizontalOptions = LayoutOptions.Center;
            lblModulo.HorizontalTextAlignment = TextAlignment.Center;
            lblModulo.VerticalOptions = LayoutOptions.Center;
            lblModulo.VerticalTextAlignment = TextAlignment.Center;
            grid.Children.Add(lblModulo);

            Grid.SetColumn(lblCodMateria, 0);
            Grid.SetRow(lblCodMateria, 0);
            lblCodMateria.SetBinding(Label.TextProperty, "mat_codigo");
            lblCodMateria.TextColor = Colors.Black;
            // Uses the platform's small named font size for Label.
            lblCodMateria.FontSize = Device.GetNamedSize(NamedSize.Small, lblCodMateria.GetType());
            lblCodMateria.HorizontalOptions = LayoutOptions.Start;
            lblCodMateria.IsVisible = false;
            grid.Children.Add(lblCodMateria);

            Grid.SetColumn(lblPosicion, 0);
            Grid.SetRow(lblPosicion, 0);
            lblPosicion.SetBinding(Label.TextProperty, "Row_");
            lblPosicion.TextColor = Colors.Black;
            lblPosicion.FontSize = Device.GetNamedSize(NamedSize.Small, lblPosicion.GetType());
            lblPosicion.HorizontalOptions = LayoutOptions.Start;
            lblPosicion.IsVisible = false;
            grid.Children.Add(lblPosicion);

            // The grid is returned as object for the template machinery to use as the item's
            // content.
            return grid;
        }
    }
}
