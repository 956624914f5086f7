/*
 * Checks the survey form's visible answers, copies them into the page's fields and, if every check
 * passes, asks for confirmation and posts a record to a web API. Guardar_Clicked requires a
 * non-midnight time from the time pickers, a selection from each picker and nonblank text from
 * each entry, and a failure stops the save without any message. GuardarEncuesta then builds an
 * Investigacion record, serializes it to JSON and posts it to Variables.IPApi plus
 * "Investigacions". After a server response it sets Variables.g_salir and closes the modal page,
 * which Retornar_Clicked also does without saving.
 */
using VelbeDex.Datos.Tablas;
using VelbeDex.Utiles;
using Controls.UserDialogs.Maui;
using static Microsoft.Maui.Storage.FileSystem;
namespace VelbeDex.Views.Encuestas;

public partial class frmInvestigacion : ContentPage
{
    private async void Guardar_Clicked(object sender, EventArgs e)
    {
        // Starts true and is only ever cleared, so the checks keep running after a failure and
        // every visible answer that passes is still copied to its field.
        bool continuar = true;
        if (R231.IsVisible)
        {
            // Only visible controls are checked, and a time of exactly 00:00:00 counts as
            // unanswered; a chosen 07:30 is stored as the string "07:30:00".
            if (R231.Time.ToString() != "00:00:00") { r231 = R231.Time.ToString(); } else { continuar = false; }
        }
        if (R8_5_1.IsVisible)
        {
            // An index of -1 means nothing is chosen; answers are stored 1-based, so choosing the
            // third item (index 2) stores 3.
            if (R8_5_1.SelectedIndex >= 0) { r8_5_1 = R8_5_1.SelectedIndex + 1; } else { continuar = false; }
        }
        if (R8_5_2.IsVisible)
        {
            if (R8_5_2.SelectedIndex >= 0) { r8_5_2 = R8_5_2.SelectedIndex + 1; } else { continuar = false; }
        }
        if (R8_5_3.IsVisible)
        {
            if (R8_5_3.SelectedIndex >= 0) { r8_5_3 = R8_5_3.SelectedIndex + 1; } else { continuar = false; }
        }
        if (R3_1_4.IsVisible)
        {
            // The Value access shows a nullable index here; a null index makes the lifted
            // comparison with 0 false, so it is handled as unanswered.
            if (R3_1_4.SelectedIndex >= 0) { r3_1_4 = R3_1_4.SelectedIndex.Value + 1; } else { continuar = false; }
        }
        if (R3_1_5.IsVisible)
        {
            if (R3_1_5.SelectedIndex >= 0) { r3_1_5 = R3_1_5.SelectedIndex.Value + 1; } else { continuar = false; }
        }
        if (R3_1_6.IsVisible)
        {
            if (R3_1_6.SelectedIndex >= 0) { r3_1_6 = R3_1_6.SelectedIndex.Value + 1; } else { continuar = false; }
        }
        if (R3_1_7.IsVisible)
        {
            if (R3_1_7.SelectedIndex >= 0) { r3_1_7 = R3_1_7.SelectedIndex.Value + 1; } else { continuar = false; }
        }
        if (R3_1_8.IsVisible)
        {
            if (R3_1_8.SelectedIndex >= 0) { r3_1_8 = R3_1_8.SelectedIndex.Value + 1; } else { continuar = false; }
        }
        if (R3_1_9.IsVisible)
        {
            if (R3_1_9.SelectedIndex >= 0) { r3_1_9 = R3_1_9.SelectedIndex.Value + 1; } else { continuar = false; }
        }
        if (R3_1_10.IsVisible)
        {
            if (R3_1_10.SelectedIndex >= 0) { r3_1_10 = R3_1_10.SelectedIndex.Value + 1; } else { continuar = false; }
        }
        if (R3_2_11.IsVisible)
        {
            if (R3_2_11.SelectedIndex >= 0) { r3_2_11 = R3_2_11.SelectedIndex.Value + 1; } else { continuar = false; }
        }
        if (R3_2_12.IsVisible)
        {
            if (R3_2_12.SelectedIndex >= 0) { r3_2_12 = R3_2_12.SelectedIndex.Value + 1; } else { continuar = false; }
        }
        if (R3_3_13.IsVisible)
        {
            if (R3_3_13.SelectedIndex >= 0) { r3_3_13 = R3_3_13.SelectedIndex.Value + 1; } else { continuar = false; }
        }
        if (R3_3_14.IsVisible)
        {
            if (R3_3_14.SelectedIndex >= 0) { r3_3_14 = R3_3_14.SelectedIndex.Value + 1; } else { continuar = false; }
        }
        if (R3_4_15.IsVisible)
        {
            if (R3_4_15.SelectedIndex >= 0) { r3_4_15 = R3_4_15.SelectedIndex.Value + 1; } else { continuar = false; }
        }
        if (R3_4_16.IsVisible)
        {
            if (R3_4_16.SelectedIndex >= 0) { r3_4_16 = R3_4_16.SelectedIndex.Value + 1; } else { continuar = false; }
        }
        if (R3_4_17.IsVisible)
        {
            if (R3_4_17.SelectedIndex >= 0) { r3_4_17 = R3_4_17.SelectedIndex.Value + 1; } else { continuar = false; }
        }
        if (R3_4_18.IsVisible)
        {
            if (R3_4_18.SelectedIndex >= 0) { r3_4_18 = R3_4_18.SelectedIndex.Value + 1; } else { continuar = false; }
        }
        if (R3_4_19.IsVisible)
        {
            if (R3_4_19.SelectedIndex >= 0) { r3_4_19 = R3_4_19.SelectedIndex.Value + 1; } else { continuar = false; }
        }
        if (R3_5_20.IsVisible)
        {
            if (R3_5_20.SelectedIndex >= 0) { r3_5_20 = R3_5_20.SelectedIndex.Value + 1; } else { continuar = false; }
        }
        if (R3_5_21.IsVisible)
        {
            if (R3_5_21.SelectedIndex >= 0) { r3_5_21 = R3_5_21.SelectedIndex.Value + 1; } else { continuar = false; }
        }
        if (R3_5_22.IsVisible)
        {
            if (R3_5_22.SelectedIndex >= 0) { r3_5_22 = R3_5_22.SelectedIndex.Value + 1; } else { continuar = false; }
        }
        if (R3_5_23.IsVisible)
        {
            if (R3_5_23.SelectedIndex >= 0) { r3_5_23 = R3_5_23.SelectedIndex.Value + 1; } else { continuar = false; }
        }
        if (R3_5_24.IsVisible)
        {
            if (R3_5_24.SelectedIndex >= 0) { r3_5_24 = R3_5_24.SelectedIndex.Value + 1; } else { continuar = false; }
        }
        if (R3_5_25.IsVisible)
        {
            if (R3_5_25.SelectedIndex >= 0) { r3_5_25 = R3_5_25.SelectedIndex.Value + 1; } else { continuar = false; }
        }
        if (R238.IsVisible)
        {
            if (R238.Time.ToString() != "00:00:00") { r238 = R238.Time.ToString(); } else { continuar = false; }
        }
        if (R241.IsVisible)
        {
            // Null text is handled as empty, whitespace-only text counts as unanswered, and the
            // stored value is trimmed.
            if ((R241.Text ?? "").Trim().Length > 0) { r241 = R241.Text.Trim(); } else { continuar = false; }
        }
        if (R242.IsVisible)
        {
            if ((R242.Text ?? "").Trim().Length > 0) { r242 = R242.Text.Trim(); } else { continuar = false; }
        }
        // Compares only the hour parts, and does so whether or not the pickers are visible: 14:10
        // against 09:50 blocks the save, while 09:50 against 09:10 passes. If either time is null
        // the comparison is false and nothing is blocked.
        if (R231.Time?.Hours > R238.Time?.Hours) { continuar = false; }
        if (continuar==true)
        {
            // GuardarEncuesta is async void and not awaited, so this handler returns while the
            // confirmation dialog is still open.
            GuardarEncuesta();
        }

    }
    private async void GuardarEncuesta()
    {
        bool guardar = await DisplayAlert("Welnerix", "Desea grabar la encuesta ?", "Aceptar", "Cancelar");
        // Declining re-enables the Guardar button and leaves the form open with its answers.
        if (guardar == false)
        {
            Guardar.IsEnabled = true;
        }
        else
        {
            // When internetActive returns false, nothing is sent and no message is shown.
            bool Internet = new Tareas().internetActive();
            if (guardar == true && Internet == true)
            {
                UserDialogs.Instance.Loading("Guardando encuesta... ");

                // Apart from the three r8_5 answers, every field is either a fixed value (estado
                // 0, idTipo 8, modulo 0, empty strings) or comes from shared Variables, the page's
                // own fields and the current time. int.Parse throws on a non-numeric _agd_docente,
                // after the loading indicator is shown and outside the try below.
                Investigacion cdc = new Investigacion();
                cdc.estado = 0;
                cdc.agd_docente = int.Parse(_agd_docente);
                cdc.crr_codigo = Variables.g_crr_codigo;
                cdc.fecha = DateTime.Now;
                cdc.idTipo = 8;
                cdc.mat_codigo = "";
                cdc.modulo = 0;
                cdc.sem_codigo = _sem_codigo;
                cdc.grp_grupo = "";
                cdc.agd_evaluador = Variables.g_idcont.ToString();
                cdc.horario = "";
                cdc.d8_5_1 = r8_5_1;
                cdc.d8_5_2 = r8_5_2;
                cdc.d8_5_3 = r8_5_3;

                Uri uri = new Uri(Variables.IPApi + "Investigacions");
                HttpClient client = new HttpClient();
                client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
                // Sets the Host header explicitly to the host of the request URI.
                client.DefaultRequestHeaders.Host = uri.Host;
                MemoryStream ms = new MemoryStream();
                // The serializer writes the record into the memory stream, so the position must be
                // reset to 0 before reading; otherwise ReadToEnd would return an empty body.
                var ser = new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(Investigacion));
                ser.WriteObject(ms, cdc);
                ms.Position = 0;
                StreamReader sr = new StreamReader(ms);
                var webrequestcontent = new StringContent(sr.ReadToEnd(), System.Text.Encoding.UTF8, "application/json");
                HttpResponseMessage response;
                string result;
                try
                {
                    response = await client.PostAsync(uri, webrequestcontent);
                    // The body is read with a blocking Result call inside the same try, so a
                    // failure while reading is handled like a failed post.
                    result = response.Content.ReadAsStringAsync().Result;
                }
                catch (Exception)
                {
                    UserDialogs.Instance.HideHud();
                    await DisplayAlert("Welnerix", "Inconveniente al generar", "Ok");
                    return;
                }
                // The loading indicator is hidden here after a response arrives. An exception from
                // PostAsync hides it in the catch above and keeps the form open.
                UserDialogs.Instance.HideHud();
                // Both outcomes close the page, but only success sends the
                // "CargarPrincipalEncuestasMess" token, with the current App as the message, to
                // recipients registered with the messenger.
                if (response.IsSuccessStatusCode)
                {
                    await DisplayAlert("Welnerix", "La encuesta ha sido registrada.", "Ok");
                    WeakReferenceMessenger.Default.Send(Application.Current as App, "CargarPrincipalEncuestasMess");
                    // g_salir is set before the modal page is popped, in the same order
                    // Retornar_Clicked uses.
                    Variables.g_salir = true;
                    await Navigation.PopModalAsync();

                }
                else
                {
                    await DisplayAlert("Welnerix", "Inconveniente al generar", "Ok");
                    // An error status from the server closes the form, unlike an exception during
                    // the post, which keeps it open.
                    Variables.g_salir = true;
                    await Navigation.PopModalAsync();
                }


            }
        }
    }

    /// <summary>
    /// Leaves the form without validating or saving anything, after setting the same flag as a
    /// completed save.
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
