namespace VelbeDex;

public partial class App : Application
{
    public App()
    {
        InitializeComponent();
    }

    /// <summary>
    /// The open semester's parameters (app_semestre).
    /// </summary>
    public class clsSemestre
    {
        public int id { get; set; }
        public string semestre { get; set; }
        public int deriva { get; set; }
        public int materias { get; set; }
        public int inscrito { get; set; }
        public int reingresante { get; set; }
        public int programadoapp { get; set; }
        public int deuda { get; set; }
        public string semestre_encuestas { get; set; }
        public int qr { get; set; }
        public string ipqr { get; set; }
        public string ipapp { get; set; }
        public int habilitaBMSC { get; set; }
    }
}
