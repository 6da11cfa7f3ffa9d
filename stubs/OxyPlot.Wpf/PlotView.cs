// Stand-in for OxyPlot.Wpf, which no package registry serves for OxyPlot.Core 2.0.0 here.
// A PlotView control with a Model property: it attaches itself to the model as its view, draws
// the model through OxyPlot.Core's own rendering with a small WPF render context, and hands
// mouse-down to a PlotController so series mouse events (the schedule click read-out) work.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

[assembly: System.Windows.Markup.XmlnsDefinition("http://oxyplot.org/wpf", "OxyPlot.Wpf")]

namespace OxyPlot.Wpf
{
    public class PlotView : FrameworkElement, IPlotView
    {
        public static readonly DependencyProperty ModelProperty = DependencyProperty.Register("Model", typeof(PlotModel), typeof(PlotView), new PropertyMetadata(null, (d, e) => ((PlotView)d).OnModelChanged((PlotModel)e.OldValue, (PlotModel)e.NewValue)));

        private readonly PlotController controller = new PlotController();

        public PlotView()
        {
            ClipToBounds = true;
        }

        public PlotModel Model { get { return (PlotModel)GetValue(ModelProperty); } set { SetValue(ModelProperty, value); } }

        public PlotModel ActualModel { get { return Model; } }
        Model IView.ActualModel { get { return Model; } }
        /// <summary>
        /// This is always the view's own controller. There is no Controller property for supplying
        /// another, as OxyPlot.Wpf's PlotView has.
        /// </summary>
        public IController ActualController { get { return controller; } }
        public OxyRect ClientArea { get { return new OxyRect(0, 0, ActualWidth, ActualHeight); } }

        private void OnModelChanged(PlotModel oldModel, PlotModel newModel)
        {
            if (oldModel != null) ((IPlotModel)oldModel).AttachPlotView(null);
            if (newModel != null) ((IPlotModel)newModel).AttachPlotView(this);
            InvalidatePlot(true);
        }

        public void InvalidatePlot(bool updateData = true)
        {
            if (!Dispatcher.CheckAccess()) { Dispatcher.BeginInvoke(new Action(() => InvalidatePlot(updateData))); return; }
            if (Model != null) ((IPlotModel)Model).Update(updateData);
            InvalidateVisual();
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            drawingContext.DrawRectangle(Brushes.White, null, new Rect(0, 0, ActualWidth, ActualHeight));
            if (Model == null || ActualWidth <= 0 || ActualHeight <= 0) return;
            ((IPlotModel)Model).Render(new DrawingRenderContext(drawingContext), ActualWidth, ActualHeight);
        }

        /// <summary>
        /// Only button presses reach the controller. OxyPlot.Wpf's PlotView also forwards moves,
        /// releases, wheel and keys, so panning, zooming and dragging the tracker don't happen
        /// here.
        /// </summary>
        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);
            if (Model == null) return;
            Point position = e.GetPosition(this);
            var args = new OxyMouseDownEventArgs
            {
                Position = new ScreenPoint(position.X, position.Y),
                ChangedButton = e.ChangedButton == MouseButton.Left ? OxyMouseButton.Left : e.ChangedButton == MouseButton.Right ? OxyMouseButton.Right : OxyMouseButton.Middle,
                ClickCount = e.ClickCount,
            };
            e.Handled = controller.HandleMouseDown(this, args);
        }

        /// <summary>
        /// The tracker, zoom-rectangle and cursor calls do nothing here, while OxyPlot.Wpf's
        /// PlotView shows the tracker and zoom rectangle and changes the cursor.
        /// </summary>
        public void HideTracker() { }
        public void HideZoomRectangle() { }
        public void SetClipboardText(string text) { Clipboard.SetText(text); }
        public void SetCursorType(CursorType cursorType) { }
        public void ShowTracker(TrackerHitResult trackerHitResult) { }
        public void ShowZoomRectangle(OxyRect rectangle) { }
    }

    /// <summary>Draws OxyPlot primitives on a WPF DrawingContext.</summary>
    internal class DrawingRenderContext : RenderContextBase
    {
        private readonly DrawingContext dc;
        private bool clipped;

        public DrawingRenderContext(DrawingContext dc)
        {
            this.dc = dc;
            RendersToScreen = true;
        }

        private static Brush ToBrush(OxyColor color)
        {
            return color.IsInvisible() ? null : new SolidColorBrush(Color.FromArgb(color.A, color.R, color.G, color.B));
        }

        private static Pen ToPen(OxyColor color, double thickness, double[] dashArray)
        {
            if (color.IsInvisible() || thickness <= 0) return null;
            var pen = new Pen(ToBrush(color), thickness);
            if (dashArray != null && dashArray.Length > 0) pen.DashStyle = new DashStyle(dashArray, 0);
            return pen;
        }

        private static StreamGeometry Geometry(IList<ScreenPoint> points, bool closed)
        {
            var geometry = new StreamGeometry();
            using (var context = geometry.Open())
            {
                context.BeginFigure(new Point(points[0].X, points[0].Y), closed, closed);
                context.PolyLineTo(points.Skip(1).Select(p => new Point(p.X, p.Y)).ToList(), true, false);
            }
            return geometry;
        }

        /// <summary>
        /// lineJoin and aliased are ignored here, unlike OxyPlot.Wpf's render context, which sets
        /// the pen's line join and turns off anti-aliasing for aliased shapes.
        /// </summary>
        public override void DrawLine(IList<ScreenPoint> points, OxyColor stroke, double thickness, double[] dashArray, LineJoin lineJoin, bool aliased)
        {
            if (points.Count < 2) return;
            dc.DrawGeometry(null, ToPen(stroke, thickness, dashArray), Geometry(points, false));
        }

        public override void DrawPolygon(IList<ScreenPoint> points, OxyColor fill, OxyColor stroke, double thickness, double[] dashArray, LineJoin lineJoin, bool aliased)
        {
            if (points.Count < 2) return;
            dc.DrawGeometry(ToBrush(fill), ToPen(stroke, thickness, dashArray), Geometry(points, true));
        }

        public override void DrawRectangle(OxyRect rect, OxyColor fill, OxyColor stroke, double thickness)
        {
            dc.DrawRectangle(ToBrush(fill), ToPen(stroke, thickness, null), new Rect(rect.Left, rect.Top, rect.Width, rect.Height));
        }

        public override void DrawEllipse(OxyRect rect, OxyColor fill, OxyColor stroke, double thickness)
        {
            dc.DrawEllipse(ToBrush(fill), ToPen(stroke, thickness, null), new Point(rect.Center.X, rect.Center.Y), rect.Width / 2, rect.Height / 2);
        }

        private static FormattedText Format(string text, OxyColor fill, string fontFamily, double fontSize, double fontWeight)
        {
            return new FormattedText(text ?? "", CultureInfo.CurrentCulture, FlowDirection.LeftToRight,
                new Typeface(new FontFamily(fontFamily ?? "Segoe UI"), FontStyles.Normal, FontWeight.FromOpenTypeWeight((int)Math.Max(1, Math.Min(999, fontWeight))), FontStretches.Normal),
                fontSize > 0 ? fontSize : 12, ToBrush(fill) ?? Brushes.Black);
        }

        /// <summary>
        /// maxSize is ignored here, so long text is not clipped to it as OxyPlot.Wpf clips it.
        /// </summary>
        public override void DrawText(ScreenPoint p, string text, OxyColor fill, string fontFamily, double fontSize, double fontWeight, double rotation, HorizontalAlignment halign, VerticalAlignment valign, OxySize? maxSize)
        {
            if (string.IsNullOrEmpty(text)) return;
            var formatted = Format(text, fill, fontFamily, fontSize, fontWeight);
            double dx = halign == HorizontalAlignment.Center ? -formatted.Width / 2 : halign == HorizontalAlignment.Right ? -formatted.Width : 0;
            double dy = valign == VerticalAlignment.Middle ? -formatted.Height / 2 : valign == VerticalAlignment.Bottom ? -formatted.Height : 0;
            dc.PushTransform(new TranslateTransform(p.X, p.Y));
            dc.PushTransform(new RotateTransform(rotation));
            dc.DrawText(formatted, new Point(dx, dy));
            dc.Pop();
            dc.Pop();
        }

        public override OxySize MeasureText(string text, string fontFamily, double fontSize, double fontWeight)
        {
            if (string.IsNullOrEmpty(text)) return OxySize.Empty;
            var formatted = Format(text, OxyColors.Black, fontFamily, fontSize, fontWeight);
            return new OxySize(formatted.Width, formatted.Height);
        }

        public override bool SetClip(OxyRect clippingRect)
        {
            ResetClip();
            dc.PushClip(new RectangleGeometry(new Rect(clippingRect.Left, clippingRect.Top, clippingRect.Width, clippingRect.Height)));
            clipped = true;
            return true;
        }

        public override void ResetClip()
        {
            if (clipped) dc.Pop();
            clipped = false;
        }
    }
}
