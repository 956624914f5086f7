using Microsoft.Maui.Controls.Shapes;

namespace Syncfusion.Maui.Toolbar
{
    /// <summary>
    /// Class SfToolbarStyles.
    /// </summary>
    public partial class SfToolbarStyles : ResourceDictionary
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SfToolbarStyles"/> class.
        /// </summary>
        public SfToolbarStyles()
        {
            // Loads the styles declared in the XAML; without this call the dictionary stays empty
            // and the toolbar gets no default theme setters.
            InitializeComponent();
        }
    }
}
