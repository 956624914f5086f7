using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace VelbeDex.Resources.Styles
{
	[XamlFilePath("Resources/Styles/LightTheme.xaml")]
	public partial class LightTheme : ResourceDictionary
	{
	}
}
