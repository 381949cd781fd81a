using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
namespace Intel.Wireless.ComputeContinuum.Dashboard.Controls
{
    /// <summary>
    /// This decorator draws the outline of a ring segment, defined by an inner radius,
    /// a radius width and an angle width, behind its content.
    /// </summary>
    public class RadialBorder : Decorator
    {
        #region Initialization

        /// <summary>
        /// Registered as "BorderThickness" but exposed through StrokeThickness. XAML and bindings
        /// must use the registered name. A change clears the cached pen, like a Stroke change.
        /// </summary>
        public static readonly DependencyProperty BorderThicknessProperty =
           DependencyProperty.Register(
           /* Property Name */ "BorderThickness",
           /* Property Type */ typeof(double),
           /* Owner Class   */ typeof(RadialBorder),
           /* Metadata      */ new FrameworkPropertyMetadata((double)0.0,
           FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsRender,
           new PropertyChangedCallback(OnPenChanged)));

        public static readonly DependencyProperty PaddingProperty =
            DependencyProperty.Register(
            /* Property Name */ "Padding",
            /* Property Type */ typeof(Thickness),
            /* Owner Class   */ typeof(RadialBorder),
            /* Metadata      */ new FrameworkPropertyMetadata(new Thickness(), FrameworkPropertyMetadataOptions.AffectsMeasure));

        public static readonly DependencyProperty InnerRadiusProperty =
           DependencyProperty.Register(
           /* Property Name */ "InnerRadius",
           /* Property Type */ typeof(double),
           /* Owner Class   */ typeof(RadialBorder),
           /* Metadata      */ new FrameworkPropertyMetadata((double)72.0, FrameworkPropertyMetadataOptions.AffectsMeasure));

        /// <summary>
        /// The default 0 gives a degenerate outline and a measured height of 0.
        /// </summary>
        public static readonly DependencyProperty AngleWidthProperty =
           DependencyProperty.Register(
           /* Property Name */ "AngleWidth",
           /* Property Type */ typeof(double),
           /* Owner Class   */ typeof(RadialBorder),
           /* Metadata      */ new FrameworkPropertyMetadata((double)0.0, FrameworkPropertyMetadataOptions.AffectsMeasure));


        public static readonly DependencyProperty RadiusWidthProperty =
           DependencyProperty.Register(
           /* Property Name */ "RadiusWidth",
           /* Property Type */ typeof(double),
           /* Owner Class   */ typeof(RadialBorder),
           /* Metadata      */ new FrameworkPropertyMetadata((double)72.0, FrameworkPropertyMetadataOptions.AffectsMeasure));

        /// <summary>
        /// A Stroke change clears the cached pen through OnPenChanged, so the next render builds a
        /// new one.
        /// </summary>
        public static readonly DependencyProperty StrokeProperty =
            DependencyProperty.Register(
            /* Property Name */ "Stroke",
            /* Property Type */ typeof(Brush),
            /* Owner Class   */ typeof(RadialBorder),
            /* Metadata      */ new FrameworkPropertyMetadata(null,
            FrameworkPropertyMetadataOptions.AffectsRender,
            new PropertyChangedCallback(OnPenChanged)));

        public static readonly DependencyProperty BackgroundProperty =
            DependencyProperty.Register(
            /* Property Name */ "Background",
            /* Property Type */ typeof(Brush),
            /* Owner Class   */ typeof(RadialBorder),
            /* Metadata      */ new FrameworkPropertyMetadata(null,
            FrameworkPropertyMetadataOptions.AffectsRender));
        #endregion

        #region Accessors

        /// <summary>
        /// The Stroke thickness of the border geometry.
        /// </summary>
        public double StrokeThickness
        {
            get { return (double)GetValue(BorderThicknessProperty); }
            set { SetValue(BorderThicknessProperty, value); }
        }

        /// <summary>
        /// Defines where the border position is compared to its content.
        /// It works like the child padding property of a DockPanel with a perfect fit body.
        /// </summary>
        public Thickness Padding
        {
            get { return (Thickness)GetValue(PaddingProperty); }
            set { SetValue(PaddingProperty, value); }
        }

        /// <summary>
        /// Gets or sets the InnerRadius property. This dependency property 
        /// indicates the inner radius of the radial border.
        /// </summary>
        public double InnerRadius
        {
            get { return (double)GetValue(RadialBorder.InnerRadiusProperty); }
            set { SetValue(RadialBorder.InnerRadiusProperty, value); }
        }

        /// <summary>
        /// Gets or sets the AngleWidth property. This dependency property 
        /// indicates the angle width of the radial border.
        /// </summary>
        public double AngleWidth
        {
            get { return (double)GetValue(RadialBorder.AngleWidthProperty); }
            set { SetValue(RadialBorder.AngleWidthProperty, value); }
        }

        /// <summary>
        /// Gets or sets the RadiusWidth property. This dependency property 
        /// indicates the radius width of the radial border.
        /// </summary>
        public double RadiusWidth
        {
            get { return (double)GetValue(RadialBorder.RadiusWidthProperty); }
            set { SetValue(RadialBorder.RadiusWidthProperty, value); }
        }

        /// <summary>
        /// Gets or sets the Stroke property. This dependency property 
        /// indicates the brush of the radial border.
        /// </summary>
        public Brush Stroke
        {
            get { return (Brush)GetValue(RadialBorder.StrokeProperty); }
            set { SetValue(RadialBorder.StrokeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the Background property. This dependency property 
        /// indicates the background brush of the radial border.
        /// </summary>
        public Brush Background
        {
            get { return (Brush)GetValue(RadialBorder.BackgroundProperty); }
            set { SetValue(RadialBorder.BackgroundProperty, value); }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Linear traversal the geometry.
        /// </summary>
        private void BuildGeometry(StreamGeometryContext context, double itemAngleWidth)
        {
            double itemRadiusStart = InnerRadius;
            double itemRadiusEnd = InnerRadius + RadiusWidth;

            double itemAngleEnd = itemAngleWidth;

            // The half angle makes the segment symmetric about the horizontal line through the
            // middle of its inner chord.
            double itemSin = Math.Sin((itemAngleEnd * Math.PI / 180.0) / 2);
            double itemCos = Math.Cos((itemAngleEnd * Math.PI / 180.0) / 2);

            // pt1 and pt2 are the inner and outer corners measured from the circle's centre along
            // the half angle.
            double pt1X = itemRadiusStart * itemSin;
            double pt1Y = itemRadiusStart * itemCos;
            double pt2X = itemRadiusEnd * itemSin;
            double pt2Y = itemRadiusEnd * itemCos;

            // draw the radial border
            context.BeginFigure(new Point(0.0, 0.0), true, true);

            // The figure starts at the upper inner corner, with the centre at (-pt1Y, pt1X), and
            // this is the upper outer corner. The rotation argument of ArcTo has no effect when
            // both radii are equal. isLargeArc must turn true past 180 degrees, or the arc takes
            // the short way between the same endpoints.
            context.LineTo(new Point(pt2Y - pt1Y, pt1X - pt2X), true, false);
            // draw outer arc
            context.ArcTo(new Point(pt2Y - pt1Y, pt1X + pt2X),
                new Size(itemRadiusEnd, itemRadiusEnd),
                itemAngleEnd,
                itemAngleEnd > 180,
                SweepDirection.Clockwise,
                true, false);
            // This is the lower inner corner, (0, 2·pt1X). The counterclockwise inner arc then
            // closes the figure at the origin.
            context.LineTo(new Point(0.0, pt1X * 2), true, false);

            // draw inner arc
            context.ArcTo(new Point(0.0, 0.0),
                new Size(itemRadiusStart, itemRadiusStart),
                itemAngleEnd,
                itemAngleEnd > 180,
                SweepDirection.Counterclockwise,
                true, false);
        }

        #endregion
        #region Overridden Methods
        /// <summary>
        /// Builds the outline geometry; the DesiredSize is derived from the geometry,
        /// not from the child.
        /// </summary>
        protected override Size MeasureOverride(Size constraint)
        {
            // The geometry is rebuilt on every measure. Every geometry input is registered
            // AffectsMeasure, so any change rebuilds it before the next render.
            StreamGeometry streamGeometry = new StreamGeometry();
            using (StreamGeometryContext context = streamGeometry.Open())
            {
                BuildGeometry(context, AngleWidth);
            }

            outlineGeo = streamGeometry;

            // The height is |sin(AngleWidth)| × InnerRadius and the width is RadiusWidth. With 90,
            // 72 and 72 the size is 72 × 72. Abs keeps the height non-negative past 180 degrees.
            double height = Math.Sin((AngleWidth * Math.PI / 180)) * InnerRadius;

            return new Size(RadiusWidth, Math.Abs(height));
        }

        private static void OnPenChanged(DependencyObject obj,
            DependencyPropertyChangedEventArgs args)
        {
            RadialBorder border = (RadialBorder)obj;
            border.pen = null;
        }

        #endregion
        #region Private Data
        StreamGeometry outlineGeo;
        Pen pen;
        #endregion

        #region Internal Helper Methods
        /// <summary>
        /// The pen is created lazily and reused across renders until OnPenChanged clears it.
        /// </summary>
        private Pen GetPen()
        {
            if (this.pen == null)
            {
                this.pen = new Pen(this.Stroke, this.StrokeThickness);
            }
            return this.pen;
        }
        #endregion
        /// <summary>
        /// Arrange child into the full arrange bounds.
        /// </summary>
        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            UIElement child = this.Child;
            if (child != null)
            {
                // The child gets the full arrange rectangle, whatever the ring's shape.
                child.Arrange(new Rect(new Point(0.0, 0.0), arrangeBounds));
            }

            return arrangeBounds;
        }

        /// <summary>
        /// Draw the outline of this Decorator
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            Pen pen = GetPen();

            // DrawGeometry accepts a null brush or pen, so a missing Background or Stroke skips
            // only the fill or the outline.
            drawingContext.DrawGeometry(Background, pen, outlineGeo);
        }


    }
}
