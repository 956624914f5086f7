/*
 * Code-behind for a survey page's save and exit actions. Guardar_Clicked reads each visible input
 * (two time pickers, a run of indexed selectors and two text fields) into the page's r… fields,
 * and any visible input left empty blocks the save. After confirmation, GuardarEncuesta builds a
 * clsAsisteCapacitaciones record, serialises it to JSON and POSTs it to the "AsisteCapacitaciones"
 * endpoint under Variables.IPApi. Both the save path and Retornar_Clicked set Variables.g_salir
 * before closing the modal page.
 */
using Controls.UserDialogs.Maui;
using Microsoft.Maui.ApplicationModel;
using System.Net.Http;
using System.Runtime.Serialization.Json;
using System.Text;

namespace VelbeDex.Views.Encuestas;

public partial class frmAsisteCapacitaciones : ContentPage
{
    /// <summary>
    /// Validates and collects the answers. Every check runs even after one has failed, so every
    /// visible value that is set gets copied into its field before the method decides whether to
    /// save.
    /// </summary>
    private async void Guardar_Clicked(object sender, EventArgs e)
    {
        // Any visible input left without a value sets this to false, and then no save happens.
        bool guardar = true;

        // Hidden inputs are skipped entirely: their fields keep whatever value they already had
        // and cannot block the save.
        if (R231.IsVisible)
        {
            // A time of exactly 00:00:00 counts as not entered, so midnight itself cannot be
            // recorded.
            if (R231.Time.ToString() != "00:00:00")
            {
                r231 = R231.Time.ToString();
            }
            else
            {
                guardar = false;
            }
        }

        if (R6_4_1.IsVisible)
        {
            // A negative index means nothing is selected. If the index is null, the lifted
            // comparison gives false and this also takes the else branch.
            if (R6_4_1.SelectedIndex >= 0)
            {
                // The stored answer is one-based: the first option, at index 0, becomes 1.
                r6_4_1 = R6_4_1.SelectedIndex + 1;
            }
            else
            {
                guardar = false;
            }
        }

        if (R3_1_2.IsVisible)
        {
            if (R3_1_2.SelectedIndex >= 0)
            {
                // SelectedIndex is nullable here, so .Value unwraps the sum. It is only reached
                // after the >= 0 test has confirmed a value is present.
                r3_1_2 = ((R3_1_2.SelectedIndex) + 1).Value;
            }
            else
            {
                guardar = false;
            }
        }

        if (R3_1_3.IsVisible)
        {
            if (R3_1_3.SelectedIndex >= 0)
            {
                r3_1_3 = ((R3_1_3.SelectedIndex) + 1).Value;
            }
            else
            {
                guardar = false;
            }
        }

        if (R3_1_4.IsVisible)
        {
            if (R3_1_4.SelectedIndex >= 0)
            {
                r3_1_4 = ((R3_1_4.SelectedIndex) + 1).Value;
            }
            else
            {
                guardar = false;
            }
        }

        if (R3_1_5.IsVisible)
        {
            if (R3_1_5.SelectedIndex >= 0)
            {
                r3_1_5 = ((R3_1_5.SelectedIndex) + 1).Value;
            }
            else
            {
                guardar = false;
            }
        }

        if (R3_1_6.IsVisible)
        {
            if (R3_1_6.SelectedIndex >= 0)
            {
                r3_1_6 = ((R3_1_6.SelectedIndex) + 1).Value;
            }
            else
            {
                guardar = false;
            }
        }

        if (R3_1_7.IsVisible)
        {
            if (R3_1_7.SelectedIndex >= 0)
            {
                r3_1_7 = ((R3_1_7.SelectedIndex) + 1).Value;
            }
            else
            {
                guardar = false;
            }
        }

        if (R3_1_8.IsVisible)
        {
            if (R3_1_8.SelectedIndex >= 0)
            {
                r3_1_8 = ((R3_1_8.SelectedIndex) +1).Value;
            }
            else
            {
                guardar = false;
            }
        }

        if (R3_1_9.IsVisible)
        {
            if (R3_1_9.SelectedIndex >= 0)
            {
                r3_1_9 = ((R3_1_9.SelectedIndex) + 1).Value;
            }
            else
            {
                guardar = false;
            }
        }

        if (R3_1_10.IsVisible)
        {
            if (R3_1_10.SelectedIndex >= 0)
            {
                r3_1_10 = ((R3_1_10.SelectedIndex) + 1).Value;
            }
            else
            {
                guardar = false;
            }
        }

        if (R3_2_11.IsVisible)
        {
            if (R3_2_11.SelectedIndex >= 0)
            {
                r3_2_11 = ((R3_2_11.SelectedIndex) + 1).Value;
            }
            else
            {
                guardar = false;
            }
        }

        if (R3_2_12.IsVisible)
        {
            if (R3_2_12.SelectedIndex >= 0)
            {
                r3_2_12 = ((R3_2_12.SelectedIndex) + 1).Value;
            }
            else
            {
                guardar = false;
            }
        }

        if (R3_3_13.IsVisible)
        {
            if (R3_3_13.SelectedIndex >= 0)
            {
                r3_3_13 = ((R3_3_13.SelectedIndex) + 1).Value;
            }
            else
            {
                guardar = false;
            }
        }

        if (R3_3_14.IsVisible)
        {
            if (R3_3_14.SelectedIndex >= 0)
            {
                r3_3_14 = ((R3_3_14.SelectedIndex) + 1).Value;
            }
            else
            {
                guardar = false;
            }
        }

        if (R3_4_15.IsVisible)
        {
            if (R3_4_15.SelectedIndex >= 0)
            {
                r3_4_15 = ((R3_4_15.SelectedIndex) + 1).Value;
            }
            else
            {
                guardar = false;
            }
        }

        if (R3_4_16.IsVisible)
        {
            if (R3_4_16.SelectedIndex >= 0)
            {
                r3_4_16 = ((R3_4_16.SelectedIndex) + 1).Value;
            }
            else
            {
                guardar = false;
            }
        }

        if (R3_4_17.IsVisible)
        {
            if (R3_4_17.SelectedIndex >= 0)
            {
                r3_4_17 = ((R3_4_17.SelectedIndex) + 1).Value;
            }
            else
            {
                guardar = false;
            }
        }

        if (R3_4_18.IsVisible)
        {
            if (R3_4_18.SelectedIndex >= 0)
            {
                r3_4_18 = ((R3_4_18.SelectedIndex) + 1).Value;
            }
            else
            {
                guardar = false;
            }
        }

        if (R3_4_19.IsVisible)
        {
            if (R3_4_19.SelectedIndex >= 0)
            {
                r3_4_19 = ((R3_4_19.SelectedIndex) + 1).Value;
            }
            else
            {
                guardar = false;
            }
        }

        if (R3_5_20.IsVisible)
        {
            if (R3_5_20.SelectedIndex >= 0)
            {
                r3_5_20 = ((R3_5_20.SelectedIndex) + 1).Value;
            }
            else
            {
                guardar = false;
            }
        }

        if (R3_5_21.IsVisible)
        {
            if (R3_5_21.SelectedIndex >= 0)
            {
                r3_5_21 = ((R3_5_21.SelectedIndex) + 1).Value;
            }
            else
            {
                guardar = false;
            }
        }

        if (R3_5_22.IsVisible)
        {
            if (R3_5_22.SelectedIndex >= 0)
            {
                r3_5_22 = ((R3_5_22.SelectedIndex) + 1).Value;
            }
            else
            {
                guardar = false;
            }
        }

        if (R3_5_23.IsVisible)
        {
            if (R3_5_23.SelectedIndex >= 0)
            {
                r3_5_23 = ((R3_5_23.SelectedIndex) + 1).Value;
            }
            else
            {
                guardar = false;
            }
        }

        if (R3_5_24.IsVisible)
        {
            if (R3_5_24.SelectedIndex >= 0)
            {
                r3_5_24 = ((R3_5_24.SelectedIndex) + 1).Value;
            }
            else
            {
                guardar = false;
            }
        }

        if (R3_5_25.IsVisible)
        {
            if (R3_5_25.SelectedIndex >= 0)
            {
                r3_5_25 = ((R3_5_25.SelectedIndex) + 1).Value;
            }
            else
            {
                guardar = false;
            }
        }

        if (R238.IsVisible)
        {
            if (R238.Time.ToString() != "00:00:00")
            {
                r238 = R238.Time.ToString();
            }
            else
            {
                guardar = false;
            }
        }

        if (R241.IsVisible)
        {
            // Whitespace-only text counts as empty, and the stored value is trimmed.
            if (R241.Text.Trim().Length > 0)
            {
                r241 = R241.Text.Trim();
            }
            else
            {
                guardar = false;
            }
        }

        if (R242.IsVisible)
        {
            if (R242.Text.Trim().Length > 0)
            {
                r242 = R242.Text.Trim();
            }
            else
            {
                guardar = false;
            }
        }
        // Only the hour parts are compared. For example, 10:45 to 10:15 passes because 10 is not
        // greater than 10, while 11:00 to 10:59 fails. If either time is null, the lifted
        // comparison is false and this check does not block the save. It runs even when the
        // pickers are hidden.
        if (R231.Time?.Hours> R238.Time?.Hours ) {
            guardar = false;
        
        }



        // When validation fails, the method returns without showing any message.
        if (guardar)
        {
            GuardarEncuesta();
        }
        
    }

    /// <summary>
    /// Asks for confirmation, then posts the record and closes the page on either server outcome.
    /// If there is no internet connection, nothing is shown and the page stays open.
    /// </summary>
    private async void GuardarEncuesta()
    {
        var pregunta = await DisplayAlert("Welnerix", "Desea grabar la encuesta ?", "Aceptar", "Cancelar");
        if (!pregunta)
        {
            // Cancelling re-enables the save button so the user can try again.
            Guardar.IsEnabled = true;
            return;
        }
        if (pregunta)
        {
            var accesoInternet = new Utiles.Tareas();
            if (accesoInternet.internetActive())
            {
                UserDialogs.Instance.ShowLoading("Guardando encuesta...");
                try
                {
                // Most fields are fixed values. Only the docente, carrera, semester, evaluator and
                // the r6_4_1 answer come from page or global state.
                var Encuesta = new Datos.Tablas.clsAsisteCapacitaciones();
                Encuesta.estado = 0;
                // int.Parse throws if _agd_docente is not a whole number. The exception is caught
                // below.
                Encuesta.agd_docente = int.Parse(_agd_docente);
                Encuesta.crr_codigo = Variables.g_crr_codigo;
                Encuesta.fecha = DateTime.Now;
                // idTipo is set to the fixed value 6 for every record built here.
                Encuesta.idTipo = 6;
                Encuesta.mat_codigo = "";
                Encuesta.modulo = 0;
                Encuesta.sem_codigo = _sem_codigo;
                Encuesta.grp_grupo = "";
                Encuesta.agd_evaluador =Variables.g_idcont.ToString();
                Encuesta.horario ="";
                Encuesta.d6_4_1=r6_4_1;


                var requestUri = new Uri(Variables.IPApi + "AsisteCapacitaciones");
                var client = new HttpClient();
                client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
                // The Host header is set to the host taken from the endpoint URI.
                client.DefaultRequestHeaders.Host = requestUri.Host;
                var json = new DataContractJsonSerializer(typeof(Datos.Tablas.clsAsisteCapacitaciones));
                var ms = new MemoryStream();
                // The serializer writes into the stream and leaves its position at the end.
                json.WriteObject(ms, Encuesta);
                // Rewinding is required; without it, ReadToEnd would start at the end of the data
                // and return an empty string.
                ms.Position = 0;
                var reader = new StreamReader(ms).ReadToEnd();
                var contenido = new StringContent(reader, System.Text.Encoding.UTF8, "application/json");
                var response = await client.PostAsync(requestUri, contenido);
                // The response body is read but not used in either branch.
                var resCtx = response.Content.ReadAsStringAsync().Result;
                if (response.IsSuccessStatusCode)
                {

                    await DisplayAlert("Welnerix", "La encuesta ha sido registrada.", "Ok");

                    // Sends the App instance under the "CargarPrincipalEncuestasMess" token. Only
                    // a success sends this message; the failure branch closes the page without it.
                    WeakReferenceMessenger.Default.Send((App)Microsoft.Maui.Controls.Application.Current, "CargarPrincipalEncuestasMess");
                    // The flag is set before the pop, so it is already true when the page is
                    // removed.
                    Variables.g_salir = true;

                    await Navigation.PopModalAsync();
                }
                else
                {
                    // A non-success status still ends with the flag set and the modal page closed,
                    // unlike an exception, which leaves the page open.
                    await DisplayAlert("Welnerix", "Inconveniente al generar", "Ok");

                    Variables.g_salir = true;
                    await Navigation.PopModalAsync();
                }
                // The loading overlay is hidden only after the modal has been popped. If PostAsync
                // throws, the catch below hides it.
                UserDialogs.Instance.HideHud();
                }
                catch (Exception)
                {
                    // On any exception the page stays open. The overlay is hidden and the save
                    // button re-enabled so the user can retry.
                    UserDialogs.Instance.HideHud();
                    Guardar.IsEnabled = true;
                    await DisplayAlert("Welnerix", "Inconveniente al generar", "Ok");
                }

            }


        }
    }

    /// <summary>
    /// Leaves the page without saving. It sets the same exit flag as the save path, but sends no
    /// message.
    /// </summary>
    private async void Retornar_Clicked(Object sender, EventArgs e) {
        Variables.g_salir = true;
        await Navigation.PopModalAsync();
   
    }

    /// <summary>
    /// No work is done when this selection changes.
    /// </summary>
    private void R251_SelectionChanged(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// No work is done when this selection changes.
    /// </summary>
    private void R219_SelectionChanged(object sender, EventArgs e)
    {

    }
}
