/*
 * Builds one window whose panel hosts an ObbeRa.Draw scene, fills the scene with styled text,
 * shapes, a picture, a button bar, colour swatches, a tree chart, a keyboard-ordered group and a
 * matrix, and writes what each part reports to the console. ScenePanel is the bridge between
 * WinForms and the scene: a paint draws the whole tree, a mouse press hit-tests the scene and
 * remembers the object it found so the release reaches that same object, and key releases go to
 * the group stored in m_objKeys. Main assigns m_objScene before the form is shown. It then drives
 * clicks and keys from code and runs the message loop, closing on a timer when a number of seconds
 * is given.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

using ObbeRa.Draw;
using D = ObbeRa.Draw;

namespace ObbeRa.Examples.Draw
{
	/// <summary>
	/// Builds one scene with each job of ObbeRa.Draw on a panel that paints it and hands it the
	/// mouse and keys, uses the scene as a user would, prints what came back and shows the form
	/// (for the number of seconds given, or until closed).
	/// </summary>
	class Program
	{
		/// <summary>The host: paints the scene through a Context and routes mouse and keys.</summary>
		class ScenePanel : Panel
		{
			/// <summary>
			/// Root of the scene, painted and hit-tested by every handler below without a null
			/// check, so it has to be set before the first paint or mouse event.
			/// </summary>
			public D.Object  m_objScene;
			/// <summary>
			/// Group that receives key releases; while it is null, keys are ignored.
			/// </summary>
			public GridMovableGroup  m_objKeys;
			/// <summary>
			/// Object found under the pointer at the last press, or null if the press hit empty
			/// space; the release goes to it even if the pointer has since moved elsewhere.
			/// </summary>
			D.Object  m_objCurrent;

			/// <summary>
			/// Double buffering paints into an off-screen buffer first, which avoids flicker when
			/// the whole scene is redrawn.
			/// </summary>
			public ScenePanel()  { DoubleBuffered = true;  BackColor = Color.White; }

			protected override void  OnPaint( PaintEventArgs e )
			{
				// A fresh Context per paint, because the Graphics in PaintEventArgs is valid only
				// for the duration of that paint event.
				Context  objContext = new Context();
				objContext.Canvas = this;
				objContext.Graphics = e.Graphics;
				m_objScene.Draw( objContext );
			}

			/// <summary>
			/// Down, Up and Click build a left-button, single-click event and call the overridden
			/// handlers directly, so scripted input takes the same route through the scene as real
			/// mouse input.
			/// </summary>
			public void  Down( int x, int y )  { OnMouseDown( new MouseEventArgs( MouseButtons.Left, 1, x, y, 0 ) ); }
			public void  Up( int x, int y )  { OnMouseUp( new MouseEventArgs( MouseButtons.Left, 1, x, y, 0 ) ); }
			public void  Click( int x, int y )  { Down( x, y );  Up( x, y ); }

			protected override void  OnMouseDown( MouseEventArgs e )
			{
				m_objCurrent = m_objScene.IsPointIn( e.X, e.Y );
				if ( m_objCurrent != null )  m_objCurrent.OnMouseDown( this, e );
			}
			protected override void  OnMouseUp( MouseEventArgs e )
			{
				if ( m_objCurrent != null )  m_objCurrent.OnMouseUp( this, e );
			}
			protected override void  OnMouseMove( MouseEventArgs e )
			{
				// Moves are not tied to the pressed object: each move goes to whatever lies under
				// the pointer. A pressed object therefore sees moves only while the pointer stays
				// over it.
				D.Object  objHit = m_objScene.IsPointIn( e.X, e.Y );
				if ( objHit != null )  objHit.OnMouseMove( this, e );
			}
			protected override void  OnKeyUp( KeyEventArgs e )
			{
				// Only key releases are forwarded; key presses and key downs never reach the
				// scene.
				if ( m_objKeys != null )  m_objKeys.KeyHandler.OnKeyUp( e );
			}
		}

		/// <summary>
		/// The note style inherits from title and overrides only font and text colour, so its back
		/// colour comes from title, which is what the styles line prints. The two text colours use
		/// different notations: a hex value and a comma list of components.
		/// </summary>
		const string  c_strStyles =
			"<styles>" +
			"<style name='title'><font face='Arial' size='14pt' style='style=bold, italic'/><textcolor value='#203060'/><backcolor value='#e0e8ff'/></style>" +
			"<style name='note' inherits='title'><font face='Arial' size='9pt'/><textcolor value='80,80,80'/></style>" +
			"</styles>";

		[STAThread]
		static void  Main( string[] args )
		{
			Form  winForm = new Form();
			winForm.Text = "ObbeRa.Draw example";
			winForm.ClientSize = new Size( 640, 420 );
			ScenePanel  winPanel = new ScenePanel();
			winPanel.Dock = DockStyle.Fill;
			winForm.Controls.Add( winPanel );

			// A: the scene tree
			D.Object  objScene = new D.Object( winPanel );
			objScene.FillToParent = true;
			winPanel.m_objScene = objScene;

			// D: styles from XML, with inherits
			XmlDocument  xmlStyles = new XmlDocument();
			xmlStyles.LoadXml( c_strStyles );
			StyleSheet  objSheet = new StyleSheet( xmlStyles );
			D.Text  objTitle = new D.Text( objScene );
			objTitle.Style = objSheet[ "title" ];
			objTitle.Value = "ObbeRa.Draw";
			// Title box is 300 by 34 at the top left; TextOffset moves its text away from the
			// edge.
			objTitle.SetBounds( 10, 10, 300, 34 );
			objTitle.TextOffset = 8;
			D.Text  objNote = new D.Text( objScene );
			objNote.Style = objSheet[ "note" ];
			objNote.SetBounds( 10, 380, 620, 30 );
			objNote.TextOffset = 8;
			// Reads the note's BackColor, which the note style never sets itself, so it shows the
			// value inherited from title.
			Console.WriteLine( "styles: title font " + Style.FontToString( objSheet[ "title" ].Font ) + ", note inherits back colour " + objSheet[ "note" ].BackColor.Name );

			// B: shapes
			Area  objCard = new Area( objScene );
			objCard.SetBounds( 10, 60, 140, 80 );
			objCard.Corner = 12;
			objCard.Shadow = 3;
			objCard.BorderWidth = 2;
			objCard.BackColor = Color.LightYellow;
			// The picture is a 48 by 48 bitmap, painted once here and then given 80 by 80 bounds
			// in the scene.
			Bitmap  bmpPicture = new Bitmap( 48, 48 );
			using ( Graphics g = Graphics.FromImage( bmpPicture ) )
			{
				g.Clear( Color.SteelBlue );
				g.FillEllipse( Brushes.Gold, 8, 8, 32, 32 );
			}
			D.Image  objImage = new D.Image( objScene, bmpPicture );
			objImage.SetBounds( 170, 60, 80, 80 );

			// C: a button bar, laid out by hand
			ButtonBar  objBar = new ButtonBar( winPanel );
			// The bar gets the panel as its host in the constructor and its place in the tree
			// through Parent.
			objBar.Parent = objScene;
			objBar.SetBounds( 10, 160, 180, 24 );
			objBar.BorderStyle = Border3DStyle.Raised;
			string[]  aCaptions = { "Red", "Green", "Blue" };
			// Buttons sit at x 10, 70 and 130, each 56 wide, at the bar's own y of 160. These are
			// panel coordinates, not offsets inside the bar.
			for ( int i = 0; i < aCaptions.Length; i++ )
				objBar.AddButton( aCaptions[ i ] ).SetBounds( 10 + i * 60, 160, 56, 24 );
			objBar.ButtonClicked += delegate( object sender, ButtonEventArgs e )
			{
				// e.Index indexes aCaptions because buttons were added in caption order, and each
				// caption doubles as a known colour name for Color.FromName.
				objCard.BackColor = Color.FromName( aCaptions[ e.Index ] );
				objNote.Value = "Button " + e.Index + " (" + aCaptions[ e.Index ] + ") was clicked";
				Console.WriteLine( "button bar: clicked index " + e.Index );
				// Changing properties does not repaint by itself here, so the panel is invalidated
				// to redraw the card and the note.
				winPanel.Invalidate();
			};

			// E: colours, a scheme of shades of one hue (entries are packed 0xBBGGRR, as rgb writes them)
			ColorScheme  objScheme = new ColorScheme( "#3060c0", 5 );
			for ( int i = 0; i < objScheme.Count; i++ )
			{
				Area  objSwatch = new Area( objScene );
				// Each entry is a hex string parsed base 16. Each swatch is 22 wide and starts 24
				// px right of the previous one, leaving 2 px gaps from x 270.
				objSwatch.BackColor = new rgb( Convert.ToUInt32( objScheme[ i ], 16 ) ).ToColor();
				objSwatch.SetBounds( 270 + i * 24, 60, 22, 22 );
			}
			// Index 4 assumes the scheme holds at least five entries, as asked for in its
			// constructor.
			Console.WriteLine( "colours: #102030 is " + new RGBColor( "#102030" ).ToColor() + ", scheme " + string.Join( " ", new string[] { objScheme[ 0 ], objScheme[ 4 ] } ) );

			// F: a tree chart
			D.TreeNode  objRoot = NewNode( objScene, 270 );
			D.TreeNode  objA = NewNode( objRoot, 370 );
			D.TreeNode  objB = NewNode( objRoot, 370 );
			NewNode( objB, 470 );
			NewNode( objB, 470 );
			// y, iTop and iBottom all start at 200 and are passed by ref, so Place can move them;
			// iBottom is printed afterwards.
			int  y = 200, iTop = y, iBottom = y, iRight = 0;
			objRoot.Place( ref y, 10, 0, 0, ref iTop, ref iBottom, ref iRight );
			// Labels copy a node's bounds at the moment of the call, so they must follow Place;
			// made earlier, they would all sit at y 0.
			Label( objScene, objRoot, "root" );
			Label( objScene, objA, "a" );
			Label( objScene, objB, "b" );
			Label( objScene, objB.Children[ 0 ], "b1" );
			Label( objScene, objB.Children[ 1 ], "b2" );
			Console.WriteLine( "tree: root at y " + objRoot.Y + ", a at " + objA.Y + ", b at " + objB.Y + ", bottom " + iBottom );

			// G: selection and reordering with the keyboard
			GridMovableGroup  objGroup = new GridMovableGroup( winPanel );
			objGroup.Parent = objScene;
			objGroup.SetBounds( 10, 200, 200, 170 );
			objGroup.BackColor = Color.WhiteSmoke;
			for ( int i = 0; i < 3; i++ )
			{
				D.Text  objItem = new D.Text( objGroup );
				objItem.Value = "item " + ( i + 1 );
			}
			// Items are made without bounds. LayOut stacks them 30 px apart inside the group: with
			// the group top at 200, they land at y 210, 240 and 270.
			LayOut( objGroup );
			// Registering the group makes the panel's OnKeyUp feed it.
			winPanel.m_objKeys = objGroup;

			// H: the matrix
			Matrix<string>  objMatrix = new Matrix<string>();
			objMatrix.Add( 2, 3, "x" );
			// Point takes x first, so Point(0, 2) to Point(5, 2) spans columns 0 to 5 of row 2.
			// Both rows are printed, so either reading of Add's arguments shows up.
			Console.WriteLine( "matrix: row 2 from column 0 to 5 busy " + objMatrix.IsBusy( new Point( 0, 2 ), new Point( 5, 2 ) ) + ", row 3 busy " + objMatrix.IsBusy( new Point( 0, 3 ), new Point( 5, 3 ) ) );

			winForm.Show();
			// Lets the form create its handles and paint once before the scripted input starts.
			Application.DoEvents();

			// Use it: click the second button, pick item 1, arrow down, Ctrl-less move up
			winPanel.Click( 75, 170 );
			// (20, 70) lies inside the card's bounds (x 10 to 150, y 60 to 140); the line shows
			// whether the hit test returns the card or another object drawn there.
			Console.WriteLine( "hit test at (20,70): " + ( objScene.IsPointIn( 20, 70 ) == objCard ? "the card" : "something else" ) );
			objGroup.SelectObject( objGroup.Children[ 0 ] );
			winPanel.Focus();
			// Calls the group's key handler directly, bypassing the panel's OnKeyUp.
			objGroup.KeyHandler.OnKeyUp( new KeyEventArgs( Keys.Down ) );
			objGroup.MoveUp();
			// Runs again so the positions follow the new order of the children.
			LayOut( objGroup );
			Console.WriteLine( "selection: order now " + ( (D.Text)objGroup.Children[ 0 ] ).Value + ", " + ( (D.Text)objGroup.Children[ 1 ] ).Value + ", " + ( (D.Text)objGroup.Children[ 2 ] ).Value );
			winPanel.Invalidate();

			if ( args.Length > 0 )
			{
				Timer  objTimer = new Timer();
				// args[0] is whole seconds; int.Parse throws on anything that is not an integer.
				objTimer.Interval = int.Parse( args[ 0 ] ) * 1000;
				objTimer.Tick += delegate { winForm.Close(); };
				objTimer.Start();
			}
			Application.Run( winForm );
		}

		/// <summary>
		/// x encodes depth in the chart, and y stays 0 until Place runs; every node is 60 by 24.
		/// </summary>
		static D.TreeNode  NewNode( D.Object objParent, int x )
		{
			D.TreeNode  objNode = new D.TreeNode( objParent );
			objNode.SetBounds( x, 0, 60, 24 );
			objNode.Corner = 6;
			objNode.BorderWidth = 1;
			objNode.BackColor = Color.Honeydew;
			return objNode;
		}

		/// <summary>Tree nodes hold only tree nodes, so a caption goes on the scene above one.</summary>
		static void  Label( D.Object objScene, D.Object objNode, string strName )
		{
			D.Text  objLabel = new D.Text( objScene );
			objLabel.Value = strName;
			objLabel.Bounds = objNode.Bounds;
			objLabel.TextOffset = 6;
		}

		/// <summary>
		/// Places the children in their current collection order, each 10 px in from the group's
		/// left and 30 px below the previous one.
		/// </summary>
		static void  LayOut( GridMovableGroup objGroup )
		{
			int  i = 0;
			foreach ( D.Object objItem in objGroup.Children )
				objItem.SetBounds( objGroup.Left + 10, objGroup.Top + 10 + 30 * i++, 120, 24 );
		}
	}
}
