namespace ObbeRa.Common
{
	/// <summary>
	/// Extension methods on any object.
	/// </summary>
	public static class ObjectExtensions
	{
		/// <summary>
		/// The object's text, "" for null (same as cString.Normalize).
		/// </summary>
		public static string  Normalized( this object obj )  { return cString.Normalize( obj ); }
	}
}
