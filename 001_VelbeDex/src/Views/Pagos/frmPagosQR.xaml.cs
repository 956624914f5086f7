#nullable disable
using System.Net.Http.Headers;
using Newtonsoft.Json;
using VelbeDex.Datos.Tablas;

namespace VelbeDex.Views.Pagos;

/// <summary>
/// The student's payment plan (the instalments of his fee plan, vt_planesCuotas) and, for the
/// instalment tapped, a QR to pay it made by the chosen bank through the QR service
/// (Variables.paramSemestre.ipqr). Each bank answers in its own shape (QrManager.cs).
/// </summary>
public partial class frmPagosQR : ContentPage
{
    public class ODataSemestre
    {
        [JsonProperty("odata.metadata")]
        public string Metadata { get; set; }
        public List<App.clsSemestre> value { get; set; }
    }

    string registro = "";

    public frmPagosQR()
    {
        InitializeComponent();
        Cargar();
    }

    private async void Cargar()
    {
        try
        {
            HttpClient client = new HttpClient();
            client.BaseAddress = new Uri(VelbeDex.Utiles.Variables.rutaServidor + "RestApi/oData/");
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

            // The semester row names the QR service and whether BMSC takes payments.
            if (string.IsNullOrEmpty(Variables.paramSemestre.ipqr))
            {
                List<App.clsSemestre> semestre = JsonConvert.DeserializeObject<ODataSemestre>(await client.GetStringAsync("app_semestreOData")).value;
                if (semestre.Count > 0)
                    Variables.paramSemestre = semestre[0];
            }
            pckBanco.Items.Add("BCP");
            pckBanco.Items.Add("BNB");
            pckBanco.Items.Add("BANECO");
            if (Variables.paramSemestre.habilitaBMSC == 1)
                pckBanco.Items.Add("BMSC");

            registro = (Variables.g_alm_registro ?? "").Trim().PadLeft(10, '0');
            string json = await client.GetStringAsync("vt_alumnosOData?$filter=alm_registro eq '" + Escapar(registro) + "'&$orderby=Tipo desc");
            List<vt_alumnos> alumnos = JsonConvert.DeserializeObject<AppShell.ODataAlumnos>(json).value;
            if (alumnos.Count == 0)
            {
                lblEstado.Text = "No se encontró su registro de estudiante";
                return;
            }
            vt_alumnos alumno = alumnos[0];
            lblAlumno.Text = registro + " " + alumno.NOMBRE;

            json = await client.GetStringAsync("vt_planesCuotasOData?$filter=tccp_codigo eq '" + Escapar(alumno.tccp_codigo)
                + "' and sca_codigo eq '" + Escapar(alumno.sca_codigo) + "' and mdl_codigo eq '" + Escapar(alumno.mdl_codigo)
                + "'&$orderby=nro_cuota asc");
            List<vtplanes_Cuotas> cuotas = JsonConvert.DeserializeObject<AppShell.ODataCuotas>(json).value;
            lvCuotas.ItemsSource = cuotas;
            lblEstado.Text = cuotas.Count == 0 ? "No tiene plan de pagos" : "Elija el banco y toque la cuota que pagará";
        }
        catch (Exception ex)
        {
            await DisplayAlert("Welnerix", "No se pudo cargar el plan de pagos: " + ex.Message, "Ok");
        }
    }

    private async void lvCuotas_ItemTapped(object sender, ItemTappedEventArgs e)
    {
        if (e.Item is not vtplanes_Cuotas cuota)
            return;
        if (pckBanco.SelectedIndex < 0)
        {
            await DisplayAlert("Welnerix", "Elija el banco", "Ok");
            return;
        }
        string banco = pckBanco.Items[pckBanco.SelectedIndex];
        string id = "", imagen = "", vence = "", mensaje = "";
        bool generado = false;
        try
        {
            var solicitud = new
            {
                alm_registro = registro,
                monto = cuota.monto,
                glosa = "Cuota " + cuota.nro_cuota,
                collectors = new List<Collector>
                {
                    new Collector { Name = "Registro", Parameter = "alm_registro", Value = registro },
                    new Collector { Name = "Cuota", Parameter = "nro_cuota", Value = cuota.nro_cuota }
                }
            };
            HttpClient client = new HttpClient();
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            StringContent content = new StringContent(JsonConvert.SerializeObject(solicitud), System.Text.Encoding.UTF8, "application/json");
            HttpResponseMessage response = await client.PostAsync("http://" + Variables.paramSemestre.ipqr + "/Qr/" + banco, content);
            string json = await response.Content.ReadAsStringAsync();
            switch (banco)
            {
                case "BCP":
                    QrResponseBCP bcp = JsonConvert.DeserializeObject<QrResponseBCP>(json);
                    generado = bcp?.State == "00" && bcp.Data != null;
                    mensaje = bcp?.Message;
                    if (generado) (id, imagen, vence) = (bcp.Data.Id, bcp.Data.QrImage, bcp.Data.ExpirationDate);
                    break;
                case "BNB":
                    QrResponseBNB bnb = JsonConvert.DeserializeObject<QrResponseBNB>(json);
                    generado = string.Equals(bnb?.Success, "true", StringComparison.OrdinalIgnoreCase);
                    mensaje = bnb?.Message;
                    if (generado) (id, imagen) = (bnb.Id, bnb.Qr);
                    break;
                case "BMSC":
                    QrResponseBMSC bmsc = JsonConvert.DeserializeObject<QrResponseBMSC>(json);
                    generado = bmsc?.codigo == "00" && bmsc.objeto != null;
                    mensaje = bmsc?.mensaje;
                    if (generado) (id, imagen, vence) = (bmsc.objeto.idQr, bmsc.objeto.imagenQr, bmsc.objeto.fechaVencimiento);
                    break;
                case "BANECO":
                    QrResponseBANECO baneco = JsonConvert.DeserializeObject<QrResponseBANECO>(json);
                    generado = baneco?.responseCode == "00";
                    mensaje = baneco?.message;
                    if (generado) (id, imagen) = (baneco.qrId, baneco.qrImage);
                    break;
            }
        }
        catch (Exception ex)
        {
            mensaje = ex.Message;
        }
        if (!generado || string.IsNullOrEmpty(imagen))
        {
            imgQR.IsVisible = false;
            lblQR.Text = "";
            await DisplayAlert("Welnerix", "No se pudo generar el QR: " + mensaje, "Ok");
            return;
        }
        byte[] png = Convert.FromBase64String(imagen);
        imgQR.Source = ImageSource.FromStream(() => new MemoryStream(png));
        imgQR.IsVisible = true;
        lblQR.Text = "QR " + banco + " - Cuota " + cuota.nro_cuota + " - Bs. " + cuota.monto.ToString("N2")
            + "\nCódigo: " + id + (string.IsNullOrEmpty(vence) ? "" : "\nVence: " + vence);
    }

    private static string Escapar(string valor) => Uri.EscapeDataString((valor ?? "").Replace("'", "''"));
}
