// Stand-in for the vendor's SfView (Syncfusion.Maui.Core): only the members this repository calls.
// A MAUI Layout whose layout manager hands measuring and arranging to MeasureContent/ArrangeContent,
// and whose OnDraw is shown by a GraphicsView kept below or above the children (DrawingOrder).
using System.Reflection;
using Microsoft.Maui.Layouts;

namespace Syncfusion.Maui.Core
{
    public class SfView : Layout, IDrawable
    {
        DrawingOrder drawingOrder = DrawingOrder.NoDraw;
        GraphicsView? drawingSurface;
        bool? overridesDraw;

        /// <summary>
        /// Gets or sets where the view's own drawing (OnDraw) goes relative to its children.
        /// </summary>
        public DrawingOrder DrawingOrder
        {
            get => drawingOrder;
            set
            {
                if (drawingOrder == value)
                {
                    return;
                }

                drawingOrder = value;
                UpdateDrawingSurface();
            }
        }

        /// <summary>
        /// Redraws the view's own drawing.
        /// </summary>
        public void InvalidateDrawable()
        {
            drawingSurface?.Invalidate();
        }

        /// <summary>
        /// Measures the content; by default every child, returning the largest child size.
        /// </summary>
        protected virtual Size MeasureContent(double widthConstraint, double heightConstraint)
        {
            double width = 0, height = 0;
            foreach (var child in Children)
            {
                var size = child.Measure(widthConstraint, heightConstraint);
                width = Math.Max(width, size.Width);
                height = Math.Max(height, size.Height);
            }

            return new Size(width, height);
        }

        /// <summary>
        /// Arranges the content; by default every child fills the bounds.
        /// </summary>
        protected virtual Size ArrangeContent(Rect bounds)
        {
            foreach (var child in Children)
            {
                child.Arrange(bounds);
            }

            return bounds.Size;
        }

        /// <summary>
        /// Draws the view's own content when DrawingOrder is not NoDraw.
        /// </summary>
        protected virtual void OnDraw(ICanvas canvas, RectF dirtyRect)
        {
        }

        /// <summary>
        /// Accessibility nodes of the view's drawn parts.
        /// </summary>
        protected virtual List<SemanticsNode> GetSemanticsNodesCore(double width, double height)
        {
            return new List<SemanticsNode>();
        }

        void IDrawable.Draw(ICanvas canvas, RectF dirtyRect)
        {
            OnDraw(canvas, dirtyRect);
        }

        protected override ILayoutManager CreateLayoutManager()
        {
            return new SfViewLayoutManager(this);
        }

        // The surface is needed only by views that draw something of their own.
        bool OverridesDraw
        {
            get
            {
                overridesDraw ??= GetType().GetMethod(nameof(OnDraw), BindingFlags.Instance | BindingFlags.NonPublic, new[] { typeof(ICanvas), typeof(RectF) })?.DeclaringType != typeof(SfView);
                return overridesDraw.Value;
            }
        }

        void UpdateDrawingSurface()
        {
            if (drawingOrder == DrawingOrder.NoDraw || !OverridesDraw)
            {
                if (drawingSurface != null)
                {
                    Remove(drawingSurface);
                    drawingSurface = null;
                }

                return;
            }

            drawingSurface ??= new GraphicsView { Drawable = this };
            drawingSurface.InputTransparent = drawingOrder != DrawingOrder.AboveContentWithTouch;
            var index = IndexOf(drawingSurface);
            var wanted = drawingOrder == DrawingOrder.BelowContent ? 0 : Count - (index >= 0 ? 1 : 0);
            if (index == wanted)
            {
                return;
            }

            if (index >= 0)
            {
                RemoveAt(index);
            }

            Insert(wanted, drawingSurface);
        }

        sealed class SfViewLayoutManager : ILayoutManager
        {
            readonly SfView view;

            public SfViewLayoutManager(SfView view)
            {
                this.view = view;
            }

            public Size Measure(double widthConstraint, double heightConstraint)
            {
                // Children may have been cleared or added since, so the surface is put back in place.
                view.UpdateDrawingSurface();
                var size = view.MeasureContent(widthConstraint, heightConstraint);
                ((IView?)view.drawingSurface)?.Measure(widthConstraint, heightConstraint);
                return size;
            }

            public Size ArrangeChildren(Rect bounds)
            {
                var size = view.ArrangeContent(bounds);
                if (view.drawingSurface != null)
                {
                    ((IView)view.drawingSurface).Arrange(bounds);
                    view.drawingSurface.Invalidate();
                }

                return size;
            }
        }
    }
}
