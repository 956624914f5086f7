/*
 * Validates the page's visible answer controls, copies their values into fields, then posts one
 * record as JSON to the `UsoPlataformas` endpoint under `Variables.IPApi`. `Guardar_Clicked` does
 * the checks and starts `GuardarEncuesta` only when every visible control has a value and the
 * start hour is not after the end hour. `GuardarEncuesta` asks for confirmation and checks for a
 * connection before it builds and posts the record. It then reports the outcome and closes the
 * modal page. The `r…` fields, `_agd_docente`, `_sem_codigo` and the `Variables` globals carry the
 * state the two methods share.
 */
using VelbeDex.Datos;
using VelbeDex.Datos.Tablas;
using VelbeDex.Utiles;
using Controls.UserDialogs.Maui;
using Syncfusion.Maui.Buttons;
using System.Net.Http.Headers;
using System.Runtime.Serialization.Json;
using System.Text;

namespace VelbeDex.Views.Encuestas;

public partial class frmUsoPlataforma : ContentPage
{
    /// <summary>
    /// `valida` starts true, and any visible control left empty clears it. Hidden controls are
    /// skipped, and their fields keep whatever value they already held. When validation fails,
    /// nothing is shown to the user and nothing is saved.
    /// </summary>
    private async void Guardar_Clicked(object sender, EventArgs e)
    {
        #region "Validaciones"
        bool valida = true;

        if (R231.IsVisible)
        {
            // The check compares text, so a time of exactly midnight, which formats as "00:00:00",
            // counts as unanswered. For example, 08:30 becomes "08:30:00" and is stored in `r231`.
            if (R231.Time.ToString() != "00:00:00")
                r231 = R231.Time.ToString();
            else
                valida = false; ;
        }

        if (R7_1_1.IsVisible)
        {
            // A `SelectedIndex` of -1 means nothing is picked. The stored answer is one-based, so
            // the third item (index 2) is saved as 3; every picker below follows the same rule.
            if (R7_1_1.SelectedIndex >= 0)
                r7_1_1 = R7_1_1.SelectedIndex + 1;
            else
                valida = false;
        }

        if (R3_1_2.IsVisible)
        {
            if (R3_1_2.SelectedIndex >= 0)
                r3_1_2 = (int)(R3_1_2.SelectedIndex + 1);
            else valida = false; ;
        }

        if (R3_1_3.IsVisible)
        {
            if (R3_1_3.SelectedIndex >= 0)
                r3_1_3 = (int)(R3_1_3.SelectedIndex + 1);
            else
                valida = false;
        }

        if (R3_1_4.IsVisible)
        {
            if (R3_1_4.SelectedIndex >= 0)
                r3_1_4 = (int)(R3_1_4.SelectedIndex + 1);
            else
                valida = false;
        }

        if (R3_1_5.IsVisible)
        {
            if (R3_1_5.SelectedIndex >= 0)
                r3_1_5 = (int)(R3_1_5.SelectedIndex + 1);
            else
                valida = false;
        }

        if (R3_1_6.IsVisible)
        {
            if (R3_1_6.SelectedIndex >= 0)
                r3_1_6 = (int)(R3_1_6.SelectedIndex + 1);
            else
                valida = false;
        }

        if (R3_1_7.IsVisible)
        {
            if (R3_1_7.SelectedIndex >= 0)
                r3_1_7 = (int)(R3_1_7.SelectedIndex + 1);
            else
                valida = false;
        }

        if (R3_1_8.IsVisible)
        {
            if (R3_1_8.SelectedIndex >= 0)
                r3_1_8 = (int)(R3_1_8.SelectedIndex + 1);
            else
                valida = false;
        }

        if (R3_1_9.IsVisible)
        {
            if (R3_1_9.SelectedIndex >= 0)
                r3_1_9 = (int)(R3_1_9.SelectedIndex + 1);
            else
                valida = false;
        }

        if (R3_1_10.IsVisible)
        {
            if (R3_1_10.SelectedIndex >= 0)
                r3_1_10 = (int)(R3_1_10.SelectedIndex + 1);
            else
                valida = false;
        }

        if (R3_2_11.IsVisible)
        {
            if (R3_2_11.SelectedIndex >= 0)
                r3_2_11 = (int)(R3_2_11.SelectedIndex + 1);
            else
                valida = false;
        }

        if (R3_2_12.IsVisible)
        {
            if (R3_2_12.SelectedIndex >= 0)
                r3_2_12 = (int)(R3_2_12.SelectedIndex + 1);
            else
                valida = false;
        }

        if (R3_3_13.IsVisible)
        {
            if (R3_3_13.SelectedIndex >= 0)
                r3_3_13 = (int)(R3_3_13.SelectedIndex + 1);
            else
                valida = false;
        }

        if (R3_3_14.IsVisible)
        {
            if (R3_3_14.SelectedIndex >= 0)
                r3_3_14 = (int)(R3_3_14.SelectedIndex + 1);
            else
                valida = false;
        }

        if (R3_4_15.IsVisible)
        {
            if (R3_4_15.SelectedIndex >= 0)
                r3_4_15 = (int)(R3_4_15.SelectedIndex + 1);
            else
                valida = false;
        }

        if (R3_4_16.IsVisible)
        {
            if (R3_4_16.SelectedIndex >= 0)
                r3_4_16 = (int)(R3_4_16.SelectedIndex + 1);
            else
                valida = false;
        }

        if (R3_4_17.IsVisible)
        {
            if (R3_4_17.SelectedIndex >= 0)
                r3_4_17 = (int)(R3_4_17.SelectedIndex + 1);
            else
                valida = false;
        }

        if (R3_4_18.IsVisible)
        {
            if (R3_4_18.SelectedIndex >= 0)
                r3_4_18 = (int)(R3_4_18.SelectedIndex + 1);
            else
                valida = false;
        }

        if (R3_4_19.IsVisible)
        {
            if (R3_4_19.SelectedIndex >= 0)
                r3_4_19 = (int)(R3_4_19.SelectedIndex + 1);
            else
                valida = false;
        }

        if (R3_5_20.IsVisible)
        {
            if (R3_5_20.SelectedIndex >= 0)
                r3_5_20 = (int)(R3_5_20.SelectedIndex + 1);
            else
                valida = false;
        }

        if (R3_5_21.IsVisible)
        {
            if (R3_5_21.SelectedIndex >= 0)
                r3_5_21 = (int)(R3_5_21.SelectedIndex + 1);
            else
                valida = false;
        }

        if (R3_5_22.IsVisible)
        {
            if (R3_5_22.SelectedIndex >= 0)
                r3_5_22 = (int)(R3_5_22.SelectedIndex + 1);
            else
                valida = false;
        }

        if (R3_5_23.IsVisible)
        {
            if (R3_5_23.SelectedIndex >= 0)
                r3_5_23 = (int)(R3_5_23.SelectedIndex + 1);
            else
                valida = false;
        }

        if (R3_5_24.IsVisible)
        {
            if (R3_5_24.SelectedIndex >= 0)
                r3_5_24 = (int)(R3_5_24.SelectedIndex + 1);
            else
                valida = false;
        }

        if (R3_5_25.IsVisible)
        {
            if (R3_5_25.SelectedIndex >= 0)
                r3_5_25 = (int)(R3_5_25.SelectedIndex + 1);
            else
                valida = false;
        }

        if (R238.IsVisible)
        {
            if (R238.Time.ToString()!="00:00:00")
                r238 = R238.Time.ToString();
            else
                valida = false;
        }

        if (R241.IsVisible)
        {
            // If `Text` is null, the `?.` makes the comparison null > 0, which is false. A null
            // field therefore fails, and so does one holding only whitespace. The text "  abc " is
            // stored as "abc".
            if (R241.Text?.Trim().Length > 0)
                r241 = R241.Text.Trim();
            else
                valida = false;
        }

        if (R242.IsVisible)
        {
            if (R242.Text?.Trim().Length > 0)
                r242 = R242.Text.Trim();
            else
                valida = false;
        }

        // Only the `Hours` parts are compared, and the check runs even when the pickers are
        // hidden. Start 09:50 with end 09:10 passes because the hours are equal, while 10:00 with
        // 09:59 fails. If either time is null, the lifted comparison is false and the check
        // passes.
        if (R231.Time?.Hours > R238.Time?.Hours)
        {
            valida = false;
        }

        #endregion

        if (valida)
        {
            // `GuardarEncuesta` is async void and is not awaited, so the click handler returns
            // before the confirmation dialog is answered.
            GuardarEncuesta();
        }
    }

    private async void GuardarEncuesta()
    {
        #region "Mensaje"
        bool answer = await DisplayAlert("Welnerix", "Desea grabar la encuesta ?", "Aceptar", "Cancelar");

        // On cancel the `Guardar` button is enabled again and nothing is sent.
        if (answer == false)
        {
            Guardar.IsEnabled = true;
            return;
        }
        #endregion
        // When `internetActive` returns false, the method ends with no message and no change to
        // the button.
        if (answer == true && new Tareas().internetActive())
        {
            UserDialogs.Instance.Loading("Guardando encuesta... ");
            try
            {
            // Fixed values are `estado` 0, `idTipo` 7, `modulo` 0 and empty strings for subject,
            // group and schedule. `int.Parse` throws on a non-numeric `_agd_docente`, and the
            // catch below handles that case.
            var lista = new UsoPlataforma();
            lista.estado = 0;
            lista.agd_docente = int.Parse(_agd_docente);
            lista.crr_codigo = Variables.g_crr_codigo;
            // The timestamp is the device's local time.
            lista.fecha = DateTime.Now;
            lista.idTipo = 7;
            lista.mat_codigo = "";
            lista.modulo = 0;
            lista.sem_codigo = _sem_codigo;
            lista.grp_grupo = "";
            lista.agd_evaluador = Variables.g_idcont.ToString();
            lista.horario = "";

            lista.d7_1_1 = r7_1_1;
           
            var uri = new Uri(Variables.IPApi + "UsoPlataformas");
            // Each save creates its own client, and the `using` disposes it when the method ends.
            using var client = new HttpClient();
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            // The Host header is set explicitly to the host of the target URI.
            client.DefaultRequestHeaders.Host = uri.Host;
            var s = new DataContractJsonSerializer(typeof(VelbeDex.Datos.Tablas.UsoPlataforma));

            // The serializer writes into the stream and leaves its position at the end. Resetting
            // the position to 0 lets `ReadToEnd` return the JSON; without the reset it would
            // return an empty string.
            var stream = new MemoryStream();
            s.WriteObject(stream, lista);
            stream.Position = 0;
            var sr = new StreamReader(stream);
            var content = new StringContent(sr.ReadToEnd(), Encoding.UTF8, "application/json");
            HttpResponseMessage response = await client.PostAsync(uri, content);                    
            var jsonString = response.Content.ReadAsStringAsync().Result;
            // The loading indicator is hidden before either outcome's alert, so the alert is not
            // covered.
            UserDialogs.Instance.HideHud();
            if (response.IsSuccessStatusCode)
            {
                await DisplayAlert("Welnerix", "La encuesta ha sido registrada.", "Ok");
                // The `App` instance is sent under the token "CargarPrincipalEncuestasMess", so
                // only receivers registered with that token get it.
                WeakReferenceMessenger.Default.Send((App)Application.Current, "CargarPrincipalEncuestasMess");
                
                // `g_salir` is set before the page is popped, both here and in the failure branch
                // and in `Retornar_Clicked`.
                Variables.g_salir = true;
                await Navigation.PopModalAsync();
            }
            else
            {
                // A non-success status code still closes the page, so the user's answers are lost
                // and cannot be resent from this screen.
                await DisplayAlert("Welnerix", "Inconveniente al generar", "Ok");
                Variables.g_salir = true;
                await Navigation.PopModalAsync();
            }
            }
            catch (Exception)
            {
                // This catches any failure from parsing, serialization or the network. It hides
                // the indicator and re-enables `Guardar`, and the page stays open so the user can
                // try again.
                UserDialogs.Instance.HideHud();
                Guardar.IsEnabled = true;
                await DisplayAlert("Welnerix", "Inconveniente al generar", "Ok");
            }
        }
    }

    /// <summary>
    /// Leaves the page without validating or saving, using the same exit steps as a completed save.
    /// </summary>
    private async void Retornar_Clicked(object sender, EventArgs e)
    {
        Variables.g_salir = true;
        await Navigation.PopModalAsync();
    }

    private void R251_SelectionChanged(object sender, EventArgs e)
    {

    }

    private void R219_SelectionChanged(object sender, EventArgs e)
    {

    }
}
