/*
 * Builds the incident entry form entirely in code for this partial page class. The fields hold
 * every control, and InitializeComponent creates them, wires their events to handlers declared in
 * the class's other part, and places them in one 14-row, 4-column grid. That grid sits inside a
 * Border within a ScrollView and becomes the page content. Many controls start hidden, and some
 * share the same cell.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Syncfusion.Maui.Buttons;
using Syncfusion.Maui.Core;

namespace VelbeDex.Views.Incidencias;

public partial class IncidenciasNuevasTabPage : ContentPage
{
    /// <summary>
    /// The only layout grid; InitializeComponent adds every control to it, directly or through
    /// small StackLayout panels.
    /// </summary>
    Grid cuadrilla1;
    Picker PckTiposDeIncidencia, PckSubTiposDeIncidencia, PckCarreras, Privacidad, Encargados, Estados;
    Label lblTitulo, lblPublico, lblFinalizacion, lblencargado, lblestado, Remitente;
    Switch swiPublico;
    Button btnTitulo;
    /// <summary>
    /// Each input layout wraps one Editor from the next line as its Content: ttitulo holds titulo,
    /// tdescripcion holds txtDescripcion, and trespuesta holds txtRespuesta.
    /// </summary>
    SfTextInputLayout ttitulo, tdescripcion, trespuesta;
    Editor titulo, txtDescripcion, txtRespuesta;
    /// <summary>
    /// Both pickers start at today's date in dd-MM-yyyy format; dtFinalizacion starts disabled and
    /// dtRegistro hidden.
    /// </summary>
    DatePicker dtFinalizacion, dtRegistro;
    /// <summary>
    /// Both start hidden and sit side by side in row 3, columns 2 and 3.
    /// </summary>
    ImageButton btnGaleria, btnFoto;
    Image FileImage01;
    SfButton btnBack, Grabar;

    /// <summary>
    /// Builds the whole form in code; every control listed in MemberNotNull must be assigned here,
    /// or nullable analysis will fail. Several controls share grid cells (row 0 holds four pickers
    /// and labels, the type and classification pickers side by side), so only one per cell should
    /// be made visible at a time. The Toggled handler is attached before IsToggled is set, so it
    /// fires during construction.
    /// </summary>
    [MemberNotNull(nameof(cuadrilla1))]
    [MemberNotNull(nameof(PckTiposDeIncidencia))]
    [MemberNotNull(nameof(lblTitulo))]
    [MemberNotNull(nameof(lblPublico))]
    [MemberNotNull(nameof(swiPublico))]
    [MemberNotNull(nameof(PckSubTiposDeIncidencia))]
    [MemberNotNull(nameof(btnTitulo))]
    [MemberNotNull(nameof(ttitulo))]
    [MemberNotNull(nameof(titulo))]
    [MemberNotNull(nameof(tdescripcion))]
    [MemberNotNull(nameof(txtDescripcion))]
    [MemberNotNull(nameof(PckCarreras))]
    [MemberNotNull(nameof(Privacidad))]
    [MemberNotNull(nameof(lblFinalizacion))]
    [MemberNotNull(nameof(dtFinalizacion))]
    [MemberNotNull(nameof(dtRegistro))]
    [MemberNotNull(nameof(lblencargado))]
    [MemberNotNull(nameof(Encargados))]
    [MemberNotNull(nameof(btnGaleria))]
    [MemberNotNull(nameof(btnFoto))]
    [MemberNotNull(nameof(FileImage01))]
    [MemberNotNull(nameof(lblestado))]
    [MemberNotNull(nameof(Estados))]
    [MemberNotNull(nameof(btnBack))]
    [MemberNotNull(nameof(trespuesta))]
    [MemberNotNull(nameof(txtRespuesta))]
    [MemberNotNull(nameof(Grabar))]
    [MemberNotNull(nameof(Remitente))]
    private void InitializeComponent()
    {
        cuadrilla1 = new Grid
        {
            VerticalOptions = LayoutOptions.FillAndExpand,
            RowSpacing = 0,
            Padding = new Thickness(5, 0),
            RowDefinitions =
            {
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Star),
                new RowDefinition(GridLength.Auto)
            },
            ColumnDefinitions =
            {
                new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(GridLength.Star)
            }
        };
        PckTiposDeIncidencia = new Picker
        {
            IsVisible = false,
            FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Picker)),
            Title = "Tipo"
        };
        lblTitulo = new Label
        {
            IsVisible = false,
            FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label)),
            Text = "Titulo",
            TextColor = Colors.Black
        };
        lblPublico = new Label
        {
            FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label)),
            Text = "Público (SI)",
            TextColor = Colors.Black,
            IsVisible = false
        };
        swiPublico = new Switch();
        PckSubTiposDeIncidencia = new Picker
        {
            IsVisible = false,
            FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Picker)),
            Title = "Presionar para elegir.."
        };
        btnTitulo = new Button
        {
            Text = "Presione para Elegir",
            FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Button)),
            TextColor = Colors.Black,
            IsVisible = false
        };
        titulo = new Editor
        {
            IsVisible = true,
            FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Editor)),
            Text = ""
        };
        ttitulo = new SfTextInputLayout
        {
            ContainerType = ContainerType.Filled,
            Stroke = Colors.Black,
            Hint = "Titulo",
            IsVisible = true,
            Content = titulo
        };
        txtDescripcion = new Editor
        {
            HeightRequest = 80,
            IsVisible = true,
            FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Editor)),
            Text = ""
        };
        tdescripcion = new SfTextInputLayout
        {
            ContainerType = ContainerType.Filled,
            Stroke = Colors.Black,
            Hint = "Descripcion",
            IsVisible = true,
            Content = txtDescripcion
        };
        PckCarreras = new Picker
        {
            FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Picker)),
            IsVisible = false
        };
        Privacidad = new Picker
        {
            VerticalOptions = LayoutOptions.Center,
            Title = "Alcance de Privacidad",
            FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Picker))
        };
        lblFinalizacion = new Label
        {
            VerticalOptions = LayoutOptions.Center,
            HorizontalTextAlignment = TextAlignment.Center,
            Text = "Finalización",
            FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label)),
            TextColor = Colors.White,
            FontAttributes = FontAttributes.Bold
        };
        dtFinalizacion = new DatePicker
        {
            Format = "dd-MM-yyyy",
            VerticalOptions = LayoutOptions.Center,
            Margin = new Thickness(0, 0, 0, 0),
            IsEnabled = false,
            Date = DateTime.Today,
            FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(DatePicker))
        };
        dtRegistro = new DatePicker
        {
            IsVisible = false,
            Format = "dd-MM-yyyy",
            Date = DateTime.Today
        };
        lblencargado = new Label
        {
            Text = "Encargado",
            FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label)),
            TextColor = Colors.Black,
            IsVisible = false
        };
        Encargados = new Picker
        {
            IsVisible = false
        };
        btnGaleria = new ImageButton
        {
            Source = ImageSource.FromFile("rgaleria8.png"),
            WidthRequest = 45,
            HeightRequest = 80,
            HorizontalOptions = LayoutOptions.End,
            BackgroundColor = Colors.Transparent,
            VerticalOptions = LayoutOptions.Center,
            CornerRadius = 2,
            IsVisible = false
        };
        btnFoto = new ImageButton
        {
            BackgroundColor = Colors.Transparent,
            Source = ImageSource.FromFile("rcamara8.png"),
            WidthRequest = 45,
            HeightRequest = 80,
            HorizontalOptions = LayoutOptions.Start,
            VerticalOptions = LayoutOptions.Center,
            CornerRadius = 2,
            IsVisible = false
        };
        FileImage01 = new Image
        {
            WidthRequest = 300,
            HeightRequest = 300,
            MinimumHeightRequest = 300,
            MinimumWidthRequest = 300,
            Aspect = Aspect.AspectFill,
            HorizontalOptions = LayoutOptions.CenterAndExpand,
            VerticalOptions = LayoutOptions.CenterAndExpand
        };
        lblestado = new Label
        {
            Text = "Acción",
            FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label)),
            TextColor = Colors.Black,
            IsVisible = false,
            VerticalOptions = LayoutOptions.Center,
            VerticalTextAlignment = TextAlignment.Start
        };
        Estados = new Picker
        {
            HorizontalOptions = LayoutOptions.Start,
            VerticalOptions = LayoutOptions.Center,
            FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Picker)),
            IsVisible = false
        };
        btnBack = new SfButton
        {
            CornerRadius = new CornerRadius(3),
            Text = "Cancelar",
            ShowIcon = true,
            ImageSource = ImageSource.FromFile("back.png"),
            IsVisible = false,
            BackgroundColor = Colors.Teal
        };
        txtRespuesta = new Editor
        {
            HeightRequest = 150,
            IsVisible = false,
            FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Editor)),
            Text = ""
        };
        trespuesta = new SfTextInputLayout
        {
            ContainerType = ContainerType.Filled,
            Stroke = Colors.Black,
            Hint = "Respuesta",
            IsVisible = false,
            Content = txtRespuesta
        };
        Grabar = new SfButton
        {
            CornerRadius = new CornerRadius(10),
            Text = "Aceptar",
            ShowIcon = true,
            ImageSource = ImageSource.FromFile("ok.png"),
            ImageAlignment = Syncfusion.Maui.Core.Alignment.Top
        };
        Remitente = new Label();

        var mediumBoldText = new Style(typeof(Button))
        {
            Setters =
            {
                new Setter
                {
                    Property = Button.FontSizeProperty,
                    Value = Device.GetNamedSize(NamedSize.Medium, typeof(Button))
                },
                new Setter
                {
                    Property = Button.FontAttributesProperty,
                    Value = FontAttributes.Bold
                }
            }
        };
        this.Resources = new ResourceDictionary
        {
            { "MediumBoldText", mediumBoldText }
        };

        cuadrilla1.Add(PckTiposDeIncidencia, 0, 0);
        Grid.SetColumnSpan(PckTiposDeIncidencia, 2);
        cuadrilla1.Add(lblTitulo, 0, 0);
        cuadrilla1.Add(lblPublico, 1, 0);

        swiPublico.Toggled += lblPublico_Toggled;
        swiPublico.IsToggled = true;
        swiPublico.IsVisible = false;
        cuadrilla1.Add(swiPublico, 2, 0);

        cuadrilla1.Add(PckSubTiposDeIncidencia, 2, 0);
        Grid.SetColumnSpan(PckSubTiposDeIncidencia, 2);

        btnTitulo.Clicked += btnTitulo_OnClicked;
        cuadrilla1.Add(btnTitulo, 0, 2);
        Grid.SetColumnSpan(btnTitulo, 3);

        cuadrilla1.Add(ttitulo, 0, 1);
        Grid.SetColumnSpan(ttitulo, 4);

        var tapDescripcion = new TapGestureRecognizer();
        tapDescripcion.Tapped += TapGestureRecognizer_Tapped;
        tdescripcion.GestureRecognizers.Add(tapDescripcion);
        cuadrilla1.Add(tdescripcion, 0, 2);
        Grid.SetColumnSpan(tdescripcion, 4);

        cuadrilla1.Add(PckCarreras, 0, 0);
        Grid.SetColumnSpan(PckCarreras, 4);

        cuadrilla1.Add(Privacidad, 0, 3);
        Grid.SetColumnSpan(Privacidad, 2);

        cuadrilla1.Add(lblFinalizacion, 0, 3);
        cuadrilla1.Add(dtFinalizacion, 1, 3);
        cuadrilla1.Add(dtRegistro, 2, 5);

        cuadrilla1.Add(lblencargado, 0, 6);
        Grid.SetColumnSpan(lblencargado, 3);
        cuadrilla1.Add(Encargados, 1, 6);
        Grid.SetColumnSpan(Encargados, 2);

        btnGaleria.Clicked += BtnCarga_Clicked;
        cuadrilla1.Add(btnGaleria, 2, 3);
        btnFoto.Clicked += BtnFoto_Clicked;
        cuadrilla1.Add(btnFoto, 3, 3);

        var contenedorImagen = new StackLayout
        {
            VerticalOptions = LayoutOptions.StartAndExpand,
            Children = { FileImage01 }
        };
        var marcoImagen = new StackLayout
        {
            Children = { contenedorImagen }
        };
        cuadrilla1.Add(marcoImagen, 0, 4);
        Grid.SetColumnSpan(marcoImagen, 4);

        cuadrilla1.Add(lblestado, 0, 7);
        Grid.SetColumnSpan(lblestado, 2);

        Estados.SelectedIndexChanged += Estados_SelectedIndexChanged;
        cuadrilla1.Add(Estados, 1, 7);
        Grid.SetColumnSpan(Estados, 2);

        Grid.SetColumnSpan(btnBack, 2);
        btnBack.Clicked += BtnBack_Clicked;
        var panelRespuesta = new StackLayout
        {
            Children = { btnBack, trespuesta }
        };
        cuadrilla1.Add(panelRespuesta, 0, 9);
        Grid.SetColumnSpan(panelRespuesta, 4);

        Grabar.Clicked += Grabar_Clicked;
        var panelAceptar = new StackLayout
        {
            HorizontalOptions = LayoutOptions.CenterAndExpand,
            Padding = new Thickness(0, 10, 0, 0),
            Children = { Grabar }
        };
        cuadrilla1.Add(panelAceptar, 1, 10);
        Grid.SetColumnSpan(panelAceptar, 2);

        var panelRemitente = new StackLayout
        {
            HorizontalOptions = LayoutOptions.Start,
            Children = { Remitente }
        };
        cuadrilla1.Add(panelRemitente, 0, 11);
        Grid.SetColumnSpan(panelRemitente, 3);

        Content = new ScrollView
        {
            Padding = new Thickness(5, 5, 5, 5),
            Content = new Border
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                Content = cuadrilla1
            }
        };
    }
}
