using System.Drawing;
using System.Windows.Forms;

namespace SYTAREX.UI
{
    /// <summary>
    /// The start-up picture shown while the program loads. Dialogs that must be seen (such as an
    /// update offer) hide it first.
    /// </summary>
    public static class SplashScreen
    {
        private static Form _splash;

        public static void ShowSplash(Image image)
        {
            HideSplash();
            _splash = new Form();
            _splash.FormBorderStyle = FormBorderStyle.None;
            _splash.StartPosition = FormStartPosition.CenterScreen;
            _splash.ShowInTaskbar = false;
            _splash.TopMost = true;
            _splash.BackgroundImage = image;
            _splash.ClientSize = image.Size;
            _splash.Show();
            _splash.Update();
        }

        public static void HideSplash()
        {
            if (_splash != null)
            {
                _splash.Close();
                _splash.Dispose();
                _splash = null;
            }
        }
    }
}
