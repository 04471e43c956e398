/*
 * Interfaces for name-based Style lookup and for left/top offsets.
 */
namespace ObbeRa.Draw
{
	public interface IStyleContainer
	{
		Style GetStyle(string strStyle);
	}

	public interface IAutoSize
	{
		int LeftOffset
		{
			get;
		}

		int TopOffset
		{
			get;
		}
	}
}
