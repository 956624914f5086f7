/*
 * Shows the subject groups selected in the shared Variables.elge list, grouped by their estado.
 * When the fee plan has instalments, it also builds a payment schedule from the subject count,
 * unit cost and percentage discount. The constructor fills both grids. The save handler then posts
 * each selected group to the server one at a time, and posts the student and semester header
 * record only after every detail post succeeds. Every path that closes the page sets
 * Variables.g_salir to true and pops the modal.
 */
using VelbeDex.Datos.Tablas;
using VelbeDex.Utiles;
using Syncfusion.Maui.DataGrid;
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Net.Http;

namespace VelbeDex.Views.Programacion;

public partial class frmResumen0 : ContentPage
{
    /// <summary>
    /// Set from the constructor. The three decimal fields below get values only when the plan has
    /// instalments, and otherwise keep their default of zero.
    /// </summary>
    public int CantMaterias;
    public decimal DescuentoTotal;
    public decimal PorcDescuento;
    public decimal MontoTotal;

    /// <summary>
    /// Holds one row per instalment, followed by a closing "Total" row.
    /// </summary>
    ObservableCollection<planPagosDT> pagos = new ObservableCollection<planPagosDT>();
    frmProgramacion.ODataAlumnosCartelera de = new frmProgramacion.ODataAlumnosCartelera();
    /// <summary>
    /// Semester code kept from the constructor and sent with every record on save.
    /// </summary>
    string semestre = "";

    public bool MostrarPAgos;
    public string Tccp_codigo = "";
    public frmResumen0(string sem_codigo, int Cuotas, decimal Costo, int CantMaterias0, decimal Descuento, string tccp_codigo, int lectura = 0)
    {
        Tccp_codigo = tccp_codigo;
        CantMaterias = CantMaterias0;
        semestre = sem_codigo;
        InitializeComponent();
        sfGrid.AutoGenerateColumnsMode = Syncfusion.Maui.DataGrid.AutoGenerateColumnsMode.None;
        // Rows with an empty estado are rewritten in the shared list itself, so the grouping added
        // at the end of the constructor puts them under a named group.
        for (int i = 0; i < Variables.elge.Count; i++)
        {
            if (Variables.elge.ElementAt(i).estado == "")
                Variables.elge.ElementAt(i).estado = "SIN CONFIRMAR";
        }

        sfGrid.ItemsSource = Variables.elge;
        expPlanPagos.IsVisible = false;
        // The payment plan is built only when the fee plan has instalments. When it has none, the
        // plan section stays hidden and pagos stays empty.
        MostrarPAgos = Cuotas > 0;
        if (MostrarPAgos)
        {
            expPlanPagos.IsVisible = true;
            PorcDescuento = Descuento;
            // Example: 5 subjects at a cost of 200 with a 10 percent discount give a Total of 1000
            // and a Desc of 100, so Total becomes 900. With 3 instalments each one is then 300.
            decimal Total = CantMaterias * Costo;
            MontoTotal = Total;
            decimal Desc = 0;
            if (Descuento > 0)
            {
                Desc = Total * (Descuento / 100);
                Total = Total - Desc;
            }
            else
                Total = CantMaterias * Costo;

            DescuentoTotal = Desc;
            // Each instalment gets the same per-instalment amount, and the amount is not rounded.
            Costo = Total / Cuotas;
            // fecha carries the previous instalment's date, so each later month is counted from
            // it.
            DateTime fecha = DateTime.Now;
            // The first instalment is dated today and later ones are dated on the 15th. If today
            // is day 15 or earlier, each later instalment is one month after the previous one.
            // Otherwise the second skips a month. Example: starting 20-03 gives 20-03, 15-05,
            // 15-06, and starting 10-03 gives 10-03, 15-04, 15-05.
            for (int i = 0; i < Cuotas; i++)
            {
                string fecha0 = "";
                string mes = "";
                if (i == 0)
                {
                    fecha0 = DateTime.Now.ToString("dd-MM-yyyy");
                    fecha = DateTime.Now;
                }
                else
                {
                    if (DateTime.Now.Day <= 15)
                    {
                        mes = fecha.AddMonths(1).Month.ToString();
                        mes = mes.PadLeft(2, '0');
                        fecha0 = "15" + "-" + mes + "-" + fecha.AddMonths(1).Year.ToString();
                        // fecha itself keeps today's day of month as shifted by AddMonths. Only
                        // the fecha0 string shows the 15th, so fechat does not carry the 15th.
                        fecha = fecha.AddMonths(1);
                    }
                    else
                    {
                        if (i == 1)
                        {
                            mes = fecha.AddMonths(2).Month.ToString();
                            mes = mes.PadLeft(2, '0');
                            fecha0 = "15" + "-" + mes + "-" + fecha.AddMonths(2).Year.ToString();
                            fecha = fecha.AddMonths(2);
                        }
                        else
                        {
                            mes = fecha.AddMonths(1).Month.ToString();
                            mes = mes.PadLeft(2, '0');
                            fecha0 = "15" + "-" + mes + "-" + fecha.AddMonths(1).Year.ToString();
                            fecha = fecha.AddMonths(1);
                        }
                    }
                }

                pagos.Add(new planPagosDT
                {
                    alm_registro = Variables.g_alm_registro,
                    cuota = i + 1,
                    fecha = fecha0,
                    sem_codigo = sem_codigo,
                    valor = Costo.ToString("#,#.##"),
                    fechat = fecha,
                    valort = Costo
                });
            }

            // The Total row leaves cuota, sem_codigo, fechat and valort at their defaults.
            pagos.Add(new planPagosDT
            {
                alm_registro = Variables.g_alm_registro,
                fecha = "Total",
                valor = Total.ToString("#,#.##")
            });

            sfGridPagos.AutoGenerateColumnsMode = Syncfusion.Maui.DataGrid.AutoGenerateColumnsMode.None;
            sfGridPagos.ItemsSource = pagos;
        }

        // The lectura checks run last and decide visibility. A value of 0 shows the button and 1
        // hides it. Any other value leaves whatever the g_tipoPerso check set.
        if (Variables.g_tipoPerso == 1)
        {
            Autorizar.IsVisible = true;
        }

        if (lectura == 1)
        {
            Autorizar.IsVisible = false;
        }

        if (lectura == 0)
        {
            Autorizar.IsVisible = true;
        }

        // Groups rows by the estado text, which includes the "SIN CONFIRMAR" value filled in
        // above.
        sfGrid.GroupColumnDescriptions.Add(new GroupColumnDescription()
        {
            ColumnName = "estado",
        });
    }

    /// <summary>
    /// Toggles the instalment grid and flips the arrow in the header text. The sender must be a
    /// Border whose Content is a Label.
    /// </summary>
    private void BrdPlan_Tapped(object sender, EventArgs e)
    {
        if (sfGridPagos.IsVisible)
        {
            sfGridPagos.IsVisible = false;
            (((sender as Border).Content) as Label).Text = "Plan de Pagos ▲";
        }
        else
        {
            sfGridPagos.IsVisible = true;
            (((sender as Border).Content) as Label).Text = "Plan de Pagos ▼";
        }
    }

    /// <summary>
    /// Shows a confirmation and closes the page without sending anything to the server.
    /// </summary>
    private async void Autorizar9_Clicked(object sender, EventArgs e)
    {
        await DisplayAlert("Welnerix", "Materias Confirmadas ", "Ok");
        Variables.g_salir = true;
        await Navigation.PopModalAsync();
    }

    private async void Autorizar_Clicked(object sender, EventArgs e)
    {

        bool resp = await this.DisplayAlert("PROGRAMACION", "¿Desea guardar su programación de materias?", "Guardar", "Cancelar");
        if (!resp)
        {
            Autorizar.IsEnabled = true;
        }

        try
        {
            if (resp)
            {
                // The button is disabled so the save cannot be sent twice. A declined prompt or a
                // failed save enables it again.
                Autorizar.IsEnabled = false;

                bool resp0 = false;
                // Without a connection nothing is posted, and the button is enabled again.
                if (new Tareas().internetActive())
                {
                    // The header is serialized now but posted only after all detail rows succeed.
                    gruposDetallesHD hd = new gruposDetallesHD();
                    hd.alm_registro = Variables.g_alm_registro;
                    hd.sem_codigo = semestre;

                    string Direccion = VelbeDex.Utiles.Variables.rutaServidor + "RestApi/Api/";

                    var theUriHD = new Uri(Direccion + "grupos_detallesHD");

                    // One client is shared by every post in this handler.
                    var aClient = new HttpClient();
                    aClient.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
                    aClient.DefaultRequestHeaders.Host = theUriHD.Host;

                    var serializer = new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(gruposDetallesHD));
                    var stream1 = new MemoryStream();
                    serializer.WriteObject(stream1, hd);
                    stream1.Position = 0;
                    var streamReader = new StreamReader(stream1);
                    var theContentHD = new StringContent(streamReader.ReadToEnd(), System.Text.Encoding.UTF8, "application/json");
                    // Starting at true means an empty selection list goes straight to the header
                    // post.
                    resp0 = true;

                    for (int i = 0; i < Variables.elge.Count; i++)
                    {
                        grupos_detalles gd = new grupos_detalles();
                        gd.alm_registro = Variables.elge[i].alm_registro;
                        gd.sem_codigo = semestre;
                        gd.mat_codigo = Variables.elge[i].mat_codigo;
                        gd.mdu_codigo = Variables.elge[i].mdu_codigo;
                        gd.grp_grupo = Variables.elge[i].grp_grupo;
                        gd.grp_operadorreg = "app";
                        // orden records each group's 1-based position in the selection list.
                        gd.orden = i + 1;

                        var theUri = new Uri(Direccion + "grupos_detalles");

                        aClient.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
                        aClient.DefaultRequestHeaders.Host = theUri.Host;

                        var serializer0 = new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(grupos_detalles));
                        var stream10 = new MemoryStream();
                        serializer0.WriteObject(stream10, gd);
                        stream10.Position = 0;
                        var streamReader0 = new StreamReader(stream10);
                        var theContent = new StringContent(streamReader0.ReadToEnd(), System.Text.Encoding.UTF8, "application/json");



                        // Posts run in sequence, and the first non-success status stops the loop.
                        // Details that were already posted are not undone here.
                        HttpResponseMessage respuesta0 = await aClient.PostAsync(theUri, theContent);
                        string recibido0 = respuesta0.Content.ReadAsStringAsync().Result;

                        if (respuesta0.IsSuccessStatusCode)
                        {
                            resp0 = true;
                        }
                        else
                        {
                            resp0 = false;
                            break;
                        }

                    }

                    if (resp0)
                    {
                        // The header is sent only when every detail post returned a success
                        // status.
                        HttpResponseMessage respuestaHD = await aClient.PostAsync(theUriHD, theContentHD);
                        string recibidoHD = respuestaHD.Content.ReadAsStringAsync().Result;

                        if (respuestaHD.IsSuccessStatusCode)
                        {
                            resp0 = true;
                        }
                        else
                        {
                            resp0 = false;
                        }
                    }

                    // Hides the UserDialogs progress overlay before any result message is shown.
                    global::Controls.UserDialogs.Maui.UserDialogs.Instance.HideHud();
                    if (resp0)
                    {
                        // On success the button stays disabled and the page closes.
                        Variables.g_salir = true;
                        await DisplayAlert("Programación guardada", "Ya no puedes hacer cambios desde la App.", "Ok");
                        await Navigation.PopModalAsync();
                    }
                    else
                    {
                        Autorizar.IsEnabled = true;
                        await DisplayAlert("Welnerix", "Inconveniente al generar", "Ok");
                    }

                }
                else
                {
                    Autorizar.IsEnabled = true;
                    await DisplayAlert("Welnerix", "Sin conexión a internet", "Ok");
                }
            }
        }
        catch (Exception ex)
        {
            // Any exception in the save path, including network errors, re-enables the button and
            // shows the exception message to the user.
            string mx = ex.Message;
            global::Controls.UserDialogs.Maui.UserDialogs.Instance.HideHud();
            Autorizar.IsEnabled = true;
            await DisplayAlert("Welnerix", "Inconveniente al generar: " + mx, "Ok");
        }
    }

    private async void Cancelar_Clicked(object sender, EventArgs e)
    {
        // Cancelling sets the same flag as a successful save, so the flag alone does not show
        // whether anything was saved.
        Variables.g_salir = true;
        await Navigation.PopModalAsync();
    }
}
