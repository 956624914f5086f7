// Stand-in for the banks' QR payment service that the app reaches at app_semestre.ipqr: it makes a QR to pay the amount asked, in each bank's reply shape; it never reports a payment as made.
using System.Globalization;
using Newtonsoft.Json.Linq;
using QRCoder;

namespace RestApi;

/// <summary>
/// POST /Qr/{banco} (BCP, BNB, BMSC or BANECO) with {alm_registro, monto, glosa, collectors}:
/// answers with a new code's identifier, its image (a PNG, base64) and its expiry, in the
/// fields that bank uses. The code holds the bank, the identifier, the amount, the student and
/// the description.
/// </summary>
public static class QrBank
{
    static int ultimo;

    public static void Map(WebApplication app)
    {
        app.MapPost("/Qr/{banco}", async (string banco, HttpRequest request) =>
        {
            JObject? solicitud = await Program.ReadBody(request);
            decimal monto = solicitud?.Value<decimal?>("monto") ?? 0;
            if (monto <= 0)
                return Results.BadRequest("monto must be a positive amount.");

            string id = banco.ToUpperInvariant() + DateTime.Now.ToString("yyyyMMdd", CultureInfo.InvariantCulture)
                + Interlocked.Increment(ref ultimo).ToString("D6", CultureInfo.InvariantCulture);
            string vence = DateTime.Now.AddDays(1).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            string contenido = string.Join("|", banco.ToUpperInvariant(), id, monto.ToString("0.00", CultureInfo.InvariantCulture),
                solicitud!.Value<string>("alm_registro") ?? "", solicitud.Value<string>("glosa") ?? "");
            using var datos = new QRCodeGenerator().CreateQrCode(contenido, QRCodeGenerator.ECCLevel.L, forceUtf8: true);
            string imagen = Convert.ToBase64String(new PngByteQRCode(datos).GetGraphic(4));

            JObject respuesta = banco.ToUpperInvariant() switch
            {
                "BCP" => new JObject { ["State"] = "00", ["Message"] = "QR generado", ["Data"] = new JObject { ["Id"] = id, ["QrImage"] = imagen, ["ExpirationDate"] = vence } },
                "BNB" => new JObject { ["Id"] = id, ["Qr"] = imagen, ["Success"] = "true", ["Message"] = "QR generado" },
                "BMSC" => new JObject { ["codigo"] = "00", ["mensaje"] = "QR generado", ["objeto"] = new JObject { ["idQr"] = id, ["imagenQr"] = imagen, ["fechaVencimiento"] = vence } },
                "BANECO" => new JObject { ["qrId"] = id, ["qrImage"] = imagen, ["responseCode"] = "00", ["message"] = "QR generado" },
                _ => new JObject(),
            };
            if (!respuesta.HasValues)
                return Results.NotFound("Unknown bank " + banco + ".");
            return Program.Json(respuesta, StatusCodes.Status200OK);
        });
    }
}
