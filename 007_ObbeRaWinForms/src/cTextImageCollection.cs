/*
 * Caches one image per text string and has the derived class's CreateImage make it the first time
 * that text is asked for.
 */
using System;
using System.Collections;


namespace ObbeRa.WinForms
{
	public abstract class cTextImageCollection
	{
		/// <summary>
		/// Must return an image.
		/// </summary>
		public abstract object  CreateImage( string strText );

		private Hashtable  m_aImages = new Hashtable( 17 );

		public cTextImageCollection()
		{
		}
		public virtual void  Clear()
		{
			m_aImages.Clear();
		}
		public object  this[ string strText ]
		{
			get
			{
				object  objImage;

				try
				{
					objImage = m_aImages[ strText ];
					// Hashtable gives null for a missing key, so control falls through to create
					// the image and store it.
					if ( objImage != null )  return objImage;
				}
				catch( Exception )
				{
				}

				objImage = CreateImage( strText );
				m_aImages.Add( strText, objImage );

				return objImage;
			}
		}
	}
}
