using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace WebCamSaver
{
    /// <summary>
    /// Draws a fixed picture into the preview window whose handle came with "/p", until that window
    /// is hidden.
    /// </summary>
    internal class Preview
    {
        #region Structs
        public struct RECT
        {
            public int left;
            public int top;
            public int right;
            public int bottom;

            public RECT(int l, int t, int r, int b)
            {
                left = l;
                top = t;
                right = r;
                bottom = b;
            }
        }
        #endregion
        private IntPtr _hWnd;

        #region Dll Imports

        [DllImport("user32.DLL")]
        private static extern bool IsWindowVisible(IntPtr hWnd);

        [DllImport("user32.dll")]
        static extern bool GetClientRect(IntPtr hWnd, ref RECT rect);
        #endregion
        #region Public Constructor

        public Preview(int hWnd)
        {
            _hWnd = new IntPtr(hWnd);
        }
        #endregion
        #region Public Methods

        public void RunPreview()
        {
            try
            {
                // Polls every 100 ms for up to 30 s for the host window to become visible.
                DateTime giveup = DateTime.Now.AddSeconds(30); // give up after 30 seconds
                while (!IsWindowVisible(_hWnd)) // wait for it to be visible
                {
                    if (DateTime.Now > giveup)
                    {
                        return; // nope
                    }
                    Thread.Sleep(100);
                }
                RECT rc = new RECT();
                // The size is read once; later resizes of the host window are not followed.
                GetClientRect(_hWnd, ref rc);
                using (Graphics g = Graphics.FromHwnd(_hWnd))
                using (Image picture = Properties.Resources.wcs_4)
                {
                    while (IsWindowVisible(_hWnd))
                    {
                        try
                        {
                            // Redrawing about three times a second puts the picture back after the
                            // host window repaints. A failure in one pass is ignored and the next
                            // pass tries again. The picture is read from the resources once.
                            g.DrawImage(picture, rc.left, rc.top, rc.right - rc.left, rc.bottom - rc.top);
                            Thread.Sleep(333);
                        }
                        catch { }
                    }
                }
            }
            catch (Exception)
            {
                //__ignore__
            }
        }
        #endregion
    }
}
