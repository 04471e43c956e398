/*
 * Matrix<T> is a sparse grid stored as nested dictionaries, row first, then column. IsBusy tests
 * whether one cell, an axis-aligned segment or a chain of segments touches any filled cell,
 * reading points with Y as row and X as column. hls holds hue, luminance and saturation on a
 * 0..240 scale. It is built from rgb values or a Color through Init and converted back through the
 * implicit rgb operator. Brighten and Darken scale luminance, and InBetween blends two colours by
 * luminance only.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace ObbeRa.Draw
{
	/// <summary>
	/// Summary description for Matrix.
	/// </summary>
	public class Matrix< T >
	{
		/// <summary>
		/// Rows are created lazily by Set; a missing row counts as an empty row.
		/// </summary>
		private Dictionary<int, Dictionary<int, T>> m_aRows;

		public Matrix()
		{
			m_aRows = new Dictionary<int,Dictionary<int,T>>();
		}

		public bool IsBusy( int iRow, int iColumn )
		{
			if( !m_aRows.ContainsKey( iRow ) )
			{
				return false;
			}

			return m_aRows[iRow].ContainsKey( iColumn );
		}

		/// <summary>
		/// Checks each consecutive pair of vertices as a segment. Example: (0,0),(3,0),(3,2) checks
		/// row 0 columns 0..3, then column 3 rows 0..2. One vertex checks one cell, and an empty
		/// array returns false.
		/// </summary>
		public bool IsBusy(Point[] aVertices)
		{
			int cVertices = aVertices.Length;

			if( cVertices > 1 )
			{
				for( int i=0; i<cVertices-1; i++ )
				{
					if( IsBusy(aVertices[i],aVertices[i+1]) )
					{
						return true;
					}
				}
			}
			else if( cVertices == 1 )
			{
				return IsBusy(aVertices[0].Y, aVertices[0].X);
			}

			return false;
		}

		/// <summary>
		/// Equal Y means a row scan; anything else is scanned down ptStart's column only. Both
		/// endpoints are included.
		/// </summary>
		public bool IsBusy( Point ptStart, Point ptEnd )
		{
			if( ptStart.Y == ptEnd.Y )
			{
				// horizontal line
				int y = ptStart.Y;
				int iLowStart	= Math.Min( ptStart.X, ptEnd.X );
				int iHighStart	= Math.Max( ptStart.X, ptEnd.X );
				for( int x=iLowStart; x<=iHighStart; x++ )
				{
					if( this.IsBusy(y,x) )
					{
						return true;
					}
				}
			}
			else
			{
				// vertical line, assumption is that it's not a single point
				int x = ptStart.X;
				int iLowStart	= Math.Min( ptStart.Y, ptEnd.Y );
				int iHighStart	= Math.Max( ptStart.Y, ptEnd.Y );
				for( int y=iLowStart; y<=iHighStart; y++ )
				{
					if( this.IsBusy(y,x) )
					{
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Throws KeyNotFoundException when the row or column is absent, so callers test IsBusy
		/// first.
		/// </summary>
		public T Get( int iRow, int iColumn )
		{
			return m_aRows[iRow][iColumn];
		}

		public void Add( int iRow, int iColumn, T objValue )
		{
			Set( iRow, iColumn, objValue );
		}

		/// <summary>
		/// Creates the row on first use and overwrites an existing cell; Add behaves the same.
		/// </summary>
		public void Set( int iRow, int iColumn, T objValue )
		{
			if( !m_aRows.ContainsKey( iRow ) )
			{
				m_aRows.Add( iRow, new Dictionary<int,T>() );
			}

			Dictionary<int, T> objRow = m_aRows[iRow];
			if( objRow.ContainsKey( iColumn ) )
			{
				objRow[iColumn] = objValue;
			}
			else
			{
				objRow.Add( iColumn, objValue );
			}
		}
	}

	///
	/// <summary>
	/// Convert between HLS and RGB color spaces.
	/// </summary>
	/// 
	public class hls
	{

        #region Constants

		public const double MaxLuminance = 240.0;		// The spec for this package requires all values to be in the range 0..240.
		private const double RGBMAX = 255.0;	// Used to scale RGB values to the range 0..240.
		/// <summary>
		/// Hue given to greys, where every channel is equal and hue has no meaning.
		/// </summary>
		private const double UNDEFINED = 160.0;

        #endregion Constants

		public UInt16 hue;
		public UInt16 luminance;
		public UInt16 saturation;

        #region Constructors

		/// <summary>Create for new structure</summary>
		public hls()		{
			hue			= 0;
			luminance	= 0;
			saturation	= 0;
		}

		/// <summary>Create <see cref="hls"/> from component values</summary>
		/// <param name="h">Hue</param>
		/// <param name="l">Luminance</param>
		/// <param name="s">Saturation</param>
		public hls(UInt16 h, UInt16 l, UInt16 s)
		{
			hue			= h;
			luminance	= l;
			saturation	= s;
		}

		/// <summary>Create <see cref="hls"/> from <see cref="rgb"/></summary>
		/// <param name="rgbValue">RGB value to convert from</param>
		public hls(rgb rgbValue)
		{
			Init( rgbValue.red, rgbValue.green, rgbValue.blue );
		}

		public hls(System.Drawing.Color rgbValue)
		{
			Init( rgbValue.R, rgbValue.G, rgbValue.B );
		}

        /// <summary>
        /// Keeps the first colour's hue and saturation and averages only luminance. Example: 60 and
        /// 181 give 120.5, truncated to 120.
        /// </summary>
        static public System.Drawing.Color InBetween(System.Drawing.Color clrFirst, System.Drawing.Color clrSecond)
        {
            hls firstColor = new hls(clrFirst);
            hls secondColor = new hls(clrSecond);
            
            hls hlsAverage = new hls(
                firstColor.hue,
                (UInt16)((firstColor.luminance + secondColor.luminance) / 2.0),
                firstColor.saturation);

            return hlsAverage.ToColor();
        }

        #endregion Constructors

        #region Conversion

		/// <summary>
		/// The h, l, s locals start from the fields but every path overwrites them. The added
		/// RGBMAX and half-range terms round the divisions. Example: pure red (255,0,0) gives l =
		/// 61455/510 → 120, s ≈ 240.5 → 240, and Rdelta = 127/255 with Gdelta = Bdelta, so hue 0.
		/// </summary>
		private void Init(byte r, byte g, byte b)
		{
			double h = hue,
				l = luminance,
				s = saturation;
			byte cMax,cMin;
			double Rdelta,Gdelta,Bdelta;

			double R = r, G = g, B = b;

			cMax = (byte)Math.Max(Math.Max( R,G), B);
			cMin = (byte)Math.Min(Math.Min( R,G), B);
			l = (UInt16)(((cMax + cMin) * MaxLuminance + RGBMAX ) / ( 2.0 * RGBMAX ));

			if( cMax == cMin )
			{
				s = 0;
				h = UNDEFINED;
			}
			else
			{
				if ( l <= (MaxLuminance/2.0) )
				{
					s = ( (cMax - cMin) * MaxLuminance + (cMax + cMin) / 2) / (cMax + cMin);
				}
				else
				{
					s = ((cMax - cMin) * MaxLuminance + (2.0 * RGBMAX - cMax - cMin) / 2.0)
						/ (2.0 * RGBMAX-cMax-cMin);
				}
 
				Rdelta = ((cMax-R) * (MaxLuminance/6.0) + (cMax-cMin)/2) / (cMax-cMin);
				Gdelta = ((cMax-G) * (MaxLuminance/6.0) + (cMax-cMin)/2) / (cMax-cMin);
				Bdelta = ((cMax-B) * (MaxLuminance/6.0) + (cMax-cMin)/2) / (cMax-cMin);
				if( R == cMax )
				{
					h = Bdelta - Gdelta;
				}
				else if( G == cMax )
				{
					h = (MaxLuminance/3.0) + Rdelta - Bdelta;
				}
				else
				{
					h = (2.0*(MaxLuminance/3.0)) + Gdelta - Rdelta;
				}

				if( h < 0 )
				{
					h += MaxLuminance;
				}
				// Only values above 240 wrap, so a hue of exactly 240 is kept.
				if( h > MaxLuminance )
				{
					h -= MaxLuminance;
				}
			}

			hue = (UInt16)h;
			luminance = (UInt16)l;
			saturation = (UInt16)s;
		}

		/// <summary>Return true if the <see cref="hls"/> value is "brighter" than (40%)</summary>
		/// <returns>true if the <see cref="hls"/> value is bright</returns>
		public bool IsBright()
		{
			// 0.40 × 240 = 96, so a luminance of exactly 96 is neither bright nor dark.
			return luminance > (0.40*MaxLuminance);
		}

		/// <summary>Return true if the <see cref="hls"/> value is "darker" than (40%)</summary>
		/// <returns>true if the <see cref="hls"/> value is dark</returns>
		public bool IsDark()
		{
			return luminance < (0.40*MaxLuminance);
		}

		/// <summary>
		/// Greys map straight to l × 255 / 240; l = 120 gives 127.5, rounded to 128. Otherwise
		/// Magic1 and Magic2 bound the channel values that HueToRGB returns for hue shifted by +80,
		/// 0 and -80. Each channel is capped at 255 before rounding.
		/// </summary>
		public static implicit operator rgb( hls hlsValue )
		{
			double h = hlsValue.hue,
				l = hlsValue.luminance,
				s = hlsValue.saturation;
  
			double R,G,B,Magic1, Magic2;

			if(s == 0)
			{
				double RetValue = (l * RGBMAX / MaxLuminance);
				R = B = G = RetValue;
			}
			else
			{
				if(l <= 120.0)
				{
					Magic2 = ((l * (MaxLuminance + s)) + 120.0) / MaxLuminance;
				}
				else
				{
					Magic2 = l + s - ((l * s) + 120.0) / MaxLuminance;
				}

				Magic1 = 2 * l - Magic2;
				R = (HueToRGB(Magic1, Magic2, h + (MaxLuminance / 3.0)) * RGBMAX + 120.0)/ MaxLuminance;
				G = (HueToRGB(Magic1, Magic2, h) * RGBMAX + 120.0) / MaxLuminance;
				B = (HueToRGB(Magic1, Magic2, h - (MaxLuminance / 3.0)) * RGBMAX + 120.0) / MaxLuminance;
			}

			byte red = d2u8(Math.Min(R, RGBMAX));
			byte green = d2u8(Math.Min(G, RGBMAX));
			byte blue = d2u8(Math.Min(B, RGBMAX));

			return new rgb(red,green,blue);
		}
  
		/// <summary>
		/// Convert the given HLS value to a System.Drawing.Color
		/// </summary>
		/// <returns></returns>
		public System.Drawing.Color ToColor()
		{
			return ((rgb)this).ToColor();
		}
  
        #endregion Conversion

        #region class attributes

		public UInt16 brightness
		{
			get
			{
				return luminance;
			}

			set
			{
				luminance = value;
			}
		}

		/// <summary>
		/// The change is relative to the current luminance: 100 with 0.2 gives 120. Results are
		/// capped at 240 and rounded half up.
		/// </summary>
		public void Brighten(double dPercent)
		{
			double tmpColor = luminance + (dPercent * luminance);
			if (tmpColor > MaxLuminance)
				tmpColor = MaxLuminance;

			luminance = (byte)(UInt16)(tmpColor + 0.5);
		}

		/// <summary>
		/// A negative percentage brightens instead. Example: 100 with 0.25 gives 75, and results
		/// floor at 0.
		/// </summary>
		public void Darken(double dPercent)
		{
			if (dPercent < 0)
			{
				Brighten(-dPercent);
			}
			else
			{
				double tmpColor = luminance - (dPercent * luminance);
				if (tmpColor < 0.0)
					tmpColor = 0.0;

				luminance = (byte)(UInt16)(tmpColor + 0.5);
			}
		}

        #endregion class attributes

        #region Helpers

		/// <summary>
		/// After one wrap into 0..240, the value rises over 0..40, holds n2 up to 120, falls over
		/// 120..160, and is n1 from 160 on.
		/// </summary>
		private static double HueToRGB(double n1, double n2, double hue)
		{
			// range check: note values passed add/subtract thirds of range
			if (hue < 0)
				hue += MaxLuminance;

			if (hue > MaxLuminance)
				hue -= MaxLuminance;

			// return r,g, or b value from this tridrant
			if (hue < (MaxLuminance/6.0))
				return (n1 + (((n2-n1)*hue+(MaxLuminance/12.0)) / (MaxLuminance/6.0)));
			if (hue < (MaxLuminance/2.0))
				return (n2);
			if (hue < ((MaxLuminance*2.0)/3.0))
				return (n1 + (((n2-n1)*(((MaxLuminance*2.0)/3.0)-hue)+(MaxLuminance/12.0)) / (MaxLuminance/6.0)));
			else
				return (n1);
		}

		/// <summary>
		/// Rounds half up: 127.5 gives 128. Inputs are expected to lie in 0..255.
		/// </summary>
		private static byte d2u8(double dValue)
		{
			return (byte)(UInt16)(dValue+0.5);
		}

        #endregion Helpers
    }
}
