namespace ZennoRia.UTObjects.CalBlock.UI
{
	/// <summary>
	/// Marks a control that places and sizes itself.
	/// </summary>
	public interface INoAutoLayout
	{
	}
}
