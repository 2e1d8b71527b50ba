namespace SYTAREX.UI
{
    /// <summary>
    /// The start-up picture shown while the program loads. Dialogs that must be seen (such as an
    /// update offer) hide it first; this program shows none, so there is nothing to hide.
    /// </summary>
    public static class SplashScreen
    {
        public static void HideSplash()
        {
        }
    }
}
