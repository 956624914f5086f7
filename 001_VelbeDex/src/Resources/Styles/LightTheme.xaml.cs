using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace VelbeDex.Resources.Styles
{
	public partial class LightTheme : ResourceDictionary
	{
	}
}
