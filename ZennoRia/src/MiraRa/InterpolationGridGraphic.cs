using System;
using System.Drawing;
using MiraRa.Utilities;

namespace MiraRa
{
    /// <summary>
    /// An interpolation grid drawn as a picture over the grid's bounds, each pixel coloured from
    /// the value there. Saturating maps the grid's values onto 0..1 before colouring; without
    /// includeBackside pixels outside the grid's border stay transparent. The picture is built
    /// again by ImageChanged (after a palette change).
    /// </summary>
    public class InterpolationGridGraphic : esgImage2
    {
        private readonly InterpolationGrid _grid;
        private readonly Func<double, Color> _valueToColor;
        private readonly int _backWidth, _backHeight;
        private readonly bool _saturating, _includeBackside;

        public InterpolationGridGraphic(InterpolationGrid grid, Func<double, Color> valueToColor, int backWidth, int backHeight, bool saturating, bool includeBackside)
        {
            _grid = grid;
            _valueToColor = valueToColor;
            _backWidth = backWidth;
            _backHeight = backHeight;
            _saturating = saturating;
            _includeBackside = includeBackside;

            var bounds = grid.Bounds;
            double centerY = bounds.Ymin + bounds.Height / 2;
            Start = new esgPoint(bounds.Xmin, centerY);
            End = new esgPoint(bounds.Xmax, centerY);
            _Height = bounds.Height;
            ImageChanged();
        }

        /// <summary>
        /// A copy on the same grid, colours and placement; the picture is shared until either is
        /// rebuilt.
        /// </summary>
        public InterpolationGridGraphic(InterpolationGridGraphic source)
        {
            _grid = source._grid;
            _valueToColor = source._valueToColor;
            _backWidth = source._backWidth;
            _backHeight = source._backHeight;
            _saturating = source._saturating;
            _includeBackside = source._includeBackside;
            Copy(source);
        }

        /// <summary>
        /// Builds the picture again from the grid's current values and the colour function.
        /// </summary>
        public void ImageChanged()
        {
            bool useBorder = !_includeBackside;
            Image.Image = _saturating
                ? _grid.BuildImage0To1Range(_backWidth, _backHeight, _valueToColor, out _, useBorder)
                : _grid.BuildImage(_backWidth, _backHeight, _valueToColor, out _, useBorder);
            Invalidate();
        }

        /// <summary>
        /// Places the picture, whose grid is in the wedge's back-bottom coordinates, in the
        /// drawing.
        /// </summary>
        public void SetBackBottomTransform(Matrix2 backBottomTransform)
        {
            Transform(backBottomTransform);
        }
    }
}
