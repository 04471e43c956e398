using System;
using System.Drawing;
using ObbeRa.Draw;

namespace ObbeRa.DrawControls
{
	/// <summary>
	/// Lets an object supply a smaller drawable that stands for it.
	/// </summary>
	public interface IThumbnail
	{
		Draw.Object Thumbnail { get; }
	}

	/// <remarks>
	/// This should be implemented by FormatText meths that don't use this data, to make their API match
	/// their derived class.
	/// </remarks>
	public interface IVarTextFormatter
	{
		string FormatText(Graphics g, Rectangle rDraw, object objToFormat);

		string FormatText(object objToFormat);

		void BeginSync();

		void EndSync();
	}
}
