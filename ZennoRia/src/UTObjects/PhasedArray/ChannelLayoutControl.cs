using System.Drawing;
using System.Windows.Forms;

using ZennoRia.UTObjects.Base3D;

namespace ZennoRia.UTObjects.PhasedArray
{
	/// <summary>
	/// Names the transducer face whose channels a dual probe's left or right side uses.
	/// </summary>
	public class ChannelLayoutControl : UserControl
	{
		private ITransducerFace3D _face;
		private Label lblFace;

		public ChannelLayoutControl()
		{
			lblFace = new Label() { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
			Controls.Add(lblFace);
			Size = new Size(225, 75);
		}

		public ITransducerFace3D Face
		{
			get { return _face; }
			set
			{
				_face = value;
				lblFace.Text = _face?.TransducerFaceIdentifier ?? "";
			}
		}
	}
}
