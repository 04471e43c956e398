namespace ObbeRa.Common
{
	/// <summary>
	/// Bit-flag helpers.
	/// </summary>
	public static class Flag
	{
		/// <summary>
		/// True when all the flag bits are set in the value.
		/// </summary>
		public static bool  Test( uint iValue, uint iFlag )  { return ( iValue & iFlag ) == iFlag; }
		public static bool  Test( int iValue, int iFlag )  { return ( iValue & iFlag ) == iFlag; }

		/// <summary>
		/// The value with the flag bits removed.
		/// </summary>
		public static uint  Clear( uint iValue, uint iFlag )  { return iValue & ~iFlag; }
	}
}
