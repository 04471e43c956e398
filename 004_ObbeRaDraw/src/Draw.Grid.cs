/*
 * Provides selection, keyboard navigation and reordering for groups of drawing objects on a
 * canvas, along with color parsing, a horizontal tree layout, an edge resizer and an HSB color
 * value. SelectableGroup keeps an ordered selection list and draws corner grab handles for it. It
 * keeps each ISelectable's Selected flag in step with list membership. MovableGroup installs a key
 * handler, and GridMovableGroup walks the child tree to move the selection or swap a selected
 * child with its neighbour. RGBColor parses color text and falls back on KnownColors, whose name
 * table and sorted list are built once from the non-system KnownColor values and ordered by
 * ColorSwatch.CompareTo. TreeNode places itself recursively, passing a running Y and the layout
 * extents by reference, and draws connector lines to its children; Resizer moves one edge of its
 * client as the mouse drags.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;

using ObbeRa.Common;
using ObbeRa.WinForms;

namespace ObbeRa.Draw
{
	public class SelectableGroup : Area, ISelection
	{
        #region Fields
		/// <summary>
		/// Stays null in SelectableGroup itself; the MovableGroup constructor assigns it, and
		/// KeyHandler returns whatever is stored.
		/// </summary>
		protected IKeyHandler m_objKeyHandler;

        /// <summary>
        /// Ordered by when each object was added. The first entry is drawn as the primary selection
        /// and is what TopSelectedObject returns; the last entry is BottomSelectedObject.
        /// </summary>
        private List<Object> m_aSelection = new List<Object>();
		private bool m_bMultipleSelect = true;
        #endregion
        
        #region Constructors

        public SelectableGroup(Control winPane) : base(winPane)
		{
        }
        #endregion

        #region Methods
        /// <summary>
        /// Handles for every selected object are painted after whatever the base draw paints, so
        /// they end up on top.
        /// </summary>
        public override void Draw(Context objContext)
        {
            base.Draw(objContext);
            if (m_aSelection.Count > 0)
            {
                // Only the first list entry gets bPrimary true. DrawSelection passes the negation
                // as the grab-handle primary flag, so the first entry's handles look different
                // from all later ones.
                bool bPrimary = true;
                foreach (Object objDraw in m_aSelection)
                {
                    DrawSelection(objDraw, objContext.Graphics, objDraw.Bounds, bPrimary);
                    bPrimary = false;
                }
            }
        }
        #endregion

        #region Properties
        protected List<Object> Selection
        {
            get { return m_aSelection; }
        }

		public IKeyHandler KeyHandler
		{
			get { return m_objKeyHandler; }
		}
		public bool AllowMultipleSelect
		{
			get { return m_bMultipleSelect; }
			set { m_bMultipleSelect = value; }
		}
        #endregion

        #region Protected Methods
        /// <summary>
        /// Draws four 8 by 8 handles centred on the corners of rBounds. For bounds at (10, 10)
        /// sized 100 by 50, the handles start at (6, 6), (106, 6), (6, 56) and (106, 56).
        /// </summary>
        protected virtual void DrawSelection(Object objDraw, Graphics g, Rectangle rBounds, bool bPrimary)
        {
            Rectangle rDrag = new Rectangle(rBounds.Left - 4, rBounds.Top - 4, 8, 8);
            ControlPaint.DrawGrabHandle(g, rDrag, !bPrimary, true);
            rDrag = new Rectangle(rBounds.Right - 4, rBounds.Top - 4, 8, 8);
            ControlPaint.DrawGrabHandle(g, rDrag, !bPrimary, true);
            rDrag = new Rectangle(rBounds.Left - 4, rBounds.Bottom - 4, 8, 8);
            ControlPaint.DrawGrabHandle(g, rDrag, !bPrimary, true);
            rDrag = new Rectangle(rBounds.Right - 4, rBounds.Bottom - 4, 8, 8);
            ControlPaint.DrawGrabHandle(g, rDrag, !bPrimary, true);
        }

        #endregion

        #region Object Overrides
		/// <summary>
		/// A right-click on an object that is already selected leaves the selection unchanged.
		/// Otherwise, if multiple selection is allowed and the Control test on the current modifier
		/// keys passes, the object is toggled in or out and the canvas repainted. In any other case
		/// the object replaces the whole selection.
		/// </summary>
		public virtual void OnSelectObject(Object objSelect, MouseEventArgs e)
		{
            if ( !(e.Button == MouseButtons.Right && Selection.Contains(objSelect)))
            {
                if (AllowMultipleSelect && Flag.Test((uint)Control.ModifierKeys, (uint)Keys.Control))
                {
                    SelectObject(objSelect, !Selection.Contains(objSelect));
                    Canvas.Invalidate();
                }
                else
                    SelectObject(objSelect);
            }
		}

        /// <summary>
        /// Adds or removes without repainting, which is left to the caller. Add does not check for
        /// an existing entry, and List.Remove drops only the first match, so callers that may
        /// repeat an object pass the opposite of Contains, as OnSelectObject does. Objects
        /// implementing ISelectable get their Selected flag set to match.
        /// </summary>
        public virtual void SelectObject(Object objSelect, bool bSelect)
        {
            if (bSelect)
                Selection.Add(objSelect);
            else
                Selection.Remove(objSelect);
            if (objSelect is ISelectable)
                (objSelect as ISelectable).Selected = bSelect;
        }
        /// <summary>
        /// Replaces the selection with a single object. The internal clear resets flags without
        /// repainting, so the canvas is invalidated once at the end.
        /// </summary>
        public virtual void SelectObject(Object objSelect)
		{
			InternalClearSelection();
            SelectObject(objSelect, true);
			Canvas.Invalidate();
		}
        /// <summary>
        /// The selection is emptied before the base class handles the press, so anything selected
        /// while that runs starts from an empty list.
        /// </summary>
        public override void OnMouseDown(Control winCanvas, MouseEventArgs e)
        {
            ClearSelection();
            base.OnMouseDown (winCanvas, e);
        }
        #endregion


        protected virtual void OnDeleteSelection() {}
        /// <summary>
        /// Removes each selected object from its parent's child list but leaves the selection list
        /// itself intact. Every selected object must have a non-null Parent.
        /// </summary>
        protected void RemoveSelectionFromParents()
        {
            foreach (Object objDraw in m_aSelection)
                objDraw.Parent.Children.RemoveObject(objDraw);
        }
        /// <summary>
        /// Clears the ISelectable flags before emptying the list, because the list is the only
        /// record of which objects carry the flag; no repaint is requested here.
        /// </summary>
        private void InternalClearSelection()
        {
            foreach (Object objDraw in m_aSelection)
                if (objDraw is ISelectable)
                    (objDraw as ISelectable).Selected = false;
            m_aSelection.Clear();
        }
        /// <summary>
        /// Repaints only when there was something to clear, so calling it on an empty selection
        /// does nothing.
        /// </summary>
        public virtual void ClearSelection()
        {
            if (m_aSelection.Count > 0)
            {
                InternalClearSelection();
                Canvas.Invalidate();
            }
        }
		/// <summary>
		/// The order matters. The OnDeleteSelection hook sees the selection intact, the objects are
		/// then detached from their parents, and only then is the list cleared, which also resets
		/// the Selected flags and repaints.
		/// </summary>
		public virtual void DeleteSelection()
		{
			if (m_aSelection.Count > 0)
			{
                OnDeleteSelection();
                RemoveSelectionFromParents();
				ClearSelection();
			}
		}
        /// <summary>
        /// The navigation hooks are empty here; GridMovableGroup overrides them.
        /// </summary>
        public virtual void SelectionUp() {}
		public virtual void SelectionDown() {}
		public virtual void SelectionLeft() {}
		public virtual void SelectionRight() {}
		public virtual void SelectionTop() {}
		public virtual void SelectionBottom() {}
    }

	public class MovableGroup : SelectableGroup, IMovable
	{
        #region Constructors
        public MovableGroup(Control winPane) : base(winPane)
		{
			// The group passes itself as both constructor arguments of the key handler, which
			// KeyHandler then exposes.
			m_objKeyHandler = new MovableKeyHandler(this, this);
		}
        #endregion

		/// <summary>
		/// The movement hooks do nothing in this class; GridMovableGroup supplies MoveUp and
		/// MoveDown.
		/// </summary>
		public virtual void MoveUp()  {}
		public virtual void MoveDown()  {}
		public virtual void MoveLeft()  {}
		public virtual void MoveRight()  {}
		public virtual void MoveTop()  {}
		public virtual void MoveBottom()  {}
		public virtual void MoveBeginning()  {}
		public virtual void MoveEnd()  {}
    }

	public class GridMovableGroup : MovableGroup
	{
        #region Constructors
        public GridMovableGroup(Control winPane) : base(winPane)
		{
        }
        #endregion

        #region Properties
        /// <summary>
        /// The earliest-added selected object. Throws ArgumentOutOfRangeException when nothing is
        /// selected, so callers check Selection.Count first.
        /// </summary>
        public Object TopSelectedObject
        {
            get 
            { 
                if (Selection.Count > 0)
                    return Selection[0];
                else
                    throw new ArgumentOutOfRangeException();
            }
        }
        /// <summary>
        /// The most recently added selected object, with the same empty-selection exception as
        /// TopSelectedObject.
        /// </summary>
        public Object BottomSelectedObject
        {
            get 
            { 
                if (Selection.Count > 0)
                    return Selection[Selection.Count - 1];
                else
                    throw new ArgumentOutOfRangeException();
            }
        }
        #endregion

        #region Selection
        /// <summary>
        /// Climbs from the top selected object to its ancestor that is a direct child of this
        /// group, then steps to the group's previous child. It descends through first children to a
        /// leaf and selects only that leaf. The selected object must lie under this group, or the
        /// climb runs past the root. At the group's first child nothing changes.
        /// </summary>
        public override void SelectionUp()
        {
            if (Selection.Count > 0)
            {
                Object objSub = TopSelectedObject;
                Object objParent = objSub.Parent;
                while (!objParent.Equals(this))
                {
                    objSub = objParent;
                    objParent = objSub.Parent;
                }
                // The position is found by looking up the child's Key(0) in the parent's child
                // collection.
                int iIndex = objParent.Children.IndexOfKey(objSub.Key(0));
                if (iIndex != 0)
                {
                    Object objDraw = objParent.Children[iIndex - 1];
                    while (objDraw.Children.Count > 0)
                        objDraw = objDraw.Children[0];
                    SelectObject(objDraw);
                }
            }
        }
        /// <summary>
        /// Mirrors SelectionUp, starting from the bottom selected object and stepping to the
        /// group's next child. The descent still follows first children, so the new selection is
        /// the top leaf of that next block.
        /// </summary>
        public override void SelectionDown()
        { 
            if (Selection.Count > 0)
            {
                Object objSub = BottomSelectedObject;
                Object objParent = objSub.Parent;
                while (!objParent.Equals(this))
                {
                    objSub = objParent;
                    objParent = objSub.Parent;
                }
                int iIndex = objParent.Children.IndexOfKey(objSub.Key(0));
                if (iIndex < objParent.Children.Count - 1)
                {
                    Object objDraw = objParent.Children[iIndex + 1];
                    while (objDraw.Children.Count > 0)
                        objDraw = objDraw.Children[0];
                    SelectObject(objDraw);
                }
            }
        }
		/// <summary>
		/// Unlike Up and Down, this stays within the top selected object's immediate parent. It
		/// moves to the previous sibling and then down through last children, so it lands on that
		/// sibling's last leaf.
		/// </summary>
		public override void SelectionLeft()
		{
            if (Selection.Count > 0)
            {
                Object objSub = TopSelectedObject;
                Object objParent = objSub.Parent;
                int iIndex = objParent.Children.IndexOfKey(objSub.Key(0));
                if (iIndex > 0)
                {
                    Object objDraw = objParent.Children[iIndex - 1];
                    while (objDraw.Children.Count > 0)
                        objDraw = objDraw.Children[objDraw.Children.Count - 1];
                    SelectObject(objDraw);
                }
            }
        }
		/// <summary>
		/// Moves to the next sibling under the same immediate parent and descends through first
		/// children. Like SelectionLeft, it starts from TopSelectedObject.
		/// </summary>
		public override void SelectionRight()
		{
            if (Selection.Count > 0)
            {
                Object objSub = TopSelectedObject;
                Object objParent = objSub.Parent;
                int iIndex = objParent.Children.IndexOfKey(objSub.Key(0));
                if (iIndex < objParent.Children.Count - 1)
                {
                    Object objDraw = objParent.Children[iIndex + 1];
                    while (objDraw.Children.Count > 0)
                        objDraw = objDraw.Children[0];
                    SelectObject(objDraw);
                }
            }
        }
        #endregion

        #region Move
        /// <summary>
        /// Acts only when exactly one object is selected; with none or several selected it does
        /// nothing.
        /// </summary>
        public override void MoveUp()
		{
			if (Selection.Count == 1)
			{
                Object objMove = Selection[0];
                if (CanMoveUp(objMove))
                    DoMoveUp(objMove);
			}
		}
        /// <summary>
        /// CanMoveUp guarantees iIndex is at least 1, so iIndex - 1 is a valid position. The swap
        /// happens only when the object is a direct child of this group; deeper objects are left in
        /// place.
        /// </summary>
        protected virtual void DoMoveUp(Object objMove)
        {
            Object objParent = objMove.Parent;
            int iIndex = objParent.Children.IndexOfKey(objMove.Key(0));
            if (objParent == this)
                Switch(objParent, objParent.Children[iIndex - 1], objMove);
        }
        /// <summary>
        /// Swaps the two children in the parent's collection and repaints. Both callers pass the
        /// lower-index child first.
        /// </summary>
        protected virtual void Switch(Object objParent, Object objFirst, Object objSecond)
        {
            objParent.Children.Switch(objFirst, objSecond);
			Canvas.Invalidate();
        }
        /// <summary>
        /// True when the object has a parent and is not already its first child; an object without
        /// a parent cannot move.
        /// </summary>
        protected virtual bool CanMoveUp(Object objMove)
        {
            Object objParent = objMove.Parent;
            return objParent != null ? objParent.Children.IndexOfKey(objMove.Key(0)) > 0 : false;
        }
        /// <summary>
        /// True when the object has a parent and is not its last child. With three children,
        /// indices 0 and 1 pass and index 2 fails.
        /// </summary>
        protected virtual bool CanMoveDown(Object objMove)
        {
            Object objParent = objMove.Parent;
            if (objParent != null)
            {
                int iCount = objParent.Children.Count;
                return objParent.Children.IndexOfKey(objMove.Key(0)) < iCount - 1;
            }
            return false;
        }
		public override void MoveDown()
		{
			if (Selection.Count == 1)
			{
                Object objMove = Selection[0];
                if (CanMoveDown(objMove))
                    DoMoveDown(objMove);
			}
		}
        /// <summary>
        /// Follows the same rules as DoMoveUp: CanMoveDown keeps iIndex + 1 inside the collection,
        /// and only direct children of this group are swapped.
        /// </summary>
        protected virtual void DoMoveDown(Object objMove)
        {
            Object objParent = objMove.Parent;
            int iIndex = objParent.Children.IndexOfKey(objMove.Key(0));
            if (objParent == this)
                Switch(objParent, objMove, objParent.Children[iIndex + 1]);
        }
        /// <summary>
        /// The remaining move directions stay empty for a grid group.
        /// </summary>
        public override void MoveLeft() {}
        public override void MoveRight() {}
        public override void MoveTop()  {}
        public override void MoveBottom()  {}
        public override void MoveBeginning()  {}
        public override void MoveEnd()  {}
        #endregion
    }




/// <summary>
/// Holds a color as three bytes. The uint conversion packs red into the low byte, green into bits 8
/// to 15 and blue into bits 16 to 23, and the uint constructor unpacks the same layout.
/// </summary>
public class RGBColor
{
	public byte		red;
	public byte		green;
	public byte		blue;

		public RGBColor()
		{
			red = 0;
			green = 0;
			blue = 0;
		}
        public RGBColor(byte r, byte g, byte b)
        {
            red = r;
            green = g;
            blue = b;
        }
        public RGBColor(Color clrCopy)
        {
            red = clrCopy.R;
            green = clrCopy.G;
            blue = clrCopy.B;
        }
        /// <summary>
        /// Accepts three text forms, tried in this order: a "::" token naming a system color,
        /// comma-separated decimal components, and otherwise a known color name or six hex digits.
        /// A null string fails on the first check.
        /// </summary>
        public RGBColor(string strColor)
        {
            if (strColor.StartsWith("::"))
            {
                Color clr = Color.Transparent;
                // Any "::" token not listed, including a misspelled one, falls through to the menu
                // text color.
                switch (strColor)
                {
                    case "::HILITE":
                        clr = SystemColors.Highlight;
                        break;
                    case "::HILITETEXT":
                        clr = SystemColors.HighlightText;
                        break;
                    case "::APPBACK":
                        clr = SystemColors.AppWorkspace;
                        break;
                    case "::CONTROL":
                        clr = SystemColors.Control;
                        break;
                    case "::WINDOWTEXT":
                        clr = SystemColors.WindowText;
                        break;
                    case "::WINDOW":
                        clr = SystemColors.Window;
                        break;
                    case "::MENUTEXT":
                    default:
                        clr = SystemColors.MenuText;
                        break;
                }
                red = clr.R;
                green = clr.G;
                blue = clr.B;
            }
            else if (strColor.IndexOf(",") != -1)
            {
                // Missing components stay 0, so "200,100" gives red 200, green 100, blue 0.
                // Components past the third are ignored, and byte.Parse throws on non-numeric text
                // or values outside 0 to 255.
                List<string> aColors = StringList.ParseString(strColor, ",", true);
                red = 0;
                green = 0;
                blue = 0;
                if (aColors.Count > 0)
                    red = byte.Parse(aColors[0]);
                if (aColors.Count > 1)
                    green = byte.Parse(aColors[1]);
                if (aColors.Count > 2)
                    blue = byte.Parse(aColors[2]);
            }
            else
            {
                // Names are matched regardless of case through the lowercased table, and a match
                // returns before any hex parsing. System colors are not in that table, so they are
                // reachable only through the "::" tokens above.
                if (Draw.KnownColors.IsKnownColor(strColor))
                {
                    Color clr = KnownColors.GetKnownColor(strColor).SwatchColor;
                    red = clr.R;
                    green = clr.G;
                    blue = clr.B;
                    return;
                }
                // Anything that is not a known name must be six hex digits with an optional
                // leading #, or an ArgumentException is thrown.
                GetHexValue(strColor);
            }
        }
        public RGBColor(uint uValue)
        {
            red = Red(uValue);
            green = Green(uValue);
            blue = Blue(uValue);
        }
		/// <summary>
		/// Example: red 1, green 2, blue 3 packs to 0x030201.
		/// </summary>
		public static implicit operator uint(RGBColor rgbValue)
		{
			return (uint)rgbValue.red | (uint)rgbValue.green << 8 | (uint)rgbValue.blue << 16;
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
            return string.Format("{0}, {1}, {2}", red, green, blue);
        }
        /// <summary>
        /// Formats the packed value in hex without zero padding, so blue comes first: red 1, green
        /// 2, blue 3 gives "30201", and pure red gives "FF".
        /// </summary>
        public string ToHex()
        {
            return string.Format("{0:X}", (uint)this);
        }
        /// <summary>
        /// FromArgb with three arguments gives a fully opaque color.
        /// </summary>
        public Color ToColor()
        {
            return Color.FromArgb(red, green, blue);
        }
        public static Color ToColor(string strColor)
        {
            RGBColor clr = new RGBColor(strColor);
            return clr.ToColor();
        }

        /// <summary>
        /// Accepts only 0-9 and uppercase A-F and throws ArgumentException for anything else;
        /// GetHexValue uppercases first, so lowercase digits still work.
        /// </summary>
        private static byte GetValue(char chDigit)
        {
            byte bValue = 0;
            if ((chDigit >= '0') && (chDigit <= '9'))
                bValue = (byte)(chDigit - '0');
            else if ((chDigit >= 'A') && (chDigit <= 'F'))
                bValue = (byte)(chDigit - 'A' + 10);
            else
                throw new ArgumentException();
            return bValue;
        }
        /// <summary>
        /// Reads the first two characters as high and low nibbles, so "8C" gives 8 * 16 + 12 = 140.
        /// </summary>
        private static byte GetValue(string strValue)
        {
            return (byte)(GetValue(strValue[0]) << 4 | GetValue(strValue[1]));
        }
        /// <summary>
        /// Trims, uppercases and drops one leading #, then requires exactly six characters, read as
        /// RR GG BB. For example, "#ff8000" gives red 255, green 128, blue 0.
        /// </summary>
        private void GetHexValue(string strValue)
        {
            strValue = strValue.Trim().ToUpper();
            if (strValue.IndexOf("#") == 0)
                strValue = strValue.Substring(1);
            if (strValue.Length != 6)
                throw new ArgumentException();
			red = GetValue(strValue.Substring(0, 2));
			green = GetValue(strValue.Substring(2, 2));
			blue = GetValue(strValue.Substring(4, 2));
        }
}

    /// <summary>
    /// Pairs a color with its KnownColor name and the hls values derived from it, and orders
    /// swatches for the sorted list in KnownColors.
    /// </summary>
    public class ColorSwatch : IComparable
    {
        public Color SwatchColor;
        public string Name;
        private hls m_hls;
        public ColorSwatch(Color color, KnownColor kcolor)
        {
            SwatchColor = color;
            Name = kcolor.ToString();
            m_hls = new hls(color);
        }
        public override string ToString()
        {
            return Name;
        }
        static int CompareColorComponents(ushort a, ushort b)
        {
            if (a < b)
            {
                return -1;
            }
            else if (a > b)
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Sort order: a swatch named Transparent comes first, then any swatch with zero saturation
        /// ahead of colored ones. After that it sorts by hue ascending, brightness descending (the
        /// arguments are swapped in that comparison), saturation ascending, and finally name. When
        /// both swatches have zero saturation, the receiver is reported as smaller. The argument
        /// must be a ColorSwatch, since any other type becomes null and fails on member access.
        /// </summary>
        public int CompareTo(object obj)
        {
            ColorSwatch c1 = this;
            ColorSwatch c2 = obj as ColorSwatch;

            if (c1.Name == "Transparent")
                return -1;
            if (c1.m_hls.saturation == 0)
                return -1;
            if (c2.m_hls.saturation == 0)
                return 1;
            switch (CompareColorComponents(c1.m_hls.hue, c2.m_hls.hue))
            {
                case -1:
                    return -1;
                case 1:
                    return 1;
            }
            switch (CompareColorComponents(c2.m_hls.brightness, c1.m_hls.brightness))
            {
                case -1:
                    return -1;
                case 1:
                    return 1;
            }
            switch (CompareColorComponents(c1.m_hls.saturation, c2.m_hls.saturation))
            {
                case -1:
                    return -1;
                case 1:
                    return 1;
            }
            return c1.Name.CompareTo(c2.Name);
        }
    }
    /// <summary>
    /// Static lookup of the named, non-system colors, filled once by the static constructor before
    /// first use; the private constructor means the class is used only through its static members.
    /// </summary>
    public sealed class KnownColors
    {
        static Hashtable s_htNames;
        static SortedList s_aColors;

        /// <summary>
        /// Each non-system KnownColor value becomes a swatch stored twice: in a SortedList keyed by
        /// the swatch itself and ordered by ColorSwatch.CompareTo, and in a Hashtable keyed by the
        /// lowercased name. A throwing Add is swallowed. If the sorted-list add fails, the name is
        /// not added either; if the name add fails, the swatch stays in the sorted list.
        /// </summary>
        static KnownColors()
        {
            s_htNames = new Hashtable(137);
            s_aColors = new SortedList();
            Array aCol = Enum.GetValues(typeof(KnownColor));
            foreach (KnownColor col in aCol)
            {
                Color clr = Color.FromKnownColor(col);
                if (!clr.IsSystemColor)
                {
                    ColorSwatch item = new ColorSwatch(clr, col);
                    try
                    {
                        s_aColors.Add(item, item);
                        s_htNames.Add(item.Name.ToLower(), item);
                    }
                    catch (Exception){}
                }
            }
        }

        private KnownColors()
        {
        }

        /// <summary>
        /// Counts the name table, which can differ from Sorted when an add was skipped.
        /// </summary>
        public static int Count
        {
            get { return s_htNames.Count; }
        }
        static public SortedList Sorted
        {
            get { return s_aColors;}
        }
        /// <summary>
        /// Returns null for an unknown name. Lookup ignores case because both the keys and the
        /// query are lowercased.
        /// </summary>
        public static ColorSwatch GetKnownColor(string strName)
        {
            return s_htNames[strName.ToLower()] as ColorSwatch;
        }
        public static bool IsKnownColor(string strName)
        {
            return s_htNames.ContainsKey(strName.ToLower());
        }
	}

    public class TreeNode : Area
    {
        #region Fields
        bool m_bBinaryOverlap;
        int m_iLevel;
        /// <summary>
        /// Place compares Level against Generations - 1 to spot nodes of the deepest generation;
        /// the value starts at 1.
        /// </summary>
        int m_nGenerations = 1;
        #endregion
        #region Constructors
        public TreeNode(Control winPane) : base (winPane)
		{
        }
        public TreeNode(Object winParent) : base (winParent)
		{
        }
        #endregion
        #region Propreties
        /// <summary>
        /// Depth of the subtree counting this node: a leaf gives 1, and a node above a chain of two
        /// more nodes gives 3. Every child must be a TreeNode, because the foreach casts each one.
        /// </summary>
        public int Levels
        {
            get
            {
                int iMax = 0;
				foreach (TreeNode objDraw in Children)
                {
                    int iLevels = objDraw.Levels;
                    if (iLevels > iMax)
                        iMax = iLevels;
                }
                return iMax + 1;
            }
        }
        public int Level
        {
            get { return m_iLevel; }
        }
        /// <summary>
        /// Level is set only through this method, so subclasses decide each node's depth; Place
        /// reads it.
        /// </summary>
        protected void SetLevel(int iLevel)
        {
            m_iLevel = iLevel;
        }
        public virtual int Generations
        {
            get { return m_nGenerations; }
            set { if (m_nGenerations != value) m_nGenerations = value; }
        }
        public bool BinaryOverlap
        {
            get { return m_bBinaryOverlap; }
            set { m_bBinaryOverlap = value; }
        }
        #endregion
        #region Methods
		/// <summary>
		/// Links the child by setting its Parent to this node; nothing is added to Children
		/// directly here.
		/// </summary>
		public void AddChild(TreeNode objDraw)
        {
            objDraw.Parent = this;
        }
        public void Clear()
        {
            Children.Clear();
        }
        #endregion

        #region Object Methods
        /// <summary>
        /// Invisible nodes draw nothing, connectors included. Any exception from drawing the node
        /// or its connectors is caught and discarded.
        /// </summary>
        public override void Draw(Context objContext)
        {
            if (Visible)
                try
                {
                    base.Draw (objContext);
                    DrawConnectors(objContext);
                }
            catch (Exception){}
        }
        /// <summary>
        /// Lays out the subtree from top to bottom. Y is the next free row and moves down past each
        /// leaf, while iTop, iBottom and iRight grow to the extents of every placed node. nSiblings
        /// is the index of the last sibling (child count minus one), and iSiblingIndex is this
        /// node's index. A parent is placed after its children.
        /// </summary>
        public virtual void Place(ref int Y, int iMargin, int nSiblings, int iSiblingIndex, ref int iTop, ref int iBottom, ref int iRight)
        {
            int iChildren = NumChildren;
            if (iChildren == 0)
            {
                this.Y = Y;
                // With BinaryOverlap on, a leaf that is the last sibling at the deepest generation
                // skips one extra row before the usual advance below, so it advances twice.
                if (BinaryOverlap && Level == Generations - 1 && (iSiblingIndex == nSiblings))
                    Y = Y + Height + iMargin;
                // With BinaryOverlap on, the first of exactly two siblings advances two rows,
                // leaving a free row between the pair. With Height 20 and margin 5, Y goes from 0
                // to 50.
                if (BinaryOverlap && nSiblings == 1 && iSiblingIndex == 0)
                    Y = Y + (Height + iMargin) * 2;
                else
                    Y = Y + Height + iMargin;
            }
            else
            {
                int iChild = 0;
				foreach (TreeNode objDraw in Children)
                {
                    // Children are placed in order and share the running Y, so each subtree sits
                    // below the previous one.
                    objDraw.Place(ref Y, iMargin, iChildren - 1, iChild++, ref iTop, ref iBottom, ref iRight);
                }
                {
					Object objFirst = Children[0];
                    if (iChildren == 1)
                        this.Y = objFirst.Y;
                    else
                    {
						Object objLast = Children[iChildren - 1];
                        // Centres the parent between its first and last child: child Y values of
                        // 10 and 50 give a parent Y of 30. Children in between do not affect the
                        // position.
                        this.Y = objFirst.Y + (objLast.Y - objFirst.Y) / 2;
                    }
                }
            }
            // The extents are updated after this node's Y is set, so they reflect its final place.
            if (Top < iTop)
                iTop = Top;
            if (Bottom > iBottom)
                iBottom = Bottom;
            if (Right > iRight)
                iRight = Right;
        }
        /// <summary>
        /// Draws elbow connectors from this node to its children, offset by the display rectangle's
        /// top-left corner.
        /// </summary>
        public void DrawConnectors(Context objContext)
        {
            int iChildren = NumChildren;
            if (iChildren > 0)
            {
                float xOrigin = objContext.DisplayRectangle.Left;
                float yOrigin = objContext.DisplayRectangle.Top;
                Object objFirst = Children[0];
                Object objLast = Children[iChildren - 1];
                float yPosition = YCenter;
                float x = Right;
                float xChild = objFirst.Left;
                // Without BinaryOverlap, the vertical arm sits halfway between this node's right
                // edge and the first child's left edge: Right 100 and a child Left of 140 put it
                // at 120.
                float xArm = x + (xChild - x) / 2;
                // With BinaryOverlap, the arm sits 20 to the left of the first child and is drawn
                // as two segments that stop at this node's top and bottom, leaving the stretch
                // between them undrawn.
                if (BinaryOverlap)
                {
                    xArm = xChild - 20;
                    objContext.Graphics.DrawLine(objContext.BorderPen, xOrigin + xArm, yOrigin + objFirst.YCenter, xOrigin + xArm, yOrigin + Top);
                    objContext.Graphics.DrawLine(objContext.BorderPen, xOrigin + xArm, yOrigin + Bottom, xOrigin + xArm, yOrigin + objLast.YCenter);
                }
                else
                {
                    objContext.Graphics.DrawLine(objContext.BorderPen, xOrigin + x, yOrigin + yPosition, xOrigin + xArm, yOrigin + yPosition);
                    objContext.Graphics.DrawLine(objContext.BorderPen, xOrigin + xArm, yOrigin + objFirst.YCenter, xOrigin + xArm, yOrigin + objLast.YCenter);
                }
				// Each child gets a horizontal stub from the arm to its left edge at its own
				// vertical centre.
				foreach (TreeNode objDraw in Children)
				{
                    float yChild = objDraw.YCenter;
                    objContext.Graphics.DrawLine(objContext.BorderPen, xOrigin + xArm, yOrigin + yChild, xOrigin + objDraw.Left, yOrigin + yChild);
				}
            }
        }
        #endregion
    }

	/// <summary>
	/// Drags one edge of a client object. bVertical picks the top or bottom edge over the left or
	/// right one, and bNear picks top or left over bottom or right.
	/// </summary>
	public class Resizer : IMouseHandler
	{
        #region Fields
		protected Object	m_objClient;
		protected bool		m_bVertical;
		protected bool		m_bNear;
		private bool		m_bStarted =  false;

		private int			m_xDrag;
		private int			m_yDrag;
        #endregion
        #region Constructors
		public Resizer(Object objClient, bool bVertical, bool bNear)
		{
			m_objClient = objClient;
			m_bVertical = bVertical;
			m_bNear = bNear;
		}
        #endregion

        #region IMouseHandler
		public bool Dragging
		{
			get { return m_bStarted; }
        }
		/// <summary>
		/// True when this resizer drags the given edge.
		/// </summary>
		internal bool IsFor(bool bVertical, bool bNear)
		{
			return (m_bVertical == bVertical) && (m_bNear == bNear);
		}

        public virtual void StartResize(MouseEventArgs e)
		{
			// Capturing the mouse keeps the client's canvas receiving mouse events even after the
			// pointer leaves it, until EndResize releases it.
			m_objClient.Canvas.Capture = true;
            m_bStarted = true;
			m_xDrag = e.X;
			m_yDrag = e.Y;
		}
		public virtual void EndResize(MouseEventArgs e)
		{
			m_objClient.Canvas.Capture = false;
			m_bStarted = false;
			m_objClient.Canvas.Cursor = Cursors.Default;
		}
		public virtual void OnMouseDown(MouseEventArgs e)
		{
			if (!m_bStarted)
				StartResize(e);
		}
		public virtual void OnMouseUp(MouseEventArgs e)
		{
			if (m_bStarted)
				EndResize(e);
		}
		/// <summary>
		/// The cursor is set on every move, whether dragging or not. While dragging, only movement
		/// along the chosen axis counts, and the reference point is updated after each applied
		/// step, so iDiff is the change since the last step, not since the press.
		/// </summary>
		public virtual void OnMouseMove(MouseEventArgs e)
		{
            SetCursor();
			if (m_bStarted)
			{
			    int iDiff = m_bVertical ? e.Y - m_yDrag : e.X - m_xDrag;
				// A move purely along the other axis changes nothing and keeps the old reference
				// point.
				if (iDiff == 0)
					return;
                Resize(iDiff);

				m_objClient.OnResize();

				m_objClient.Invalidate();
				m_xDrag = e.X;
				m_yDrag = e.Y;
			}
        }
        /// <summary>
        /// A near edge moves the position and changes the size by the opposite amount, so the far
        /// edge stays put: dragging the top edge down 5 adds 5 to Y and takes 5 from Height. A far
        /// edge changes only the size.
        /// </summary>
        protected virtual void Resize(int iDiff)
        {
            if (m_bVertical)
            {
                if (m_bNear)
                {
                    m_objClient.Y += iDiff;
                    m_objClient.Height -= iDiff;
                }
                else
                    m_objClient.Height += iDiff;
            }
            else
            {
                if (m_bNear)
                {
                    m_objClient.X += iDiff;
                    m_objClient.Width -= iDiff;
                }
                else
                    m_objClient.Width += iDiff;
            }
        }
        /// <summary>
        /// Vertical resizers show the horizontal-split cursor, and horizontal ones show the
        /// vertical-split cursor.
        /// </summary>
        public virtual void SetCursor()
        {
            m_objClient.Canvas.Cursor = m_bVertical ? Cursors.HSplit : Cursors.VSplit;
        }
        #endregion

    }

    public struct HSB
    {
        #region Fields
        public double hue;
        public double saturation;
        public double brightness;
        #endregion

        #region Constructors        
        public HSB(Color clr)
        {
            hue = clr.GetHue();
            saturation = clr.GetSaturation();
            brightness = clr.GetBrightness();
        }
        public HSB(double h, double s, double b)
        {
            hue = h;
            saturation = s;
            brightness = b;
        }
        #endregion

        /// <summary>
        /// Scales brightness by 1 + dPercent and caps it at 1.0, so 0.6 with 0.5 becomes 0.9, while
        /// 0.8 with 0.5 is capped. A negative value darkens the color.
        /// </summary>
        public void IncreaseBrightness(double dPercent)
        {
            brightness *= 1.0 + dPercent;
            if (brightness > 1.0)
                brightness = 1.0;
        }
        /// <summary>
        /// Sets brightness to the mean of this value and the other color's brightness; hue and
        /// saturation are unchanged.
        /// </summary>
        public void AverageBrightness(Color clr)
        {
            HSB hsbOverlay = new HSB(clr);
            brightness = (brightness + hsbOverlay.brightness) / 2.0;
        }
        /// <summary>
        /// A brightness of exactly 0.5 counts as neither bright nor dark.
        /// </summary>
        public bool IsBright
        {
            get { return brightness > 0.5; }
        }
        public bool IsDark
        {
            get { return brightness < 0.5; }
        }

        /// <summary>
        /// Converts back to RGB, treating brightness as lightness and hue as a fraction of a full
        /// turn; each hue offset is wrapped into 0 to 1 by adding or subtracting 1 once. Zero
        /// brightness gives black, and zero saturation gives a gray of that brightness.
        /// </summary>
        public Color ToColor()
        {
            double r = 0.0, g = 0.0, b = 0.0;
            if (brightness == 0.0)
                r = g = b = 0.0;
            else if (saturation == 0.0)
                r = g = b = brightness;
            else
            {
                double diff;
                // Example: brightness 0.5, saturation 1, hue 0 gives v = 1 and diff = 0. The
                // offsets 1/3, 0 and 2/3 (after wrapping -1/3) select v, diff and diff, so the
                // result is (255, 0, 0).
                double v = brightness <= 0.5 ? brightness * (1 + saturation) : brightness + saturation - brightness * saturation;
                diff = 2 * brightness - v;
                double[] t = new double[] {hue + 1.0 / 3.0, hue, hue - 1.0 / 3.0};
                double[] rgb = new double[3];
                for (int i = 0; i < 3; i++)
                {
                    if (t[i] < 0) t[i]++;
                    if (t[i] > 1) t[i]--;
                    if ((6 * t[i]) < 1)
                        rgb[i] = diff + (v - diff) * t[i] * 6;
                    else if ((2 * t[i]) < 1)
                        rgb[i] = v;
                    else if ((3 * t[i]) < 2)
                        rgb[i] = diff + (v - diff) * ((2.0 / 3.0) - t[i]) * 6;
                    else
                        rgb[i] = diff;
                }
                r = rgb[0];
                g = rgb[1];
                b = rgb[2];
            }
            // Scaling by 255 and casting truncates toward zero.
            return Color.FromArgb((int)(255 * r), (int)(255 * g), (int)(255 * b));
        }
    }
}
