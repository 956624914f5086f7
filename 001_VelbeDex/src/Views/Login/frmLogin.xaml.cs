using System.Net.Http.Headers;
using Controls.UserDialogs.Maui;
using Newtonsoft.Json;
using SQLite;
using VelbeDex.Datos.Tablas;
using static VelbeDex.Views.DatosPersonales.frmDatosPersonales;

namespace VelbeDex.Views.Login;

/// <summary>
/// Login by registration or agenda code: the person's vt_alumnos row (looked up as "Cambiar a
/// Estudiante" does) becomes the local Temporal row every page reads.
/// </summary>
public partial class frmLogin : ContentPage
{
    public frmLogin()
    {
        InitializeComponent();
    }

    private async void Ingresar_Clicked(object sender, EventArgs e)
    {
        string codigo = (txtCodigo.Text ?? "").Trim();
        if (codigo == "")
        {
            await DisplayAlert("Welnerix", "Ingrese su registro o código", "Ok");
            return;
        }
        if (!new Utiles.Tareas().internetActive())
        {
            await DisplayAlert("Welnerix", "No tiene conexión a internet", "Ok");
            return;
        }

        UserDialogs.Instance.ShowLoading("Ingresando...");
        vt_alumnos alumno = null;
        try
        {
            var client = new HttpClient { BaseAddress = new Uri(Utiles.Variables.rutaServidor + "RestApi/oData/") };
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            string registro = int.TryParse(codigo, out int numero) ? string.Format("{0:D10}", numero)
                : Uri.EscapeDataString(codigo.PadLeft(10, '0').Replace("'", "''"));
            string consulta = "vt_alumnosOData?$filter=alm_registro eq '" + registro + "'" +
                " or (alm_registro eq agd_codigo and alm_registro eq  '" + registro + "')&$orderby=Tipo desc ";
            var respuesta = await client.GetAsync(consulta);
            if (respuesta.IsSuccessStatusCode)
                alumno = JsonConvert.DeserializeObject<ODataAlumnos>(await respuesta.Content.ReadAsStringAsync()).value.FirstOrDefault();
        }
        catch (Exception ex)
        {
            UserDialogs.Instance.HideHud();
            await DisplayAlert("Welnerix", "Error en la conexión: " + ex.Message, "Ok");
            return;
        }
        UserDialogs.Instance.HideHud();

        if (alumno == null)
        {
            await DisplayAlert("Welnerix", "Registro o código no existe", "Ok");
            return;
        }

        var db = new SQLiteConnection(Variables.g_pathMaster, true);
        db.Execute("delete from Temporal");
        db.Execute("insert into Temporal (idCont, Nombre, Tipo, TPerso, idCondominio, Ingreso, alm_registro, agd_codigo, crr_codigo, " +
                   "crr_descripcion, pns_codigo, mdl_codigo, mdl_descripcion, sem_primera_materia, tstd_descripcion, agd_docnro) " +
                   "values (?, ?, ?, ?, ?, 1, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)",
            int.Parse(alumno.agd_codigo), alumno.NOMBRE, alumno.Tipo, alumno.Tipo, Variables.Universidad, alumno.alm_registro,
            alumno.agd_codigo, alumno.crr_codigo, alumno.crr_descripcion, alumno.pns_codigo, alumno.mdl_codigo,
            alumno.mdl_descripcion, alumno.sem_primera_materia, alumno.tstd_descripcion, alumno.agd_docnro);
        db.Close();
        new Cnd_IncidenciasHDDB().UpdateTemporal();

        Preferences.Default.Set("HasShownWelcomeAfterLogin", false);
        Application.Current.Windows[0].Page = new BienvenidaPage();
    }
}
