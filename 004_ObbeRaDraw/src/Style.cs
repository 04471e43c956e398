/*
 * Holds the drawing look of an element: text, back and highlight colors each paired with a brush,
 * normal and hover fonts, a text format, optional borders, and free-form named attributes. The
 * attributes live in case-insensitive tables of strings, fonts and formats, plus a cache of colors
 * parsed from the string table. Style(XmlElement) first applies the defaults from the
 * parameterless constructor. The nested Loader then walks the style element's children and follows
 * its "inherits" chain, with the first element seen for each name winning. Borders are read from
 * the same element last. Color setters rebuild their brush at once, while the font height is
 * measured lazily and invalidated whenever the font or format changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml;

using System.Windows.Forms;
using ObbeRa.Common;
using ObbeRa.Common.Xml;


namespace ObbeRa.Draw
{
    public class Style
    {
        #region Const/Member Variables

        /// <summary>
        /// Keys are lowercased on both write and read, so "BorderColor" and "bordercolor" address
        /// the same entry.
        /// </summary>
        private class AttributeList<T> : Dictionary<string, T>
        {
            internal AttributeList()
            {
            }

            internal AttributeList(AttributeList<T> aCopy)
                : base(aCopy)
            {
            }

            /// <summary>
            /// Adds a new name or overwrites the existing value; it never throws on a repeated
            /// name.
            /// </summary>
            internal void SetAttribute(string idAttribute, T objValue)
            {
                idAttribute = idAttribute.ToLower();

                if (!ContainsKey(idAttribute))
                {
                    Add(idAttribute, objValue);
                }
                else
                {
                    base[idAttribute] = objValue;
                }
            }

            /// <summary>
            /// An absent name returns objDefault rather than throwing.
            /// </summary>
            public T GetAttribute(string idAttribute, T objDefault)
            {
                idAttribute = idAttribute.ToLower();

                if (ContainsKey(idAttribute))
                {
                    return this[idAttribute];
                }

                return objDefault;
            }



        }

        /// <summary>
        /// These formats are shared by every caller. All three are vertically centered and no-wrap,
        /// differing only in horizontal alignment.
        /// </summary>
        private static StringFormat s_objLeftFormat;
        private static StringFormat s_objMiddleFormat;
        private static StringFormat s_objRightFormat;
        private static Style s_objDefault;

        #endregion

        #region Class Methods

        /// <summary>
        /// Fills one Style from a style element and then from the styles it inherits. aLoaded
        /// remembers every element name already handled, so an entry from an inheriting style is
        /// never overwritten by its base.
        /// </summary>
        private class Loader
        {
            private Style m_objStyle;
            readonly Dictionary<string, string> aLoaded = new Dictionary<string, string>();

            internal Loader(Style objStyle)
            {
                this.m_objStyle = objStyle;
            }

            private bool Loaded(string idAttribute)
            {
                return aLoaded.ContainsKey(idAttribute);
            }

            private void SetLoaded(string idAttribute)
            {
                aLoaded.Add(idAttribute, idAttribute);
            }

            internal void Load(System.Xml.XmlNode xmlStyle)
            {
                // Only child elements are visited, in document order, so a repeated element name
                // inside one style takes its first occurrence.
                XmlNodeList xmlAttributes = xmlStyle.SelectNodes("*");

                foreach (XmlNode xmlAttribute in xmlAttributes)
                {
                    string strName = xmlAttribute.LocalName.ToLower();
                    if (!Loaded(strName))
                    {
                        // The name is marked before it is interpreted. An element that yields
                        // nothing, such as an empty value, still blocks the inherited style from
                        // supplying that name.
                        SetLoaded(strName);

                        switch (strName)
                        {
                            case "font":
                                this.m_objStyle.Font = LoadFont(xmlAttribute);
                                // A font element that produces no font falls back to the shared
                                // default style's font.
                                if (this.m_objStyle.Font == null)
                                {
                                    this.m_objStyle.Font = Style.Default.Font;
                                }
                                break;

                            case "hoverfont":
                                this.m_objStyle.HoverFont = LoadFont(xmlAttribute);
                                if (this.m_objStyle.HoverFont == null)
                                {
                                    // The fallback is whatever Font holds at this moment, so a
                                    // hoverfont element placed before the font element gets the
                                    // constructor's default font.
                                    this.m_objStyle.HoverFont = this.m_objStyle.Font;
                                }
                                break;

                            case "textformat":
                                // Missing attributes read as empty and hit the defaults below:
                                // Near horizontally, Center vertically.
                                string strAlignment = cXmlElement.GetAttribute(xmlAttribute, "alignment").ToLower();
                                string strLineAlignment = cXmlElement.GetAttribute(xmlAttribute, "linealignment").ToLower();
                                string strDirection = cXmlElement.GetAttribute(xmlAttribute, "direction").ToLower();
                                bool blnWrap = cXmlElement.GetAttributeBool(xmlAttribute, "wordwrap");

                                StringFormat objFormat = new StringFormat();
                                switch (strAlignment)
                                {
                                    case "far":
                                        objFormat.Alignment = StringAlignment.Far;
                                        break;
                                    case "center":
                                        objFormat.Alignment = StringAlignment.Center;
                                        break;
                                    default:
                                        objFormat.Alignment = StringAlignment.Near;
                                        break;
                                }

                                switch (strLineAlignment)
                                {
                                    case "near":
                                        objFormat.LineAlignment = StringAlignment.Near;
                                        break;
                                    case "far":
                                        objFormat.LineAlignment = StringAlignment.Far;
                                        break;
                                    default:
                                        objFormat.LineAlignment = StringAlignment.Center;
                                        break;
                                }

								// Only "vertical" sets a direction flag; any other value keeps the
								// default flags.
								switch (strDirection)
								{
									case "vertical":
										objFormat.FormatFlags = StringFormatFlags.DirectionVertical;
										break;
								}

                                if (blnWrap)
                                {
                                    objFormat.FormatFlags = StringFormatFlags.NoWrap;
                                }

                                // Assigning through the property also clears the cached font
                                // height.
                                this.m_objStyle.TextFormat = objFormat;
                                break;

                            case "textcolor":
                                // An empty value keeps the current color; "transparent" in any
                                // case gives Color.Transparent.
                                this.m_objStyle.TextColor = GetColor(xmlAttribute, this.m_objStyle.TextColor);
                                break;

                            case "backcolor":
                                this.m_objStyle.BackColor = GetColor(xmlAttribute, this.m_objStyle.BackColor);
                                break;

                            case "hilitecolor":
                                this.m_objStyle.HiliteColor = GetColor(xmlAttribute, this.m_objStyle.HiliteColor);
                                break;

                            case "texthilitecolor":
                                this.m_objStyle.TextHiliteColor = GetColor(xmlAttribute, this.m_objStyle.TextHiliteColor);
                                break;

                            default:
                                // Unknown element names become named attributes, classified by
                                // which attribute they carry. "alignment" goes to the format table
                                // and "face" to the font table. Otherwise "value" goes to the
                                // string table; for example <indent value="4"/> is later read by
                                // GetAttributeInt("indent") as 4.
                                if (cXmlElement.GetAttribute(xmlAttribute, "alignment") != "")
                                {
                                    this.m_objStyle.SetAttribute(strName, LoadFormat(xmlAttribute));
                                }
                                else if (cXmlElement.GetAttribute(xmlAttribute, "face") != "")
                                {
                                    this.m_objStyle.SetAttribute(strName, LoadFont(xmlAttribute));
                                }
                                else
                                {
                                    string strValue = cXmlElement.GetAttribute(xmlAttribute, "value");
                                    if (strValue != "")
                                    {
                                        this.m_objStyle.SetAttribute(strName, strValue);
                                    }
                                }
                                break;
                        }
                    }
                }

                // Inheritance runs after all own children, so own entries take precedence. The
                // base is looked up by name among sibling style elements.
                string strInherits = cXmlElement.GetAttribute(xmlStyle, "inherits");
                if (strInherits != "")
                {
                    XmlNode xmlInherited = xmlStyle.ParentNode.SelectSingleNode(String.Format("style[@name='{0}']", strInherits));
                    if (xmlInherited != null)
                    {
                        // Recursing repeats the same pass on the base, which may inherit further;
                        // a name not found among the siblings simply ends the chain.
                        Load(xmlInherited);
                    }
                }
            }

            /// <summary>
            /// Used for generic attribute formats. It applies the same alignment defaults as
            /// "textformat" but reads no direction.
            /// </summary>
            private StringFormat LoadFormat(System.Xml.XmlNode xmlAttribute)
            {
                string strAlignment = cXmlElement.GetAttribute(xmlAttribute, "alignment").ToLower();
                string strLineAlignment = cXmlElement.GetAttribute(xmlAttribute, "linealignment").ToLower();
                bool blnWrap = cXmlElement.GetAttributeBool(xmlAttribute, "wordwrap");

                StringFormat objFormat = new StringFormat();
                switch (strAlignment)
                {
                    case "far":
                        objFormat.Alignment = StringAlignment.Far;
                        break;
                    case "center":
                        objFormat.Alignment = StringAlignment.Center;
                        break;
                    default:
                        objFormat.Alignment = StringAlignment.Near;
                        break;
                }

                switch (strLineAlignment)
                {
                    case "near":
                        objFormat.LineAlignment = StringAlignment.Near;
                        break;
                    case "far":
                        objFormat.LineAlignment = StringAlignment.Far;
                        break;
                    default:
                        objFormat.LineAlignment = StringAlignment.Center;
                        break;
                }

                if (blnWrap)
                {
                    objFormat.FormatFlags = StringFormatFlags.NoWrap;
                }

                return objFormat;
            }
        }

        /// <summary>
        /// Runs once before first use of Style. The shared formats are created before the default
        /// style, which takes the system highlight colors; its other colors come from the field
        /// initializers (transparent back, black text).
        /// </summary>
        static Style()
        {
            s_objLeftFormat = new StringFormat();
            s_objLeftFormat.Alignment = StringAlignment.Near;
            s_objLeftFormat.LineAlignment = StringAlignment.Center;
            s_objLeftFormat.FormatFlags = StringFormatFlags.NoWrap;

            s_objMiddleFormat = new StringFormat();
            s_objMiddleFormat.Alignment = StringAlignment.Center;
            s_objMiddleFormat.LineAlignment = StringAlignment.Center;
            s_objMiddleFormat.FormatFlags = StringFormatFlags.NoWrap;

            s_objRightFormat = new StringFormat();
            s_objRightFormat.Alignment = StringAlignment.Far;
            s_objRightFormat.LineAlignment = StringAlignment.Center;
            s_objRightFormat.FormatFlags = StringFormatFlags.NoWrap;

            s_objDefault = new Style();
            s_objDefault.TextHiliteColor = SystemColors.HighlightText;
            s_objDefault.HiliteColor = SystemColors.Highlight;
        }

        /// <summary>
        /// Builds the "face,size,style" string handed to Object.GetFont; a null node gives null.
        /// </summary>
        private static Font LoadFont(System.Xml.XmlNode xmlFont)
        {
            if (xmlFont != null)
            {
                string strName = cXmlElement.GetAttribute(xmlFont, "face");
                string strSize = cXmlElement.GetAttribute(xmlFont, "size");
                string strStyle = cXmlElement.GetAttribute(xmlFont, "style");

                if (strSize == "")
                {
                    // A missing size takes the system menu font's point size; a 9-point menu font
                    // gives "9pt".
                    strSize = SystemInformation.MenuFont.SizeInPoints + "pt";
                }

                // The face "::MENU" means the system menu font. Its bold, italic and underline
                // flags are copied only when the element gives no style of its own.
                if (strName == "::MENU")
                {
                    strName = SystemInformation.MenuFont.FontFamily.Name;
                    if (strStyle == "")
                    {
                        if (Flag.Test((uint)SystemInformation.MenuFont.Style, (uint)FontStyle.Bold))
                        {
                            strStyle += ",Bold";
                        }
                        if (Flag.Test((uint)SystemInformation.MenuFont.Style, (uint)FontStyle.Italic))
                        {
                            strStyle += ",Italic";
                        }
                        if (Flag.Test((uint)SystemInformation.MenuFont.Style, (uint)FontStyle.Underline))
                        {
                            strStyle += ",Underline";
                        }

                        if (strStyle != "")
                        {
                            // Substring(1) drops the leading comma, so ",Bold,Italic" becomes
                            // "Style=Bold,Italic".
                            strStyle = "Style=" + strStyle.Substring(1);
                        }
                    }
                }

                return Object.GetFont(strName + "," + strSize + "," + strStyle);
            }

            return null;
        }

        private static Color GetColor(System.Xml.XmlNode xmlAttribute, Color clrDefault)
        {
            string strColor = cXmlElement.GetAttribute(xmlAttribute, "value");

            return GetColor(strColor, clrDefault);
        }

        /// <summary>
        /// Empty input gives clrDefault and "transparent" in any case gives Color.Transparent;
        /// everything else goes to RGBColor.ToColor.
        /// </summary>
        private static Color GetColor(string strColor, Color clrDefault)
        {
            if ( cString.IsEmpty(strColor) )
                return clrDefault;
            else if (strColor.ToLower() == "transparent")
                return Color.Transparent;
            else
                return RGBColor.ToColor(strColor);

        }

        /// <summary>
        /// this() runs first, so every color, brush, font and table has its default before the XML
        /// is applied.
        /// </summary>
        public Style(XmlElement xmlStyle)
            : this()
        {
            m_strName = cXmlElement.GetAttribute(xmlStyle, "name");

            Loader xmlLoader = new Loader(this);
            xmlLoader.Load(xmlStyle);


            // Borders come from child elements such as <top_border_width value="1"/>. The object
            // is kept only if something was found, so Borders can be null.
            m_objBorders = new Borders(null);
            m_objBorders.LoadFromElements(xmlStyle);
            if (m_objBorders.IsEmpty)
                m_objBorders = null;

        }

        public StringFormat TextFormat
        {
            get
            {
                return m_objTextFormat;
            }
            set
            {
                // Setting the format clears the cached height so the next FontHeight read measures
                // again.
                m_objTextFormat = value;
                m_iFontHeight = 0;
            }
        }

        public string Name
        {
            get
            {
                return m_strName;
            }
        }

        public static StringFormat LeftTextFormat
        {
            get
            {
                return s_objLeftFormat;
            }
        }
        public static StringFormat MiddleTextFormat
        {
            get
            {
                return s_objMiddleFormat;
            }
        }
        public static StringFormat RightTextFormat
        {
            get
            {
                return s_objRightFormat;
            }
        }

        /// <summary>
        /// One shared instance; the Loader also uses its font as the fallback for a font element
        /// that yields no font.
        /// </summary>
        public static Style Default
        {
            get
            {
                return s_objDefault;
            }
        }

        /// <summary>
        /// Each brush is replaced by the matching color setter, so brush and color stay paired.
        /// </summary>
        public Brush BackBrush
        {
            get
            {
                return m_bkBrush;
            }

        }

        public Brush TextBrush
        {
            get
            {
                return m_textBrush;
            }

        }

        public Brush HiliteBrush
        {
            get
            {
                return m_hiliteBrush;
            }

        }

        public Brush TextHiliteBrush
        {
            get
            {
                return m_textHiliteBrush;
            }

        }

        public Borders Borders
        {
            get
            {
                return m_objBorders;
            }

        }

        /// <summary>
        /// The string, font and format overloads write separate tables, so one name can hold a
        /// value in each independently.
        /// </summary>
        public void SetAttribute(string strName, string strValue)
        {
            m_aAttributes.SetAttribute(strName, strValue);
        }

        public void SetAttribute(string strName, Font objFont)
        {
            m_aAttributeFonts.SetAttribute(strName, objFont);
        }

        public void SetAttribute(string strName, StringFormat objFormat)
        {
            m_aAttributeFormats.SetAttribute(strName, objFormat);
        }

        public string GetAttribute(string strName)
        {
            return GetAttribute(strName, "");
        }

        public string GetAttribute(string strName, string strDefault)
        {
            return m_aAttributes.GetAttribute(strName, strDefault);
        }

        public Font GetAttributeFont(string strName, Font objDefault)
        {
            return m_aAttributeFonts.GetAttribute(strName, objDefault);
        }

        public StringFormat GetAttributeFormat(string strName, StringFormat objDefault)
        {
            return m_aAttributeFormats.GetAttribute(strName, objDefault);
        }

        /// <summary>
        /// Falls back to the shared left-aligned, no-wrap format.
        /// </summary>
        public StringFormat GetAttributeFormat(string strName)
        {
            return m_aAttributeFormats.GetAttribute(strName, s_objLeftFormat);
        }

        /// <summary>
        /// Colors are parsed lazily from the string table and cached. A cached value is returned
        /// first. A string entry is parsed once, with an empty string giving Transparent, and the
        /// result is stored. A name in neither table returns clrDefault without caching.
        /// </summary>
        public Color GetAttributeColor(string strName, Color clrDefault)
        {
            string strKey = strName.ToLower();
            if (m_aAttributeColors.ContainsKey(strKey))
            {
                return m_aAttributeColors[strKey];
            }

            if (m_aAttributes.ContainsKey(strKey))
            {
                Color clrValue = GetColor(m_aAttributes[strKey], Color.Transparent);
                m_aAttributeColors.Add(strKey, clrValue);
                return clrValue;
            }

            return clrDefault;
        }

        public int GetAttributeInt(string strName)
        {
            return GetAttributeInt(strName, 0);
        }

        /// <summary>
        /// The default goes through the same string path: a missing "indent" with default 4 becomes
        /// "4" and then 4.
        /// </summary>
        public int GetAttributeInt(string strName, int iDefault)
        {
            return Utility.ToInt(GetAttribute(strName, iDefault.ToString()));
        }

        public int FontHeight
        {
            get
            {
                // A height of 0 means not yet measured; a failed measurement leaves it at 0, so
                // the next read tries again.
                if (m_iFontHeight == 0)
                {
                    // A throwaway Panel provides a Graphics to measure with; it is disposed
                    // whether or not measuring succeeded.
                    Control control = new Panel();
                    try
                    {
                        using (var objGraphics = control.CreateGraphics())
                        {
                            // Height of one "X" in the left format, truncated: 14.6 becomes 14.
                            m_iFontHeight = (int)objGraphics.MeasureString("X", m_objFont, 1, s_objLeftFormat).Height;
                        }
                    }
                    catch
                    {
                    }

                    control.Dispose();
                }

                return m_iFontHeight;
            }
        }

        public Color BackColor
        {
            get
            {
                return m_clrBack;
            }
            set
            {
                // The assignment inside the call stores the color and builds its brush in one
                // step.
                m_bkBrush = Object.GetBrush(m_clrBack = value);
            }
        }

        public Color TextColor
        {
            get
            {
                return m_clrText;
            }
            set
            {
                m_textBrush = Object.GetBrush(m_clrText = value);
            }
        }

        public Color BorderColor
        {
            get
            {
                // Read from the "bordercolor" named attribute and Transparent when absent; it is
                // separate from the Borders pens.
                return GetAttributeColor("bordercolor", Color.Transparent);
            }
        }

        public Color HoverColor
        {
            get
            {
                // A style without a "hovercolor" attribute hovers in its normal back color.
                return GetAttributeColor("hovercolor", this.BackColor);
            }
        }

        /// <summary>
        /// Conversion failures are swallowed and leave the text color and brush unchanged.
        /// </summary>
        public void SetTextColor(string strColor)
        {
            try
            {
                TextColor = RGBColor.ToColor(strColor);
            }
            catch { }
        }

        public void SetBackColor(string strColor)
        {
            try
            {
                BackColor = RGBColor.ToColor(strColor);
            }
            catch { }
        }

        public Font Font
        {
            get
            {
                return m_objFont;
            }
            // A non-null font is round-tripped through FontToString and Object.GetFont, so the
            // stored object comes from GetFont rather than being the instance passed in. Null
            // clears both font and height.
            set
            {
                if (value != null)
                {
                    SetFont(FontToString(value));
                }
                else
                {
                    m_objFont = null;
                    m_iFontHeight = 0;
                }
            }
        }

        public Font HoverFont
        {
            get
            {
                // With no hover font set, hovering uses the normal font.
                if (m_objHoverFont == null)
                {
                    return m_objFont;
                }
                return m_objHoverFont;
            }
            set
            {
                if (value != null)
                {
                    this.m_objHoverFont = Object.GetFont(FontToString(value));
                }
                else
                {
                    this.m_objHoverFont = null;
                }
            }
        }

        /// <summary>
        /// If GetFont throws, the previous font and cached height stay as they were.
        /// </summary>
        public void SetFont(string strFont)
        {
            try
            {
                m_objFont = Object.GetFont(strFont);
                m_iFontHeight = 0;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns null unless style is nonzero, width is positive and color is neither empty nor
        /// "transparent". Width is an integer after Utility.ToInt.
        /// </summary>
        public static Pen StringToPen(string strColor, string strWidth, string strStyle)
        {
            int iStyle = Utility.ToInt(strStyle);
            int iWidth = Utility.ToInt(strWidth);

            if (iStyle != 0 && iWidth > 0 && strColor != "" && strColor != "transparent")
            {
                Pen objPen = new Pen(RGBColor.ToColor(strColor), iWidth);

                // 1 "solid"
                // 2 "dash"
                // 3 "dot"

                switch (iStyle)
                {
                    case 2:
                        objPen.DashStyle = DashStyle.Dash;
                        break;
                    case 3:
                        objPen.DashStyle = DashStyle.Dot;
                        break;
                    // Any other nonzero style number, such as 1 or 7, draws solid.
                    default:
                        objPen.DashStyle = DashStyle.Solid;
                        break;
                }

                return objPen;
            }

            return null;

        }

        /// <summary>
        /// Parses "name, size, style=..." with defaults Arial, 8 and regular for any missing part.
        /// </summary>
        public static Font StringToFont(string strValue)
        {
            List<string> arrValues = StringList.ParseString(strValue, ",", false);

            string strName = "Arial";
            float fSize = 8;
            string strStyle = "style=Normal";

            if (arrValues.Count > 0)
            {
                strName = arrValues[0];
            }

            if (arrValues.Count > 1)
            {
                // A "pt" suffix is stripped before parsing, and sizes above 200 throw
                // ArgumentException.
                fSize = float.Parse(arrValues[1].Replace("pt", ""));
                if (fSize > 200)
                {
                    throw new ArgumentException();
                }
            }

            if (arrValues.Count > 2)
            {
                // The style list has commas of its own ("style=Bold, Italic"), so it is all that
                // follows the size.
                strStyle = String.Join(",", arrValues.GetRange(2, arrValues.Count - 2).ToArray());
            }

            FontStyle fsStyle = FontStyle.Regular;
            if (strStyle != "")
            {
                // After lowercasing and removing "style=", each word is a key: "style=Bold,
                // Italic" gives bold and italic. Words not among the four flags, like the default
                // "normal", are ignored.
                arrValues = StringList.ParseString(strStyle.ToLower().Replace("style=", ""), ",", true);
                Hashtable htStyle = new Hashtable(7);
                foreach (string strKey in arrValues)
                {
                    // Hashtable.Add throws on a repeated key, so a style list naming the same word
                    // twice throws.
                    htStyle.Add(strKey, strStyle);
                }

                if (htStyle.ContainsKey("bold"))
                    fsStyle |= FontStyle.Bold;
                if (htStyle.ContainsKey("italic"))
                    fsStyle |= FontStyle.Italic;
                if (htStyle.ContainsKey("underline"))
                    fsStyle |= FontStyle.Underline;
                if (htStyle.ContainsKey("strikeout"))
                    fsStyle |= FontStyle.Strikeout;
            }

            return new Font(strName, fSize, fsStyle);
        }

        /// <summary>
        /// Writes the form StringToFont reads: bold italic 10-point Arial becomes "Arial, 10pt,
        /// style=Bold, Italic".
        /// </summary>
        public static string FontToString(Font objFont)
        {
            string strName = objFont.Name;
            float fSize = objFont.Size;

            string strStyle = "";

            List<string> arrValues = new List<string>();
            if (objFont.Bold)
            {
                arrValues.Add("Bold");
            }

            if (objFont.Italic)
            {
                arrValues.Add("Italic");
            }

            if (objFont.Strikeout)
            {
                arrValues.Add("Strikeout");
            }

            if (objFont.Underline)
            {
                arrValues.Add("Underline");
            }

            if (arrValues.Count > 0)
            {
                strStyle = ", style=" + StringList.Pack(arrValues, ", ");
            }

            // "##.##" keeps at most two decimals and drops trailing zeros, so 9.75 prints "9.75"
            // and 10 prints "10".
            return strName + ", " + fSize.ToString("##.##") + "pt" + strStyle;
        }

        public Color HiliteColor
        {
            get
            {
                return m_clrHilite;
            }
            set
            {
                // As with the other colors, the brush is rebuilt together with the color.
                m_hiliteBrush = Object.GetBrush(m_clrHilite = value);
            }
        }

        public Color TextHiliteColor
        {
            get
            {
                return m_clrTextHilite;
            }
            set
            {
                m_textHiliteBrush = Object.GetBrush(m_clrTextHilite = value);
            }
        }

        #endregion

        #region Instance Member Variables

        /// <summary>
        /// Field initializers run before any constructor body, so every Style starts with these
        /// colors and matching brushes.
        /// </summary>
        private StringFormat m_objTextFormat = ObbeRa.Draw.Context.StandardFormat;

        private string m_strName = "";

        /// <summary>
        /// 0 marks the height as unmeasured; FontHeight fills it.
        /// </summary>
        private int m_iFontHeight;

        private Color m_clrBack = Color.Transparent;
        private Brush m_bkBrush = Object.GetBrush(Color.Transparent);

        private Color m_clrText = Color.Black;
        private Font m_objFont;

        private Font m_objHoverFont;

        private Brush m_textBrush = Object.GetBrush(Color.Black);

        private Color m_clrHilite = Color.Transparent;
        private Brush m_hiliteBrush = Object.GetBrush(Color.Transparent);
             
        private Color m_clrTextHilite = Color.White;
        private Brush m_textHiliteBrush = Object.GetBrush(Color.White);

        private Borders m_objBorders;

        /// <summary>
        /// The string table is filled by the Loader and SetAttribute; m_aAttributeColors is only a
        /// cache of colors parsed from it.
        /// </summary>
        private readonly AttributeList<string> m_aAttributes;
        private readonly AttributeList<Font> m_aAttributeFonts;
        private readonly AttributeList<Color> m_aAttributeColors;
        private readonly AttributeList<StringFormat> m_aAttributeFormats;
        #endregion



        #region Instance Constructor/Destructors

        /// <summary>
        /// The Font setter runs before the tables exist; this works because the setter touches none
        /// of them.
        /// </summary>
        public Style(Font objFont)
        {
            this.Font = objFont;

            this.m_aAttributes = new AttributeList<string>();
            this.m_aAttributeFonts = new AttributeList<Font>();
            this.m_aAttributeColors = new AttributeList<Color>();
            this.m_aAttributeFormats = new AttributeList<StringFormat>();
        }

        public Style()
            : this(SystemFonts.DefaultFont)
        {
        }

        /// <summary>
        /// Copies keep the name and share the font, brush, format and border objects. The
        /// attribute tables are new dictionaries holding the same entries.
        /// </summary>
        public Style(Style objCopy)
            : this(objCopy.m_objFont)
        {
            this.m_strName = objCopy.m_strName;
            this.m_objBorders = objCopy.m_objBorders;

            // The cached height stays valid because the copy ends up with the same font object.
            this.m_iFontHeight = objCopy.m_iFontHeight;

            // This replaces the font that this(...) obtained from GetFont, so the copy holds the
            // very same instance as the original.
            this.m_objFont = objCopy.m_objFont;
            this.m_objHoverFont = objCopy.m_objHoverFont;

            this.m_objTextFormat = objCopy.m_objTextFormat;

            this.m_clrBack = objCopy.m_clrBack;
            this.m_bkBrush = objCopy.m_bkBrush;

            this.m_clrText = objCopy.m_clrText;
            this.m_textBrush = objCopy.m_textBrush;

            this.m_clrHilite = objCopy.m_clrHilite;
            this.m_hiliteBrush = objCopy.m_hiliteBrush;

            this.m_clrTextHilite = objCopy.m_clrTextHilite;
            this.m_textHiliteBrush = objCopy.m_textHiliteBrush;

            this.m_aAttributes = new AttributeList<string>(objCopy.m_aAttributes);
            this.m_aAttributeFonts = new AttributeList<Font>(objCopy.m_aAttributeFonts);
            this.m_aAttributeColors = new AttributeList<Color>(objCopy.m_aAttributeColors);
            this.m_aAttributeFormats = new AttributeList<StringFormat>(objCopy.m_aAttributeFormats);
        }

        #endregion

    }
}
