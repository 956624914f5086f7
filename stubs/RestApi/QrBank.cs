// Stand-in for the banks' QR payment service that the app reaches at app_semestre.ipqr: it makes a QR to pay the amount asked, in each bank's reply shape; it never reports a payment as made.
using System.Globalization;
using System.IO.Compression;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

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
            using var reader = new StreamReader(request.Body);
            JObject? solicitud;
            try
            {
                solicitud = JsonConvert.DeserializeObject<JToken>(await reader.ReadToEndAsync()) as JObject;
            }
            catch (JsonException)
            {
                solicitud = null;
            }
            decimal monto = solicitud?.Value<decimal?>("monto") ?? 0;
            if (monto <= 0)
                return Results.BadRequest("monto must be a positive amount.");

            string id = banco.ToUpperInvariant() + DateTime.Now.ToString("yyyyMMdd", CultureInfo.InvariantCulture)
                + Interlocked.Increment(ref ultimo).ToString("D6", CultureInfo.InvariantCulture);
            string vence = DateTime.Now.AddDays(1).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            string contenido = string.Join("|", banco.ToUpperInvariant(), id, monto.ToString("0.00", CultureInfo.InvariantCulture),
                solicitud!.Value<string>("alm_registro") ?? "", solicitud.Value<string>("glosa") ?? "");
            string imagen = Convert.ToBase64String(Png(Codigo(Encoding.UTF8.GetBytes(contenido))));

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
            return Results.Content(respuesta.ToString(Formatting.None), "application/json; charset=utf-8");
        });
    }

    // ---- QR code (ISO/IEC 18004): byte mode, error correction level L, versions 1 to 10, mask 0 ----

    static readonly int[] EccPorBloque = { 0, 7, 10, 15, 20, 26, 18, 20, 24, 30, 18 };
    static readonly int[] Bloques = { 0, 1, 1, 1, 1, 1, 2, 2, 2, 2, 4 };

    /// <summary>The code's modules, [y, x], true = dark.</summary>
    static bool[,] Codigo(byte[] datos)
    {
        int version = 1;
        while (version <= 10 && 4 + (version < 10 ? 8 : 16) + 8 * datos.Length > 8 * CodewordsDatos(version))
            version++;
        if (version > 10)
            throw new ArgumentException("Too much data for the code.");

        // Data bits: mode, length, bytes, terminator, then pad codewords.
        var bits = new List<bool>();
        void Poner(int valor, int largo) { for (int i = largo - 1; i >= 0; i--) bits.Add(((valor >> i) & 1) != 0); }
        Poner(4, 4);
        Poner(datos.Length, version < 10 ? 8 : 16);
        foreach (byte b in datos) Poner(b, 8);
        int capacidad = 8 * CodewordsDatos(version);
        Poner(0, Math.Min(4, capacidad - bits.Count));
        Poner(0, (8 - bits.Count % 8) % 8);
        for (int relleno = 0xEC; bits.Count < capacidad; relleno ^= 0xEC ^ 0x11) Poner(relleno, 8);
        byte[] codewords = new byte[bits.Count / 8];
        for (int i = 0; i < bits.Count; i++) if (bits[i]) codewords[i / 8] |= (byte)(0x80 >> (i % 8));

        // Blocks with their error correction, interleaved.
        int bloques = Bloques[version], ecc = EccPorBloque[version], total = Modulos(version) / 8;
        int cortos = bloques - total % bloques, largoCorto = total / bloques;
        byte[] divisor = Divisor(ecc);
        var lista = new List<byte[]>();
        for (int i = 0, k = 0; i < bloques; i++)
        {
            int n = largoCorto - ecc + (i < cortos ? 0 : 1);
            byte[] bloque = new byte[largoCorto + 1];
            Array.Copy(codewords, k, bloque, 0, n);
            k += n;
            byte[] resto = Resto(codewords.AsSpan(k - n, n), divisor);
            Array.Copy(resto, 0, bloque, largoCorto + 1 - ecc, ecc);
            lista.Add(bloque);
        }
        var final = new List<byte>();
        for (int i = 0; i <= largoCorto; i++)
            for (int j = 0; j < bloques; j++)
                if (i != largoCorto - ecc || j >= cortos)
                    final.Add(lista[j][i]);

        int size = version * 4 + 17;
        var oscuro = new bool[size, size];
        var funcion = new bool[size, size];
        void Fijar(int x, int y, bool valor) { oscuro[y, x] = valor; funcion[y, x] = true; }

        for (int i = 0; i < size; i++) { Fijar(6, i, i % 2 == 0); Fijar(i, 6, i % 2 == 0); }
        foreach (var (cx, cy) in new[] { (3, 3), (size - 4, 3), (3, size - 4) })
            for (int dy = -4; dy <= 4; dy++)
                for (int dx = -4; dx <= 4; dx++)
                {
                    int x = cx + dx, y = cy + dy, d = Math.Max(Math.Abs(dx), Math.Abs(dy));
                    if (x >= 0 && x < size && y >= 0 && y < size) Fijar(x, y, d != 2 && d != 4);
                }
        int[] alineacion = Alineacion(version);
        for (int i = 0; i < alineacion.Length; i++)
            for (int j = 0; j < alineacion.Length; j++)
            {
                if ((i == 0 && j == 0) || (i == 0 && j == alineacion.Length - 1) || (i == alineacion.Length - 1 && j == 0)) continue;
                for (int dy = -2; dy <= 2; dy++)
                    for (int dx = -2; dx <= 2; dx++)
                        Fijar(alineacion[i] + dx, alineacion[j] + dy, Math.Max(Math.Abs(dx), Math.Abs(dy)) != 1);
            }
        Formato(Fijar, size);
        if (version >= 7)
        {
            int resto = version;
            for (int i = 0; i < 12; i++) resto = (resto << 1) ^ ((resto >> 11) * 0x1F25);
            int v = version << 12 | resto;
            for (int i = 0; i < 18; i++)
            {
                bool bit = ((v >> i) & 1) != 0;
                int a = size - 11 + i % 3, b = i / 3;
                Fijar(a, b, bit);
                Fijar(b, a, bit);
            }
        }

        // Data in two-module columns, zigzag from the bottom right; mask 0 flips (x + y) even.
        int indice = 0;
        for (int derecha = size - 1; derecha >= 1; derecha -= 2)
        {
            if (derecha == 6) derecha = 5;
            for (int vert = 0; vert < size; vert++)
                for (int j = 0; j < 2; j++)
                {
                    int x = derecha - j;
                    int y = ((derecha + 1) & 2) == 0 ? size - 1 - vert : vert;
                    if (funcion[y, x]) continue;
                    bool bit = indice < final.Count * 8 && ((final[indice >> 3] >> (7 - (indice & 7))) & 1) != 0;
                    indice++;
                    oscuro[y, x] = bit ^ ((x + y) % 2 == 0);
                }
        }
        return oscuro;
    }

    /// <summary>Format information for level L and mask 0, both copies, and the dark module.</summary>
    static void Formato(Action<int, int, bool> fijar, int size)
    {
        int datos = 1 << 3 | 0;
        int resto = datos;
        for (int i = 0; i < 10; i++) resto = (resto << 1) ^ ((resto >> 9) * 0x537);
        int bits = (datos << 10 | resto) ^ 0x5412;
        bool Bit(int i) => ((bits >> i) & 1) != 0;
        for (int i = 0; i <= 5; i++) fijar(8, i, Bit(i));
        fijar(8, 7, Bit(6));
        fijar(8, 8, Bit(7));
        fijar(7, 8, Bit(8));
        for (int i = 9; i < 15; i++) fijar(14 - i, 8, Bit(i));
        for (int i = 0; i < 8; i++) fijar(size - 1 - i, 8, Bit(i));
        for (int i = 8; i < 15; i++) fijar(8, size - 15 + i, Bit(i));
        fijar(8, size - 8, true);
    }

    static int Modulos(int version)
    {
        int resultado = (16 * version + 128) * version + 64;
        if (version >= 2)
        {
            int n = version / 7 + 2;
            resultado -= (25 * n - 10) * n - 55;
            if (version >= 7) resultado -= 36;
        }
        return resultado;
    }

    static int CodewordsDatos(int version) => Modulos(version) / 8 - EccPorBloque[version] * Bloques[version];

    static int[] Alineacion(int version)
    {
        if (version == 1) return Array.Empty<int>();
        int n = version / 7 + 2, paso = (version * 4 + n * 2 + 1) / (n * 2 - 2) * 2;
        var posiciones = new List<int> { 6 };
        for (int pos = version * 4 + 10; posiciones.Count < n; pos -= paso) posiciones.Insert(1, pos);
        return posiciones.ToArray();
    }

    static int Multiplicar(int x, int y)
    {
        int z = 0;
        for (int i = 7; i >= 0; i--)
        {
            z = (z << 1) ^ ((z >> 7) * 0x11D);
            z ^= ((y >> i) & 1) * x;
        }
        return z;
    }

    static byte[] Divisor(int grado)
    {
        byte[] resultado = new byte[grado];
        resultado[grado - 1] = 1;
        int raiz = 1;
        for (int i = 0; i < grado; i++)
        {
            for (int j = 0; j < grado; j++)
            {
                resultado[j] = (byte)Multiplicar(resultado[j], raiz);
                if (j + 1 < grado) resultado[j] ^= resultado[j + 1];
            }
            raiz = Multiplicar(raiz, 0x02);
        }
        return resultado;
    }

    static byte[] Resto(ReadOnlySpan<byte> datos, byte[] divisor)
    {
        byte[] resultado = new byte[divisor.Length];
        foreach (byte b in datos)
        {
            int factor = b ^ resultado[0];
            Array.Copy(resultado, 1, resultado, 0, resultado.Length - 1);
            resultado[^1] = 0;
            for (int i = 0; i < resultado.Length; i++) resultado[i] ^= (byte)Multiplicar(divisor[i], factor);
        }
        return resultado;
    }

    // ---- PNG: 8-bit grey, 4 pixels a module, 4 modules of quiet zone ----

    static byte[] Png(bool[,] modulos)
    {
        const int escala = 4, margen = 4;
        int size = modulos.GetLength(0), lado = (size + 2 * margen) * escala;
        var crudo = new MemoryStream();
        for (int py = 0; py < lado; py++)
        {
            crudo.WriteByte(0);
            for (int px = 0; px < lado; px++)
            {
                int x = px / escala - margen, y = py / escala - margen;
                bool negro = x >= 0 && y >= 0 && x < size && y < size && modulos[y, x];
                crudo.WriteByte(negro ? (byte)0 : (byte)255);
            }
        }
        var comprimido = new MemoryStream();
        using (var zlib = new ZLibStream(comprimido, CompressionLevel.Optimal, leaveOpen: true))
            crudo.WriteTo(zlib);

        var png = new MemoryStream();
        png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A });
        var cabecera = new byte[13];
        Entero(cabecera, 0, lado);
        Entero(cabecera, 4, lado);
        cabecera[8] = 8;
        Trozo(png, "IHDR", cabecera);
        Trozo(png, "IDAT", comprimido.ToArray());
        Trozo(png, "IEND", Array.Empty<byte>());
        return png.ToArray();
    }

    static void Trozo(Stream png, string tipo, byte[] datos)
    {
        var largo = new byte[4];
        Entero(largo, 0, datos.Length);
        png.Write(largo);
        byte[] cuerpo = Encoding.ASCII.GetBytes(tipo).Concat(datos).ToArray();
        png.Write(cuerpo);
        var crc = new byte[4];
        Entero(crc, 0, (int)Crc32(cuerpo));
        png.Write(crc);
    }

    static void Entero(byte[] destino, int desde, int valor)
    {
        destino[desde] = (byte)(valor >> 24);
        destino[desde + 1] = (byte)(valor >> 16);
        destino[desde + 2] = (byte)(valor >> 8);
        destino[desde + 3] = (byte)valor;
    }

    static uint Crc32(byte[] datos)
    {
        uint crc = 0xFFFFFFFF;
        foreach (byte b in datos)
        {
            crc ^= b;
            for (int i = 0; i < 8; i++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
        }
        return ~crc;
    }
}
