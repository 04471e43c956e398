/*
 * Paints scroll bar pieces, namely arrow buttons, thumb, the two track segments and the gripper,
 * from visual-style elements with one PartPainter per element. The constructor gathers the
 * vertical and the horizontal painters into two six-slot arrays in the same slot order. Each Draw
 * method picks the array from bVertical and then the slot from one of the k constants, so both
 * orientations share one path and callers pass only a rectangle and a State.
 */
using System.Drawing;
using System.Windows.Forms.VisualStyles;
using System.Windows.Forms;

namespace ObbeRa.DrawControls
{
    public class ScrollBarPainter : ControlPainter
    {
        private PartPainter m_objDownButton;
        private PartPainter m_objUpButton;
        private PartPainter m_objLeftButton;
        private PartPainter m_objRightButton;
        private PartPainter m_objThumbButtonHorizontal;
        private PartPainter m_objThumbButtonVertical;
        private PartPainter m_objUpperTrack;
        private PartPainter m_objLowerTrack;
        private PartPainter m_objLeftTrack;
        private PartPainter m_objRightTrack;
        
        /// <summary>
        /// Grippers are built with null pressed and hot elements, so PartPainter draws the normal
        /// gripper for every state.
        /// </summary>
        private PartPainter m_objGripperVertical;
        private PartPainter m_objGripperHorizontal;
        
        /// <summary>
        /// Both arrays use the slot order of the k constants: 0 bottom button, 1 top button, 2
        /// thumb, 3 upper track, 4 lower track, 5 gripper.
        /// </summary>
        private PartPainter[] m_aVertical;
        private PartPainter[] m_aHorizontal;

        /// <summary>
        /// Slot indexes into m_aVertical and m_aHorizontal; the array initialisers in the
        /// constructor must list painters in this same order.
        /// </summary>
        private const int kBottomButton = 0;
		private const int kTopButton = 1;
		private const int kThumb = 2;
		private const int kUpperTrack = 3;
		private const int kLowerTrack = 4;
		private const int kGripper = 5;
        
        public ScrollBarPainter()
        {
            m_objDownButton = new PartPainter(VisualStyleElement.ScrollBar.ArrowButton.DownNormal,
                VisualStyleElement.ScrollBar.ArrowButton.DownPressed, VisualStyleElement.ScrollBar.ArrowButton.DownHot);
            m_objUpButton = new PartPainter(VisualStyleElement.ScrollBar.ArrowButton.UpNormal,
                VisualStyleElement.ScrollBar.ArrowButton.UpPressed, VisualStyleElement.ScrollBar.ArrowButton.UpHot);
            m_objThumbButtonVertical = new PartPainter(VisualStyleElement.ScrollBar.ThumbButtonVertical.Normal,
                VisualStyleElement.ScrollBar.ThumbButtonVertical.Pressed, VisualStyleElement.ScrollBar.ThumbButtonVertical.Hot);
            m_objUpperTrack = new PartPainter(VisualStyleElement.ScrollBar.UpperTrackVertical.Normal,
                VisualStyleElement.ScrollBar.UpperTrackVertical.Pressed, VisualStyleElement.ScrollBar.UpperTrackVertical.Hot);
            m_objLowerTrack = new PartPainter(VisualStyleElement.ScrollBar.LowerTrackVertical.Normal,
                VisualStyleElement.ScrollBar.LowerTrackVertical.Pressed, VisualStyleElement.ScrollBar.LowerTrackVertical.Hot);
            m_objGripperVertical = new PartPainter(VisualStyleElement.ScrollBar.GripperVertical.Normal,
                null, null);

            m_objLeftButton = new PartPainter(VisualStyleElement.ScrollBar.ArrowButton.LeftNormal,
                VisualStyleElement.ScrollBar.ArrowButton.LeftPressed, VisualStyleElement.ScrollBar.ArrowButton.LeftHot);
            m_objRightButton = new PartPainter(VisualStyleElement.ScrollBar.ArrowButton.RightNormal,
                VisualStyleElement.ScrollBar.ArrowButton.RightPressed, VisualStyleElement.ScrollBar.ArrowButton.RightHot);
            m_objThumbButtonHorizontal = new PartPainter(VisualStyleElement.ScrollBar.ThumbButtonHorizontal.Normal,
                VisualStyleElement.ScrollBar.ThumbButtonHorizontal.Pressed, VisualStyleElement.ScrollBar.ThumbButtonHorizontal.Hot);
            m_objLeftTrack = new PartPainter(VisualStyleElement.ScrollBar.LeftTrackHorizontal.Normal,
                VisualStyleElement.ScrollBar.LeftTrackHorizontal.Pressed, VisualStyleElement.ScrollBar.LeftTrackHorizontal.Hot);
            m_objRightTrack = new PartPainter(VisualStyleElement.ScrollBar.RightTrackHorizontal.Normal,
                VisualStyleElement.ScrollBar.RightTrackHorizontal.Pressed, VisualStyleElement.ScrollBar.RightTrackHorizontal.Hot);

            m_objGripperHorizontal = new PartPainter(VisualStyleElement.ScrollBar.GripperHorizontal.Normal,
                null, null);

            // Vertical slots put the down arrow in the bottom-button slot and the up arrow in the
            // top-button slot.
            m_aVertical = new PartPainter[] { m_objDownButton, m_objUpButton, m_objThumbButtonVertical, m_objUpperTrack, m_objLowerTrack, m_objGripperVertical };
            // Horizontal slots put the left arrow under kBottomButton, the right arrow under
            // kTopButton, and the left and right tracks in the upper and lower track slots, so
            // DrawTopButton with bVertical false paints the right arrow.
            m_aHorizontal = new PartPainter[] { m_objLeftButton, m_objRightButton, m_objThumbButtonHorizontal, m_objLeftTrack, m_objRightTrack, m_objGripperHorizontal };
        }
        /// <summary>
        /// Draws slot kTopButton: the up arrow when vertical, the right arrow when horizontal.
        /// </summary>
        public void DrawTopButton(Graphics g, bool bVertical, Rectangle r, State eState)
        {
            PartPainter[] aPainters;
            if (bVertical)
            {
                aPainters = m_aVertical;
            }
            else
            {
                aPainters = m_aHorizontal;
            }
            aPainters[kTopButton].Draw(g, r, eState);
        }
        /// <summary>
        /// Draws slot kBottomButton: the down arrow when vertical, the left arrow when horizontal.
        /// </summary>
        public void DrawBottomButton(Graphics g, bool bVertical, Rectangle r, State eState)
        {
            PartPainter[] aPainters;
            if (bVertical)
            {
                aPainters = m_aVertical;
            }
            else
            {
                aPainters = m_aHorizontal;
            }
            aPainters[kBottomButton].Draw(g, r, eState);
        }
        /// <summary>
        /// Like the other parts, the thumb draws nothing if r has no area or the theme lacks the
        /// element.
        /// </summary>
        public void DrawThumb(Graphics g, bool bVertical, Rectangle r, State eState)
        {
            PartPainter[] aPainters;
            if (bVertical)
            {
                aPainters = m_aVertical;
            }
            else
            {
                aPainters = m_aHorizontal;
            }
            aPainters[kThumb].Draw(g, r, eState);

        }
		/// <summary>
		/// The upper track is the upper vertical track, or the left track when horizontal.
		/// </summary>
		public void DrawUpperTrack(Graphics g, bool bVertical, Rectangle r, State eState)
        {
            PartPainter[] aPainters;
            if (bVertical)
            {
                aPainters = m_aVertical;
            }
            else
            {
                aPainters = m_aHorizontal;
            }
            aPainters[kUpperTrack].Draw(g, r, eState);
        }
		/// <summary>
		/// The lower track is the lower vertical track, or the right track when horizontal.
		/// </summary>
		public void DrawLowerTrack(Graphics g, bool bVertical, Rectangle r, State eState)
        {
            PartPainter[] aPainters;
            if (bVertical)
            {
                aPainters = m_aVertical;
            }
            else
            {
                aPainters = m_aHorizontal;
            }
            aPainters[kLowerTrack].Draw(g, r, eState);
        }
		/// <summary>
		/// Always passes Normal, since the gripper painters hold no separate pressed or hot
		/// element.
		/// </summary>
		public void DrawGripper(Graphics g, bool bVertical, Rectangle r)
        {
            PartPainter[] aPainters;
            if (bVertical)
            {
                aPainters = m_aVertical;
            }
            else
            {
                aPainters = m_aHorizontal;
            }
            aPainters[kGripper].Draw(g, r, State.Normal);
        }
    }
}
