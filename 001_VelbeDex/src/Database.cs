/*
 * Prepares the local SQLite file and reports on it. InitializeDatabaseAsync copies the packaged
 * Master.db3 into the app's local data folder when no copy exists yet, then publishes that path in
 * Variables.g_pathMaster; when the file already exists, it only publishes the path.
 * ListarTablasYUbicacion opens the published path and fills the static LastTablesInfo with the
 * location and one line per user table with its row count. Database exposes a static connection
 * field and a static DBpath that resolves to the same file.
 */
using SQLite;
using VelbeDex.Helpers;

namespace VelbeDex
{
    /// <summary>Tabla sqlite_master para comprobar que la BD tiene esquema.</summary>
    internal class SqliteMasterRow
    {
        public string name { get; set; } = "";
    }

    public class Database
    {
        public Database()
        {
        }

        /// <summary>
        /// Starts null through the null-forgiving initializer, and nothing in this file assigns or
        /// opens it.
        /// </summary>
        public static SQLiteConnection sQLiteConnection = null!;
        /// <summary>
        /// Computed once at type initialization from the same folder and file name as
        /// DatabaseService.DatabasePath, so both name one file.
        /// </summary>
        public static string DBpath { get; } = System.IO.Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
            "Master.db3");
    }


    public class DatabaseService
    {
        private const string DatabaseName = "Master.db3";

        /// <summary>
        /// Ruta completa de la base de datos en el almacenamiento de la app.
        /// </summary>
        private string DatabasePath
        {
            get
            {
                return Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                    DatabaseName);
            }
        }

        /// <summary>
        /// Static, so all instances share it and it holds only the most recent listing.
        /// </summary>
        public static string LastTablesInfo { get; private set; } = "";

        public async Task InitializeDatabaseAsync()
        {
            try
            {
                try
                {
                    // A present file is kept as is and never compared with the packaged one. The
                    // copy below therefore runs only when no local file exists.
                    if (File.Exists(DatabasePath))
                    {
                        Variables.g_pathMaster = DatabasePath;
                        return;
                    }
                }
                catch (Exception e1)
                {
                    // The inner catches rethrow unchanged, and the outer catch logs the error and
                    // rethrows it once more.
                    throw;
                }

                System.IO.Stream? stream = null;

                try
                {
                    stream = await Microsoft.Maui.Storage.FileSystem.Current.OpenAppPackageFileAsync(DatabaseName);
                }
                catch (Exception e2)
                {
                    throw;
                }

                FileStream? fileStream = null;
                try
                {
                    // File.Create truncates any file already at this path. If it fails, the
                    // package stream is closed before the error goes up.
                    fileStream = File.Create(DatabasePath);
                }
                catch (Exception e3)
                {
                    stream?.Dispose();
                    throw;
                }

                try
                {
                    byte[] buffer = new byte[65536];
                    long totalCopied = 0;
                    int bytesRead;
                    while ((bytesRead = await stream.ReadAsync(buffer, 0, buffer.Length).ConfigureAwait(false)) > 0)
                    {
                        await fileStream.WriteAsync(buffer, 0, bytesRead).ConfigureAwait(false);
                        totalCopied += bytesRead;
                        // Logs only when the running total is an exact multiple of 1 MB. With full
                        // 65536-byte reads, the sixteenth read brings it to 1,048,576 and logs
                        // 1024 KB; a short read moves the total off the boundary, and later
                        // multiples are logged only if hit exactly.
                        if (totalCopied > 0 && totalCopied % (1024 * 1024) == 0)
                        {
                            DebugLog.Escribir($"DB. Copiados {totalCopied / 1024} KB...");
                        }
                        // Yields after each chunk so that other queued work gets a turn during a
                        // long copy.
                        await Task.Yield();
                    }
                }
                catch (Exception eCopy)
                {
                    stream?.Dispose();
                    fileStream?.Dispose();
                    // The partial file is deleted so that the File.Exists check above does not
                    // find it next time and skip the copy. Both streams are closed first because
                    // an open handle can block deletion.
                    try { File.Delete(DatabasePath); } catch { /* ignorar */ }
                    DebugLog.Escribir("DB. ERROR [CopyToAsync]: " + eCopy.Message);
                    DebugLog.Escribir("DB. StackTrace: " + eCopy.StackTrace);
                    throw;
                }
                finally
                {
                    stream?.Dispose();
                    fileStream?.Dispose();
                }

                Variables.g_pathMaster = DatabasePath;
            }
            catch (Exception ex)
            {
                DebugLog.Escribir("DB. ERROR GENERAL: " + ex.GetType().Name + " - " + ex.Message);
                DebugLog.Escribir("DB. StackTrace: " + ex.StackTrace);
                // The path is not published after a failure, and the error reaches the caller.
                throw;
            }
        }

        /// <summary>
        /// Listado de tablas y número de registros de la BD actual, y ruta de la BD.
        /// </summary>
        private void ListarTablasYUbicacion()
        {
            LastTablesInfo = "";
            string? path = Variables.g_pathMaster;
            if (string.IsNullOrEmpty(path) || !File.Exists(path)) return;

            try
            {
                var sb = new System.Text.StringBuilder();
                sb.AppendLine("=== BASE DE DATOS ===");
                sb.AppendLine("Ubicación: " + path);
                sb.AppendLine();
                sb.AppendLine("=== TABLAS Y REGISTROS ===");

                // The second argument sets storeDateTimeAsTicks and does not make the connection
                // read-only. The using block closes the connection even when a query throws.
                using (var conn = new SQLiteConnection(path, true))
                {
                    var tables = conn.Query<SqliteMasterRow>(
                        "SELECT name FROM sqlite_master WHERE type='table' AND name NOT LIKE 'sqlite_%' ORDER BY name");
                    foreach (var row in tables)
                    {
                        string t = row.name ?? "";
                        if (string.IsNullOrEmpty(t)) continue;
                        try
                        {
                            // Wraps the name in double quotes and doubles any embedded quote, so a
                            // table named a"b is queried as "a""b".
                            int count = conn.ExecuteScalar<int>("SELECT COUNT(*) FROM \"" + t.Replace("\"", "\"\"") + "\"");
                            string line = t + ": " + count + " registros";
                            sb.AppendLine(line);
                            DebugLog.Escribir("DB. Tabla: " + line);
                        }
                        catch (Exception tableEx)
                        {
                            // A failing table adds an error line, and the loop moves on to the
                            // next table.
                            string line = t + ": error (" + tableEx.Message + ")";
                            sb.AppendLine(line);
                            DebugLog.Escribir("DB. Tabla: " + line);
                        }
                    }
                    LastTablesInfo = sb.ToString();
                    DebugLog.Escribir("DB. Ubicación: " + path);
                }
            }
            catch (Exception ex)
            {
                LastTablesInfo = "Error al listar tablas: " + ex.Message + "\nUbicación: " + path;
                DebugLog.Escribir("DB. ERROR ListarTablas: " + ex.Message);
            }
        }
    }
}
