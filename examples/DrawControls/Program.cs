/*
 * Builds an 880 by 560 form holding one Pane, hangs each family of drawn controls off a single
 * root D.Object, then drives clicks and typing through the pane and prints the state of each
 * control. Pane supplies the scripted input: Click sends a move, a press and a release to the
 * pane's own handlers, and Type sends one KeyPress per character. Everything is placed with
 * absolute pane coordinates, which the scripted clicks target. The root is assigned to DrawObject
 * before the form is shown and before any input. When a number of seconds is given, a timer hides
 * every combo drop-down and then closes the form.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using ObbeRa.Common;
using ObbeRa.DrawControls;
using ObbeRa.WinForms;
using D = ObbeRa.Draw;
using Button = ObbeRa.DrawControls.Button;
using ComboBox = ObbeRa.DrawControls.ComboBox;
using ListView = ObbeRa.DrawControls.ListView;
using TextBox = ObbeRa.DrawControls.TextBox;
using TreeView = ObbeRa.DrawControls.TreeView;
using WebBrowser = ObbeRa.DrawControls.WebBrowser;

namespace ObbeRa.Examples.DrawControls
{
	/// <summary>
	/// Puts each family of drawn controls on one DrawPane, uses them as a user would (clicks and
	/// keys go through the pane), prints what came back and shows the form (for the number of
	/// seconds given, or until closed).
	/// </summary>
	class Program
	{
		/// <summary>The pane, with a user's clicks and typing.</summary>
		class Pane : DrawPane
		{
			/// <summary>
			/// The move comes before the press, so the pane sees the pointer over (x, y) before the
			/// button goes down, as with a real mouse.
			/// </summary>
			public void  Click( int x, int y )
			{
				OnMouseMove( new MouseEventArgs( MouseButtons.None, 0, x, y, 0 ) );
				OnMouseDown( new MouseEventArgs( MouseButtons.Left, 1, x, y, 0 ) );
				OnMouseUp( new MouseEventArgs( MouseButtons.Left, 1, x, y, 0 ) );
			}
			public void  Type( string strText )
			{
				// Only KeyPress events are sent, never KeyDown or KeyUp, so just character
				// handling is exercised.
				foreach ( char ch in strText )
					OnKeyPress( new KeyPressEventArgs( ch ) );
			}
		}

		/// <summary>A row of the list view.</summary>
		class Fruit
		{
			/// <summary>
			/// The property names match the field names "Name" and "Weight" given to the list view
			/// columns.
			/// </summary>
			public string  Name  { get; set; }
			public int  Weight  { get; set; }
			public Fruit( string strName, int iWeight )  { Name = strName;  Weight = iWeight; }
		}

		/// <summary>
		/// A null parent gives a root. Because the new node is returned, calls nest:
		/// Node(Node(objTree, "Trees"), "Oak") builds a branch with a child. Every node is
		/// expanded.
		/// </summary>
		static Explorable  Node( Explorable objParent, string strName )
		{
			Explorable  objNode = new Explorable( objParent );
			objNode.Name = strName;
			objNode.Expanded = true;
			if ( objParent != null )  objParent.AddChild( objNode );
			return objNode;
		}

		[STAThread]
		static void  Main( string[] args )
		{
			Application.EnableVisualStyles();
			Form  winForm = new Form();
			winForm.Text = "ObbeRa.DrawControls example";
			winForm.ClientSize = new Size( 880, 560 );
			Pane  winPane = new Pane();
			winPane.Dock = DockStyle.Fill;
			winPane.BackColor = Color.White;
			winForm.Controls.Add( winPane );

			// A: the host and the scene root
			D.Object  objRoot = new D.Object( winPane );
			objRoot.FillToParent = true;

			// B: push button
			Button  winButton = new Button( objRoot, "Push me" );
			winButton.SetBounds( 10, 10, 100, 26 );
			int  nPushes = 0;
			// The delegate captures nPushes, so the count printed after the scripted click
			// reflects it.
			winButton.OnClick += delegate { nPushes++; };

			// C: text boxes (plain, password with max length, multi-line)
			TextBox  winText = new TextBox( objRoot );
			// Only position and width are chosen; the height stays the text box's own Height.
			winText.SetBounds( 10, 50, 200, winText.Height );
			TextBox  winPassword = new TextBox( objRoot );
			winPassword.PasswordChar = '*';
			// Typing "secret" later sends six characters at a limit of 5, and the print shows what
			// was kept.
			winPassword.MaxLength = 5;
			winPassword.SetBounds( 10, 80, 200, winPassword.Height );

			// D: formatters
			TextBox  winNumber = new TextBox( objRoot );
			winNumber.Formatter = new NumberFormatter();
			winNumber.SetBounds( 10, 110, 95, winNumber.Height );
			TextBox  winMoney = new TextBox( objRoot );
			winMoney.Formatter = new CurrencyFormatter();
			winMoney.SetBounds( 115, 110, 95, winMoney.Height );

			// E: combo box with its drop-down grid
			ComboBox  winCombo = new ComboBox( objRoot );
			winCombo.Choices.Add( "a", "Apple" );
			winCombo.Choices.Add( "b", "Banana" );
			winCombo.Choices.Add( "c", "Cherry" );
			winCombo.SetBounds( 10, 140, 200, winCombo.Height );
			// The drop-down gets its own style, built from Style.Default with a white background.
			D.Style  objPopupStyle = new D.Style( D.Style.Default );
			objPopupStyle.BackColor = Color.White;
			winCombo.PopupStyle = objPopupStyle;

			// F: list view with columns, tree view over an explorable tree, and a header bar
			ListView  winList = new ListView( objRoot );
			winList.Columns.Add( new ListViewGridColumn( 0, "Name", "Name", 0 ) );
			winList.Columns.Add( new ListViewGridColumn( 1, "Weight", "Weight", 80 ) );
			// The rows start in the order Pear, Fig, Melon, so the selected index printed after
			// the header click depends on the order that click leaves.
			winList.DataSource = new DataSourceList( new ArrayList( new Fruit[] { new Fruit( "Pear", 180 ), new Fruit( "Fig", 50 ), new Fruit( "Melon", 900 ) } ) );
			winList.LineColor = Color.LightGray;
			winList.SetBounds( 240, 10, 300, 110 );

			// Tree: Garden holds Trees (with Oak) and Flowers, and Node has expanded them all.
			Explorable  objTree = Node( null, "Garden" );
			Node( Node( objTree, "Trees" ), "Oak" );
			Node( objTree, "Flowers" );
			TreeView  winTree = new TreeView( objRoot );
			winTree.DataSource = objTree;
			winTree.SetBounds( 240, 130, 300, 110 );

			// The header takes the pane as host in its constructor and its place in the tree
			// through Parent; its three buttons sit side by side, 100 px wide, from x 240.
			Header  objHeader = new Header( winPane );
			objHeader.Parent = objRoot;
			objHeader.SetBounds( 240, 250, 300, 24 );
			for ( int i = 0; i < 3; i++ )
				objHeader.AddButton( "Column " + ( i + 1 ) ).SetBounds( 240 + i * 100, 250, 100, 24 );

			// G: tab pane
			TabPane  winTabs = new TabPane( objRoot );
			winTabs.BorderWidth = 1;
			// The pages are created on the pane rather than under the root, and are handed to the
			// tab pane by Add.
			D.Text  objPage1 = new D.Text( winPane );
			objPage1.Value = "First page";
			D.Text  objPage2 = new D.Text( winPane );
			objPage2.Value = "Second page";
			winTabs.Add( objPage1, "One" );
			winTabs.Add( objPage2, "Two" );
			winTabs.SetBounds( 10, 290, 220, 120 );

			// H: outlook navigator
			D.Object  objNavigatorArea = new D.Object( objRoot );
			objNavigatorArea.SetBounds( 570, 10, 280, 270 );
			OutlookNavigator  winNavigator = new OutlookNavigator( winPane );
			winNavigator.Parent = objNavigatorArea;
			winNavigator.AddButton( "Mail", Node( null, "Mail" ) );
			winNavigator.AddButton( "Calendar", Node( null, "Calendar" ) );
			string  strSelected = "";
			// The delegate captures strSelected and stores the value of whichever button gets
			// selected.
			winNavigator.OnButtonSelect += delegate( OutlookButton objButton ) { strSelected = objButton.Value; };

			// I: a scroll pane with its scroll bar around a data grid (explorer grid)
			ScrollPane  winScroll = new ScrollPane( objRoot, true );
			Explorable  objMany = Node( null, "Numbers" );
			// 30 rows under one root, so the grid has rows to scroll through for PageDown below.
			for ( int i = 1; i <= 30; i++ )  Node( objMany, "Row " + i );
			ExplorerGrid  winGrid = new ExplorerGrid( winScroll );
			winGrid.Columns.Add( new DataGridColumn( winGrid, 0, "Name", "Name", 0, true ) );
			winGrid.DataSource = objMany;
			winScroll.SetBounds( 240, 290, 300, 120 );

			// J: thumbnails
			ThumbnailView  winThumbs = new ThumbnailView( objRoot );
			winThumbs.RowHeight = 56;
			winThumbs.MinWidth = 90;
			ArrayList  aPictures = new ArrayList();
			foreach ( Color clr in new Color[] { Color.Tomato, Color.SeaGreen, Color.SteelBlue } )
			{
				Bitmap  bmp = new Bitmap( 60, 40 );
				using ( Graphics g = Graphics.FromImage( bmp ) )  g.Clear( clr );
				aPictures.Add( bmp );
			}
			winThumbs.DataSource = aPictures;
			winThumbs.SetBounds( 570, 290, 280, 120 );

			// K: web browser host
			try
			{
				D.Object  objWebArea = new D.Object( objRoot );
				objWebArea.SetBounds( 10, 430, 840, 110 );
				WebBrowser  winWeb = new WebBrowser( objWebArea );
				winWeb.SetBounds( 10, 430, 840, 110 );
				Console.WriteLine( "web browser: hosted " + winWeb.Control.GetType().Name );
			}
			catch ( Exception e )
			{
				Console.WriteLine( "web browser: not available here (" + e.GetType().Name + ")" );
			}

			winPane.DrawObject = objRoot;
			winForm.Show();
			// Lets the form create its handles and paint before the scripted input starts.
			Application.DoEvents();

			// Use them
			winPane.Click( 50, 20 );
			Console.WriteLine( "button: pushed " + nPushes + " time(s)" );

			// Each click focuses a box before typing; y 55, 85 and 115 fall inside the boxes
			// placed at y 50, 80 and 110.
			winPane.Click( 20, 55 );
			winPane.Type( "hello" );
			Console.WriteLine( "text box: \"" + winText.Text + "\", caret at " + winText.CaretPosition );
			winPane.Click( 20, 85 );
			winPane.Type( "secret" );
			Console.WriteLine( "password box keeps \"" + winPassword.Text + "\" (max length 5)" );
			winPane.Click( 20, 115 );
			// Mixes a letter into a number, so the printed text shows which characters the
			// formatter kept.
			winPane.Type( "12x.5" );
			Console.WriteLine( "number formatter: typing 12x.5 gives \"" + winNumber.Text + "\"" );
			// Set through Text rather than typed, so the formatter sees the whole value at once.
			winMoney.Text = "1234.5";
			Console.WriteLine( "currency formatter: 1234.5 shows as \"" + winMoney.Text + "\"" );

			// Selects by the key "b", then prints the display text chosen for it.
			winCombo.SelectedItem = "b";
			Console.WriteLine( "combo box: selected \"" + winCombo.Text + "\"" );

			winPane.Click( 300, 25 );		// the Name header: sort
			winPane.Click( 300, 50 );		// a row
			Console.WriteLine( "list view: selected row " + winList.SelectedIndex + " after sorting by name" );
			// (300, 160) falls inside the tree view's bounds, y 130 to 240; the print allows for
			// nothing being selected.
			winPane.Click( 300, 160 );		// a tree row
			Console.WriteLine( "tree view: selected " + ( winTree.SelectedItem != null ? winTree.SelectedItem.Name : "nothing yet" ) );

			// (150, 300) lies inside the tab pane's bounds (x 10 to 230, y 290 to 410), 10 px
			// below its top.
			winPane.Click( 150, 300 );
			Console.WriteLine( "tab pane: second page visible " + objPage2.Visible );
			// (640, 270) lies inside the navigator area (x 570 to 850, y 10 to 280), 10 px above
			// its bottom.
			winPane.Click( 640, 270 );
			Console.WriteLine( "navigator: selected \"" + strSelected + "\"" );
			// Pages the grid down in code rather than by clicking; the print reads the row count
			// and the scroll position that results.
			winGrid.PageDown( true );
			Console.WriteLine( "data grid: " + winGrid.NumRows + " rows, scrolled to " + winGrid.GetScrollPosition( true ) + " px" );
			winPane.Invalidate();
			// Pumps the repaint so the thumbnail view paints before its children are counted.
			Application.DoEvents();
			Console.WriteLine( "thumbnails: " + winThumbs.NumChildren + " child objects after painting" );

			// Leave the pointer on an empty spot and open the combo box's drop-down grid
			winPane.Click( 400, 520 );
			// (100, 150) lies inside the combo box, which starts at y 140.
			winPane.Click( 100, 150 );
			Console.WriteLine( "combo box: drop-down opened" );

			if ( args.Length > 0 )
			{
				Timer  objTimer = new Timer();
				objTimer.Interval = int.Parse( args[ 0 ] ) * 1000;
				// The drop-downs are hidden before the form closes.
				objTimer.Tick += delegate { ComboBoxPopup.HideAll();  winForm.Close(); };
				objTimer.Start();
			}
			Application.Run( winForm );
		}
	}
}
