/*
 * Program derives from ObbeRaApp, so Main can set Name and call the registry and window-placement
 * helpers directly. Main builds one form, exercises document handling, an explorable tree, combo
 * and list helpers, a form controller with control groups, key filters and a movable key handler,
 * cells and columns, and registry storage, and prints a line for each. Notes answers its file
 * dialog with a fixed path, so Save As runs without a user. Box and Moves are minimal
 * implementations of the text and selection interfaces. Add copies an explorable tree into
 * TreeNodes, and Allowed reports which characters a filter lets through. The form is shown early
 * so layout changes can be measured, then hidden before Application.Run shows it again.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;

using ObbeRa.Common;
using ObbeRa.WinForms;

namespace ObbeRa.Examples.WinForms
{
	/// <summary>
	/// Runs each job of ObbeRa.WinForms on one form, prints what came back and shows the form
	/// (for the number of seconds given, or until closed).
	/// </summary>
	class Program : ObbeRaApp
	{
		#region Helpers used below
		/// <summary>A text document whose Save As dialog answers with a fixed path.</summary>
		class Notes : TextDocument
		{
			public string  m_strAnswer;
			/// <summary>
			/// No dialog is shown: the file name becomes m_strAnswer and true is returned as if the
			/// user had pressed OK.
			/// </summary>
			protected override bool  ShowDialog( FileDialog dlgOpen )  { dlgOpen.FileName = m_strAnswer; return true; }
		}

		class Box : IText
		{
			public string  Text  { get; set; }
		}

		class Moves : ISelection, IMovable
		{
			/// <summary>
			/// Only the actions that append to the log appear in the printed line; the empty
			/// members leave no trace.
			/// </summary>
			public string  m_strLog = "";
			public void  SelectionUp()  { m_strLog += "up "; }
			public void  SelectionDown()  { m_strLog += "down "; }
			public void  SelectionLeft()  { m_strLog += "left "; }
			public void  SelectionRight()  { m_strLog += "right "; }
			public void  SelectionTop()  {}
			public void  SelectionBottom()  {}
			public void  DeleteSelection()  { m_strLog += "delete "; }
			public void  ClearSelection()  { m_strLog += "clear "; }
			public void  MoveUp()  { m_strLog += "move-up "; }
			public void  MoveDown()  {}
			public void  MoveLeft()  {}
			public void  MoveRight()  {}
			public void  MoveTop()  {}
			public void  MoveBottom()  {}
			public void  MoveBeginning()  {}
			public void  MoveEnd()  {}
		}

		/// <summary>
		/// Depth-first copy: each explorable is linked to its TreeNode through SetTreeNode.
		/// Children are visited only when HasChildrenInTree is true.
		/// </summary>
		static void  Add( TreeNodeCollection aNodes, IExplorable objNode )
		{
			TreeNode  objTreeNode = aNodes.Add( objNode.Name );
			objNode.SetTreeNode( objTreeNode );
			if ( objNode.HasChildrenInTree )
				foreach( IExplorable objChild in objNode.TreeChildren )
					Add( objTreeNode.Nodes, objChild );
		}

		/// <summary>
		/// A character counts as allowed when OnKeyPress leaves Handled false. The kept characters
		/// are never written back to the Box, so each one is judged against the same text. For
		/// example, a filter that handled only 'x' would turn "12/3x" into "12/3".
		/// </summary>
		static string  Allowed( KeyFilter objFilter, string strKeys )
		{
			string  strAllowed = "";
			foreach( char ch in strKeys )
			{
				KeyPressEventArgs  e = new KeyPressEventArgs( ch );
				objFilter.OnKeyPress( e );
				if ( ! e.Handled )
					strAllowed += ch;
			}
			return strAllowed;
		}
		#endregion

		[STAThread]
		static void  Main( string [] args )
		{
			Application.EnableVisualStyles();
			Name = "WinFormsExample";
			Form  winForm = new Form();
			winForm.Text = "ObbeRa.WinForms example";
			winForm.ClientSize = new Size( 560, 320 );

			// Document New/Save As/Close/Open over a text model.
			string  strFile = Path.Combine( Path.GetTempPath(), "WinFormsExample.txt" );
			Notes  objDoc = new Notes();
			objDoc.m_strAnswer = strFile;
			// Assigning Data comes before any save, and the first CloseFile is expected to fail;
			// its result is negated into bCloseRefused.
			objDoc.Data = "first line\nsecond line";
			bool  bCloseRefused = ! objDoc.CloseFile();
			bool  bSaved = objDoc.SaveFileAs();
			bool  bClosed = objDoc.CloseFile();
			Notes  objOpened = new Notes();
			// Opens the saved file in a second, fresh document, so the data read back can only
			// have come from the file.
			bool  bOpened = objOpened.OpenFile( strFile );
			Console.WriteLine( "Document: close refused while modified {0}, SaveAs {1}, close after save {2}, reopened {3} with {4} bytes",
				bCloseRefused, bSaved, bClosed, bOpened, objOpened.Data.Length );

			// Explorable tree from XML, shown in a TreeView.
			XmlDocument  xmlDoc = new XmlDocument();
			// Load reads the root's own name, and each <node> element becomes a child in the loop
			// below.
			xmlDoc.LoadXml( "<tree><name>Jobs</name><node><name>Daily</name></node><node><name>Weekly</name></node></tree>" );
			Explorable  objRoot = new Explorable( null );
			objRoot.Load( xmlDoc.DocumentElement );
			foreach( XmlElement xmlChild in xmlDoc.DocumentElement.SelectNodes( "node" ) )
				objRoot.AddChild( new Explorable( objRoot, xmlChild ) );
			// The as cast yields null if the first child is not an Explorable;
			// objFirst.NextSibling is then used for the second name.
			Explorable  objFirst = objRoot.GetChildren().GetValueAt( 0 ) as Explorable;
			string  strRows = "";
			foreach( IDataObjectSource objRow in new ExplorableDataSourceList( objRoot ) )
				strRows += objRow.GetString( "Name" ) + " ";
			Console.WriteLine( "Explorable: root {0} has {1} children, after {2} comes {3}, rows: {4}", objRoot.Name, objRoot.NumChildren, objFirst.Name, objFirst.NextSibling.Name, strRows );
			TreeView  winTree = new TreeView();
			winTree.SetBounds( 10, 10, 150, 140 );
			Add( winTree.Nodes, objRoot );
			// ExpandAll runs after Add has built every node, so the whole tree is open.
			winTree.ExpandAll();
			winForm.Controls.Add( winTree );

			// Combo and list boxes filled with choices.
			ComboBox  winCombo = new ComboBox();
			winCombo.DropDownStyle = ComboBoxStyle.DropDownList;
			winCombo.SetBounds( 170, 10, 150, 24 );
			winForm.Controls.Add( winCombo );
			ControlHelper.Fill( winCombo, new ArrayList { new Choice( "D", "Daily" ), new Choice( "W", "Weekly" ) }, true );
			// Selects the choice whose id is "W"; the print shows the selected value and the text
			// shown.
			ControlHelper.SelectId( winCombo, "W" );
			ListBox  winList = new ListBox();
			winList.SetBounds( 170, 40, 150, 60 );
			winForm.Controls.Add( winList );
			ListBoxHelper.Set( winList, new ArrayList { "one", "two", "three" } );
			Console.WriteLine( "ControlHelper: {0} items, selected {1} = \"{2}\"; list box {3} items", winCombo.Items.Count, ControlHelper.GetSelectedValue( winCombo ), winCombo.Text, winList.Items.Count );

			// Form controller and control groups.
			FormController  objController = new FormController();
			TextBox []  aEdits = new TextBox[ 3 ];
			for( int  i = 0;  i < 3;  i++ )
			{
				Label  winLabel = new Label();
				winLabel.Text = "Field " + i;
				winLabel.SetBounds( 340, 10 + i * 50, 100, 15 );
				aEdits[ i ] = new TextBox();
				aEdits[ i ].SetBounds( 340, 25 + i * 50, 200, 20 );
				winForm.Controls.Add( winLabel );
				winForm.Controls.Add( aEdits[ i ] );
				// Elements are keyed "f0" to "f2", and each carries a default value.
				objController.AddElement( "f" + i, winLabel, aEdits[ i ], "default " + i );
			}
			// Shown before ClearAll and ShowElement, so field positions are measured on a form
			// that exists on screen.
			winForm.Show();
			objController.ClearAll();
			// Field 2's top starts at 125 (25 + 2 × 50); the print shows where it moves once field
			// 1 is hidden.
			int  iTopBefore = aEdits[ 2 ].Top;
			objController.ShowElement( "f1", false );
			Console.WriteLine( "FormController: hiding field 1 moves field 2 from {0} to {1}, its value \"{2}\"", iTopBefore, aEdits[ 2 ].Top, aEdits[ 2 ].Text );
			ControlGroup  objShown = new ControlGroup( new Control [] { winList } );
			objShown.OppositeGroup = new ControlGroup( new Control [] { winCombo } );
			// The list group gets an opposite group, and the print reads both visibilities after
			// the list group is hidden; it is shown again afterwards.
			objShown.Visible = false;
			Console.WriteLine( "ControlGroup: list visible {0}, opposite combo visible {1}", winList.Visible, winCombo.Visible );
			objShown.Visible = true;

			// Key filters and key handlers.
			Console.WriteLine( "NumberKeyFilter: typed \"-12a.5\" into \"\", kept \"{0}\"; DateTimeKeyFilter kept \"{1}\" of \"12/3x 10:30\"",
				Allowed( new NumberKeyFilter( new Box { Text = "" }, true, true ), "-12a.5" ), Allowed( new DateTimeKeyFilter( new Box { Text = "" } ), "12/3x 10:30" ) );
			Moves  objMoves = new Moves();
			MovableKeyHandler  objKeys = new MovableKeyHandler( objMoves, objMoves );
			// Sends four key releases straight to the handler; the log shows which Moves methods
			// each key reached.
			foreach( Keys eKey in new Keys [] { Keys.Left, Keys.Down, Keys.Escape, Keys.Delete } )
				objKeys.OnKeyUp( new KeyEventArgs( eKey ) );
			Console.WriteLine( "Key handlers: {0}", objMoves.m_strLog.Trim() );

			// Cells and columns.
			CellColumnList  aColumns = new CellColumnList();
			aColumns.Add( new CellColumn( 0 ) { Width = 80 } );
			// Widths 80 and -1; the print shows the ActualWidth computed for each.
			aColumns.Add( new CellColumn( 1 ) { Width = -1 } );
			Console.WriteLine( "Cell: (1,2)==(1,2) {0}, (1,2)==(2,1) {1}; columns actual widths {2} and {3}", new Cell( 1, 2 ) == new Cell( 1, 2 ), new Cell( 1, 2 ) == new Cell( 2, 1 ), aColumns[ 0 ].ActualWidth, aColumns[ 1 ].ActualWidth );

			// Registry values and window placement.
			SetRegKeyValue( "Greeting", "hello" );
			winForm.SetBounds( 40, 50, 600, 360 );
			// The form's bounds are set first so the saved value is known. A second, new form then
			// restores from it, and both the saved string and the restored bounds are printed.
			SaveWindowLocation( winForm );
			Form  winOther = new Form();
			RestoreWindowLocation( winOther );
			Console.WriteLine( "ObbeRaApp: registry value \"{0}\", saved \"{1}\", restored bounds {2}", GetRegKeyValue( "Greeting", "" ), GetRegKeyValue( "Main Window", "" ), winOther.Bounds );

			// Utility.ToInt reads the seconds; a timer is set up only when the value is above
			// zero.
			int  iSeconds = args.Length > 0 ? Utility.ToInt( args[ 0 ] ) : 0;
			if ( iSeconds > 0 )
			{
				Timer  objTimer = new Timer();
				objTimer.Interval = iSeconds * 1000;
				objTimer.Tick += delegate { winForm.Close(); };
				objTimer.Start();
			}
			// The form is already visible, and Application.Run(winForm) shows it again, so it is
			// hidden first.
			winForm.Hide();
			Application.Run( winForm );
		}
	}
}
