/*
 * Turns on DWM blur-behind glass for a WPF window, limited to an ellipse covering one element, and
 * turns it off again. Enabling first checks that desktop composition is on, then makes the window
 * and its composition target transparent so the blur shows through. It then builds the ellipse
 * from the element's position in the window and hands it to DWM. The last region handle is held in
 * one static field shared by all windows and is deleted at the start of the next enable call.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;

namespace Intel.Wireless.ComputeContinuum.Dashboard.View
{
    public class GlassHelper
    {
        public const int WM_DWMCOMPOSITIONCHANGED = 0x031e;
        public const int WINDOWPOSCHANGED = 0x0047;

        #region unmanaged
        
        /// <summary>
        /// With PreserveSig false, a failing HRESULT is thrown as an exception and the out BOOL
        /// becomes the return value.
        /// </summary>
        [DllImport("dwmapi.dll", PreserveSig = false)]
        static extern bool DwmIsCompositionEnabled();

        [DllImport("DwmApi.dll")]
        static extern void DwmEnableBlurBehindWindow(IntPtr hwnd, ref DWM_BLURBEHIND blurBehind);

        [DllImport("gdi32.dll")]
        static extern IntPtr CreateEllipticRgn(int nLeftRect, int nTopRect, int nRightRect, int nBottomRect);

        [DllImport("gdi32.dll")]
        static extern IntPtr CreateRoundRectRgn(int x1, int y1, int x2, int y2, int cx, int cy);

        [DllImport("gdi32.dll")]
        static extern bool DeleteObject(IntPtr hObject);

        #endregion

        #region blur behind private declarations

        [Flags]
        enum DWM_BB
        {
            Enable = 0x1,
            BlurRegion = 0x2,
            TransitionMaximized = 0x4
        }

        struct DWM_BLURBEHIND
        {
            public DWM_BB dwFlags;
            public bool fEnable; //BOOL
            public IntPtr hRgnBlur;
            public bool fTransitionOnMaximized;
        }

        #endregion

        private static IntPtr _lastRegion = IntPtr.Zero;

        //Enables blur behind window
        public static void EnableBlurBehindWindow(FrameworkElement element, Window window)
        {
            if (!DwmIsCompositionEnabled()) return;

            //Get handle to the window
            var interopHelper = new WindowInteropHelper(window);
            var handle = interopHelper.Handle;
            // The handle is zero until the window's native source exists, and then the call does
            // nothing.
            if (handle == IntPtr.Zero) return;

            window.Background = Brushes.Transparent;
            var source = HwndSource.FromHwnd(handle);
            source.CompositionTarget.BackgroundColor = System.Windows.Media.Colors.Transparent;
           
            if (_lastRegion != IntPtr.Zero) DeleteObject(_lastRegion);

            // The element's origin in window coordinates plus its render size give the bounds,
            // e.g. origin (10,20) and size 100x50 give 10,20,110,70. The int casts drop any
            // fraction.
            var positionInWindow = element.TranslatePoint(new Point(0, 0), window);
            var rectInWindow = new Rect(positionInWindow, element.RenderSize);

            var region = CreateEllipticRgn((int)rectInWindow.Left, (int)rectInWindow.Top,
               (int)rectInWindow.Right, (int)rectInWindow.Bottom);

            _lastRegion = region;

            var bb = new DWM_BLURBEHIND
            {
                fEnable = true,
                fTransitionOnMaximized = false,
                hRgnBlur = region,
                dwFlags = DWM_BB.Enable |
                          DWM_BB.BlurRegion |
                          DWM_BB.TransitionMaximized
            };

            DwmEnableBlurBehindWindow(handle, ref bb);
        }

        //Disables blur behind window
        public static void DisableBlurBehindWindow(Window window)
        {
            // Only the Enable flag is set, so DWM reads just fEnable.
            var bb = new DWM_BLURBEHIND {fEnable = false, dwFlags = DWM_BB.Enable};
            var interopHelper = new WindowInteropHelper(window);
            IntPtr handle = interopHelper.Handle;
            DwmEnableBlurBehindWindow(handle, ref bb);
        }
    }
}
