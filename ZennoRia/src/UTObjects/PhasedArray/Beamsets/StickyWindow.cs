using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZennoRia.UTObjects.PhasedArray.Beamsets
{
	/// <summary>
	/// A small tool window that keeps to the right edge of its owner form and moves with it.
	/// </summary>
	public class StickyWindow : Form
	{
		private readonly Form _owner;

		private StickyWindow(Form owner, Control content)
		{
			_owner = owner;
			Owner = owner;
			FormBorderStyle = FormBorderStyle.None;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			ClientSize = content.Size;
			content.Dock = DockStyle.Fill;
			Controls.Add(content);
			owner.Move += (o, e) => StickToOwner();
			owner.Resize += (o, e) => StickToOwner();
			owner.VisibleChanged += (o, e) => { if (!owner.Visible) Hide(); };
			StickToOwner();
		}

		/// <summary>
		/// Makes a window for the content that follows the owner; it starts hidden.
		/// </summary>
		public static StickyWindow TransparentMove(Form owner, Control content)
		{
			return new StickyWindow(owner, content);
		}

		private void StickToOwner()
		{
			Location = new Point(_owner.Right, _owner.Top);
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			if (Visible)
				StickToOwner();
		}
	}
}
