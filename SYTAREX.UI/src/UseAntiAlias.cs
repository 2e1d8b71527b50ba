using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace SYTAREX.UI
{
    /// <summary>
    /// Turns anti-aliasing on for a using block and puts the previous smoothing mode back at its
    /// end.
    /// </summary>
    public sealed class UseAntiAlias : IDisposable
    {
        private readonly Graphics _graphics;
        private readonly SmoothingMode _previous;

        public UseAntiAlias(Graphics graphics)
        {
            _graphics = graphics;
            _previous = graphics.SmoothingMode;
            graphics.SmoothingMode = SmoothingMode.AntiAlias;
        }

        public void Dispose()
        {
            _graphics.SmoothingMode = _previous;
        }
    }
}
