/*
 * Base for one region of a weld bevel cross-section, holding its name, prefix, side flag,
 * asymmetry flag and two corner points from which its size is measured. Subclasses supply the
 * colour, the parameter UI and, when the region is paired with a mirror region, OtherSide.
 */
using MiraRa;
using System.Drawing;
using System.Windows.Forms;

namespace ZennoRia.UTObjects.Weld.Regions
{
    public abstract class WeldBevelRegion
    {
        protected bool _asymmetric;
        protected string _name;
        protected string _prefix;
        protected bool _isRightSide;
        private esgPoint _pointBottom;
        private esgPoint _pointTop;
        public abstract void CopyValuesToOtherSide();
        public bool IsLeftSide => !_isRightSide;
        public bool IsRightSide => _isRightSide;
        public bool Asymmetric
        {
            get => _asymmetric;
            set => _asymmetric = value;
        }

        public string Name
        {
            get => _name;
            set => _name = value;
        }

        public string Prefix
        {
            get => _prefix;
            set => _prefix = value;
        }

        public esgPoint PointBottom
        {
            get => _pointBottom;
            set => _pointBottom = value;
        }

        public esgPoint PointTop
        {
            get => _pointTop;
            set => _pointTop = value;
        }

        public abstract WeldBevelRegionParams GetParamUI();

        public abstract Color GetColor();

        public virtual WeldBevelRegion OtherSide => null;
        /// <summary>
        /// True only for subclasses that override OtherSide with a non-null region.
        /// </summary>
        public bool AsymmetricAllowed => OtherSide != null;
        /// <summary>
        /// These are absolute differences, so point order does not matter: a top Y of 3 and a
        /// bottom Y of 8 give a height of 5.
        /// </summary>
        public double CalculatedHeight => System.Math.Abs(_pointTop.Y - _pointBottom.Y);
        public double CalculatedWidth => System.Math.Abs(_pointTop.X - _pointBottom.X);

    }
}
