using System.Windows.Forms;

using SYTAREX.UI.Graphite;

namespace ZennoRia.Controls
{
	/// <summary>
	/// A spin slider whose value can be locked to the one the model works out (for example a
	/// block thickness that follows the piece). The lock is toggled from the context menu.
	/// </summary>
	public class SpinSliderLock : SpinSlider
	{
		private bool _isLocked;
		private readonly ContextMenuStrip _menu = new ContextMenuStrip();
		private readonly ToolStripMenuItem _itemLocked;

		public event SimpleEventHandler LockStateChanged;

		public SpinSliderLock()
		{
			_itemLocked = new ToolStripMenuItem("Automatic", null, (o, e) =>
			{
				IsLocked = !IsLocked;
				LockStateChanged?.Invoke(this);
			});
			_menu.Items.Add(_itemLocked);
			_menu.Opening += (o, e) => _itemLocked.Checked = _isLocked;
			ContextMenuStrip = _menu;
		}

		/// <summary>
		/// Set from code, the lock does not raise LockStateChanged.
		/// </summary>
		public bool IsLocked
		{
			get { return _isLocked; }
			set { _isLocked = value; Invalidate(); }
		}
	}
}
