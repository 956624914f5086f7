/*
 * Defines a reusable two-line layout template for a page whose markup is loaded by its
 * constructor: the group value sits on top and the schedule description below, both read through
 * bindings from whatever item the created view is given as its BindingContext.
 */
using VelbeDex.Class.Entidades;
using VelbeDex.ViewModels.Principal;
using Controls.UserDialogs.Maui;
using Syncfusion.Maui.DataGrid;
using System.Net.NetworkInformation;
using System.Runtime.ConstrainedExecution;
using VelbeDex.Class.Servicios;
using Syncfusion.Maui.DataGrid.Helper;
using VelbeDex.Views.Propuestas;
using Syncfusion.Maui.Popup;
using VelbeDex.Views.ActividadCandidato;
using Syncfusion.Maui.DataGrid.RowGenerator;
using Microsoft.Maui.Controls.Platform;
using static Microsoft.Maui.ApplicationModel.Permissions;
using System.IO.Compression;
using static System.Net.Mime.MediaTypeNames;
using CommunityToolkit.Maui.Converters;
using Plugin.Firebase.CloudMessaging;
using System.Text.Json;
using VelbeDex.Class.Persistencia;
using VelbeDex.Views.Solicitud_de_personal;
using VelbeDex.Views.Principal;
using Syncfusion.Maui.DataSource.Internals;
using VelbeDex.ViewModels.Programacion;
using CommunityToolkit.Maui.Extensions;

namespace VelbeDex.Views.Programacion;


public partial class frmProgramacion : ContentPage
{
    public frmProgramacion()
    {
        InitializeComponent();
    }

    /// <summary>
    /// The factory lambda runs once for each view the template creates, so every item gets its own
    /// grid and labels rather than sharing one instance.
    /// </summary>
    private DataTemplate CrearPlantillaGrupoHorario()
    {
        return new DataTemplate(() =>
        {
            // Both rows use Auto height, so each row is only as tall as its label's text.
            var grid = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                }
            };

            var c_grupo = new Label
            {
                TextColor = Colors.Black,
                FontSize = 10,
                FontFamily = "MontserratSemiBold",
                HorizontalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center
            };
            // The binding path is resolved against the created view's BindingContext, so the bound
            // item must expose a member with this exact name.
            c_grupo.SetBinding(Label.TextProperty, "grp_grupo");
            // Grid.Add takes the column before the row, so this places the group label at column
            // 0, row 0.
            grid.Add(c_grupo, 0, 0);

            var c_horario = new Label
            {
                TextColor = Colors.Black,
                FontSize = 10,
                FontAttributes = FontAttributes.Bold,
                FontFamily = "MontserratSemiBold",
                HorizontalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center
            };
            // Of the two labels, only this one also sets Bold on top of the same SemiBold font
            // family.
            c_horario.SetBinding(Label.TextProperty, "tur_descripcion");
            // Column 0, row 1 puts the schedule directly beneath the group.
            grid.Add(c_horario, 0, 1);

            return grid;
        });
    }
}
