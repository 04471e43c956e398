/*
 * Converts colors between packed integers, hex strings and Color, and builds a graded series of
 * shades from one base color. The rgb class does the parsing and packing. ColorScheme turns the
 * base into hls, walks its luminance in equal steps toward a fixed target, and converts each step
 * back to rgb. Each resulting color is stored as a hex string.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace ObbeRa.Draw
{
	/// <summary>
	/// Plain red/green/blue triple; the packed uint form keeps red in the low byte and blue in bits
	/// 16 to 23.
	/// </summary>
	public class rgb
	{

		public byte red;
		public byte green;
		public byte blue;

		public rgb()
		{
			red = 0;
			green = 0;
			blue = 0;
		}

		public rgb(byte r, byte g, byte b)
		{
			red = r;
			green = g;
			blue = b;
		}

		public rgb(Color clrCopy)
		{
			red = clrCopy.R;
			green = clrCopy.G;
			blue = clrCopy.B;
		}

		/// <summary>
		/// Any parse failure is swallowed. Channels set before the bad digit keep their values and
		/// the rest stay 0, so "#12ZZ00" yields red 0x12, green 0, blue 0.
		/// </summary>
		public rgb(string strColor)
		{
			try
			{
				GetHexValue(strColor);
			}
			catch
			{
			}
		}

		public rgb(uint uValue)
		{
			red = Red(uValue);
			green = Green(uValue);
			blue = Blue(uValue);
		}

		public static implicit operator uint(rgb rgbValue)
		{
			// Example: red 0x12, green 0x34, blue 0x56 packs to 0x563412.
			return ((uint)rgbValue.red | ((uint)rgbValue.green << 8) | ((uint)rgbValue.blue << 16));
		}

		public static byte Red(uint uValue) 
		{
			return (byte)uValue;
		}

		public static byte Green(uint uValue)
		{
			return (byte)(uValue >> 8);
		}

		public static byte Blue(uint uValue)
		{
			return (byte)(uValue >> 16);
		}

		public override string ToString()
		{
			// Hex of the packed value with no zero padding, so pure red prints "FF".
			return string.Format("{0:X}", (uint)this);
		}

		public Color ToColor()
		{
			return Color.FromArgb(red, green, blue);
		}

		public static Color ToColor(string strColor)
		{
			rgb rgbValue = new rgb(strColor);
			return rgbValue.ToColor();
		}

		/// <summary>
		/// Accepts only 0-9 and uppercase A-F; GetHexValue uppercases first, and anything else
		/// throws to abort the parse.
		/// </summary>
		private static byte GetValue(char chDigit)
		{
			byte bValue = 0;

			if ( '0' <= chDigit && chDigit <= '9' )
				bValue = (byte)(chDigit - '0');
			else if ( 'A' <= chDigit && chDigit <= 'F' ) 
				bValue = (byte)(chDigit - 'A' + 10);
			else
				throw new ArgumentException();

			return bValue;
		}

		private static byte GetValue(string strValue)
		{
			return (byte)((GetValue(strValue[0]) << 4) | GetValue(strValue[1]));
		}

		private void GetHexValue(string strValue)
		{
			// Input is read as RRGGBB, with an optional leading "#".
			strValue = strValue.Trim().ToUpper();
			int iPos = strValue.IndexOf("#");
			if ( iPos == 0 )
				strValue = strValue.Remove(0, iPos + 1);

			// Short input is right-padded with zeros and long input is cut: "#FFF" becomes
			// "FFF000" and "1234567" becomes "123456".
			strValue = (strValue + "00000").Substring(0, 6);

			red = GetValue(strValue.Substring(0, 2));
			green = GetValue(strValue.Substring(2, 2));
			blue = GetValue(strValue.Substring(4, 2));
		}
	}

	/// <summary>
	/// A series of nSteps+1 shades of one hue, stored as strings in the format of rgb.ToString().
	/// </summary>
	public class ColorScheme
	{
		private List<string> m_strColors;

		public ColorScheme(uint uColor, uint nSteps)
		{
			m_strColors = new List<string>();
			Set(new rgb(uColor), nSteps);
		}

		public ColorScheme(string strColor, uint nSteps)
		{
			m_strColors = new List<string>();
			Set(new rgb(strColor), nSteps);
		}

		/// <summary>
		/// The number of steps over which luminance moves from the base to the target is nSteps -
		/// 1; the loop then runs one step further.
		/// </summary>
		private void Set(rgb rgbValue, uint nSteps)
		{
			hls hlsBase = new hls(rgbValue);
			ushort lumBegin = hlsBase.luminance;
			double lumStep = 0;

			if ( hlsBase.IsBright() )
			{
				ushort lumTarget = 72;
				// Example: luminance 200 and nSteps 5 give a step of -(200-72)/4 = -32, so 200,
				// 168, 136, 104, 72, 40.
				lumStep = -((double)(lumBegin - lumTarget)/(nSteps - 1));
			}
			else
			{
				ushort lumTarget = 168;
				// Example: luminance 40 and nSteps 5 give a step of (168-40)/4 = 32, so 40, 72,
				// 104, 136, 168, 200.
				lumStep = ((double)(lumTarget - lumBegin)/(nSteps - 1));
			}

			for (uint i = 0; i <= nSteps; i++)
			{
				// The +0.5 rounds to the nearest value; a bright color's last step can fall below
				// zero, and it stops at 0.
				ushort lumValue = (ushort)Math.Max(0, lumBegin + (lumStep * i) + 0.5);

				// Hue and saturation stay fixed; only luminance changes between the shades.
				hls hlsTemp = new ObbeRa.Draw.hls(hlsBase.hue, lumValue, hlsBase.saturation);
				rgb rgbTemp = (rgb)hlsTemp;
				m_strColors.Add(rgbTemp.ToString());
			}
		}

		public int Count
		{
			get
			{
				return m_strColors.Count;
			}
		}

		public string this[int i]
		{
			get
			{
				return m_strColors[i];
			}
			set
			{}
		}



	}
}
