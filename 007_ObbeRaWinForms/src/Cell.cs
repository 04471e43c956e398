/*
 * A mutable row and column coordinate with value equality: two cells are equal when Row and Column
 * both match, and two null references also compare equal.
 */
namespace ObbeRa.WinForms
{
	/// <summary>
	/// Identifies a cell in a matrix.
	/// </summary>
	public class Cell
	{
		public int      Row;
    	public int      Column;
                
		/// <summary>
		/// Copy constructor; don't ever remove it.
		/// </summary>
		public Cell( Cell  objCopy )
		{
			Row      = objCopy.Row;
			Column   = objCopy.Column;
		}
		public Cell( int  r, int  c )
		{
			Row      = r;
			Column   = c;
		}


		public static bool  operator == ( Cell x, Cell y )
		{
			// Casting to object compares references, so these null checks don't call back into
			// this operator.
			if ( (object) y == null )
				return (object) x == null;
			else if ( (object) x == null )
				return false;
			else 
				return ( x.Row == y.Row && x.Column == y.Column );
		}
		public static bool  operator != ( Cell x, Cell y )
		{
			return ! ( x == y );
		}
		public override bool  Equals( object obj )
		{
			return obj is Cell && this == (Cell) obj;
		}
		public override int  GetHashCode ()
		{
			// Shifting Column by 16 bits keeps swapped cells apart: (1,2) gives 1^131072=131073,
			// while (2,1) gives 2^65536=65538.
			return Row ^ ( Column << 16 );
		}
	}
}
