/*
 * Builds a teacher-evaluation survey page entirely in code. The page holds a scrolling grid with a
 * hidden title, eleven hidden question blocks, a free-text editor and two hidden buttons. Ten
 * blocks each get a score picker from CrearRespuesta, and the eleventh is answered by the editor.
 * InitializeComponent registers every control by name in the page's name scope so it can be looked
 * up later.
 */
using Microsoft.Maui.Controls.Internals;

namespace VelbeDex.Views.Encuestas;
public partial class frmEncuestaEstudiantesV2 : ContentPage
{
    private Label TIT;
    private Grid G211, G212, G213, G214, G215, G216, G217, G218, G219, G2110, G2111;
    private Border B211, B212, B213, B214, B215, B216, B217, B218, B219, B2110, B2111;
    private Label O211, O212, O213, O214, O215, O216, O217, O218, O219, O2110, O2111;
    private Label P211, P212, P213, P214, P215, P216, P217, P218, P219, P2110, P2111;
    private Label T211, T212, T213, T214, T215, T216, T217, T218, T219, T2110, T2111;
    private Picker R211, R212, R213, R214, R215, R216, R217, R218, R219, R2110;
    /// <summary>
    /// The eleventh answer is free text, so it is an Editor and is placed in the outer grid rather
    /// than inside its question block.
    /// </summary>
    private Editor R2111;
    private Button Retornar;
    private Button Guardar;

    public frmEncuestaEstudiantesV2()
    {
        InitializeComponent();
        cargarData();
    }

    public void cargarData() { 
        
    }

    private void Retornar_Clicked(object sender, EventArgs e)
    {

    }

    private void Guardar_Clicked(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Reuses any existing name scope on the page, and Registrar sets StyleId only when it is null.
    /// Names come from "21" plus the index, so index 9 gives "2110" and index 10 gives "2111",
    /// matching the fields. Block i goes to row 2+2i, so the blocks fill rows 2 to 22. The editor
    /// takes row 23, and both buttons share row 40, separated by Start and End alignment.
    /// </summary>
    private void InitializeComponent()
    {
        INameScope nombres = NameScope.GetNameScope(this) ?? new NameScope();
        NameScope.SetNameScope(this, nombres);

        void Registrar(string nombre, Element elemento)
        {
            nombres.RegisterName(nombre, elemento);
            elemento.StyleId ??= nombre;
        }

        var contenido = new Grid
        {
            RowSpacing = 4,
            Padding = new Thickness(0),
            Margin = new Thickness(5, 10, 0, 0)
        };
        for (int fila = 0; fila < 92; fila++)
            contenido.RowDefinitions.Add(new RowDefinition(GridLength.Auto));

        TIT = new Label
        {
            HorizontalOptions = LayoutOptions.Center,
            Text = "Evaluación al Docente",
            FontFamily = "MontserratSemiBold",
            IsVisible = false,
            FontSize = 13,
            FontAttributes = FontAttributes.Bold
        };
        Registrar("TIT", TIT);
        contenido.Add(TIT);

        R211 = CrearRespuesta();
        G211 = CrearPregunta(true, R211, out B211, out O211, out P211, out T211);
        R212 = CrearRespuesta();
        G212 = CrearPregunta(false, R212, out B212, out O212, out P212, out T212);
        R213 = CrearRespuesta();
        G213 = CrearPregunta(false, R213, out B213, out O213, out P213, out T213);
        R214 = CrearRespuesta();
        G214 = CrearPregunta(false, R214, out B214, out O214, out P214, out T214);
        R215 = CrearRespuesta();
        G215 = CrearPregunta(false, R215, out B215, out O215, out P215, out T215);
        R216 = CrearRespuesta();
        G216 = CrearPregunta(false, R216, out B216, out O216, out P216, out T216);
        R217 = CrearRespuesta();
        G217 = CrearPregunta(false, R217, out B217, out O217, out P217, out T217);
        R218 = CrearRespuesta();
        G218 = CrearPregunta(false, R218, out B218, out O218, out P218, out T218);
        R219 = CrearRespuesta();
        G219 = CrearPregunta(false, R219, out B219, out O219, out P219, out T219);
        R2110 = CrearRespuesta();
        G2110 = CrearPregunta(false, R2110, out B2110, out O2110, out P2110, out T2110);
        G2111 = CrearPregunta(false, null, out B2111, out O2111, out P2111, out T2111);

        R2111 = new Editor
        {
            Text = "",
            FontSize = 13,
            Margin = new Thickness(10, 0, 10, 0),
            FontFamily = "MontserratRegular"
        };

        var grids = new[] { G211, G212, G213, G214, G215, G216, G217, G218, G219, G2110, G2111 };
        var bordes = new[] { B211, B212, B213, B214, B215, B216, B217, B218, B219, B2110, B2111 };
        var ordenes = new[] { O211, O212, O213, O214, O215, O216, O217, O218, O219, O2110, O2111 };
        var preguntas = new[] { P211, P212, P213, P214, P215, P216, P217, P218, P219, P2110, P2111 };
        var textos = new[] { T211, T212, T213, T214, T215, T216, T217, T218, T219, T2110, T2111 };
        var respuestas = new View[] { R211, R212, R213, R214, R215, R216, R217, R218, R219, R2110, R2111 };

        for (int i = 0; i < grids.Length; i++)
        {
            string numero = "21" + (i + 1);
            Registrar("G" + numero, grids[i]);
            Registrar("B" + numero, bordes[i]);
            Registrar("O" + numero, ordenes[i]);
            Registrar("P" + numero, preguntas[i]);
            Registrar("T" + numero, textos[i]);
            Registrar("R" + numero, respuestas[i]);
            contenido.Add(grids[i], 0, 2 + 2 * i);
        }

        contenido.Add(R2111, 0, 23);

        Retornar = new Button
        {
            IsVisible = false,
            HorizontalOptions = LayoutOptions.Start,
            Text = "Retornar"
        };
        Retornar.Clicked += Retornar_Clicked;
        Registrar("Retornar", Retornar);
        contenido.Add(Retornar, 0, 40);

        Guardar = new Button
        {
            IsVisible = false,
            HorizontalOptions = LayoutOptions.End,
            Text = "Guardar"
        };
        Guardar.Clicked += Guardar_Clicked;
        Registrar("Guardar", Guardar);
        contenido.Add(Guardar, 0, 40);

        Content = new ScrollView { Content = contenido };
    }

    /// <summary>
    /// Builds one hidden block: a grey numbered badge, a caption and a text label. The primera flag
    /// changes only the caption size and the text wrapping. A null respuesta leaves the block
    /// without an answer control.
    /// </summary>
    private Grid CrearPregunta(bool primera, Picker? respuesta, out Border borde, out Label orden, out Label pregunta, out Label texto)
    {
        var grid = new Grid
        {
            IsVisible = false,
            HorizontalOptions = LayoutOptions.Start,
            VerticalOptions = LayoutOptions.Start
        };
        grid.RowDefinitions.Add(new RowDefinition(GridLength.Auto));
        grid.RowDefinitions.Add(new RowDefinition(GridLength.Auto));
        grid.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Auto));
        grid.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Star));

        orden = new Label
        {
            Text = "1",
            TextColor = Colors.White,
            FontFamily = "MontserratRegular",
            FontSize = 11,
            VerticalOptions = LayoutOptions.Center,
            HorizontalTextAlignment = TextAlignment.Center
        };
        borde = new Border
        {
            IsVisible = false,
            Padding = new Thickness(0, 0, 0, 0),
            VerticalOptions = LayoutOptions.Center,
            HorizontalOptions = LayoutOptions.Start,
            WidthRequest = 40,
            BackgroundColor = Color.FromRgb(85, 87, 89),
            Content = orden
        };
        grid.Add(borde, 0, 0);

        pregunta = new Label { IsVisible = false };
        if (primera)
            pregunta.FontSize = Device.GetNamedSize(NamedSize.Body, typeof(Label));
        grid.Add(pregunta, 1, 0);

        texto = new Label
        {
            Text = "",
            HorizontalOptions = LayoutOptions.Start,
            FontSize = Device.GetNamedSize(NamedSize.Caption, typeof(Label)),
            VerticalOptions = LayoutOptions.Start,
            FontFamily = "MontserratRegular"
        };
        if (!primera)
            texto.LineBreakMode = LineBreakMode.WordWrap;
        // The text label shares cell (1,0) with the caption label.
        grid.Add(texto, 1, 0);

        if (respuesta != null)
            grid.Add(respuesta, 1, 2);

        return grid;
    }

    private Picker CrearRespuesta()
    {
        var picker = new Picker
        {
            Title = "Elija un valor...",
            WidthRequest = 130,
            HorizontalTextAlignment = TextAlignment.Start,
            HorizontalOptions = LayoutOptions.End,
            Margin = new Thickness(0, 0, 30, 0),
            FontSize = 13,
            FontFamily = "MontserratRegular"
        };
        // The item index plus one equals the score, so index 0 is 1 and index 9 is 10.
        picker.Items.Add("1  Insuficiente");
        for (int valor = 2; valor <= 9; valor++)
            picker.Items.Add(valor.ToString());
        picker.Items.Add("10 Excelente");
        return picker;
    }
}
