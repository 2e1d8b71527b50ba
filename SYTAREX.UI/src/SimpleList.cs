/*
 * A GraphiteTree preset to select whole rows and hide root lines.
 */
using System.Windows.Forms;
using SYTAREX.UI.Graphite;

namespace SYTAREX.UI
{
	public class SimpleList : GraphiteTree
	{
		public SimpleList()
		{
			this.FullRowSelect = true;
			this.ShowRootLines = false;
		}
	}
}
