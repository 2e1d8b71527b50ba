using System.Drawing;
using System.Drawing.Imaging;

namespace ZennoRia
{
	/// <summary>
	/// The company logo of a workspace's title block and reports.
	/// </summary>
	public class WorkspaceLogo
	{
		public Image Image;

		public void FileSave(string FileSpec)
		{
			Image.Save(FileSpec, ImageFormat.Png);
		}
	}
}
