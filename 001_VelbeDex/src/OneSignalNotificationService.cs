/*
 * Sends a push notification to one device id. It posts a JSON body with an app id, a one-element
 * target list, and English title and message to the notifications path under
 * Variables.rutaServidor, authorized with the key constant. SendPushNotification parses the
 * response body to log the returned id or first error. SendPushNotification00 logs the payload and
 * returns only the status. Both create a new HttpClient per call and turn any exception into false
 * instead of throwing.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Text;
using System.Text.Json.Serialization;

namespace VelbeDex;
public class OneSignalNotificationService
{
    private const string OneSignalApiKey = "YOUR_ONESIGNAL_API_KEY";
    private const string OneSignalAppId = "YOUR_ONESIGNAL_APP_ID";
    // Enviar notificación a un dispositivo específico
    public async Task<bool> SendPushNotification(string playerId, string title, string message)
    {
        try
        {
            using var httpClient = new HttpClient();
            // The key is appended after "Basic " exactly as stored, with no Base64 encoding.
            httpClient.DefaultRequestHeaders.Add("Authorization", "Basic " + OneSignalApiKey);

            // The anonymous object's property names become the JSON field names unchanged, so
            // renaming any of them changes the request body.
            var payload = new
            {
                app_id = OneSignalAppId,
                include_player_ids = new[] { playerId },
                contents = new { en = message },  // Mensaje de la notificación
                headings = new { en = title }       // Título de la notificación
            };

            var json = JsonConvert.SerializeObject(payload);
            var content = new StringContent(json, Encoding.UTF8, "application/json");

            // The path is appended directly to Variables.rutaServidor, so that value needs a
            // trailing slash for the URL to be well formed.
            var response = await httpClient.PostAsync(VelbeDex.Utiles.Variables.rutaServidor + "api/v1/notifications", content);
            var responseContent = await response.Content.ReadAsStringAsync();

            // The body is parsed before the status check, so a response whose body is empty or not
            // a JSON object ends in the catch and returns false even on a success status.
            var jsonObj = JsonConvert.DeserializeObject<JObject>(responseContent);

            if (response.IsSuccessStatusCode)
            {
                var notificationId = jsonObj["id"]?.ToString();
                Console.WriteLine($"Notification sent successfully with ID: {notificationId}");
                return true;
            }
            else
            {
                // Logs only the first entry of an errors array, and the message is empty when
                // errors is absent.
                var errorMessage = jsonObj["errors"]?[0]?.ToString();
                Console.WriteLine($"Failed to send notification: {errorMessage}");
                return false;
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine($"Error sending notification: {ex.Message}");
            return false;
        }
    }

    /// <summary>
    /// Sends the same request as SendPushNotification but never reads the body, so the result
    /// depends only on the HTTP status.
    /// </summary>
    public async Task<bool> SendPushNotification00(string playerId, string title, string message)
    {
        try
        {
            using var httpClient = new HttpClient();
            httpClient.DefaultRequestHeaders.Add("Authorization", "Basic " + OneSignalApiKey);

            var payload = new
            {
                app_id = OneSignalAppId,
                include_player_ids = new[] { playerId },
                contents = new { en = message },  // Mensaje de la notificación
                headings = new { en = title }       // Título de la notificación
            };

            var json = JsonConvert.SerializeObject(payload);
            var content = new StringContent(json, Encoding.UTF8, "application/json");
            Console.WriteLine(payload);
            Console.WriteLine(json);
            var response = await httpClient.PostAsync(VelbeDex.Utiles.Variables.rutaServidor + "api/v1/notifications", content);
            Console.WriteLine(response.IsSuccessStatusCode);
            return response.IsSuccessStatusCode;
        }
        catch (Exception ex)
        {
            Console.WriteLine("Error al enviar notificación: " + ex.Message);
            return false;
        }
    }
}
