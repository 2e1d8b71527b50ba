namespace ZennoRia
{
    using System;
    using System.Drawing;
    using System.Text;
    using System.Windows.Forms;

    using MiraRa;

    using SYTAREX.Services;
    using SYTAREX.UI;
    using SYTAREX.UI.Services;

    using MathUtils;

    using ZennoRia.PA;

    /// <summary>
    /// Contains static methods that may be widely useful. Particularly used to create and append
    /// CAD diagram dimensions.
    /// </summary>
    public static class Common
    {
        /// <summary>
        /// This is the default text scale for every dimension added through the helpers below.
        /// </summary>
        public const float SCALE_DIMENSTION = 0.8F;

        public static bool IsInteger(string text)
        {
            int parsedValue;
            // The parse uses the current culture, and the parsed value is thrown away. Only
            // whether the text parses matters.
            return int.TryParse(text, out parsedValue);
        }

        public static bool IsDouble(string text)
        {
            double parsedValue;
            // This is culture dependent, like IsInteger. A decimal comma or point is accepted
            // according to the current culture.
            return double.TryParse(text, out parsedValue);
        }

        /// <summary>
        /// Formats a measurement given in millimetres for display in the enabled units.
        /// </summary>
        /// <param name="Value">The value in millimetres.</param>
        /// <returns>The formatted <paramref name="Value"/>.</returns>
        public static string FormatMeasurement(float Value)
        {
            return FormatMeasurement((double)Value);
        }

        public static string FormatMeasurement(double Value)
        {
            // This suffix is appended to both format patterns, so it controls any extra decimal
            // places shown in both units.
            string extraDecimalPointString = StaticLocalization.ExtraDecimalPointStringHash;

            StringBuilder builder = new StringBuilder();

            // Millimetres and inches can both be enabled. If so, the text becomes two lines. If
            // neither is enabled, the result is an empty string.
            if (Controller.Options.UnitMM)
                builder.Append(Value.ToString("0.00" + extraDecimalPointString + " mm"));
            if (Controller.Options.UnitInch)
            {
                // The line break is added only when millimetres were already written, so inch-only
                // output has no leading blank line.
                if (builder.Length > 0)
                    builder.Append("\r\n");
                // 25.4 mm per inch, shown to 3 places. For example, 50.8 mm becomes 2.000".
                builder.Append(((Value / 25.4).ToString("0.000" + extraDecimalPointString)) + "\"");
            }

            return builder.ToString();
        }

        /// <summary>
        /// Gets the full local file specification of the catalog database.
        /// </summary>
        /// <returns>The full local file specification of the catalog database.</returns>
        public static string CatalogFileSpec()
        {
            // This is built from the executable's folder, not the working directory, so the file
            // must sit beside the program. It relies on ExtractPath returning the path with its
            // trailing separator.
            return sytarexFileSpec.ExtractPath(sytarexRegistry.ExecutablePath) + "Catalog.sqlite";
        }
        
        /// <summary>
        /// Gets the full local file specification of the high temperature catalog database.
        /// </summary>
        /// <returns>The full local file specification of the high temperature catalog database.</returns>
        public static string HighTempCatalogFileSpec()
        {
            return sytarexFileSpec.ExtractPath(sytarexRegistry.ExecutablePath) + "HighTempData.sqlite";
        }

        public static string HighTempSolutionsFolder()
        {
            // The trailing backslash lets callers append a file name directly.
            return sytarexFileSpec.ExtractPath(sytarexRegistry.ExecutablePath) + @"HighTempSolutions\";
        }

        public static void AlignControl(Control theControl, Control Relative)
        {
            // The 8 is a gap in pixels from the right edge of Relative. Only Left is changed; the
            // vertical position and size stay as they are.
            theControl.Left = Relative.Right + 8;
        }

        /// <summary>
        /// Adds a right angle dimenstion for a rectangle.
        /// </summary>
        /// <param name="Layer">Owning layer</param>
        /// <param name="mirrored">Switches the corners with which are associated with the dimension</param>
        public static esgAngle AddAngleDimensionForRectangle(esgLayer Layer, esgRectangle rect, bool mirrored, Func<esgPoint, esgPoint> pointTransform)
        {
            // build ESGraphics dimension
            esgPoint p1 = pointTransform(rect.TopLeft);
            // The corners are transformed before choosing, so the choice reflects the drawn
            // orientation, for example when the axes are flipped.
            esgPoint p2 = pointTransform(rect.BottomLeft);
            esgPoint p3 = pointTransform(rect.TopRight);
            esgPoint p4 = pointTransform(rect.BottomRight);
            // normalX is true when the transformed left edge is still on the left.
            bool normalX = p1.X <= p3.X;
            esgPoint ctrPoint, refPoint;
            // The XOR makes each of three flips swap the chosen corner: Y order, X order and the
            // mirrored flag. Any two of them cancel out.
            if (p1.Y < p3.Y ^ normalX ^ mirrored)
            {
                ctrPoint = p4;
                refPoint = p2;
            }
            else
            {
                ctrPoint = p3;
                refPoint = p1;
            }
            // The second reference point sits on the corner's horizontal line below or above
            // refPoint, which forms the right angle being dimensioned.
            var refPoint2 = new esgPoint(refPoint.X, ctrPoint.Y);
            var angleDimension = Common.AddStandleAngleDimenstion(ctrPoint, refPoint, refPoint2,
                Common.SCALE_DIMENSTION, Layer);
            return angleDimension;
        }

        /// <summary>
        /// Adds a specified angle dimension.
        /// </summary>
        public static esgAngle AddStandleAngleDimenstion(esgPoint Origin, esgPoint RefPoint1, esgPoint RefPoint2,
            float Scale = Common.SCALE_DIMENSTION, esgLayer Layer = null)
        {
            // The constructor order is ref1, origin, ref2, so Origin is the vertex.
            var angleDimension = new esgAngle(RefPoint1, Origin, RefPoint2)
            {
                TextScale = Scale,
                Color = Controller.Options.DimensionLineColor,
                TextColor = Controller.Options.DimensionTextColor
            };
            angleDimension.BalanceHandles();
            // With a null Layer, the dimension is created but not added to any layer. The caller
            // must add it.
            Layer?.Add(angleDimension);
            return angleDimension;
        }

        public static esgAngle AddStandleAngleDimenstion(double OriginX, double OriginY,
            double RefPoint1X, double RefPoint1Y, double RefPoint2X, double RefPoint2Y,
            float Scale = Common.SCALE_DIMENSTION, esgLayer Layer = null)
        {
            return AddStandleAngleDimenstion(
                new esgPoint(OriginX, OriginY), new esgPoint(RefPoint1X, RefPoint1Y), new esgPoint(RefPoint2X, RefPoint2Y),
                Scale, Layer);
        }

        /// <summary>
        /// Adds a standard dimension offset between two point locations.
        /// </summary>
        /// <param name="Layer">The layer on which the dimension should be placed.</param>
        /// <param name="BarOffset">The magnitude is the height of the dimension bar; the sign selects the side on which it is drawn.</param>
        /// <returns>An <see cref="esgDimension"/> object.</returns>
        public static esgDimension AddStandardDimension(esgLayer Layer, double Point1X, double Point1Y, double Point2X, double Point2Y, double BarOffset = 0.0, string Text = "")
        {
            return AddStandardDimension(Layer, new esgPoint(Point1X, Point1Y), new esgPoint(Point2X, Point2Y), BarOffset, SCALE_DIMENSTION, Text);
        }

        public static esgDimension AddStandardDimension(esgLayer Layer, esgPoint Point1, esgPoint Point2, double BarOffset = 0.0, float Scale = Common.SCALE_DIMENSTION, string Text = "")
        {
            // esC requires points to be far enough apart when adding dimension
            if (Point1.Distance(Point2) < 0.001)
                return new esgDimension();

            esgDimension dimension;

            // Swapping the endpoints is how the sign of BarOffset picks the side, since BarHeight
            // takes only the magnitude. A zero offset takes the else branch.
            if (BarOffset > 0)
                dimension = new esgDimension(Point1, Point2, 0.0, SCALE_DIMENSTION, "");
            else
                dimension = new esgDimension(Point2, Point1, 0.0, SCALE_DIMENSTION, "");

            dimension.Text = Text;
            dimension.TextScale = Scale;
            dimension.BarHeight = Math.Abs(BarOffset);
            dimension.Color = Controller.Options.DimensionLineColor;
            dimension.TextColor = Controller.Options.DimensionTextColor;

            // Unlike the angle helper, Layer must not be null here.
            Layer.Add(dimension);

            return dimension;
        }

        /// <summary>
        /// Adds a specified arc dimension.
        /// </summary>
        public static esgArcDimension AddArcDimension(esgLayer layer, esgPoint centerPoint, esgPoint startPoint, esgPoint endPoint, double offset, double scale = 0.8f)
        {
            var dimension = new esgArcDimension(centerPoint, startPoint, endPoint)
            {
                HandleHeight = offset,
                Color = Controller.Options.DimensionLineColor,
                TextColor = Controller.Options.DimensionTextColor,
                TextScale = (float)scale,
                FillStyle = new SolidBrush(Color.White)
            };            

            layer.Add(dimension);

            return dimension;                
        }
        #region Math

        /// <summary>
        /// Converts a distance along a circular arc to a point on that arc.
        /// </summary>
        /// <param name="arcLength">Distance along the arc.</param>
        /// <param name="center">Center of the circle.</param>
        /// <param name="radius">Radius of the circle.</param>
        /// <returns>The point on the arc.</returns>
        public static esgPoint ConvertArcLengthToPoint(double arcLength, esgPoint center, double radius)
        {
            // This gives the angle in radians, so arcLength and radius must be in the same units.
            // A zero radius gives a non-finite angle.
            double angle = arcLength / radius;
            // Sin is used for X and Cos for Y, so the angle runs from the +Y axis towards +X. For
            // example, arcLength = πr/2 gives (center.X + r, center.Y).
            double x = radius * Math.Sin(angle) + center.X;
            double y = radius * Math.Cos(angle) + center.Y;
            return new esgPoint(x, y);
        }
        #endregion Math
    }
}
