/*
 * Keeps Windows Forms windows on a visible screen and positions them against screens, forms and
 * controls. A screen is found by testing a window's top-left corner, then its center, then its
 * bottom-right corner. FitFormToScreen pulls a normal-state window into that screen's working
 * area, shrinking it only when it is larger than the area. MakeFormVisible, VerifyScreenBounds and
 * CenterFormOnForm chain these steps, while the docking and centering helpers set positions
 * directly.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SYTAREX.Services
{
    public static class sytarexScreen
    {
        public static void MakeFormVisible(Form form)
        {
            // Restoring comes first because FitFormToScreen skips any window that is not in Normal
            // state.
            if (form.WindowState == FormWindowState.Minimized)
                form.WindowState = FormWindowState.Normal;

            form.BringToFront();
            VerifyScreenBounds(form);
            form.Activate();
        }

        public static void VerifyScreenBounds(Form form)
        {
            Screen formScreen = GetFormScreen(form);
            // A window that lies on no screen at all is pulled onto the primary screen.
            if (formScreen == null)
                formScreen = Screen.PrimaryScreen;

            FitFormToScreen(formScreen, form);
        }

        /// <summary>
        /// Returns null when none of the three points lies on a screen, e.g. for a window placed
        /// entirely off every screen.
        /// </summary>
        public static Screen GetFormScreen(Form form)
        {
            // If top left corner is on any screen
            foreach (Screen scrn in Screen.AllScreens)
            {
                if (scrn.Bounds.Contains(form.Location))
                    return scrn;
            }

            // If center is on any screen
            Point formCenter = new Point(form.Left + form.Width / 2, form.Top + form.Height / 2);
            foreach (Screen scrn in Screen.AllScreens)
            {
                if (scrn.Bounds.Contains(formCenter))
                    return scrn;
            }

            // If bottom right corner is on any screen
            Point formCorner = new Point(form.Right, form.Bottom);
            foreach (Screen scrn in Screen.AllScreens)
            {
                if (scrn.Bounds.Contains(formCorner))
                    return scrn;
            }

            return null;
        }

        /// <summary>
        /// Uses the same three-point test as GetFormScreen, but control coordinates are relative to
        /// the parent, so each point goes through Parent.PointToScreen; the control must have a
        /// parent.
        /// </summary>
        public static Screen GetControlScreen(Control control)
        {
            // If top left corner is on any screen
            Point top = control.Parent.PointToScreen(control.Location);
            foreach (Screen scrn in Screen.AllScreens)
            {
                if (scrn.Bounds.Contains(top))
                    return scrn;
            }

            // If center is on any screen
            Point formCenter = control.Parent.PointToScreen(new Point(control.Left + control.Width / 2, control.Top + control.Height / 2));
            foreach (Screen scrn in Screen.AllScreens)
            {
                if (scrn.Bounds.Contains(formCenter))
                    return scrn;
            }

            // If bottom right corner is on any screen
            Point formCorner = control.Parent.PointToScreen(new Point(control.Right, control.Bottom));
            foreach (Screen scrn in Screen.AllScreens)
            {
                if (scrn.Bounds.Contains(formCorner))
                    return scrn;
            }

            return null;
        }

        // Verifies that a form is fully contained within the given screen
        public static void FitFormToScreen(Screen screen, Form form)
        {
            if (form.WindowState != FormWindowState.Normal)
                return;

            // Skip this check if the form is pre-sized to fit on the primary screen
            // Occam's Razor - if it doesn't need adjustment, then don't do it
            if (screen.WorkingArea.Contains(form.Bounds))
                return;

            // Top and left are clamped first, so the right and bottom checks below start from
            // edges already inside the area.
            if (form.Top < screen.WorkingArea.Top)
                form.Top = screen.WorkingArea.Top;
            if (form.Left < screen.WorkingArea.Left)
                form.Left = screen.WorkingArea.Left;

            if (form.Right > screen.WorkingArea.Right)
            {
                // Example with an area from 0 to 1920: Left 1500 and Width 600 give Right 2100, so
                // the form shifts left by 180 to 1320. Width 2000 at Left 0 instead becomes 1920
                // wide.
                if (form.Width > screen.WorkingArea.Width)
                    form.Width = screen.WorkingArea.Right - form.Left;
                else
                    form.Left -= form.Right - screen.WorkingArea.Right;
            }
            if (form.Bottom > screen.WorkingArea.Bottom)
            {
                // The same rule applies vertically: a taller window is cut to end at the area's
                // bottom, and a shorter one is moved up.
                if (form.Height > screen.WorkingArea.Height)
                    form.Height = screen.WorkingArea.Bottom - form.Top;
                else
                    form.Top -= form.Bottom - screen.WorkingArea.Bottom;
            }
        }

        public static void MoveToDebugScreen(Form form)
        {
        }

        public static void CenterFormOnScreen(Form form, Screen screen)
        {
            // Integer division applies: an area width of 1920 and a form width of 801 give Left
            // 960 - 400 = 560.
            form.Location = new Point(screen.WorkingArea.Left + screen.WorkingArea.Width / 2 - form.Width / 2,
                                         screen.WorkingArea.Top + screen.WorkingArea.Height / 2 - form.Height / 2);
        }

        public static void CenterFormOnForm(Form form, Control centerOn)
        {
            // A Form's Left and Top are already screen coordinates, while a child control's are
            // relative to its parent and need PointToScreen.
            if (centerOn is Form)
            {
                form.Location = new Point(centerOn.Left + centerOn.Width / 2 - form.Width / 2,
                                             centerOn.Top + centerOn.Height / 2 - form.Height / 2);
            }
            else
            {
                Point topLeft;
                if (centerOn.Parent != null)
                    topLeft = centerOn.Parent.PointToScreen(centerOn.Location);
                else
                    topLeft = centerOn.PointToScreen(centerOn.Location);

                form.Location = new Point(topLeft.X + centerOn.Width / 2 - form.Width / 2,
                                             topLeft.Y + centerOn.Height / 2 - form.Height / 2);
            }

            // After centering, the window is pulled back inside the screen it lands on, so
            // centering on a window near an edge can leave it off-center.
            FitFormToScreen(GetFormScreen(form), form);
        }

        public static Screen SecondaryScreen
        {
            get
            {
                foreach (Screen s in Screen.AllScreens)
                {
                    // Returns the first non-primary screen in AllScreens order, or the primary
                    // screen when no other is listed.
                    if (s != Screen.PrimaryScreen)
                        return s;
                }

                return Screen.PrimaryScreen;
            }
        }

        public static int MinScreenHeight()
        {
            // Any real screen replaces this starting value, which is returned unchanged only when
            // no screens are listed.
            int minWorkAreaHeight = 999999999;

            foreach (Screen screen in Screen.AllScreens)
            {
                if (screen.WorkingArea.Height < minWorkAreaHeight)
                    minWorkAreaHeight = screen.WorkingArea.Height;
            }

            return minWorkAreaHeight;
        }

        /// <summary>
        /// Without a screen argument, the screen holding the window's center is used. The window
        /// keeps its width and is stretched to the full working-area height at the left edge.
        /// </summary>
        public static void DockWindowLeft(Form form, Screen screen = null)
        {
            if (screen == null)
            {
                Point formCenter = new Point(form.Left + form.Width / 2, form.Top + form.Height / 2);
                foreach (Screen scrn in Screen.AllScreens)
                {
                    if (scrn.Bounds.Contains(formCenter))
                    {
                        screen = scrn;
                        break;
                    }
                }
            }

            form.Left = screen.WorkingArea.Left;
            form.Top = screen.WorkingArea.Top;
            form.Height = screen.WorkingArea.Height;
        }

        public static void DockWindowRight(Form form, Screen screen = null)
        {
            if (screen == null)
            {
                Point formCenter = new Point(form.Left + form.Width / 2, form.Top + form.Height / 2);
                foreach (Screen scrn in Screen.AllScreens)
                {
                    if (scrn.Bounds.Contains(formCenter))
                    {
                        screen = scrn;
                        break;
                    }
                }
            }

            // The window's right edge meets the area's right edge: an area Right of 1920 and a
            // Width of 400 give Left 1520.
            form.Left = screen.WorkingArea.Right - form.Width;
            form.Top = screen.WorkingArea.Top;
            form.Height = screen.WorkingArea.Height;
        }
    }
}
