namespace ZennoRia.UTObjects.CalBlock.UI
{
	/// <summary>
	/// Marks a control that places itself, so a panel laying out its children leaves it alone.
	/// </summary>
	public interface INoAutoLayout
	{
	}
}
