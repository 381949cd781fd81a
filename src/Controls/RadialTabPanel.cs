/*
 * Lays out tab headers around a circle: each visible child is placed at an angle that starts at
 * TabStartAngle and steps by ItemAngleWidth plus ItemGapAngleWidth, in the direction IsClockwise
 * picks, and is then rotated by that same angle. Measure and arrange both report a square whose
 * side is twice InnerRadius plus ItemWidth, and each tab begins on the circle of radius
 * InnerRadius around that square's centre. The dependency properties drive layout through their
 * metadata flags. Changes to ItemWidth and InnerRadius also pass from static callbacks to
 * overridable instance hooks.
 */
using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace Intel.Wireless.ComputeContinuum.Dashboard.Controls
{
    internal class RadialTabPanel : TabPanel
    {
        #region Constructors

        public RadialTabPanel()
        {
        }

        #endregion



        #region DependencyProperties

        /// <summary>
        /// Angle of the first visible tab, in degrees; 0 points right of the centre, and since
        /// WPF's y axis points down, positive angles turn clockwise on screen.
        /// </summary>
        public static readonly DependencyProperty TabStartAngleProperty =
            DependencyProperty.Register("TabStartAngle", typeof(double), typeof(RadialTabPanel),
            new FrameworkPropertyMetadata(0.0,
                FrameworkPropertyMetadataOptions.AffectsArrange));

        public double TabStartAngle
        {
            get { return (double)GetValue(TabStartAngleProperty); }
            set { SetValue(TabStartAngleProperty, value); }
        }

        /// <summary>
        /// Angular size of one tab in degrees; it sets the step between tabs and, through
        /// InnerRadius times its sine, each tab's height.
        /// </summary>
        public static readonly DependencyProperty ItemAngleWidthProperty =
            DependencyProperty.Register("ItemAngleWidth", typeof(double), typeof(RadialTabPanel),
            new FrameworkPropertyMetadata(15.0,
                FrameworkPropertyMetadataOptions.AffectsArrange));

        public double ItemAngleWidth
        {
            get { return (double)GetValue(ItemAngleWidthProperty); }
            set { SetValue(ItemAngleWidthProperty, value); }
        }

        /// <summary>
        /// Extra degrees between consecutive tabs; the default of 0 makes them touch in angle.
        /// </summary>
        public static readonly DependencyProperty ItemGapAngleWidthProperty =
            DependencyProperty.Register("ItemGapAngleWidth", typeof(double), typeof(RadialTabPanel),
            new FrameworkPropertyMetadata(0.0,
                FrameworkPropertyMetadataOptions.AffectsArrange));

        public double ItemGapAngleWidth
        {
            get { return (double)GetValue(ItemGapAngleWidthProperty); }
            set { SetValue(ItemGapAngleWidthProperty, value); }
        }

        /// <summary>
        /// Sets the sign of the angle step: true adds it so tabs advance clockwise on screen, false
        /// subtracts it.
        /// </summary>
        public static readonly DependencyProperty IsClockwiseProperty =
            DependencyProperty.Register("IsClockwise", typeof(bool), typeof(RadialTabPanel),
            new FrameworkPropertyMetadata(true,
                FrameworkPropertyMetadataOptions.AffectsArrange));

        public bool IsClockwise
        {
            get { return (bool)GetValue(IsClockwiseProperty); }
            set { SetValue(IsClockwiseProperty, value); }
        }

        public static readonly DependencyProperty CenterPointProperty =
            DependencyProperty.Register("CenterPoint", typeof(Point), typeof(RadialTabPanel),
            new FrameworkPropertyMetadata(new Point(0.0, 0.0),
                FrameworkPropertyMetadataOptions.AffectsArrange));

        public Point CenterPoint
        {
            get { return (Point)GetValue(CenterPointProperty); }
            set { SetValue(CenterPointProperty, value); }
        }

        public static readonly DependencyProperty InnerRadiusProperty =
            DependencyProperty.Register("InnerRadius", typeof(double), typeof(RadialTabPanel),
            new FrameworkPropertyMetadata(72.0,
                FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsArrange,
                new PropertyChangedCallback(OnInnerRadiusChanged)));

        public double InnerRadius
        {
            get { return (double)GetValue(InnerRadiusProperty); }
            set { SetValue(InnerRadiusProperty, value); }
        }

        /// <summary>
        /// Static callbacks receive any DependencyObject; the as-cast and null test pass the call
        /// on only for a RadialTabPanel, with old and new values unboxed to double.
        /// </summary>
        private static void OnInnerRadiusChanged(DependencyObject source, DependencyPropertyChangedEventArgs args)
        {
            RadialTabPanel panel = source as RadialTabPanel;

            if (null != panel)
                panel.OnInnerRadiusChanged((double)args.OldValue, (double)args.NewValue);
        }

        /// <summary>
        /// ItemWidth and InnerRadius are the only properties here that affect measure, because the
        /// panel's desired size depends on them. The other properties only trigger a new arrange.
        /// </summary>
        public static readonly DependencyProperty ItemWidthProperty =
            DependencyProperty.Register("ItemWidth", typeof(double), typeof(RadialTabPanel),
            new FrameworkPropertyMetadata(144.0,
            FrameworkPropertyMetadataOptions.AffectsMeasure,
            new PropertyChangedCallback(OnItemWidthChanged)));

        public double ItemWidth
        {
            get { return (double) GetValue(ItemWidthProperty); }
            set { SetValue(ItemWidthProperty, value); }
        }

        private static void OnItemWidthChanged(DependencyObject source, DependencyPropertyChangedEventArgs args)
        {
            RadialTabPanel panel = source as RadialTabPanel;

            if (null != panel)
                panel.OnItemWidthChangedInternal((double)args.OldValue,
                    (double)args.NewValue);
        }
        #endregion 


        #region OnPropertyChanged

        /// <summary>
        /// Queues an arrange pass on top of the measure pass that the ItemWidth metadata requests,
        /// then calls the overridable hook.
        /// </summary>
        private void OnItemWidthChangedInternal(double oldValue, double newValue)
        {
            InvalidateArrange();

            OnItemWidthChanged(oldValue, newValue);
        }

        /// <summary>
        /// Empty hook for subclasses, called after ItemWidth has already taken its new value.
        /// </summary>
        protected virtual void OnItemWidthChanged(
            double oldValue, double newValue)
        {
        }

        /// <summary>
        /// No explicit arrange call is needed on this path, because InnerRadius metadata already
        /// flags both measure and arrange.
        /// </summary>
        protected virtual void OnInnerRadiusChanged(
            double oldValue, double newValue)
        {
        }
        #endregion 


        #region Layout Logic

        // MeasureOverride
        protected override System.Windows.Size MeasureOverride(System.Windows.Size constraint)
        {    
            // The constraint is ignored and children are not measured; with the defaults the side
            // is 2 × (72 + 144) = 432.
            return new System.Windows.Size(
                ( InnerRadius + ItemWidth) * 2,
                ( InnerRadius + ItemWidth) * 2);
        }

        protected override System.Windows.Size ArrangeOverride(System.Windows.Size arrangeSize)
        {
            double startAngle = TabStartAngle;
            double itemWidth = ItemWidth;
            // Tab height, e.g. 72 × sin(15°) ≈ 18.6 with the defaults, so a smaller angle or
            // radius gives thinner tabs.
            double arcLength = InnerRadius * Math.Sin(ItemAngleWidth * Math.PI / 180);
            double dir = (IsClockwise) ? 1.0 : -1.0;
            // Degrees between the starts of consecutive tabs: 15 with the defaults, or -15 when
            // IsClockwise is false.
            double angleIncrement = dir * (ItemAngleWidth + ItemGapAngleWidth);

            double 
                x,y;

            foreach (UIElement child in InternalChildren)
            {
                // Collapsed children get no arrange call and do not advance the angle, so the
                // remaining tabs close up.
                if (child.Visibility != Visibility.Collapsed)
                {
                    Size sz = new Size((InnerRadius + ItemWidth) * 2, (InnerRadius + ItemWidth) * 2);

                    // The tab's top-left corner sits on the inner circle, measured from the centre
                    // of the square this arrange returns.
                    x = (sz.Width / 2) +
                        Math.Cos((startAngle) * Math.PI / 180) * InnerRadius;
                    // With the defaults the centre is (216, 216); at 0° a tab starts at (288,
                    // 216), and at 90° it starts at (216, 288).
                    y = (sz.Height / 2) +
                        Math.Sin((startAngle) * Math.PI / 180) * InnerRadius;
                    
                    child.Arrange(new Rect(x, y, itemWidth, arcLength));
                    // The rotation is applied at render time about the tab's left-edge midpoint,
                    // and it replaces any RenderTransform already set on the child.
                    child.RenderTransform = new RotateTransform(startAngle);
                    child.RenderTransformOrigin = new Point(0.0, 0.5);

                    startAngle += angleIncrement;
                }
            }
            // arrangeSize is ignored; the panel claims the same square that MeasureOverride
            // reported.
            return new Size(
                (InnerRadius + ItemWidth) * 2,
                (InnerRadius + ItemWidth) * 2);
        }
        #endregion
    }
}
