// Stand-in for the vendor's SemanticsNode (Syncfusion.Maui.Core): only the members this repository calls.
namespace Syncfusion.Maui.Core
{
    /// <summary>
    /// An accessibility node for a drawn part of a view.
    /// </summary>
    public class SemanticsNode
    {
        public int Id { get; set; }

        public string? Text { get; set; }

        public Rect Bounds { get; set; }

        public bool IsTouchEnabled { get; set; }

        public Action<SemanticsNode>? OnClick { get; set; }
    }
}
