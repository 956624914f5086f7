using VelbeDex;
using Microsoft.Maui.Controls;
using SQLite;
using System.Data.Common;
using System.Threading.Tasks;
using System.IO;
using Microsoft.Maui.Storage;

using Window = Microsoft.Maui.Controls.Window;
using Microsoft.Maui.Devices;
using System;

/// <summary>
/// Metodo que se encarga de copiar la base de datos en el telefono
/// </summary>
public class FileAccessHelper
{
    private static string dbPath;
    private static SQLiteConnection database;

    public static async Task CheckAndCopyDatabaseAsync(string fileName)
    {
        string targetFile = Path.Combine(FileSystem.AppDataDirectory, fileName);
        // The global path is set before the existence check, so it is filled in on every call,
        // even when no copy happens.
        VelbeDex.Variables.g_pathMaster = targetFile;

        // An existing copy is never overwritten, so a newer bundled database does not replace one
        // already on the phone.
        if (File.Exists(targetFile))
        {
            return; // Ya existe, no hacemos nada
        }

        try
        {
            using (var inputStream = await FileSystem.Current.OpenAppPackageFileAsync(fileName))
            using (var outputStream = File.Create(targetFile))
            {
                await inputStream.CopyToAsync(outputStream);
            }

            // This runs after the using blocks have disposed both streams, so the copy's own
            // handles cannot be what the check finds.
            EnsureDatabaseUnlocked(targetFile);
            Console.WriteLine("Base de datos copiada correctamente.");
        }
        catch (Exception ex)
        {
            Console.WriteLine($"Error al copiar la base de datos: {ex.Message}");
        }
    }


    /// <summary>
    /// Retries an exclusive open up to 5 times with 500 ms between tries, so it blocks the calling
    /// thread for up to about 2.5 s. If the file is still in use after that, it throws, and the
    /// caller's catch logs the error.
    /// </summary>
    private static void EnsureDatabaseUnlocked(string filePath)
    {
        bool isUnlocked = false;
        int attempts = 0;

        while (!isUnlocked && attempts < 5)
        {
            try
            {
                // FileShare.None succeeds only when no other handle to the file is open. Opening
                // it is the whole test, and the stream is closed right away.
                using (FileStream stream = File.Open(filePath, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                {
                    isUnlocked = true;
                    stream.Close();
                }
            }
            catch (IOException)
            {
                attempts++;
                Task.Delay(500).Wait(); // Espera 500ms antes de reintentar
            }
        }

        if (!isUnlocked)
        {
            throw new Exception("El archivo sigue bloqueado después de varios intentos.");
        }
    }

    public static async Task CheckAndCopyDatabaseAsync11(string fileName)
    {
        string targetFile = Path.Combine(FileSystem.AppDataDirectory, fileName);
        VelbeDex.Variables.g_pathMaster = targetFile;

        if (File.Exists(targetFile))
        {
            return; // Ya existe, no hacemos nada
        }

        try
        {
            using var inputStream = await FileSystem.Current.OpenAppPackageFileAsync(fileName);
            using var outputStream = File.Create(targetFile);

            // With ConfigureAwait(false) the rest of the method may continue off the UI thread.
            await inputStream.CopyToAsync(outputStream).ConfigureAwait(false);

            // Cerrar explícitamente los flujos
            inputStream.Close();
            outputStream.Close();

            Console.WriteLine("Base de datos copiada correctamente.");

            // Verificar que el archivo no está bloqueado antes de salir
            try
            {
                // A single read-only exclusive probe. A failure is only logged and does not stop
                // the method.
                using var testStream = File.Open(targetFile, FileMode.Open, FileAccess.Read, FileShare.None);
                testStream.Close();
            }
            catch (IOException e)
            {
                Console.WriteLine($"Archivo bloqueado: {e.Message}");
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine($"Error al copiar la base de datos: {ex.Message}");
        }
    }




    /// <summary>
    /// Aqui abrimos la base de datos
    /// </summary>
    public static SQLiteConnection Database
    {
        get
        {
            // The connection is created once and then shared by every caller of this property.
            if (database == null)
            {
                // The file name is fixed here and does not depend on any argument.
                dbPath = System.IO.Path.Combine(FileSystem.AppDataDirectory, "Master.db3");

                if (!File.Exists(dbPath))
                {
                    // A file already on disk is kept, and the connection opens whatever is at this
                    // path.
                    Task.Run(() => CopyDatabase(dbPath, "Master.db3")).Wait();
                }

                // Abrimos la conexión SOLO si es necesario
                database = new SQLiteConnection(dbPath, true);
            }

            return database;
        }
    }

    public static string GetLocalFilePath(string filename)
    {

        // This path is under MyDocuments, not AppDataDirectory, which CheckAndCopyDatabaseAsync
        // uses.
        string dbPath = System.IO.Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), filename);

        // Wait() blocks until the copy finishes. CopyDatabase logs its own errors, so on failure
        // the path comes back anyway.
        if (!File.Exists(dbPath))
            CopyDatabase(dbPath, filename).Wait();



        return dbPath;
    }

    /// <summary>
    /// Copiamos la base de datos
    /// </summary>
    /// <param name="dbPath">La ruta de la base de datos</param>
    /// <param name="archivo">El nombre del archivo que se copiara</param>
    private static async Task CopyDatabase(string dbPath, string archivo)
    {
        try
        {
            //encontramos nuestro directorio del archivo
            string directory = System.IO.Path.GetDirectoryName(dbPath);


            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }




            // Checks a second time, so a direct call never overwrites an existing file.
            if (!System.IO.File.Exists(dbPath))
            {
                // The package file is looked up by its bare logical name, as in
                // CheckAndCopyDatabaseAsync.
                using (var assetStream = await FileSystem.OpenAppPackageFileAsync(archivo))
                using (var br = new System.IO.BinaryReader(assetStream))
                using (var fs = new System.IO.FileStream(dbPath, FileMode.Create))
                {
                    byte[] buffer = new byte[2048];
                    int bytesRead;
                    // Read returns 0 only at the end of the stream. A shorter read writes just the
                    // bytes it got.
                    while ((bytesRead = br.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        fs.Write(buffer, 0, bytesRead);
                    }
                }
                Console.WriteLine("Base de datos copiada exitosamente.");
            }
            else
            {
                Console.WriteLine("La base de datos ya existe. No es necesario copiarla.");
            }
        }
        catch (DirectoryNotFoundException ex)
        {
            Console.WriteLine("Error: Directorio no encontrado. " + ex.Message);
        }
        catch (FileNotFoundException ex)
        {
            Console.WriteLine("Error: Archivo no encontrado. " + ex.Message);
        }
        catch (Exception ex)
        {
            Console.WriteLine("Error copiando la base de datos: " + ex.Message);
        }
    }


    /// <summary>
    /// Obtiene la ruta (path) del archivo como para base de datos
    /// </summary>
    /// <param name="filename">El nombre del archivo </param>
    /// <returns>devuelve la ruta del archivo</returns>
    public static string GetLocalFilePath1(string filename)
    {

        string dbPath = System.IO.Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), filename);

        if (!File.Exists(dbPath))
            CopyDatabase(dbPath, filename).Wait();

        return dbPath;
    }


    /// <summary>
    /// Copia el archivo del paquete a la ruta indicada, sobrescribiendolo
    /// </summary>
    /// <param name="dbPath">La ruta de la base de datos</param>
    /// <param name="archivo">El nombre del archivo que se copiara</param>
    private static async Task CopyDatabase1(string dbPath, string archivo)
    {
        try
        {
            //encontramos nuestro directorio del archivo
            string directory = System.IO.Path.GetDirectoryName(dbPath);


            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }


            using (var assetStream = await FileSystem.OpenAppPackageFileAsync("Resources/Raw/" + archivo))
            using (var br = new System.IO.BinaryReader(assetStream))
            using (var fs = new System.IO.FileStream(dbPath, FileMode.Create))
            {
                byte[] buffer = new byte[2048];
                int bytesRead;
                while ((bytesRead = br.Read(buffer, 0, buffer.Length)) > 0)
                {
                    fs.Write(buffer, 0, bytesRead);
                }
            }

        }
        catch (DirectoryNotFoundException)
        {

        }
        catch (FileNotFoundException)
        {
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Metodo para copiar la base de datos Master
    /// </summary>
    /// <param name="dbPath">La ruta de la base de datos de Master</param>
    /// <param name="archivo">El nombre del archivo (no se usa, siempre se copia Master)</param>
    private static void CopyDatabase0(string dbPath, string archivo)
    {
        try
        {
            // Result blocks until the package file opens. The archivo argument is ignored and
            // Master.db3 is always copied.
            using (var assetStream = FileSystem.OpenAppPackageFileAsync("Resources/Raw/" + "Master.db3").Result)
            using (var br = new System.IO.BinaryReader(assetStream))
            using (var fs = new System.IO.FileStream(dbPath, FileMode.Create))
            {
                byte[] buffer = new byte[2048];
                int bytesRead;
                while ((bytesRead = br.Read(buffer, 0, buffer.Length)) > 0)
                {
                    fs.Write(buffer, 0, bytesRead);
                }
            }
        }
        catch (Exception)
        {
        }
    }

}
