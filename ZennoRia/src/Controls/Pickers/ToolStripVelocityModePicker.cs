using System.Drawing;
using System.Windows.Forms;

using MiraRa;
using SYTAREX.UI.Services;

namespace ZennoRia
{
	/// <summary>
	/// Picks the sound mode a beamset's beams are traced in: shear, compression, both, or the
	/// custom paths. Both and Custom are offered only where ShowBoth / ShowCustom say so. Bound
	/// through ObjectBinder (Value); a pick the user makes raises BoundPropertyChanged.
	/// </summary>
	public class ToolStripVelocityModePicker : ToolStripDropDownButton, IObjectBinderColumn, IObjectBinderChangeNotification
	{
		private VelocityModes _velocityMode;
		private readonly ToolStripMenuItem _itemBoth;
		private readonly ToolStripMenuItem _itemCustom;

		public event SimpleEventHandler BoundPropertyChanged;

		public ToolStripVelocityModePicker()
		{
			AddMode(VelocityModes.Shear, "Shear", Properties.Resources.VelocityShear);
			AddMode(VelocityModes.Compression, "Compression", Properties.Resources.VelocityCompression);
			_itemBoth = AddMode(VelocityModes.Both, "Shear and Compression", Properties.Resources.VelocityBoth);
			_itemCustom = AddMode(VelocityModes.Custom, "Custom", Properties.Resources.VelocityCustom);
			VelocityMode = VelocityModes.Shear;
		}

		private ToolStripMenuItem AddMode(VelocityModes mode, string caption, Image image)
		{
			var item = new ToolStripMenuItem(StaticLocalization.GetLocalizedString(caption), image) { Tag = mode };
			item.Click += (o, e) =>
			{
				VelocityMode = mode;
				BoundPropertyChanged?.Invoke(this);
			};
			DropDownItems.Add(item);
			return item;
		}

		public bool ShowBoth
		{
			get { return _itemBoth.Available; }
			set { _itemBoth.Available = value; }
		}

		public bool ShowCustom
		{
			get { return _itemCustom.Available; }
			set { _itemCustom.Available = value; }
		}

		/// <summary>
		/// The picked mode; setting it from code does not raise BoundPropertyChanged.
		/// </summary>
		public VelocityModes VelocityMode
		{
			get { return _velocityMode; }
			set
			{
				_velocityMode = value;
				foreach (ToolStripMenuItem item in DropDownItems)
				{
					item.Checked = (VelocityModes)item.Tag == value;
					if (item.Checked)
					{
						Image = item.Image;
						Text = ToolTipText = item.Text;
					}
				}
			}
		}

		public object Value
		{
			get { return VelocityMode; }
			set { if (value is VelocityModes mode) VelocityMode = mode; }
		}
	}
}
