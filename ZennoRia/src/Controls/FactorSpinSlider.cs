using System;
using System.Globalization;
using System.Windows.Forms;

using SYTAREX.UI.Graphite;

namespace ZennoRia.Controls
{
	/// <summary>
	/// A spin slider for a size that is either absolute or a factor of the block's thickness (T)
	/// or diameter (D). The mode and the factor are chosen from the slider's context menu; the
	/// owner works out the size from them and shows it as the value.
	/// </summary>
	public class FactorSpinSlider : SpinSlider
	{
		private FactorModes _factorMode = FactorModes.Absolute;
		private float _factor = 1;
		private readonly ContextMenuStrip _menu = new ContextMenuStrip();
		private readonly ToolStripMenuItem _itemAbsolute;
		private readonly ToolStripMenuItem _itemT;
		private readonly ToolStripMenuItem _itemD;
		private readonly ToolStripMenuItem _itemFactor;

		public FactorSpinSlider()
		{
			_itemAbsolute = new ToolStripMenuItem("Absolute", null, (o, e) => SetMode(FactorModes.Absolute));
			_itemT = new ToolStripMenuItem("Factor of T", null, (o, e) => SetMode(FactorModes.T));
			_itemD = new ToolStripMenuItem("Factor of D", null, (o, e) => SetMode(FactorModes.D));
			_itemFactor = new ToolStripMenuItem("Factor...", null, (o, e) => EditFactor());
			_menu.Items.AddRange(new ToolStripItem[] { _itemAbsolute, _itemT, _itemD, new ToolStripSeparator(), _itemFactor });
			_menu.Opening += (o, e) =>
			{
				_itemAbsolute.Checked = _factorMode == FactorModes.Absolute;
				_itemT.Checked = _factorMode == FactorModes.T;
				_itemD.Checked = _factorMode == FactorModes.D;
				_itemFactor.Enabled = _factorMode != FactorModes.Absolute;
				_itemFactor.Text = "Factor (" + _factor.ToString("0.###", CultureInfo.CurrentCulture) + ")...";
			};
			ContextMenuStrip = _menu;
		}

		public FactorModes FactorMode
		{
			get { return _factorMode; }
			set { _factorMode = value; Invalidate(); }
		}

		public float Factor
		{
			get { return _factor; }
			set { _factor = value; Invalidate(); }
		}

		private void SetMode(FactorModes mode)
		{
			if (mode == _factorMode) return;
			FactorMode = mode;
			OnChanged();
		}

		private void EditFactor()
		{
			string text = _factor.ToString(CultureInfo.CurrentCulture);
			if (ZennoRia.Misc_Forms.InputBox.ShowDialog(Text, "Factor of " + (_factorMode == FactorModes.T ? "T" : "D") + ":", ref text, "", "OK", "Cancel") != DialogResult.OK)
				return;
			if (!float.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out float factor) || factor <= 0)
			{
				MessageBox.Show(this, "\"" + text + "\" is not a positive number.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			Factor = factor;
			OnChanged();
		}
	}
}
