using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace ObbeRa.Common
{
	/// <summary>
	/// Conversions and stream helpers. Conversions never throw: what does not convert gives 0,
	/// false, Guid.Empty or DateTime.MinValue.
	/// </summary>
	public static class Utility
	{
		#region Objects
		/// <summary>
		/// Disposes the object when it is disposable; null and anything else are ignored.
		/// </summary>
		public static void  Dispose( object obj )
		{
			IDisposable  objDisposable = obj as IDisposable;
			if ( objDisposable != null )
				objDisposable.Dispose();
		}

		public static bool  IsEven( int i )  { return ( i % 2 ) == 0; }
		#endregion

		#region Conversions
		/// <summary>
		/// True for "1", "true", "yes", "y", "on" and "-1", in any case.
		/// </summary>
		public static bool  IsTrue( string str )
		{
			switch ( cString.Normalize( str ).Trim().ToLowerInvariant() )
			{
				case "1":
				case "-1":
				case "true":
				case "yes":
				case "y":
				case "on":
					return true;
			}
			return false;
		}

		public static bool  ToBool( object obj )
		{
			if ( obj is bool )
				return (bool)obj;

			return IsTrue( cString.Normalize( obj ) );
		}

		private static string  Text( object obj )  { return cString.Normalize( obj ).Trim(); }

		public static byte  ToByte( object obj )  { byte  n;  return byte.TryParse( Text( obj ), NumberStyles.Integer, CultureInfo.InvariantCulture, out n ) ? n : (byte)0; }
		public static short  ToShort( object obj )  { short  n;  return short.TryParse( Text( obj ), NumberStyles.Integer, CultureInfo.InvariantCulture, out n ) ? n : (short)0; }
		public static ushort  ToUShort( object obj )  { ushort  n;  return ushort.TryParse( Text( obj ), NumberStyles.Integer, CultureInfo.InvariantCulture, out n ) ? n : (ushort)0; }
		public static int  ToInt( object obj )  { return ToInt( cString.Normalize( obj ), 0 ); }

		/// <summary>
		/// iDefault when the text is not a whole number.
		/// </summary>
		public static int  ToInt( string str, int iDefault )
		{
			int  n;
			return int.TryParse( cString.Normalize( str ).Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out n ) ? n : iDefault;
		}

		public static uint  ToUint( object obj )  { uint  n;  return uint.TryParse( Text( obj ), NumberStyles.Integer, CultureInfo.InvariantCulture, out n ) ? n : 0; }
		public static long  ToLong( object obj )  { long  n;  return long.TryParse( Text( obj ), NumberStyles.Integer, CultureInfo.InvariantCulture, out n ) ? n : 0; }
		public static ulong  ToULong( object obj )  { ulong  n;  return ulong.TryParse( Text( obj ), NumberStyles.Integer, CultureInfo.InvariantCulture, out n ) ? n : 0; }
		public static float  ToFloat( object obj )  { float  n;  return float.TryParse( Text( obj ), NumberStyles.Float, CultureInfo.InvariantCulture, out n ) ? n : 0; }
		public static double  ToDouble( object obj )  { double  n;  return double.TryParse( Text( obj ), NumberStyles.Float, CultureInfo.InvariantCulture, out n ) ? n : 0; }
		public static decimal  ToDecimal( object obj )  { decimal  n;  return decimal.TryParse( Text( obj ), NumberStyles.Number, CultureInfo.InvariantCulture, out n ) ? n : 0; }

		/// <summary>
		/// Currency text (symbol, thousands separators, brackets for negative) to a decimal.
		/// </summary>
		public static decimal  ToCurrency( string str )
		{
			decimal  n;
			string  strValue = Text( str ).Replace( "$", "" );
			return decimal.TryParse( strValue, NumberStyles.Currency, CultureInfo.InvariantCulture, out n ) ? n : 0;
		}

		public static DateTime  ToDateTime( object obj )
		{
			if ( obj is DateTime )
				return (DateTime)obj;

			DateTime  dt;
			string  str = Text( obj );
			if ( DateTime.TryParse( str, CultureInfo.CurrentCulture, DateTimeStyles.None, out dt ) )
				return dt;
			return DateTime.TryParse( str, CultureInfo.InvariantCulture, DateTimeStyles.None, out dt ) ? dt : DateTime.MinValue;
		}

		public static Guid  ToGuid( string str )
		{
			Guid  id;
			return Guid.TryParse( Text( str ), out id ) ? id : Guid.Empty;
		}
		#endregion

		#region Streams
		/// <summary>
		/// Copies the rest of a stream into a new MemoryStream positioned at its start.
		/// </summary>
		public static MemoryStream  StreamToStream( Stream objStream )
		{
			MemoryStream  objMemory = new MemoryStream();
			objStream.CopyTo( objMemory );
			objMemory.Position = 0;
			return objMemory;
		}

		/// <summary>
		/// Reads the rest of a stream as text.
		/// </summary>
		public static string  StreamToString( Stream objStream )
		{
			StreamReader  objReader = new StreamReader( objStream );
			return objReader.ReadToEnd();
		}

		/// <summary>
		/// The text as a readable UTF-8 stream.
		/// </summary>
		public static Stream  StringToStream( string str )
		{
			return new MemoryStream( Encoding.UTF8.GetBytes( cString.Normalize( str ) ) );
		}
		#endregion
	}
}
