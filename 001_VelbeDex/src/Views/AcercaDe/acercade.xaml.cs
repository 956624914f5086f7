/*
 * Page code-behind that shows the app version and opens the policy link in the system browser.
 */
using Microsoft.Maui.ApplicationModel;

namespace VelbeDex.Views.AcercaDe;

public partial class AcercaDe
{
    public AcercaDe()
    {
        InitializeComponent();
        nVersion.Text = "Versión:" + AppInfo.Current.VersionString;
    }



    private async void Button_Clicked(object sender, EventArgs e)
    {
    }

    private async void btnPolitica_Clicked(object sender, EventArgs e)
    {
        // The link address is read from the button's ClassId property.
        await Browser.OpenAsync(btnPolitica.ClassId);
    }
}
