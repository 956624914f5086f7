/*
 * Shows a student's academic progress on a page. When not in student mode, the constructor first
 * restores the session globals from a locally stored record. It then sets the title and, if a
 * connection is available, starts Cargar. Cargar reads the career's total subject count and awaits
 * CargarHistorialAlfabetico, which queries an OData endpoint for the student's grades and adds to
 * the shared counter fields. It then writes the total, failed, pending and average values to
 * labels, and marks stepper steps chosen by dividing the approved and total counts by six.
 */
using VelbeDex.Utiles;
using Newtonsoft.Json;

namespace VelbeDex.Views.Notas;

public partial class frmAvanceAcad : ContentPage
{
    /// <summary>
    /// Order matters: the globals are filled before the title reads g_alm_registro and before
    /// Cargar reads the career, module and plan codes.
    /// </summary>
    public frmAvanceAcad()
    {
        InitializeComponent();
        ToolbarItems.Add(new ToolbarItem
        {
            Text = "Retornar",
            Command = new Command(async () => await ClosePage()),
        });

        // Outside student mode, the first row from Get_Temporal supplies each session global; if
        // it returns no rows, the globals keep whatever values they already held.
        if (!Variables.g_StudentMode)
        {
            Glb_AdOrganiCRUD crud = new Glb_AdOrganiCRUD();
            var consulta = crud.Get_Temporal();

            if (consulta.Count() != 0)
            {
                Variables.g_nombre = consulta.ElementAt(0).NOMBRE;
                Variables.g_condo = consulta.ElementAt(0).idCondominio;
                Variables.g_idcont = consulta.ElementAt(0).IDcont;
                Variables.g_alm_registro = consulta.ElementAt(0).alm_registro;
                Variables.g_tipouser = consulta.ElementAt(0).IDcont;
                Variables.g_torre = consulta.ElementAt(0).idTorre;
                Variables.g_piso = consulta.ElementAt(0).Piso;
                Variables.g_dpto = consulta.ElementAt(0).Depto;
                Variables.g_email = consulta.ElementAt(0).Email;
                Variables.g_nombreCondominio = consulta.ElementAt(0).NombreCondominio;
                Variables.g_nombreTorre = consulta.ElementAt(0).NombreTorre;
                Variables.g_crr_descripcion = consulta.ElementAt(0).crr_descripcion;
                Variables.g_crr_codigo = consulta.ElementAt(0).crr_codigo;
                Variables.g_pns_codigo = consulta.ElementAt(0).pns_codigo;
                Variables.g_mdl_codigo = consulta.ElementAt(0).mdl_codigo;
                Variables.g_tipoPerso = consulta.ElementAt(0).Tperso;
                Variables.g_tipoPerso = consulta.ElementAt(0).Tperso;
                Variables.g_Dias_Avisos = consulta.ElementAt(0).CantidadDiasNotificaciones;
                Variables.g_Duracion_Consultas = consulta.ElementAt(0).DuracionCita;
                Variables.g_Cantidad_Consultas = consulta.ElementAt(0).CantidadConsultas;
                Variables.g_agd_codigo = consulta.ElementAt(0).agd_codigo;
            }
        }
        this.Title = "Avance Acad. (" + Variables.g_alm_registro + ")";

        Tareas miTarea = new Tareas();
        // Without a connection only an alert is shown, so the counters stay at zero and this code
        // sets none of the labels.
        if (miTarea.internetActive())
        {
            this.Cargar();
        }
        else
        {
            Controls.UserDialogs.Maui.UserDialogs.Instance.Alert("No existe conexión a Internet. Intente más tarde.");
        }
    }

    /// <summary>
    /// These fields are shared state: CargarHistorialAlfabetico adds to the approved, failed and
    /// accumulator counts, and Cargar sets CantidadMaterias and reads the rest after its await.
    /// </summary>
    public int CantidadAprobadas = 0;
    public int CantidadMaterias = 0;
    public int CantidadDesAprobadas = 0;
    public int Promedio = 0;
    public int Acumulador = 0;

    private async Task ClosePage()
    {
        await Navigation.PopModalAsync();
    }

    /// <summary>
    /// If Traer_MiCarreraParaCalculo returns no rows, nothing is displayed; if the history request
    /// throws, the method returns before any label is set.
    /// </summary>
    private async void Cargar()
    {
        trx_Carreras nueva = new trx_Carreras();
        var CarreraActual = nueva.Traer_MiCarreraParaCalculo(Variables.g_mdl_codigo, Variables.g_crr_codigo, Variables.g_pns_codigo);

        if (CarreraActual.Count() > 0)
        {
            CantidadMaterias = CarreraActual.ElementAt(0).cant_materias;

            // Integer division: 54 subjects give 9, so only totals from 48 to 77 (quotients 8 to
            // 12) put the total text on one of the steps ocho to doce.
            int PruebaDividido = CantidadMaterias / 6;

            // The history load is awaited, because the counters it fills must be complete before
            // any label below reads them.
            try
            {
                await this.CargarHistorialAlfabetico();
            }
            catch (Exception)
            {
                return;
            }

            // Approved subjects per group of six: 0 to 5 approved give 0 (step uno), and 14 give 2
            // (step tres); 60 or more give a quotient above 9, which matches no branch, so no step
            // is set.
            int PruebaDividido1 = (CantidadAprobadas / 6);


            totalmaterias.Text = (CantidadMaterias).ToString();
            desaprobadas.Text = (CantidadDesAprobadas).ToString();
            // Pending is the total minus approved, and failed grades do not reduce it: 50 total
            // with 20 approved and 3 failed shows 27.
            poraprobar.Text = (CantidadMaterias - CantidadAprobadas).ToString();


            // The average uses integer division over all graded entries, so 420 summed over 6
            // grades shows 70; with no grades the sum itself, zero, is shown.
            if (CantidadAprobadas + CantidadDesAprobadas > 0)
            {
                promediogeneral.Text = (Acumulador / (CantidadAprobadas + CantidadDesAprobadas)).ToString() + "";
            }
            else
            {
                promediogeneral.Text = (Acumulador).ToString() + "";
            }


            if (PruebaDividido == 8)
            {
                ocho.SecondaryText = "Total materias:" + (CantidadMaterias).ToString();

            }
            if (PruebaDividido == 9)
            {
                nueve.SecondaryText = "Total materias:" + (CantidadMaterias).ToString();

            }
            if (PruebaDividido == 10)
            {
                diez.SecondaryText = "Total materias:" + (CantidadMaterias).ToString();

            }
            if (PruebaDividido == 11)
            {
                once.SecondaryText = "Total materias:" + (CantidadMaterias).ToString();

            }
            if (PruebaDividido == 12)
            {
                doce.SecondaryText = "Total materias:" + (CantidadMaterias).ToString();

            }



            // These branches run after the total-count ones, so when both quotients point to the
            // same step, the approved text replaces the total text. For example, a total quotient
            // of 8 and an approved quotient of 7 both target ocho. The matching branch also moves
            // the stepper's active index.
            string texto = "Aprobadas:" + (CantidadAprobadas).ToString();


            if (PruebaDividido1 == 0)
            {
                uno.SecondaryText = texto;
                Paso.ActiveStepIndex = 0;
            }

            if (PruebaDividido1 == 1)
            {
                dos.SecondaryText = texto;
                Paso.ActiveStepIndex = 1;
            }

            if (PruebaDividido1 == 2)
            {
                tres.SecondaryText = texto;
                Paso.ActiveStepIndex = 2;
            }

            if (PruebaDividido1 == 3)
            {
                cuatro.SecondaryText = texto;
                Paso.ActiveStepIndex = 3;
            }
            if (PruebaDividido1 == 4)
            {
                cinco.SecondaryText = texto;
                Paso.ActiveStepIndex = 4;
            }
            if (PruebaDividido1 == 5)
            {
                seis.SecondaryText = texto;
                Paso.ActiveStepIndex = 5;
            }
            if (PruebaDividido1 == 6)
            {
                siete.SecondaryText = texto;
                Paso.ActiveStepIndex = 6;
            }
            if (PruebaDividido1 == 7)
            {
                ocho.SecondaryText = texto;
                Paso.ActiveStepIndex = 7;
            }

            if (PruebaDividido1 == 8)
            {
                nueve.SecondaryFormattedText = texto;
                Paso.ActiveStepIndex = 8;
            }
            if (PruebaDividido1 == 9)
            {
                diez.SecondaryText = texto;
                Paso.ActiveStepIndex = 9;
            }
        }

    }

    /// <summary>
    /// Returns 1 whether or not the request succeeds; a failed status shows only as unchanged
    /// counters. Exceptions from the request or from deserialization reach the catch in Cargar.
    /// </summary>
    public async Task<int> CargarHistorialAlfabetico()
    {

        string url = VelbeDex.Utiles.Variables.rutaServidor + "RestApi/oData/";

        HttpClient client = new HttpClient();
        client.BaseAddress = new Uri(url);
        client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));


        // The registration number is left-padded with zeros to ten characters, so 12345 becomes
        // 0000012345. Single quotes are doubled for the OData string literal, and the result is
        // then URL-escaped.
        string RestMetodo0 = "vt_alumnos_historialOData?$filter=alm_registro eq '" + Uri.EscapeDataString(Variables.g_alm_registro.PadLeft(10, '0').Replace("'", "''")) + "'";

        //se hace que se lea los datos entregados por la dirección:
        HttpResponseMessage response0 = await client.GetAsync(RestMetodo0);
        string ODataJson0 = await response0.Content.ReadAsStringAsync();


        //se deserializa el json
        if (response0.IsSuccessStatusCode && ODataJson0 != "")
        {
            var Actual = JsonConvert.DeserializeObject<ODataNotasModulo>(ODataJson0);

            var tamaño = Actual.value.Count();
            for (int i = 0; i < Actual.value.Count(); i++)
            {
                // 51 is the pass mark: a 51 counts as approved and a 50 as failed, and every grade
                // is added to Acumulador.
                if (Actual.value[i].not_nota >= 51)
                {
                    CantidadAprobadas = CantidadAprobadas + 1;
                }
                if (Actual.value[i].not_nota < 51)
                {
                    CantidadDesAprobadas = CantidadDesAprobadas + 1;
                }
                Acumulador = Acumulador + Actual.value[i].not_nota;

            }
        }
        return 1;

    }

    #region modelo
    /// <summary>
    /// Matches the OData JSON envelope: the metadata key needs an explicit mapping because of its
    /// dot, and the rows arrive under value.
    /// </summary>
    public class ODataNotasModulo
    {
        [JsonProperty("odata.metadata")]
        public string Metadata { get; set; }
        public List<fa_NotasModulo> value { get; set; }
    }

    public class fa_NotasModulo
    {
        public int gestion { get; set; }
        public string mat_codigo { get; set; }
        public string mat_descripcion { get; set; }
        public string mdu_codigo { get; set; }
        public string alm_registro { get; set; }
        /// <summary>
        /// An integer grade, compared against 51 and summed when the history is loaded.
        /// </summary>
        public int not_nota { get; set; }
        public string sem_codigo { get; set; }

    }
    #endregion
}
