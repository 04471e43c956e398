/*
 * Wraps a bitmap as a drawing object, taking the image from a caller or reading it from a file.
 * When drawn, the image is placed by Object.Center inside the object's bounds minus a spacing
 * margin, optionally framed with a single-line or 3D border. DrawSelf stores the rectangle it drew
 * into, and hit testing uses that rectangle, so hit results follow the last paint. OnResize can
 * set the object's size from the image, and metadata tags are read back as text.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using System.IO;

using ObbeRa.Common;

namespace ObbeRa.Draw
{
	public class Image : Object
	{
        #region Data
        /// <summary>
        /// Numeric metadata tag identifiers passed to GetProperty.
        /// </summary>
        public class PropertyTag
        {
            public const int Description = 270;
            public const int DateTaken = 306;
        }
        protected string m_strPath = "";
        private System.Drawing.Image m_objImage;
        /// <summary>
        /// Where the image was last drawn; this is the empty rectangle until the first DrawSelf.
        /// </summary>
        private Rectangle m_rImage = new Rectangle();
        private bool m_bCenterHorizontally = true;
        private bool m_bCenterVertically = true;
        private int m_iMinSpacing;
        private System.Windows.Forms.BorderStyle m_eInnerBorder;
        private bool m_bAutoSizeHorizontal;
        private bool m_bAutoSizeVertical;
        #endregion

        #region Constructors

        public Image(Control winPane, System.Drawing.Image objImage) : base(winPane)
		{
            m_objImage = objImage;
        }
        public Image(Object objParent, System.Drawing.Image objImage) : base(objParent)
		{
            m_objImage = objImage;
        }
        /// <summary>
        /// File and decoding errors from Load propagate out of this constructor.
        /// </summary>
        public Image(Object objParent, string strPath) : base(objParent)
        {
            Load(strPath);
        }
        #endregion

        #region Properties
        public bool CenterHorizontally
        {
            get { return m_bCenterHorizontally; }
            set { m_bCenterHorizontally = value; }
        }
        public bool CenterVertically
        {
            get { return m_bCenterVertically; }
            set { m_bCenterVertically = value; }
        }

        public bool AutoSizeHorizontal
        {
            get { return m_bAutoSizeHorizontal; }
            set { m_bAutoSizeHorizontal = value; }
        }
        public bool AutoSizeVertical
        {
            get { return m_bAutoSizeVertical; }
            set { m_bAutoSizeVertical = value; }
        }
        public void Load(string strPath)
        {
            m_strPath = strPath;
            if (strPath != "")
            {
                // The image keeps reading its stream for its whole life, so it gets a memory copy
                // of the file, and the file handle is released after loading; an empty path leaves
                // the previous image in place.
                m_objImage = System.Drawing.Image.FromStream(new MemoryStream(File.ReadAllBytes(strPath)));
            }
        }
        public System.Windows.Forms.BorderStyle InnerBorder
		{
			get { return m_eInnerBorder; }
			set { m_eInnerBorder = value; }
		}
        public string Path
		{
			get { return m_strPath; }
        }
        public System.Drawing.Image RawImage
        {
			get { return m_objImage; }
			set { m_objImage = value; }
		}
        public int MinSpacing
		{
			get { return m_iMinSpacing; }
			set { m_iMinSpacing = value; }
		}
        #endregion

        #region Object Overrides
        /// <summary>
        /// Nothing is drawn without an image. The target area is Bounds shrunk by MinSpacing on
        /// every side, and the centred result is kept in m_rImage for hit testing.
        /// </summary>
        public override void DrawSelf(Context objContext)
		{
            if (m_objImage != null)
            {
                Size sizeImage = m_objImage.Size;
                Rectangle rCenter = Bounds;
                rCenter.Inflate(-m_iMinSpacing, -m_iMinSpacing);
                m_rImage = Object.Center(new Rectangle(0, 0, sizeImage.Width, sizeImage.Height), rCenter,
                    CenterHorizontally, CenterVertically);
                objContext.Graphics.DrawImage(m_objImage, m_rImage);
                if (m_eInnerBorder == BorderStyle.FixedSingle)
                {
                    // The one-pixel frame sits just outside the image: an image at x 10 with width
                    // 20 covers pixels 10 to 29, and the frame's vertical lines land at 9 and 30.
                    using (Pen pen = new Pen(SystemColors.ControlDark))
                        objContext.Graphics.DrawRectangle(pen, m_rImage.Left - 1, m_rImage.Top - 1, m_rImage.Width + 1, m_rImage.Height + 1);
                }
                else if (m_eInnerBorder == BorderStyle.Fixed3D)
                    ControlPaint.DrawBorder3D(objContext.Graphics, m_rImage);
            }
		}
        /// <summary>
        /// With an image present, hits are tested against the rectangle from the latest draw
        /// instead of the full bounds.
        /// </summary>
        protected override bool IsPointInMe(int x, int y)
        {
            return m_objImage != null ? IsPointIn(m_rImage, x, y) : base.IsPointInMe (x, y);
        }

        /// <summary>
        /// With auto-sizing on, the chosen dimensions become the size Object.Center returns plus
        /// MinSpacing on both sides. Spacing 5 with a centred image of 80 by 60 gives Width 90 and
        /// Height 70. Base resizing runs afterwards in every case.
        /// </summary>
        public override void OnResize()
        {
            if (m_objImage != null)
            {
                if (AutoSizeHorizontal || AutoSizeVertical)
                {
                    Size sizeImage = m_objImage.Size;
                    Rectangle rCenter = Bounds;
                    rCenter.Inflate(-m_iMinSpacing, -m_iMinSpacing);
                    Rectangle rImage = Object.Center(new Rectangle(0, 0, sizeImage.Width, sizeImage.Height), rCenter);
                    if (AutoSizeVertical)
                        Height = rImage.Height + m_iMinSpacing * 2;
                    if (AutoSizeHorizontal)
                        Width = rImage.Width + m_iMinSpacing * 2;
                }
            }
            base.OnResize();
        }

        /// <summary>
        /// Returns the tag's bytes decoded as ASCII. If the tag is missing, there is no image, or
        /// anything else throws, it returns an empty string.
        /// </summary>
        public string GetProperty(int idProperty)
        {
            try
            {
                System.Drawing.Imaging.PropertyItem objItem = m_objImage.GetPropertyItem(idProperty);
                byte[] buffer = objItem.Value;
                System.Text.ASCIIEncoding ASCIIEnc = new System.Text.ASCIIEncoding();
                return ASCIIEnc.GetString(buffer);
            }
            catch
            {
                return "";
            }
        }
        public string Description
        {
            get { return GetProperty(PropertyTag.Description); }
        }
        public string DateTaken
        {
            get { return GetProperty(PropertyTag.DateTaken); }
        }
        #endregion
    }
}
