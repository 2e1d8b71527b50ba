using System.Windows.Forms;

using MiraRa;
using SYTAREX.UI.Services;

namespace ZennoRia
{
	/// <summary>
	/// Picks where a beamset's beams are cropped: after a number of skips, at a distance or
	/// time from the transducer or the wedge, at a depth, or where the signal drops. Bound
	/// through ObjectBinder (Value); a pick the user makes raises BoundPropertyChanged.
	/// </summary>
	public class ToolStripCropPicker : ToolStripDropDownButton, IObjectBinderColumn, IObjectBinderChangeNotification
	{
		private BeamCropTypes _cropMode;

		public event SimpleEventHandler BoundPropertyChanged;

		public ToolStripCropPicker()
		{
			AddCropType(BeamCropTypes.Skips, "Skips");
			AddCropType(BeamCropTypes.Distance, "Distance from Transducer");
			AddCropType(BeamCropTypes.DistanceFromWedge, "Distance from Wedge");
			AddCropType(BeamCropTypes.DepthDistanceFromWedge, "Depth from Wedge");
			AddCropType(BeamCropTypes.Time, "Time from Transducer");
			AddCropType(BeamCropTypes.TimeFromWedge, "Time from Wedge");
			AddCropType(BeamCropTypes.Signal, "Signal");
			Image = Properties.Resources.CropOn;
		}

		private void AddCropType(BeamCropTypes cropType, string caption)
		{
			var item = new ToolStripMenuItem(StaticLocalization.GetLocalizedString(caption)) { Tag = cropType };
			item.Click += (o, e) =>
			{
				CropMode = cropType;
				BoundPropertyChanged?.Invoke(this);
			};
			DropDownItems.Add(item);
		}

		/// <summary>
		/// The picked crop type; setting it from code does not raise BoundPropertyChanged.
		/// </summary>
		public BeamCropTypes CropMode
		{
			get { return _cropMode; }
			set
			{
				_cropMode = value;
				foreach (ToolStripMenuItem item in DropDownItems)
				{
					item.Checked = (BeamCropTypes)item.Tag == value;
					if (item.Checked)
						Text = ToolTipText = item.Text;
				}
			}
		}

		public object Value
		{
			get { return CropMode; }
			set { if (value is BeamCropTypes cropType) CropMode = cropType; }
		}
	}
}
