using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace VelbeDex.Resources.Styles
{
	[XamlFilePath("Resources/Styles/DarkTheme.xaml")]
	public partial class DarkTheme : ResourceDictionary
	{
	}
}
