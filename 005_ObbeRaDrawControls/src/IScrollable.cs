using System.Windows.Forms;

namespace ObbeRa.DrawControls
{
	/// <remarks>
	/// Scroll1* or Scroll1* + NonScrollabeExtent should describe any control with respects to scrolling, no
	/// matter how complicated the control is.
	/// Quick & dirty example -
	/// Jump time each page down by an hour apart until last time
	/// iRange = last time - first time
	/// iPosition = Whatever time period is used to select parts of file
	/// Init iPosition to first time.
	/// When user hits page down, 
	///		last = GetPageExtent(bVert = true, iViewport = 1) + iPosition;
	///		if (last > iRange).  if (SetToEnd()) GetEnd.  else GetBegin, SetToBegin()
	///			else iPosition = last, Legend_time.Text = GetPageExtent(bVert = true, iViewport = 0);
	/// Scrolling like this by GetPageExtent 1 and then GetPageExtent 0 will keep things in sync, but GetPageExtent
	/// is general enough to allow different scroll increases and page sizes whenever seems appropriate.
	/// GetPageExtent can also return float so that it can be deceptive when you hit page down so that you don't have
	/// to see the last row before it jumps to next page, like a lot of applications.
	/// </remarks>
	/// <remarks>
	/// Note:
	/// this can only be used with forms interface since the canvas interface has no mouse wheel or ScrollBar class
	/// </remarks>
    public interface IScrollable
    {
		#region Scrolling =======================================================
        // NOTE - I did not build up events in order to compound multiple scroll events or to make
        // this interface easier.  I did it because I think this interface is more powerful and allows
        // for more abilities with jumping out in text box like feature, and I see no advantage to limiting
		// yourself.  if one doesn't want to use it in more complicated way there is a lot of methods, but it
		// can be used in a minimal way.  If you are doing something complicated why do you care about messing
		// up your code?  If you are doing something simple it should  be easier to check if the method exists, not complicated
		// classes I think that aren't essential (help isn't necessary for safety, scroll is).
		// I consider this API 2.0.  The old one must be terrible... anyway don't remove it all.  Keep on going, but also keep it
		// and old methods the same since it's a huge headache for clients to switch all over.


        #region Metrics ==================================================
        /// <remarks>
        /// Dependency - None
        /// Valid return though not necessarily sensible - 0 is in represent no scrolling
        /// but it can't be -1 because ScrollBar sets it to 0 and 200 range is just meaningless
        /// </remarks>
        /// <returns>0 or greater</returns>
        int GetScrollRange(bool bVertical);

        /// <remarks>
        /// Dependency - None
        /// You should only unscrollable areas in respect to the type used in GetScrollRange
        /// </remarks>
        /// <returns>0 or greater</returns>
		int GetNonScrollableExtent(bool bVertical);
        #endregion
		#region Current Position ==========================================
        /// <remarks>
        /// Dependency - GetScrollRange({-1}, false)
        /// Each control within the same container should agree on the scrollable extent in respect to each other
        /// but it isn't necessary that they agree on GetScrollPosition, only
        /// that the result of GetScrollPosition will be respected in GetPageExtent properly.
        /// 
        /// MUST return 0 if !GetScrollable(0)
        /// CANNOT return -1
        /// Since this is the same type as GetScrollableExtent you can compare it to 
        /// be sure that the scrolling will work right.
        /// </remarks>
        /// <returns>0 though GetScrollable({-1}, false)</returns>
		int GetScrollPosition(bool bVertical);

        /// <remarks>
        /// Dependency - GetScrollRange <param type="none">True</param>, GetNonScrollablExtent <param type="viewport">iViewPort</param>
		/// You can use the iViewport value to implement different size pages such as space between visible items.
		/// You should endeavor to be consistant in respecting whatever the definition a "value" is for iViewPort being
		/// equal to one or zero and be consistant in respecting whatever viewPort values you choose.  Each extra value besides
		/// for each of these should make sense for instance 3/4 of a page.
		/// CANNOT return -1
        /// </remarks>
		int GetPageExtent(bool bVertical, int iViewPort);
        #endregion

		#region Control ===================================================
		/// <remarks>
		/// Dependency - None
		/// 
		/// Scrollbar App must nevertheless be sure to call Scroll*** through the Scrollbar and not directly, lest
		/// the scrollbar will lose control of the thumb, and therefore it should call SetThumbWithoutEvents when scrolling
		/// outside of the scrollbar events.
		/// </remarks>
		void SetScrollBar(bool bVertical, ScrollBar winScrollBar);

        /// <remarks>
        /// Dependency - none
		/// iPosition should not be greater than GetScrollRange or negative in any instances.
		/// if iPosition is negative you can assume it's true scroll place is ((iPosition * -1) - 1), if desired... yuck ;)
		/// NOTE: This should only be called once and then SetScroll***, SetToBegin, or SetToEnd should fill ScrollBar
		/// in.  This is to avoid that cycle of setscrolling over and over again.  In otherwords just set the scroll position
		/// and return, keep out of helper loop!
        /// </remarks>
        bool ScrollTo(bool bVertical, int iPosition);
        
        /// <remarks>
        /// Dependency - GetScrollPosition
        /// iPosition is number of "DiminishingLines" to scroll up, it will usually be one line, but it's Diminishing because
		/// you want the last line of amount scrolled to still show up a little in new view.
        /// </remarks>
        bool ScrollUp(bool bVertical, int iPosition);

        /// <remarks>
        /// Dependency - GetRange, GetScrollPosition
        /// iPosition is number of "DiminishingLines" to scroll down, it will usually be one line, but it's Diminishing because
		/// you want the last line of amount scrolled to still show up a little in new view.
        /// </remarks>
        bool ScrollDown(bool bVertical, int iPosition);

        /// <remarks> Dependency - None </remarks>
		bool PageUp(bool bVertical);

        /// <remarks> Dependency - None </remarks>
		bool PageDown(bool bVertical);

		#endregion
		#endregion
    }

	/// <summary>
	/// CanInsertChar takes the character by ref, so an implementation may replace it before it is
	/// inserted.
	/// </summary>
	public interface ITextFormatter
	{
		string Format(string strText);
		bool Validate(string strText);
        bool CanInsertChar(string strText, ref char chValue, int iIndex);
	}
}
