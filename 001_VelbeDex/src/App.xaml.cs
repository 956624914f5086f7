using VelbeDex.Views;
using VelbeDex.Views.Login;

namespace VelbeDex;

/// <summary>
/// Copies the local database, shows the splash, then the login when no user is stored, the
/// welcome page once after a login, else the shell.
/// </summary>
public partial class App : Application
{
    public App()
    {
        InitializeComponent();
    }

    protected override Window CreateWindow(IActivationState activationState)
    {
        var window = new Window(new LoadingPage());
        _ = Iniciar(window);
        return window;
    }

    async Task Iniciar(Window window)
    {
        await new DatabaseService().InitializeDatabaseAsync();
        if (!new Glb_AdOrganiCRUD().Get_Temporal().Any())
            window.Page = new NavigationPage(new frmLogin());
        else if (!Preferences.Default.Get("HasShownWelcomeAfterLogin", false))
            window.Page = new BienvenidaPage();
        else
            IrAPaginaPrincipal(window);
    }

    public void IrAPaginaPrincipal() => IrAPaginaPrincipal(Windows[0]);

    void IrAPaginaPrincipal(Window window)
    {
        var shell = new AppShell();
        window.Page = shell;
        // the semester's parameters, and with them Variables.DirIp, which IPOdata/IPApi are built on
        _ = shell.TraerSemestre();
    }

    /// <summary>
    /// The open semester's parameters (app_semestre), the shape the shell reads them in.
    /// </summary>
    public class clsSemestre : AppShell.clsSemestre
    {
    }
}
