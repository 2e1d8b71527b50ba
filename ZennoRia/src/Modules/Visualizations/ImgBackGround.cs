using MiraRa;
using MiraRa.Utilities;

namespace ZennoRia.Modules.Visualizations
{
	/// <summary>
	/// The piece's outline with a value grid over it: the pressure map's values folded back into
	/// the piece.
	/// </summary>
	public class ImgBackGround
	{
		public esgRectangle BoundingRectangle;
		public esgPolygon Border;
		public InterpolationGrid grid0;
	}
}
