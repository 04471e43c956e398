/*
 * Drives the controls library through a real, shown form. Host builds a Form holding a docked Pane
 * whose root scene object fills it. Most tests add controls under that root and call Show, which
 * hands the scene to the pane and paints it. Clicks and keys then go in through Pane, so routing,
 * focus and hit-testing run as they do for a user. Reflection reads or sets private fields, and
 * calls protected handlers, where the tests need state or input no public member gives: the
 * combo-box popup, the scroll-bar thumb and the X11 keyboard table. The last region checks layout
 * arithmetic for grids, column widths and stack panes directly.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using ObbeRa.Common;
using ObbeRa.DrawControls;
using ObbeRa.WinForms;
using Xunit;
using D = ObbeRa.Draw;
using Button = ObbeRa.DrawControls.Button;
using ComboBox = ObbeRa.DrawControls.ComboBox;
using ListView = ObbeRa.DrawControls.ListView;
using TextBox = ObbeRa.DrawControls.TextBox;
using TreeView = ObbeRa.DrawControls.TreeView;

namespace ObbeRa.Tests.DrawControls
{
	/// <summary>
	/// One test a control family, each on a shown DrawPane that gets a user's clicks and keys,
	/// then the rules the families rest on.
	/// </summary>
	public class DrawControlsTests
	{
		#region Host
		/// <summary>A DrawPane with a user's mouse and keyboard.</summary>
		class Pane : DrawPane
		{
			/// <summary>
			/// Sends a move with no button held, so hover and edge state update before any press.
			/// </summary>
			public void  Move( int x, int y )  { OnMouseMove( new MouseEventArgs( MouseButtons.None, 0, x, y, 0 ) ); }
			/// <summary>
			/// Move, press and release at one point, the sequence hover-dependent handlers such as
			/// edge resizing expect.
			/// </summary>
			public void  Click( int x, int y )
			{
				Move( x, y );
				OnMouseDown( new MouseEventArgs( MouseButtons.Left, 1, x, y, 0 ) );
				OnMouseUp( new MouseEventArgs( MouseButtons.Left, 1, x, y, 0 ) );
			}
			/// <summary>
			/// Each character goes in as a key press; editing and navigation keys go through Key as
			/// key-downs instead.
			/// </summary>
			public void  Type( string strText )  { foreach ( char ch in strText )  OnKeyPress( new KeyPressEventArgs( ch ) ); }
			public void  Key( Keys eKey )  { OnKeyDown( new KeyEventArgs( eKey ) ); }
		}

		/// <summary>A shown form holding a pane whose scene root fills it.</summary>
		class Host : IDisposable
		{
			public Form  m_winForm = new Form();
			public Pane  m_winPane = new Pane();
			public D.Object  m_objRoot;

			public Host()
			{
				// Called before any control is shown.
				Application.EnableVisualStyles();
				m_winForm.ClientSize = new Size( 600, 400 );
				m_winPane.Dock = DockStyle.Fill;
				m_winForm.Controls.Add( m_winPane );
				m_objRoot = new D.Object( m_winPane );
				// The root follows the pane's size, so hit-testing covers the whole client area.
				m_objRoot.FillToParent = true;
			}

			/// <summary>Hands the scene to the pane and shows it, so it paints once.</summary>
			public void  Show()
			{
				// The scene is attached before the form is shown, so the first paint already draws
				// it.
				m_winPane.DrawObject = m_objRoot;
				m_winForm.Show();
				Paint();
			}

			public void  Paint()
			{
				// Invalidate then Update forces a synchronous paint; DoEvents then drains any
				// messages it queued, so layout done during painting is in place before the next
				// assertion.
				m_winPane.Invalidate();
				m_winPane.Update();
				Application.DoEvents();
			}

			/// <summary>
			/// Disposing the form also disposes the pane it holds.
			/// </summary>
			public void  Dispose()  { m_winForm.Dispose(); }
		}

		/// <summary>
		/// Nodes are expanded so their children appear as rows; a node with a parent is also added
		/// to that parent's child list.
		/// </summary>
		static Explorable  Node( Explorable objParent, string strName )
		{
			Explorable  objNode = new Explorable( objParent );
			objNode.Name = strName;
			objNode.Expanded = true;
			if ( objParent != null )  objParent.AddChild( objNode );
			return objNode;
		}

		/// <summary>A grid of twenty rows in a 200 x 100 scroll pane at (10, iTop).</summary>
		static ExplorerGrid  NumbersGrid( Host objHost, int iTop )
		{
			// The top node itself is the data source, and its twenty children become the grid's
			// rows.
			Explorable  objTop = Node( null, "Numbers" );
			for ( int i = 1; i <= 20; i++ )  Node( objTop, "Row " + i );
			ScrollPane  winScroll = new ScrollPane( objHost.m_objRoot, true );
			ExplorerGrid  winGrid = new ExplorerGrid( winScroll );
			winGrid.Columns.Add( new DataGridColumn( winGrid, 0, "Name", "Name", 0, true ) );
			winGrid.DataSource = objTop;
			winScroll.SetBounds( 10, iTop, 200, 100 );
			return winGrid;
		}

		/// <summary>
		/// Reads a non-public instance or static field by name; pass a null object for a static
		/// one.
		/// </summary>
		static object  Field( object obj, Type type, string strName )
		{
			return type.GetField( strName, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static ).GetValue( obj );
		}

		/// <summary>
		/// Reads the private thumb position from the bar's concrete type.
		/// </summary>
		static int  Thumb( D.Object objBar )  { return (int)Field( objBar, objBar.GetType(), "m_iThumbPosition" ); }

		/// <summary>
		/// Keeps the message loop running for the given time so timers can fire, sleeping 10 ms
		/// between passes; plain Thread.Sleep would block them.
		/// </summary>
		static void  Pump( int iMilliseconds )
		{
			DateTime  dtEnd = DateTime.Now.AddMilliseconds( iMilliseconds );
			while ( DateTime.Now < dtEnd )  { Application.DoEvents();  System.Threading.Thread.Sleep( 10 ); }
		}

		/// <summary>Holds Ctrl down (Mono keeps the keyboard's modifier state here) or lets it go.</summary>
		static void  Ctrl( bool bDown )
		{
			// Reaches the internal X11 driver type, its static Keyboard object and that object's
			// key state table, indexed by Keys.ControlKey.
			Type  typeX11 = typeof( Form ).Assembly.GetType( "System.Windows.Forms.XplatUIX11" );
			object  objKeyboard = typeX11.GetField( "Keyboard", BindingFlags.NonPublic | BindingFlags.Static ).GetValue( null );
			( (byte[])Field( objKeyboard, objKeyboard.GetType(), "key_state_table" ) )[ (int)Keys.ControlKey ] = (byte)( bDown ? 0x80 : 0 );
		}

		/// <summary>A grid that records the rows it draws.</summary>
		class RowGrid : DrawGrid
		{
			/// <summary>
			/// Holds the row number of every cell DrawCell is asked to paint, once per drawn cell.
			/// </summary>
			public ArrayList  m_aRows = new ArrayList();
			public RowGrid( D.Object objParent ) : base( objParent )  { }
			/// <summary>
			/// Replaces cell painting entirely, so a draw only records which rows were reached.
			/// </summary>
			protected override void  DrawCell( D.Context objContext, GridCell objCell, CellColumn objColumn, int y, int iHeight )  { m_aRows.Add( objCell.Row ); }
		}

		class Fruit
		{
			/// <summary>
			/// The list-view columns below bind to these properties by their names.
			/// </summary>
			public string  Name  { get; set; }
			public int  Weight  { get; set; }
			public Fruit( string strName, int iWeight )  { Name = strName;  Weight = iWeight; }
		}
		#endregion

		#region Jobs
		[Fact]
		public void  PaneRoutesAClickToThePushButton()
		{
			using ( Host objHost = new Host() )
			{
				Button  winButton = new Button( objHost.m_objRoot, "Push" );
				winButton.SetBounds( 10, 10, 80, 24 );
				int  nClicks = 0;
				winButton.OnClick += delegate { nClicks++; };
				objHost.Show();

				// (20, 20) is inside the button's 10..90 by 10..34 bounds.
				objHost.m_winPane.Click( 20, 20 );
				Assert.Equal( 1, nClicks );
				objHost.m_winPane.Click( 200, 200 );			// beside it
				Assert.Equal( 1, nClicks );
				// A disabled button ignores a click that lands inside it.
				winButton.Enabled = false;
				objHost.m_winPane.Click( 20, 20 );
				Assert.Equal( 1, nClicks );
			}
		}

		[Fact]
		public void  TextBoxTakesTypingAfterAClickAndEditsWithKeys()
		{
			using ( Host objHost = new Host() )
			{
				TextBox  winText = new TextBox( objHost.m_objRoot );
				winText.SetBounds( 10, 10, 200, winText.Height );
				TextBox  winPassword = new TextBox( objHost.m_objRoot );
				winPassword.PasswordChar = '*';
				winPassword.MaxLength = 4;
				winPassword.SetBounds( 10, 50, 200, winPassword.Height );
				objHost.Show();

				// The click inside the first box gives it focus, so the typed characters go to it
				// and the caret ends after them.
				objHost.m_winPane.Click( 20, 15 );
				objHost.m_winPane.Type( "abc" );
				Assert.Equal( "abc", winText.Text );
				Assert.Equal( 3, winText.CaretPosition );
				// Left moves the caret from 3 to 2, and Back removes the 'b' before it, leaving
				// the caret at 1.
				objHost.m_winPane.Key( Keys.Left );
				objHost.m_winPane.Key( Keys.Back );
				Assert.Equal( "ac", winText.Text );
				Assert.Equal( 1, winText.CaretPosition );
				winText.SelectAll();
				winText.Cut();											// through the clipboard
				Assert.Equal( "", winText.Text );
				// The clipboard still holds "ac" from the cut, so two pastes give "acac".
				winText.Paste();
				winText.Paste();
				Assert.Equal( "acac", winText.Text );
				winText.SelectAll();
				winText.Delete();
				Assert.Equal( "", winText.Text );

				objHost.m_winPane.Click( 20, 55 );				// focus moves to the password box
				objHost.m_winPane.Type( "secret" );
				// MaxLength 4 cuts "secret" to its first four characters, and the first box gets
				// none of the typing.
				Assert.Equal( "secr", winPassword.Text );
				Assert.Equal( "", winText.Text );
			}
		}

		[Fact]
		public void  TextBoxCtrlKeysMoveByWordsAndLeaveAReadOnlyBoxAlone()
		{
			using ( Host objHost = new Host() )
			{
				TextBox  winText = new TextBox( objHost.m_objRoot );
				winText.SetBounds( 10, 10, 200, winText.Height );
				objHost.Show();
				objHost.m_winPane.Click( 20, 15 );
				objHost.m_winPane.Type( "ab cd  " );						// whitespace after the last word
				// Home puts the caret at 0 before Ctrl is held.
				objHost.m_winPane.Key( Keys.Home );
				Ctrl( true );
				try
				{
					objHost.m_winPane.Key( Keys.Right );
					// From 0 the first word jump stops at 3, the start of "cd" after "ab ".
					Assert.Equal( 3, winText.CaretPosition );
					objHost.m_winPane.Key( Keys.Right );
					Assert.Equal( 7, winText.CaretPosition );				// the end of the text
					// Once read-only, Ctrl+X leaves the selected text and Ctrl+V leaves out the
					// "xy" on the clipboard, so the text is unchanged.
					winText.ReadOnly = true;
					winText.SelectAll();
					objHost.m_winPane.Key( Keys.X );
					Clipboard.SetText( "xy" );
					objHost.m_winPane.Key( Keys.V );
					Assert.Equal( "ab cd  ", winText.Text );
				}
				finally
				{
					// Released in finally so a failed assertion cannot leave Ctrl held for later
					// tests.
					Ctrl( false );
				}
			}
		}

		[Fact]
		public void  TextBoxPaintsItsFrameThroughTheClassicPath()
		{
			using ( Host objHost = new Host() )
			{
				TextBox  winText = new TextBox( objHost.m_objRoot );
				winText.SetBounds( 0, 0, 100, winText.Height );
				objHost.Show();
				using ( Bitmap bmp = new Bitmap( 120, 40 ) )
				using ( Graphics g = Graphics.FromImage( bmp ) )
				{
					// Magenta marks every pixel the control does not paint.
					g.Clear( Color.Magenta );
					winText.Draw( new D.Context( g ) );		// uxtheme.dll's IsAppThemed answers no
					// Pixels at the left edge and in the middle of row 5 must both have been
					// painted.
					Assert.NotEqual( Color.Magenta.ToArgb(), bmp.GetPixel( 0, 5 ).ToArgb() );
					Assert.NotEqual( Color.Magenta.ToArgb(), bmp.GetPixel( 50, 5 ).ToArgb() );
				}
			}
		}

		[Fact]
		public void  FormattersFilterTypingAndFormatText()
		{
			using ( Host objHost = new Host() )
			{
				TextBox  winNumber = new TextBox( objHost.m_objRoot );
				winNumber.Formatter = new NumberFormatter();
				winNumber.SetBounds( 10, 10, 100, winNumber.Height );
				objHost.Show();
				objHost.m_winPane.Click( 20, 15 );
				// The number formatter drops the 'x' and keeps the digits and the decimal point.
				objHost.m_winPane.Type( "12x.5" );
				Assert.Equal( "12.5", winNumber.Text );
			}
			Assert.Equal( "12' 3\"", new LengthFormatter().Format( "12.25" ) );			// format from Resources.resx
			UnitOfMeasureFormatter  objFeet = new UnitOfMeasureFormatter( "Length" );
			// 5.5 feet formats as 5 feet and 0.5 x 12 = 6 inches, just as 12.25 gives 3 inches.
			Assert.Equal( "5' 6\"", objFeet.Format( "5.5" ) );
			// Parsing turns both the formatted text and the shorter form back into 5.5.
			Assert.Equal( 5.5m, objFeet.Parse( "5' 6\"" ) );
			Assert.Equal( 5.5m, objFeet.Parse( "5ft6" ) );						// the trailing number is the inches
			// An unknown measure name is rejected when the formatter is built.
			Assert.ThrowsAny<Exception>( delegate { new UnitOfMeasureFormatter( "NoSuchMeasure" ); } );
		}

		[Fact]
		public void  ComboBoxDropDownPicksARow()
		{
			using ( Host objHost = new Host() )
			{
				ComboBox  winCombo = new ComboBox( objHost.m_objRoot );
				winCombo.Choices.Add( "a", "Apple" );
				winCombo.Choices.Add( "b", "Banana" );
				winCombo.Choices.Add( "c", "Cherry" );
				winCombo.SetBounds( 10, 10, 150, winCombo.Height );
				objHost.Show();

				// Clicking the box opens the popup kept in a static field shared by all combo
				// boxes.
				objHost.m_winPane.Click( 20, 15 );
				ComboBoxPopup  winPopup = (ComboBoxPopup)Field( null, typeof( ComboBox ), "s_winPopup" );
				try
				{
					Assert.True( winPopup.Visible );
					DrawPane  winList = (DrawPane)Field( winPopup, typeof( ComboBoxPopup ), "m_winDrawPane" );
					int  yRow = winList.Height / 2;										// the middle of three rows
					// The popup's list is its own control, so its protected mouse handlers are
					// called by reflection with a point in its own coordinates.
					MethodInfo  miDown = typeof( DrawPane ).GetMethod( "OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance );
					MethodInfo  miUp = typeof( DrawPane ).GetMethod( "OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance );
					MouseEventArgs  e = new MouseEventArgs( MouseButtons.Left, 1, 10, yRow, 0 );
					miDown.Invoke( winList, new object[] { e } );
					miUp.Invoke( winList, new object[] { e } );

					// The middle row is the second choice: index 1, its text "Banana", and
					// SelectedItem gives back its id "b".
					Assert.Equal( 1, winCombo.SelectedIndex );
					Assert.Equal( "Banana", winCombo.Text );
					Assert.Equal( "b", winCombo.SelectedItem );
					// Picking a row closes the popup.
					Assert.False( winPopup.Visible );
				}
				finally
				{
					winPopup.Dispose();		// the shared popup would otherwise be finalized off the UI thread
					// Clearing the static field makes the next combo box build a fresh popup.
					typeof( ComboBox ).GetField( "s_winPopup", BindingFlags.NonPublic | BindingFlags.Static ).SetValue( null, null );
				}

				// Setting SelectedItem by id also updates the shown text.
				winCombo.SelectedItem = "c";
				Assert.Equal( "Cherry", winCombo.Text );
				winCombo.SelectedItem = "zz";						// unknown id: no change
				Assert.Equal( 2, winCombo.SelectedIndex );
			}
		}

		[Fact]
		public void  ComboBoxNearTheScreenBottomDropsUpwards()
		{
			using ( Host objHost = new Host() )
			{
				Rectangle  rScreen = Screen.PrimaryScreen.Bounds;
				objHost.m_winForm.StartPosition = FormStartPosition.Manual;
				// The form's bottom sits on the screen's bottom, leaving no room below the combo
				// box.
				objHost.m_winForm.Location = new Point( rScreen.Left + 50, rScreen.Bottom - objHost.m_winForm.Height );
				ComboBox  winCombo = new ComboBox( objHost.m_objRoot );
				foreach ( string strFruit in new string[] { "Apple", "Banana", "Cherry" } )
					winCombo.Choices.Add( strFruit, strFruit );
				winCombo.SetBounds( 10, 380, 150, winCombo.Height );						// its drop-down does not fit below
				objHost.Show();

				objHost.m_winPane.Click( 20, 385 );
				ComboBoxPopup  winPopup = (ComboBoxPopup)Field( null, typeof( ComboBox ), "s_winPopup" );
				try
				{
					Assert.True( winPopup.Visible );
					// The combo box's top is converted to screen coordinates to compare with the
					// popup's screen bounds.
					Assert.True( winPopup.Bounds.Bottom <= objHost.m_winPane.PointToScreen( new Point( 10, 380 ) ).Y );	// above the box
				}
				finally
				{
					winPopup.Dispose();
					typeof( ComboBox ).GetField( "s_winPopup", BindingFlags.NonPublic | BindingFlags.Static ).SetValue( null, null );
				}
			}
		}

		[Fact]
		public void  ListViewSortsByAHeaderClickAndSelectsWithinItsBounds()
		{
			using ( Host objHost = new Host() )
			{
				ListView  winList = new ListView( objHost.m_objRoot );
				winList.Columns.Add( new ListViewGridColumn( 0, "Name", "Name", 0 ) );
				winList.Columns.Add( new ListViewGridColumn( 1, "Weight", "Weight", 60 ) );
				ArrayList  aFruit = new ArrayList( new Fruit[] { new Fruit( "Pear", 180 ), new Fruit( "Fig", 50 ), new Fruit( "Melon", 900 ) } );
				winList.DataSource = new DataSourceList( aFruit );
				winList.SetBounds( 200, 100, 240, 150 );
				int  nChanged = 0;
				winList.SelectedIndexChanged += delegate { nChanged++; };
				objHost.Show();

				// The list view's grid is its first child and takes the list view's own place and
				// width.
				D.Object  objGrid = winList.Children[ 0 ];
				Assert.Equal( 200, objGrid.Left );							// in the list view's place
				Assert.Equal( 100, objGrid.Top );
				Assert.Equal( 240, objGrid.Width );
				// Row 0 is the column header, so data row n spans 100 + n * iRowHt to 100 + (n +
				// 1) * iRowHt.
				int  iRowHt = ( (DrawGrid)objGrid ).GetRowHeight( 0 );

				objHost.m_winPane.Click( 210, 100 + iRowHt + iRowHt / 2 );	// first data row: Pear
				Assert.Equal( 0, winList.SelectedIndex );
				// Selecting the first row raises SelectedIndexChanged exactly once.
				Assert.Equal( 1, nChanged );
				objHost.m_winPane.Click( 210, 100 + iRowHt / 2 );				// the Name header sorts
				// Sorting reorders the list passed in as the data source: ascending by name gives
				// Fig, Melon, Pear.
				Assert.Equal( "Fig", ( (Fruit)aFruit[ 0 ] ).Name );
				Assert.Equal( 2, winList.SelectedIndex );						// the selection follows Pear
				objHost.m_winPane.Click( 210, 100 + iRowHt / 2 );				// again: descending
				// The second header click sorts descending, Pear, Melon, Fig, which puts Pear,
				// still selected, back at index 0.
				Assert.Equal( "Pear", ( (Fruit)aFruit[ 0 ] ).Name );
				// x = 100 is left of the list view's x = 200, so the selection stays at 0.
				objHost.m_winPane.Click( 100, 120 );							// left of the list: nothing
				Assert.Equal( 0, winList.SelectedIndex );
				objHost.m_winPane.Click( 210, 100 + 3 * iRowHt + iRowHt / 2 );	// the third row
				winList.DataSource = new DataSourceList( new ArrayList( new Fruit[] { new Fruit( "Kiwi", 70 ) } ) );
				objHost.m_winPane.Click( 210, 100 + iRowHt / 2 );				// sorts the new list
				// After a new data source and a sort, no row is selected; the earlier selection
				// does not carry over.
				Assert.Equal( -1, winList.SelectedIndex );
			}
		}

		[Fact]
		public void  TreeViewDrawsLeavesSelectsAndCollapses()
		{
			using ( Host objHost = new Host() )
			{
				// Garden is the data source and is not drawn as a row itself; its descendants give
				// the three rows Trees, Oak and Flowers.
				Explorable  objTop = Node( null, "Garden" );
				Explorable  objTrees = Node( objTop, "Trees" );
				Node( objTrees, "Oak" );
				Node( objTop, "Flowers" );
				TreeView  winTree = new TreeView( objHost.m_objRoot );
				winTree.DataSource = objTop;
				winTree.SetBounds( 10, 10, 200, 150 );
				objHost.Show();

				DrawGrid  objGrid = (DrawGrid)winTree.Children[ 0 ];
				int  iRowHt = objGrid.GetRowHeight( 0 );
				// The grid is as tall as its visible rows.
				Assert.Equal( 3 * iRowHt, objGrid.Height );						// Trees, Oak, Flowers
				// y falls in the middle of the third row, Flowers.
				objHost.m_winPane.Click( 150, 10 + 2 * iRowHt + iRowHt / 2 );
				Assert.Equal( "Flowers", winTree.SelectedItem.Name );

				int  iTriangle = (int)Math.Round( iRowHt / 3.5 );				// Trees is one level in
				// Clicks the expander of Trees; for example, with a 21-pixel row the triangle is
				// round(21 / 3.5) = 6 and x = 10 + 7 + 12 = 29.
				objHost.m_winPane.Click( 10 + iRowHt / 3 + 2 * iTriangle, 10 + iRowHt / 2 );
				Assert.False( objTrees.Expanded );
				// A repaint is needed before the grid's height drops to two rows.
				objHost.Paint();
				Assert.Equal( 2 * iRowHt, objGrid.Height );
				objHost.m_winPane.Click( 150, 10 + iRowHt + iRowHt / 2 );		// Flowers, now the second row
				objTrees.Expanded = true;
				objHost.Paint();
				// Re-expanding puts Flowers back in the third row, and the selection moves with
				// the node rather than staying on a row number.
				Assert.Equal( "Flowers", winTree.SelectedItem.Name );			// the selection follows its node
			}
		}

		[Fact]
		public void  DataGridInAScrollPaneShowsRowsAndScrolls()
		{
			using ( Host objHost = new Host() )
			{
				ExplorerGrid  winGrid = NumbersGrid( objHost, 10 );
				objHost.Show();

				int  iRowHt = winGrid.GetRowHeight( 0 );
				// For example, with 20-pixel rows a 100-pixel pane shows (100 - 20) / 20 = 4 data
				// rows under the header.
				int  nPage = ( 100 - iRowHt ) / iRowHt;								// below the column header
				Assert.Equal( 20, winGrid.NumRows );
				objHost.m_winPane.Click( 30, 10 + iRowHt + iRowHt / 2 );
				Assert.Equal( "Row 1", winGrid.SelectedItem.Name );

				// PageDown returns true when it scrolled; with the example above the position
				// becomes 4 x 20 = 80.
				Assert.True( winGrid.PageDown( true ) );
				Assert.Equal( nPage * iRowHt, winGrid.GetScrollPosition( true ) );
				objHost.m_winPane.Click( 30, 10 + iRowHt + iRowHt / 2 );
				// The same screen point now hits the row one page further on, Row 5 in the
				// example.
				Assert.Equal( "Row " + ( nPage + 1 ), winGrid.SelectedItem.Name );
				winGrid.ScrollTo( true, 10000 );										// stops at the last page
				// In the example the last position is (20 - 4) x 20 = 320, with the last four rows
				// in view.
				Assert.Equal( ( 20 - nPage ) * iRowHt, winGrid.GetScrollPosition( true ) );
				// At the end, ScrollDown reports that nothing moved.
				Assert.False( winGrid.ScrollDown( true, iRowHt ) );
			}
		}

		[Fact]
		public void  ScrollBarRepeatsAHeldArrowAndRestsWhenAllFits()
		{
			using ( Host objHost = new Host() )
			{
				ExplorerGrid  winGrid = NumbersGrid( objHost, 10 );
				objHost.Show();

				ScrollPane  winScroll = (ScrollPane)winGrid.Parent;
				// The scroll bar is the scroll pane's last child; the point 2 pixels above its
				// bottom is on its lower arrow.
				D.Object  objBar = winScroll.Children[ winScroll.NumChildren - 1 ];
				MouseEventArgs  eArrow = new MouseEventArgs( MouseButtons.Left, 1, objBar.XCenter, objBar.Bottom - 2, 0 );
				objBar.OnMouseDown( objHost.m_winPane, eArrow );					// held on the lower arrow
				System.Threading.Thread.Sleep( 300 );								// the UI thread is busy: no repeat
				// The press alone moves the thumb one step, to 1.
				Assert.Equal( 1, Thumb( objBar ) );
				// Pumping lets the repeat fire while the arrow is still held.
				Pump( 500 );
				int  iHeld = Thumb( objBar );
				Assert.True( iHeld > 1 );
				objBar.OnMouseUp( objHost.m_winPane, eArrow );
				Pump( 300 );
				// After release, further pumping no longer moves the thumb.
				Assert.Equal( iHeld, Thumb( objBar ) );

				Explorable  objFew = Node( null, "Few" );
				for ( int i = 100 / winGrid.GetRowHeight( 0 ) - 2; i > 0; i-- )		// as many rows as a page holds
					Node( objFew, "Row" );
				winGrid.DataSource = objFew;
				// Once every row fits in the pane, the thumb goes back to 0.
				Assert.Equal( 0, Thumb( objBar ) );
			}
		}

		[Fact]
		public void  ScrolledPaneHandsObjectsScrolledCoordinates()
		{
			using ( Host objHost = new Host() )
			{
				ExplorerGrid  winGrid = NumbersGrid( objHost, 600 );				// below the first screen
				objHost.m_objRoot.FillToParent = false;
				// At 800 high, the root is taller than the 400-pixel client area, so the pane can
				// scroll over it.
				objHost.m_objRoot.SetBounds( 0, 0, 580, 800 );						// the pane scrolls over it
				objHost.Show();
				objHost.m_winPane.AutoScrollPosition = new Point( 0, 300 );
				Application.DoEvents();
				Assert.Equal( -300, objHost.m_winPane.AutoScrollPosition.Y );

				int  iRowHt = winGrid.GetRowHeight( 0 );
				objHost.m_winPane.Click( 30, 600 - 300 + iRowHt + iRowHt / 2 );		// first row, in client coordinates
				Assert.Equal( "Row 1", winGrid.SelectedItem.Name );
				// The grid's pane spans x 10..210 and y 600..700; 8 pixels in from its right edge
				// and 25 above its bottom, less the 300 scroll, lands on the scroll bar below its
				// thumb.
				objHost.m_winPane.Click( 210 - 8, 700 - 300 - 25 );					// the scroll bar's lower track
				Assert.True( winGrid.GetScrollPosition( true ) > 0 );
			}
		}

		[Fact]
		public void  HeaderEdgeDragResizesTheNeighbourColumn()
		{
			using ( Host objHost = new Host() )
			{
				Header  objHeader = new Header( objHost.m_winPane );
				// The header is built on the pane and then attached under the root scene.
				objHeader.Parent = objHost.m_objRoot;
				objHeader.SetBounds( 0, 0, 300, 24 );
				for ( int i = 0; i < 3; i++ )
					objHeader.AddButton( "C" + i ).SetBounds( i * 100, 0, 100, 24 );
				HeaderEventArgs  eResized = null;
				objHeader.HeaderColumnResized += delegate( object sender, HeaderEventArgs e ) { eResized = e; };
				objHost.Show();

				Pane  winPane = objHost.m_winPane;
				// Two moves let the middle button see the pointer arrive on its right edge at 199
				// before the press.
				winPane.Move( 100, 10 );
				winPane.Move( 199, 10 );												// right edge of the middle button
				MouseEventArgs  eDown = new MouseEventArgs( MouseButtons.Left, 1, 199, 10, 0 );
				D.Object  objMiddle = objHeader.Children[ 1 ];
				objMiddle.OnMouseDown( winPane, eDown );
				objMiddle.OnMouseMove( winPane, new MouseEventArgs( MouseButtons.Left, 1, 219, 10, 0 ) );
				objMiddle.OnMouseUp( winPane, new MouseEventArgs( MouseButtons.Left, 1, 219, 10, 0 ) );

				// Dragging the right edge 20 pixels widens the middle button to 120; its neighbour
				// shrinks to 80 and moves to 220, so the total stays 300.
				Assert.Equal( 120, objMiddle.Width );
				Assert.Equal( 80, objHeader.Children[ 2 ].Width );
				Assert.Equal( 220, objHeader.Children[ 2 ].Left );
				// The event names the middle button, index 1, and reports a right-edge drag.
				Assert.Equal( 1, eResized.Index );
				Assert.False( eResized.Left );
				Assert.False( ( (HeaderButton)objHeader.Children[ 0 ] ).IsOnLeftEdge( 0, 10 ) );	// outer edges stay
			}
		}

		[Fact]
		public void  TabPaneShowsThePageOfTheClickedTab()
		{
			using ( Host objHost = new Host() )
			{
				TabPane  winTabs = new TabPane( objHost.m_objRoot );			// border width 0: no border line
				// The pages are built on the pane without a parent; Add attaches them to the tab
				// pane.
				D.Text  objFirst = new D.Text( objHost.m_winPane );
				D.Text  objSecond = new D.Text( objHost.m_winPane );
				winTabs.Add( objFirst, "One" );
				winTabs.Add( objSecond, "Two" );
				winTabs.SetBounds( 10, 10, 300, 200 );
				objHost.Show();
				// Only the first page is visible at first.
				Assert.True( objFirst.Visible );
				Assert.False( objSecond.Visible );

				// The tab pane's first child holds the tabs; its second child is the tab for
				// "Two".
				D.Object  objTab = winTabs.Children[ 0 ].Children[ 1 ];
				objHost.m_winPane.Click( objTab.XCenter, objTab.YCenter );
				Assert.True( objSecond.Visible );
				Assert.False( objFirst.Visible );
				// The page lies below the tab strip.
				Assert.True( objSecond.Bottom > objTab.Bottom );
			}
		}

		[Fact]
		public void  ClickedTabIsRefittedToFullWidth()
		{
			using ( Host objHost = new Host() )
			{
				TabPane  winTabs = new TabPane( objHost.m_objRoot );
				foreach ( string strCaption in new string[] { "One", "Two", "Three" } )
					winTabs.Add( new D.Text( objHost.m_winPane ), strCaption );
				winTabs.SetBounds( 10, 10, 300, 200 );
				objHost.Show();
				Tab  objThird = (Tab)winTabs.Children[ 0 ].Children[ 2 ];
				// With three tabs in 300 pixels, the third starts minimized.
				Assert.True( objThird.Minimized );

				objHost.m_winPane.Click( objThird.XCenter, objThird.YCenter );
				Assert.False( objThird.Minimized );
				Assert.Equal( 100, objThird.Width );
				// Clicking the third tab minimizes the previously full second tab.
				Assert.True( ( (Tab)winTabs.Children[ 0 ].Children[ 1 ] ).Minimized );
			}
		}

		[Fact]
		public void  OutlookNavigatorSelectsTheClickedButton()
		{
			using ( Host objHost = new Host() )
			{
				OutlookNavigator  winNavigator = new OutlookNavigator( objHost.m_winPane );
				winNavigator.Parent = objHost.m_objRoot;
				// Each button gets a caption and a node; the first button added becomes current.
				OutlookButton  objMail = winNavigator.AddButton( "Mail", Node( null, "Mail" ) );
				OutlookButton  objCalendar = winNavigator.AddButton( "Calendar", Node( null, "Calendar" ) );
				string  strSelected = "";
				// The handler receives the selected button, whose Value here equals its caption.
				winNavigator.OnButtonSelect += delegate( OutlookButton objButton ) { strSelected = objButton.Value; };
				objHost.Show();
				Assert.Same( objMail, winNavigator.CurrentButton );
				Assert.True( objMail.Height > 0 );									// from the OutlookButton bitmap

				objHost.m_winPane.Click( objCalendar.XCenter, objCalendar.YCenter );
				Assert.Equal( "Calendar", strSelected );
				// The banner caption follows the selected button.
				Assert.Equal( "Calendar", winNavigator.BannerCaption );
			}
		}

		[Fact]
		public void  ThumbnailViewPaintsWithoutGrowingAndReportsClicks()
		{
			using ( Host objHost = new Host() )
			{
				ThumbnailView  winThumbs = new ThumbnailView( objHost.m_objRoot );
				winThumbs.RowHeight = 50;
				winThumbs.MinWidth = 100;
				winThumbs.SetBounds( 0, 0, 300, 200 );
				// Plain bitmaps as data create no child objects, as the check after painting
				// shows.
				winThumbs.DataSource = new ArrayList( new object[] { new Bitmap( 20, 20 ), new Bitmap( 20, 20 ), new Bitmap( 20, 20 ), new Bitmap( 20, 20 ) } );
				objHost.Show();
				objHost.Paint();
				Assert.Equal( 0, winThumbs.NumChildren );
				// 300 / 100 gives 3 columns, so 4 items need 2 rows of 50, a height of 100.
				Assert.Equal( 3, winThumbs.NumColumns );
				Assert.Equal( 100, winThumbs.Height );									// two rows

				object  objClicked = null;
				winThumbs.OnThumbnailClick += delegate( object sender, MouseEventArgs e ) { objClicked = sender; };
				// The image has no parent; the view places it while painting, and its centre is
				// then clicked.
				D.Image  objPicture = new D.Image( (D.Object)null, new Bitmap( 20, 20 ) );
				winThumbs.DataSource = new ArrayList( new object[] { objPicture } );
				objHost.Paint();
				objHost.m_winPane.Click( objPicture.XCenter, objPicture.YCenter );
				// The click event passes the clicked item as sender.
				Assert.Same( objPicture, objClicked );
			}
		}

		[Fact]
		public void  WebBrowserHostKeepsItsControlOverItsBounds()
		{
			using ( Host objHost = new Host() )
			{
				D.Object  objArea = new D.Object( objHost.m_objRoot );
				ObbeRa.DrawControls.WebBrowser  winWeb = new ObbeRa.DrawControls.WebBrowser( objArea );
				objHost.Show();
				// Bounds are set after Show, and the hosted control still follows them.
				winWeb.SetBounds( 20, 30, 200, 100 );
				Assert.Equal( new Rectangle( 20, 30, 200, 100 ), winWeb.Control.Bounds );
				// The hosted control sits on the pane itself, at the same coordinates.
				Assert.Same( objHost.m_winPane, winWeb.Control.Parent );
				Assert.True( winWeb.Control.Visible );
			}
		}
		#endregion

		#region Rules
		[Fact]
		public void  EmptyScrollAndTabPanesPaint()
		{
			using ( Host objHost = new Host() )
			{
				ScrollPane  winScroll = new ScrollPane( objHost.m_objRoot, true );			// no child yet
				winScroll.SetBounds( 10, 10, 200, 100 );
				TabPane  winTabs = new TabPane( objHost.m_objRoot );						// no page yet
				winTabs.SetBounds( 10, 120, 200, 100 );
				objHost.Show();
				using ( Bitmap bmp = new Bitmap( 300, 300 ) )
				using ( Graphics g = Graphics.FromImage( bmp ) )
				{
					winScroll.Draw( new D.Context( g ) );
					winTabs.Draw( new D.Context( g ) );
				}
			}
		}

		[Fact]
		public void  GridRowsAndColumnsMeetAsDrawn()
		{
			using ( Host objHost = new Host() )
			{
				RowGrid  objGrid = new RowGrid( objHost.m_objRoot );
				objGrid.NumColumns = 1;
				objGrid.NumRows = 3;
				objGrid.SetBounds( 0, 0, 100, 100 );										// rows of 34, 33 and 33
				// The third row starts at 34 + 33 = 67.
				Assert.Equal( 67, objGrid.GetCellRect( new Cell( 2, 0 ) ).Top );
				using ( Bitmap bmp = new Bitmap( 100, 100 ) )
				using ( Graphics g = Graphics.FromImage( bmp ) )
				{
					g.SetClip( new Rectangle( 0, 40, 100, 10 ) );							// the lower part of the second row
					objGrid.Draw( new D.Context( g ) );
				}
				// The clip 40..50 lies wholly in the second row (34..67), so only row 1 is drawn,
				// once for its single column.
				Assert.Equal( new object[] { 1 }, objGrid.m_aRows.ToArray() );
			}
			TreeViewGridColumnList  aColumns = new TreeViewGridColumnList();
			aColumns.Add( new TreeViewGridColumn( 0, "", "", 0 ) );
			aColumns.Add( new TreeViewGridColumn( 1, "", "", 0 ) );
			aColumns.Add( new TreeViewGridColumn( 2, "", "", -1 ) );						// the remainder column
			aColumns.SetColumnWidths( new Rectangle( 0, 0, 300, 20 ) );
			// The remainder column gets the 100 pixels from 200 to 300, so the first two columns
			// take 200 between them.
			Assert.Equal( 100, aColumns[ 2 ].ActualWidth );
			Assert.Equal( 200, aColumns[ 2 ].Start );
		}

		[Fact]
		public void  StackPaneGivesTheResizeChildWhatIsLeft()
		{
			using ( Host objHost = new Host() )
			{
				StackPane  winStack = new StackPane( objHost.m_objRoot, false );
				// Four pixels separate neighbouring children.
				winStack.InnerPadding = 4;
				D.Object  objTop = new D.Object( winStack );
				objTop.Height = 30;
				D.Object  objRest = new D.Object( winStack );
				D.Object  objBottom = new D.Object( winStack );
				objBottom.Height = 20;
				// The child at index 1 takes the height the others leave.
				winStack.ResizeIndex = 1;
				winStack.SetBounds( 0, 0, 100, 200 );

				// 200 - 30 - 20 - 2 x 4 = 142.
				Assert.Equal( 200 - 30 - 20 - 2 * 4, objRest.Height );
				// The middle child starts at 30 + 4 = 34, and the bottom child at 34 + 142 + 4 =
				// 180.
				Assert.Equal( 34, objRest.Top );
				Assert.Equal( 180, objBottom.Top );
				// Every child gets the stack's full 100-pixel width.
				Assert.Equal( 100, objRest.Width );
			}
		}
		#endregion
	}
}
