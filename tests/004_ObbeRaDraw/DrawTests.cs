/*
 * Checks the drawing library's scene objects, buttons, styles, colours, tree layout, selection and
 * matrix. Each test builds its own small object tree over a Panel and sets its bounds. It then
 * either paints the tree into a bitmap through Render, or calls the mouse and key handlers
 * directly, and checks pixels, hit-test results, sizes or raised events. Layout helpers such as
 * Center, ScaleDimensions, StyleSheet, RGBColor and Matrix are called as plain functions with
 * fixed inputs. No test shares state with another; each creates and disposes its own controls,
 * bitmaps and graphics.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using ObbeRa.Draw;
using Xunit;
using D = ObbeRa.Draw;

namespace ObbeRa.Tests.Draw
{
	/// <summary>
	/// The jobs of ObbeRa.Draw (scene, shapes, buttons, styles, colours, tree chart, selection,
	/// matrix), then the layout and hit-test rules they rest on.
	/// </summary>
	public class DrawTests
	{
		#region Helpers
		/// <summary>
		/// Builds a left-button, single-click event at (x, y) with no wheel delta, the form every
		/// direct handler call below uses.
		/// </summary>
		static MouseEventArgs Mouse( int x, int y )  { return new MouseEventArgs( MouseButtons.Left, 1, x, y, 0 ); }

		/// <summary>
		/// Draws the object with a Context over a bitmap, as a caller painting by hand does.
		/// </summary>
		static Bitmap Render( D.Object objDraw, int iWidth, int iHeight )
		{
			// A new Bitmap starts fully transparent, so any opaque pixel read back was painted by
			// Draw; the image-button test relies on alpha 0 where nothing was drawn.
			Bitmap bmp = new Bitmap( iWidth, iHeight );
			// The Graphics is disposed before the bitmap is returned so the caller can read
			// pixels; the caller owns and disposes the bitmap.
			using ( Graphics g = Graphics.FromImage( bmp ) )
				objDraw.Draw( new Context( g ) );
			return bmp;
		}

		/// <summary>
		/// Compares through ToArgb because a named Color such as Color.Red and a colour read from a
		/// pixel are not Equal even when their channels match.
		/// </summary>
		static void SameColor( Color clrExpected, Color clrActual )  { Assert.Equal( clrExpected.ToArgb(), clrActual.ToArgb() ); }
		#endregion

		#region Scene
		[Fact]
		public void  SceneDrawsChildrenHitTestsTheDeepestAndRaisesClick()
		{
			using ( Panel winPanel = new Panel() )
			{
				// The root takes the panel as its canvas; objects built with the root as parent
				// become its children.
				Area objRoot = new Area( winPanel );
				objRoot.SetBounds( 0, 0, 100, 100 );
				Area objChild = new Area( objRoot );
				objChild.SetBounds( 10, 10, 30, 30 );
				objChild.BackColor = Color.Red;
				objChild.Clickable = true;

				using ( Bitmap bmp = Render( objRoot, 100, 100 ) )
				{
					// (20, 20) lies inside the child's 10..40 square; (70, 70) is covered only by
					// the root, whose own background reads back as white.
					SameColor( Color.Red, bmp.GetPixel( 20, 20 ) );
					SameColor( Color.White, bmp.GetPixel( 70, 70 ) );
				}

				Assert.Same( objChild, objRoot.IsPointIn( 40, 40 ) );		// right and bottom edges count
				// (41, 41) is one pixel past the child's far edge at 10 + 30 = 40, so the root is
				// the deepest hit; x = 101 is past the root's 100 and hits nothing.
				Assert.Same( objRoot, objRoot.IsPointIn( 41, 41 ) );
				Assert.Null( objRoot.IsPointIn( 101, 50 ) );

				int nClicks = 0;
				objChild.OnClick += delegate { nClicks++; };
				// Clickable is set above; a press and a release at the same point inside the child
				// count as exactly one click.
				objChild.OnMouseDown( winPanel, Mouse( 20, 20 ) );
				objChild.OnMouseUp( winPanel, Mouse( 20, 20 ) );
				Assert.Equal( 1, nClicks );

				// Clearing Parent detaches the child from the root's children list.
				objChild.Parent = null;
				Assert.Equal( 0, objRoot.NumChildren );
			}
		}

		[Fact]
		public void  HidingAnObjectRepaintsItsCanvas()
		{
			using ( Panel winPanel = new Panel() )
			{
				// Invalidate only raises Invalidated once the control has a handle, so the panel
				// gets one first.
				winPanel.CreateControl();
				int nInvalidated = 0;
				winPanel.Invalidated += delegate { nInvalidated++; };
				Area objArea = new Area( winPanel );
				// Only a non-zero count is checked, so several invalidations are as good as one.
				objArea.SetVisibility( false, false );
				Assert.NotEqual( 0, nInvalidated );
			}
		}

		[Fact]
		public void  ShadowedAreaRepaintsTheChildrenInsideIt()
		{
			using ( Panel winPanel = new Panel() )
			using ( Bitmap bmp = new Bitmap( 120, 80 ) )
			using ( Graphics g = Graphics.FromImage( bmp ) )
			{
				Area objCard = new Area( winPanel );
				objCard.SetBounds( 0, 0, 100, 60 );
				objCard.Shadow = 3;
				Area objChild = new Area( objCard );
				objChild.SetBounds( 20, 20, 40, 20 );
				objChild.BackColor = Color.Red;

				g.SetClip( new Rectangle( 10, 10, 60, 40 ) );			// repaints a part inside the card
				objCard.Draw( new Context( g ) );
				// (30, 30) is inside both the clip rectangle (10..70, 10..50) and the child
				// (20..60, 20..40), so red there shows the shadowed card drew its child during a
				// partial repaint.
				SameColor( Color.Red, bmp.GetPixel( 30, 30 ) );
			}
		}

		[Fact]
		public void  ScrolledCanvasDrawsTheChildrenScrolledIntoView()
		{
			using ( Form winForm = new Form() )
			{
				Panel winPane = new Panel();
				winPane.Size = new Size( 200, 200 );
				winPane.AutoScroll = true;
				winPane.AutoScrollMinSize = new Size( 200, 2000 );
				winForm.Controls.Add( winPane );
				// The form is shown and messages pumped so the pane has a handle and a layout
				// before its scroll position is set.
				winForm.Show();
				Application.DoEvents();
				winPane.PerformLayout();
				winPane.AutoScrollPosition = new Point( 0, 1400 );
				// WinForms takes the scroll position as a positive offset and reports it back
				// negated.
				Assert.Equal( -1400, winPane.AutoScrollPosition.Y );

				D.Object objRoot = new D.Object( winPane );
				objRoot.SetBounds( 0, 0, 200, 2000 );
				Area objFar = new Area( objRoot );
				objFar.SetBounds( 0, 1500, 100, 50 );
				objFar.BackColor = Color.Red;

				using ( Bitmap bmp = new Bitmap( 200, 200 ) )
				using ( Graphics g = Graphics.FromImage( bmp ) )
				{
					// Unlike Render, this Context gets the scrolled pane as its canvas as well as
					// the Graphics.
					Context objContext = new Context();
					objContext.Canvas = winPane;
					objContext.Graphics = g;
					// Shifting by -1400 moves the child at y = 1500 to y = 100 in the bitmap, so
					// (20, 110) is 10 pixels into it even though its unscrolled top is far below
					// the 200-pixel pane.
					g.TranslateTransform( 0, winPane.AutoScrollPosition.Y );
					objRoot.Draw( objContext );
					SameColor( Color.Red, bmp.GetPixel( 20, 110 ) );
				}
			}
		}

		[Fact]
		public void  ObjectResizesByDraggingItsEdge()
		{
			using ( Panel winPanel = new Panel() )
			{
				Area objArea = new Area( winPanel );
				objArea.SetBounds( 100, 0, 50, 50 );
				objArea.HorzResizable = true;

				// The move comes first so the object sees the pointer over its edge band before
				// the press; the right edge is at 100 + 50 = 150, and 151 is one pixel beyond it.
				objArea.OnMouseMove( winPanel, Mouse( 151, 10 ) );		// inside the right-edge band
				objArea.OnMouseDown( winPanel, Mouse( 151, 10 ) );
				objArea.OnMouseMove( winPanel, Mouse( 171, 10 ) );
				objArea.OnMouseUp( winPanel, Mouse( 171, 10 ) );
				// Dragging from 151 to 171 adds 20 to the width, 50 + 20 = 70, while the left edge
				// stays at 100.
				Assert.Equal( 70, objArea.Width );
				Assert.Equal( 100, objArea.Left );

				// With the left edge at 100, x = 98 still counts as on it and 97 does not.
				Assert.True( objArea.IsOnLeftEdge( 98, 0 ) );
				Assert.False( objArea.IsOnLeftEdge( 97, 0 ) );
			}
		}

		[Fact]
		public void  ScaleAndCenterOnlyShrinkUnlessStretching()
		{
			// A 200 x 100 source is halved to fit the 100 x 100 box, giving 100 x 50, and centred
			// vertically at (100 - 50) / 2 = 25.
			Assert.Equal( new Rectangle( 0, 25, 100, 50 ), D.Object.Center( new Rectangle( 0, 0, 200, 100 ), new Rectangle( 0, 0, 100, 100 ) ) );
			// A 20 x 20 source is not enlarged and is centred at (100 - 20) / 2 = 40 on both axes.
			Assert.Equal( new Rectangle( 40, 40, 20, 20 ), D.Object.Center( new Rectangle( 0, 0, 20, 20 ), new Rectangle( 0, 0, 100, 100 ) ) );
			// With stretching on, 20 x 10 grows to fill the 100-wide box while keeping its 2:1
			// ratio, giving 100 x 50.
			Assert.Equal( new Size( 100, 50 ), D.Object.ScaleDimensions( 100, 100, 20, 10, true ) );
			// With a zero box and no stretching the 20 x 10 size comes back unchanged.
			Assert.Equal( new Size( 20, 10 ), D.Object.ScaleDimensions( 0, 0, 20, 10, false ) );
		}
		#endregion

		#region Buttons
		[Fact]
		public void  ButtonBarReportsTheIndexOfTheClickedButton()
		{
			using ( Panel winPanel = new Panel() )
			{
				// AddButton returns the buttons in the order added, and that order is the index
				// the bar reports.
				ButtonBar objBar = new ButtonBar( winPanel );
				D.Button objFirst = objBar.AddButton( "One" );
				D.Button objSecond = objBar.AddButton( "Two" );
				objFirst.SetBounds( 0, 0, 50, 20 );
				objSecond.SetBounds( 50, 0, 50, 20 );

				int iIndex = -1;
				objBar.ButtonClicked += delegate( object sender, ButtonEventArgs e ) { iIndex = e.Index; };
				// Only a mouse-up is sent, and the bar still reports the click, with the second
				// button at index 1.
				objSecond.OnMouseUp( winPanel, Mouse( 60, 5 ) );
				Assert.Equal( 1, iIndex );
				objFirst.OnMouseUp( winPanel, Mouse( 5, 5 ) );
				Assert.Equal( 0, iIndex );
			}
		}

		[Fact]
		public void  ImageButtonDrawsItsBitmapCentredAndAutoSizesToIt()
		{
			using ( Panel winPanel = new Panel() )
			using ( Bitmap bmpIcon = new Bitmap( 10, 10 ) )
			{
				using ( Graphics g = Graphics.FromImage( bmpIcon ) )
					g.Clear( Color.Blue );
				D.Button objButton = new D.Button( winPanel, bmpIcon );
				objButton.SetBounds( 0, 0, 40, 40 );
				objButton.CanAutoSize = true;
				using ( Bitmap bmp = Render( objButton, 40, 40 ) )
				{
					// The 10 x 10 icon centred in 40 x 40 covers 15..25, so (20, 20) is blue; (2,
					// 2) stays transparent, so no opaque background is painted there.
					SameColor( Color.Blue, bmp.GetPixel( 20, 20 ) );
					Assert.Equal( 0, bmp.GetPixel( 2, 2 ).A );
				}
				Assert.Equal( 14, objButton.Width );						// auto-sized to the image + 4
			}
		}
		#endregion

		#region Styles
		[Fact]
		public void  StyleSheetLoadsStylesWithInheritance()
		{
			XmlDocument xmlSheet = new XmlDocument();
			// The base style gives text colour in hex and back colour as three decimals; child
			// names base as the style it inherits from.
			xmlSheet.LoadXml(
				"<styles>" +
				"<style name='base'><font face='Arial' size='10pt' style='style=bold, italic'/><textcolor value='#ff0000'/><backcolor value='0,0,255'/></style>" +
				"<style name='child' inherits='base'><textcolor value='green'/><caption value='Hello'/></style>" +
				"</styles>" );
			StyleSheet objSheet = new StyleSheet( xmlSheet );

			Style objBase = objSheet[ "base" ];
			// The size text "10pt" comes back as 10 points, and the style text sets both bold and
			// italic.
			Assert.Equal( 10f, objBase.Font.Size );
			Assert.True( objBase.Font.Bold && objBase.Font.Italic );
			SameColor( Color.Red, objBase.TextColor );

			Style objChild = objSheet[ "child" ];
			SameColor( Color.Green, objChild.TextColor );			// its own value wins
			SameColor( Color.Blue, objChild.BackColor );			// the gap is filled from base
			// Child declares no font, so the bold font also comes from base.
			Assert.True( objChild.Font.Bold );
			// An element the sheet has no dedicated property for is still readable by name through
			// GetAttribute.
			Assert.Equal( "Hello", objChild.GetAttribute( "caption" ) );
		}

		[Fact]
		public void  FontsRoundTripThroughTheirText()
		{
			// The text lists face, size with its unit, then the style flags.
			Font objFont = Style.StringToFont( "Arial, 9.5pt, style=Bold, Underline" );
			Assert.Equal( 9.5f, objFont.Size );
			Assert.True( objFont.Bold && objFont.Underline && !objFont.Italic );
			// Writing the font to text and parsing it again keeps its style flags and size.
			Font objBack = Style.StringToFont( Style.FontToString( objFont ) );
			Assert.Equal( objFont.Style, objBack.Style );
			Assert.Equal( objFont.Size, objBack.Size );
			// A 300-point size is rejected with ArgumentException rather than giving a font.
			Assert.Throws<ArgumentException>( delegate { Style.StringToFont( "Arial, 300pt" ); } );
		}
		#endregion

		#region Colours
		[Fact]
		public void  ColoursParseFromTheirWrittenForms()
		{
			// The hex pairs 10, 20 and 30 give 16, 32 and 48.
			SameColor( Color.FromArgb( 16, 32, 48 ), new RGBColor( "#102030" ).ToColor() );
			// The same constructor also takes three comma-separated decimal channels.
			SameColor( Color.FromArgb( 10, 20, 30 ), new RGBColor( "10, 20, 30" ).ToColor() );
			SameColor( Color.Red, RGBColor.ToColor( "red" ) );
			Assert.True( KnownColors.IsKnownColor( "AliceBlue" ) );
		}
		#endregion

		#region Tree chart
		[Fact]
		public void  TreeNodePlacesChildrenDownAndCentresTheParent()
		{
			using ( Panel winPanel = new Panel() )
			{
				D.TreeNode objRoot = new D.TreeNode( winPanel );
				objRoot.SetBounds( 0, 0, 50, 20 );
				D.TreeNode objA = new D.TreeNode( objRoot );
				objA.SetBounds( 0, 0, 50, 20 );
				D.TreeNode objB = new D.TreeNode( objRoot );
				objB.SetBounds( 0, 0, 50, 20 );
				// AddChild registers both nodes for Place as well as their parent constructor.
				objRoot.AddChild( objA );
				objRoot.AddChild( objB );

				int y = 150, iTop = 0, iBottom = 0, iRight = 0;
				// Starting at y = 150, A lands at 150 and B at 150 + 20 + 10 = 180, matching A's
				// height plus the 10 passed in. The parent is centred over its children: their
				// span 150..200 has midpoint 175, less half its own height gives 165.
				objRoot.Place( ref y, 10, 1, 0, ref iTop, ref iBottom, ref iRight );
				Assert.Equal( 150, objA.Y );
				Assert.Equal( 180, objB.Y );
				Assert.Equal( 165, objRoot.Y );
			}
		}
		#endregion

		#region Selection
		[Fact]
		public void  ArrowKeysMoveTheSelectionAndMoveUpReorders()
		{
			using ( Panel winPanel = new Panel() )
			{
				GridMovableGroup objGroup = new GridMovableGroup( winPanel );
				objGroup.SetBounds( 0, 0, 100, 100 );
				Area objFirst = new Area( objGroup );
				Area objSecond = new Area( objGroup );

				// Selection starts on the first of two siblings; Down moves it to the next
				// sibling.
				objGroup.SelectObject( objFirst );
				objGroup.KeyHandler.OnKeyUp( new KeyEventArgs( Keys.Down ) );
				Assert.Same( objSecond, objGroup.TopSelectedObject );
				objGroup.KeyHandler.OnKeyUp( new KeyEventArgs( Keys.Down ) );		// no next sibling: stays
				Assert.Same( objSecond, objGroup.TopSelectedObject );

				// MoveUp moves the selected object one place earlier among its parent's children.
				objGroup.MoveUp();
				Assert.Same( objSecond, objGroup.Children[ 0 ] );
				objGroup.MoveUp();													// already first
				Assert.Same( objSecond, objGroup.Children[ 0 ] );

				objGroup.OnMouseDown( winPanel, Mouse( 90, 90 ) );					// empty canvas clears
				// With nothing selected, reading TopSelectedObject throws instead of returning
				// null.
				Assert.Throws<ArgumentOutOfRangeException>( delegate { object o = objGroup.TopSelectedObject; } );
			}
		}
		#endregion

		#region Matrix
		[Fact]
		public void  MatrixTracksBusyCellsAndSegments()
		{
			Matrix<string> objMatrix = new Matrix<string>();
			// The segment checks below pair a Point's Y with the first index and its X with the
			// second.
			objMatrix.Add( 2, 3, "x" );
			Assert.True( objMatrix.IsBusy( 2, 3 ) );
			Assert.False( objMatrix.IsBusy( 3, 2 ) );
			Assert.Equal( "x", objMatrix.Get( 2, 3 ) );
			// The row from (0, 2) to (5, 2) crosses the cell added as (2, 3), while the row from
			// (0, 3) to (5, 3) does not.
			Assert.True( objMatrix.IsBusy( new Point( 0, 2 ), new Point( 5, 2 ) ) );
			Assert.False( objMatrix.IsBusy( new Point( 0, 3 ), new Point( 5, 3 ) ) );
		}
		#endregion
	}
}
