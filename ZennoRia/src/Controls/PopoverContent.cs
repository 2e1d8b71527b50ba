using System.Drawing;
using System.Windows.Forms;

namespace ZennoRia
{
	/// <summary>
	/// What a Popover shows; derived controls say how big the popover is and can close it.
	/// </summary>
	public class PopoverContent : UserControl
	{
		/// <summary>
		/// The control the popover opens from (a probe panel), set when it is shown.
		/// </summary>
		protected internal Control _Parent;

		/// <summary>
		/// The popover showing this content, null while none does.
		/// </summary>
		public Popover Popover { get; internal set; }

		/// <summary>
		/// The drop-down showing this content, or null.
		/// </summary>
		private ToolStripDropDown HostDropDown
		{
			get
			{
				Control host = Parent;
				while (host != null && !(host is ToolStripDropDown))
					host = host.Parent;
				return host as ToolStripDropDown;
			}
		}

		/// <summary>
		/// Keeps the popup open while the content edits in place (a rename box), until
		/// ResumeBoundsCheck.
		/// </summary>
		protected void SuspendBoundsCheck()
		{
			if (HostDropDown is SYTAREX.UI.Popups.Popup popup)
				popup.KeepOpen = true;
		}

		protected void ResumeBoundsCheck()
		{
			if (HostDropDown is SYTAREX.UI.Popups.Popup popup)
				popup.KeepOpen = false;
		}

		/// <summary>
		/// Changes the content's height, and the drop-down showing it with it.
		/// </summary>
		public void SetHeight(int height)
		{
			Height = height;
			ToolStripDropDown host = HostDropDown;
			if (host is SYTAREX.UI.Popups.Popup popup)
				popup.ResizeContents(Size);
			else if (host is ToolStripDropDown dropDown)
				dropDown.Height = height;
		}

		public virtual Size GetPopupSize(Popover Parent)
		{
			return Size;
		}

		/// <summary>
		/// Closes the drop-down this content is shown in (a Popover, or the Popup a probe panel
		/// opens).
		/// </summary>
		public void ClosePopover()
		{
			HostDropDown?.Close();
		}
	}
}
