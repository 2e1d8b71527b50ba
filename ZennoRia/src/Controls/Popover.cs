using System.Drawing;
using System.Windows.Forms;

namespace ZennoRia
{
	/// <summary>
	/// A drop-down that shows a PopoverContent below a control, at the size the content asks
	/// for.
	/// </summary>
	public class Popover : ToolStripDropDown
	{
		private readonly ToolStripControlHost _host;

		public PopoverContent Content { get; }

		public Popover(PopoverContent content)
		{
			Content = content;
			content.Popover = this;
			_host = new ToolStripControlHost(content)
			{
				AutoSize = false,
				Margin = Padding.Empty,
				Padding = Padding.Empty
			};
			Padding = Padding.Empty;
			AutoSize = false;
			Items.Add(_host);
		}

		/// <summary>
		/// Opens under the owner control, which the content then knows as its parent.
		/// </summary>
		public void ShowBelow(Control owner)
		{
			Content._Parent = owner;
			Size size = Content.GetPopupSize(this);
			_host.Size = size;
			Size = size;
			Show(owner, new Point(0, owner.Height));
		}
	}
}
