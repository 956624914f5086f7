/*
 * Validates the survey answers on this notes-delivery page and posts a record to the web API.
 * Guardar_Clicked checks each visible control, copies its value into the page's r-fields, and
 * calls GuardarEncuesta when every check passes. GuardarEncuesta asks for confirmation, serializes
 * a clsEntregaNotas record to JSON and POSTs it to the EntregaNotas endpoint. Once the server
 * answers, successfully or not, Variables.g_salir is set and the modal page closes. An exception
 * instead leaves the page open with the Guardar button enabled again, and Retornar_Clicked closes
 * the page without saving.
 */
using VelbeDex.Datos;
using VelbeDex.Datos.Tablas;
using VelbeDex.Utiles;
using Controls.UserDialogs.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Storage;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.Serialization.Json;
using System.Text;
using Color = Microsoft.Maui.Graphics.Color;
using Syncfusion.Maui.Buttons;

namespace VelbeDex.Views.Encuestas;

public partial class frmEntregaNotas : ContentPage
{
    private async void Guardar_Clicked(object sender, EventArgs e)
    {
        // Stays true only while every visible control holds an answer. A hidden control is
        // skipped, and its field keeps whatever value it already had.
        bool bien = true;

        if (R231.IsVisible)
        {
            // A time of 00:00:00 counts as unanswered, so midnight cannot be entered. For example,
            // 08:30 is stored as the string "08:30:00".
            if (R231.Time.ToString() != "00:00:00")
            {
                r231 = R231.Time.ToString();
            }
            else
            {
                bien = false;
            }
        }

        if (R5_4_1.IsVisible)
        {
            // When nothing is chosen the index is negative or null, and the comparison is false in
            // both cases, which marks the form incomplete.
            if (R5_4_1.SelectedIndex >= 0)
            {
                // Answers are stored 1-based: the first option (index 0) becomes 1 and the third
                // (index 2) becomes 3. Here the nullable sum is stored as it is.
                r5_4_1 = R5_4_1.SelectedIndex + 1;
            }
            else
            {
                bien = false;
            }
        }

        // Questions R3_1_2 through R3_5_25 follow this same check-and-store pattern. .Value
        // unwraps the nullable sum, and it cannot throw here because the >= 0 test already ruled
        // out null.
        if (R3_1_2.IsVisible)
        {
            if (R3_1_2.SelectedIndex >= 0)
            {
                r3_1_2 = (R3_1_2.SelectedIndex + 1).Value;
            }
            else
            {
                bien = false;
            }
        }

        if (R3_1_3.IsVisible)
        {
            if (R3_1_3.SelectedIndex >= 0)
            {
                r3_1_3 = (R3_1_3.SelectedIndex + 1).Value;
            }
            else
            {
                bien = false;
            }
        }

        if (R3_1_4.IsVisible)
        {
            if (R3_1_4.SelectedIndex >= 0)
            {
                r3_1_4 = (R3_1_4.SelectedIndex + 1).Value;
            }
            else
            {
                bien = false;
            }
        }

        if (R3_1_5.IsVisible)
        {
            if (R3_1_5.SelectedIndex >= 0)
            {
                r3_1_5 = (R3_1_5.SelectedIndex + 1).Value;
            }
            else
            {
                bien = false;
            }
        }

        if (R3_1_6.IsVisible)
        {
            if (R3_1_6.SelectedIndex >= 0)
            {
                r3_1_6 = (R3_1_6.SelectedIndex + 1).Value;
            }
            else
            {
                bien = false;
            }
        }

        if (R3_1_7.IsVisible)
        {
            if (R3_1_7.SelectedIndex >= 0)
            {
                r3_1_7 = (R3_1_7.SelectedIndex + 1).Value;
            }
            else
            {
                bien = false;
            }
        }

        if (R3_1_8.IsVisible)
        {
            if (R3_1_8.SelectedIndex >= 0)
            {
                r3_1_8 = (R3_1_8.SelectedIndex + 1).Value;
            }
            else
            {
                bien = false;
            }
        }

        if (R3_1_9.IsVisible)
        {
            if (R3_1_9.SelectedIndex >= 0)
            {
                r3_1_9 = (R3_1_9.SelectedIndex + 1).Value;
            }
            else
            {
                bien = false;
            }
        }

        if (R3_1_10.IsVisible)
        {
            if (R3_1_10.SelectedIndex >= 0)
            {
                r3_1_10 = (R3_1_10.SelectedIndex + 1).Value;
            }
            else
            {
                bien = false;
            }
        }

        if (R3_2_11.IsVisible)
        {
            if (R3_2_11.SelectedIndex >= 0)
            {
                r3_2_11 = (R3_2_11.SelectedIndex + 1).Value;
            }
            else
            {
                bien = false;
            }
        }

        if (R3_2_12.IsVisible)
        {
            if (R3_2_12.SelectedIndex >= 0)
            {
                r3_2_12 = (R3_2_12.SelectedIndex + 1).Value;
            }
            else
            {
                bien = false;
            }
        }

        if (R3_3_13.IsVisible)
        {
            if (R3_3_13.SelectedIndex >= 0)
            {
                r3_3_13 = (R3_3_13.SelectedIndex + 1).Value;
            }
            else
            {
                bien = false;
            }
        }

        if (R3_3_14.IsVisible)
        {
            if (R3_3_14.SelectedIndex >= 0)
            {
                r3_3_14 = (R3_3_14.SelectedIndex + 1).Value;
            }
            else
            {
                bien = false;
            }
        }

        if (R3_4_15.IsVisible)
        {
            if (R3_4_15.SelectedIndex >= 0)
            {
                r3_4_15 = (R3_4_15.SelectedIndex + 1).Value;
            }
            else
            {
                bien = false;
            }
        }

        if (R3_4_16.IsVisible)
        {
            if (R3_4_16.SelectedIndex >= 0)
            {
                r3_4_16 = (R3_4_16.SelectedIndex + 1).Value;
            }
            else
            {
                bien = false;
            }
        }

        if (R3_4_17.IsVisible)
        {
            if (R3_4_17.SelectedIndex >= 0)
            {
                r3_4_17 = (R3_4_17.SelectedIndex + 1).Value;
            }
            else
            {
                bien = false;
            }
        }

        if (R3_4_18.IsVisible)
        {
            if (R3_4_18.SelectedIndex >= 0)
            {
                r3_4_18 = (R3_4_18.SelectedIndex + 1).Value;
            }
            else
            {
                bien = false;
            }
        }

        if (R3_4_19.IsVisible)
        {
            if (R3_4_19.SelectedIndex >= 0)
            {
                r3_4_19 = (R3_4_19.SelectedIndex + 1).Value;
            }
            else
            {
                bien = false;
            }
        }

        if (R3_5_20.IsVisible)
        {
            if (R3_5_20.SelectedIndex >= 0)
            {
                r3_5_20 = (R3_5_20.SelectedIndex + 1).Value;
            }
            else
            {
                bien = false;
            }
        }

        if (R3_5_21.IsVisible)
        {
            if (R3_5_21.SelectedIndex >= 0)
            {
                r3_5_21 = (R3_5_21.SelectedIndex + 1).Value;
            }
            else
            {
                bien = false;
            }
        }

        if (R3_5_22.IsVisible)
        {
            if (R3_5_22.SelectedIndex >= 0)
            {
                r3_5_22 = (R3_5_22.SelectedIndex + 1).Value;
            }
            else
            {
                bien = false;
            }
        }

        if (R3_5_23.IsVisible)
        {
            if (R3_5_23.SelectedIndex >= 0)
            {
                r3_5_23 = (R3_5_23.SelectedIndex + 1).Value;
            }
            else
            {
                bien = false;
            }
        }

        if (R3_5_24.IsVisible)
        {
            if (R3_5_24.SelectedIndex >= 0)
            {
                r3_5_24 = (R3_5_24.SelectedIndex + 1).Value;
            }
            else
            {
                bien = false;
            }
        }

        if (R3_5_25.IsVisible)
        {
            if (R3_5_25.SelectedIndex >= 0)
            {
                r3_5_25 = (R3_5_25.SelectedIndex + 1).Value;
            }
            else
            {
                bien = false;
            }
        }

        // Second time picker, checked the same way as R231. The two pickers are compared after the
        // text fields.
        if (R238.IsVisible)
        {
            if (R238.Time.ToString() != "00:00:00")
            {
                r238 = R238.Time.ToString();
            }
            else
            {
                bien = false;
            }

        }

        if (R241.IsVisible)
        {
            // Trimming first means text made only of spaces counts as empty, and the stored value
            // has no leading or trailing blanks.
            if (R241.Text.Trim().Length > 0)
            {
                r241 = R241.Text.Trim();
            }
            else
            {
                bien = false;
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
                bien = false;
            }
        }

        // Only whole hours are compared. So 10:45 in R231 against 10:15 in R238 passes, while
        // 11:00 against 10:59 fails. If either Time is null, the lifted comparison is false and
        // the check does not fail. It also runs when the pickers are hidden.
        if(R231.Time?.Hours > R238.Time?.Hours)
        {
            bien = false;
        }

        // When any check failed, the method ends here without saving and without showing a
        // message.
        if (bien)
        {
            GuardarEncuesta();
        }

    }

    private async void GuardarEncuesta()
    {
        // DisplayAlert returns true for Aceptar and false for Cancelar.
        bool answer = await DisplayAlert("Welnerix", "Desea grabar la encuesta ?", "Aceptar", "Cancelar");
        if (answer == false)
        {
            // Declining re-enables the save button so the user can submit again.
            Guardar.IsEnabled = true;
            return;
        }
        // Posting happens only when the connectivity check of Tareas reports a connection;
        // otherwise the method returns with nothing sent.
        if (answer && new Tareas().internetActive())
        {

            // The loading overlay has to be hidden on each path that follows. That is why HideHud
            // is called both after the response and in the catch block.
            UserDialogs.Instance.Loading("Guardando encuesta... ", null, true);
            try
            {
            clsEntregaNotas _Datos = new clsEntregaNotas();
            _Datos.estado = 0;
            // int.Parse throws a FormatException when _agd_docente is not numeric, and the catch
            // below turns that into the generic error alert.
            _Datos.agd_docente = int.Parse(_agd_docente);
            _Datos.crr_codigo = Variables.g_crr_codigo;
            _Datos.fecha = DateTime.Now;
            // Fixed values for this kind of entry: type 5, state 0, module 0, and empty subject,
            // group and schedule strings.
            _Datos.idTipo = 5;
            _Datos.mat_codigo = "";
            _Datos.modulo = 0;
            _Datos.sem_codigo = _sem_codigo;
            _Datos.grp_grupo = "";
            // D10 pads the integer evaluator id with zeros to ten digits; for example, 1234
            // becomes "0000001234".
            _Datos.agd_evaluador = String.Format("{0:D10}", Variables.g_idcont);
            _Datos.horario = "";

            // The answer to question 5.4.1 gathered in Guardar_Clicked goes into the payload here.
            _Datos.d5_4_1 = r5_4_1;

            var uri = new Uri(Variables.IPApi + "EntregaNotas");
            HttpClient client = new HttpClient();
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            client.DefaultRequestHeaders.Host = uri.Host;

            // The record is written according to the data contract of clsEntregaNotas into a
            // memory stream, which is then read back as a JSON string.
            DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(clsEntregaNotas));

            MemoryStream memorySteam = new MemoryStream();
            serializer.WriteObject(memorySteam, _Datos);
            // Rewinding is required: after WriteObject the position sits at the end, and ReadToEnd
            // would then return an empty string.
            memorySteam.Position = 0;

            StreamReader reader = new StreamReader(memorySteam);

            var _json = new StringContent(reader.ReadToEnd(), Encoding.UTF8, "application/json");

            // A network failure raised by PostAsync is handled by the catch block, which keeps the
            // page open.
            var response = await client.PostAsync(uri, _json);

            var responseA = response.Content.ReadAsStringAsync().Result;

            UserDialogs.Instance.HideHud();

            // Both outcomes close the modal page; only a non-success status code shows the error
            // text.
            if (response.IsSuccessStatusCode)
            {
                await DisplayAlert("Welnerix", "La encuesta ha sido registrada.", "Ok");
                // Sends the App instance under the token CargarPrincipalEncuestasMess, so
                // recipients registered with that token on the default WeakReferenceMessenger
                // receive it.
                WeakReferenceMessenger.Default.Send((App)Application.Current, "CargarPrincipalEncuestasMess");
                // g_salir is set before PopModalAsync, the same order that Retornar_Clicked uses.
                Variables.g_salir = true;
                await Navigation.PopModalAsync();
            }
            else
            {
                await DisplayAlert("Welnerix", "Inconveniente al generar", "Ok");
                Variables.g_salir = true;
                await Navigation.PopModalAsync();
            }
            }
            catch (Exception)
            {
                // After an exception the overlay is hidden, the button is enabled again and the
                // page stays open, so the entered answers remain for another try.
                UserDialogs.Instance.HideHud();
                Guardar.IsEnabled = true;
                await DisplayAlert("Welnerix", "Inconveniente al generar", "Ok");
            }
        }
    }

    private async void Retornar_Clicked(object sender, EventArgs e)
    {
        // Closes the page without validating or posting, after setting the same g_salir flag that
        // the save path sets.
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
