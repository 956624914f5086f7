// Stand-in for the vendor's SfContentView (Syncfusion.Maui.Core): only the members this repository calls.
namespace Syncfusion.Maui.Core
{
    /// <summary>
    /// An SfView with one content view as its child.
    /// </summary>
    public class SfContentView : SfView
    {
        View? content;

        public View? Content
        {
            get => content;
            set
            {
                if (content == value)
                {
                    return;
                }

                if (content != null)
                {
                    Remove(content);
                }

                content = value;
                if (content != null)
                {
                    Add(content);
                }
            }
        }
    }
}
