namespace VelbeDex.Helpers
{
    /// <summary>
    /// Start-up trace: numbered lines appended to debuglog.txt in the app's data folder, so how far
    /// the start got can be read after a failed launch. Writing never throws.
    /// </summary>
    public static class DebugLog
    {
        static readonly object _lock = new object();

        static string Ruta => Path.Combine(FileSystem.AppDataDirectory, "debuglog.txt");

        public static void Escribir(string mensaje)
        {
            try
            {
                lock (_lock)
                    File.AppendAllText(Ruta, DateTime.Now.ToString("HH:mm:ss.fff") + " " + mensaje + Environment.NewLine);
            }
            catch (Exception)
            {
            }
        }

        public static void Limpiar()
        {
            try
            {
                lock (_lock)
                    File.Delete(Ruta);
            }
            catch (Exception)
            {
            }
        }
    }
}
