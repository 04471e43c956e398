/*
 * Runs the ObbeRa.WinForms types through xUnit facts without user input or a visible desktop.
 * Small stubs stand in for the dialog, the text source and the selection target: Notes answers its
 * file dialog from a field, and Moves logs each call it receives into a string that tests compare.
 * Allowed feeds characters one at a time through a key filter. File tests write uniquely named
 * temp files that a finally block removes, and the registry test removes its application key at
 * the end.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using ObbeRa.Common;
using ObbeRa.WinForms;
using Xunit;

namespace ObbeRa.Tests.WinForms
{
	/// <summary>
	/// The jobs of ObbeRa.WinForms, then the rules of the filters, handlers and helpers they rest on.
	/// </summary>
	public class WinFormsTests
	{
		#region Helpers
		class Notes : TextDocument
		{
			public string  m_strAnswer;
			/// <summary>
			/// A null m_strAnswer acts as a cancelled dialog: the name is set to empty and false is
			/// returned. Any other value acts as the chosen path.
			/// </summary>
			protected override bool  ShowDialog( FileDialog dlgOpen )
			{
				dlgOpen.FileName = m_strAnswer ?? "";
				return m_strAnswer != null;
			}
		}

		class Box : IText
		{
			public string  Text  { get; set; }
		}

		/// <summary>
		/// Every directional Move call logs "move", while Top, Bottom, Beginning and End log
		/// nothing, so the log shows exactly which selection calls a key reached.
		/// </summary>
		class Moves : ISelection, IMovable
		{
			public string  m_strLog = "";
			public void  SelectionUp()  { m_strLog += "up "; }
			public void  SelectionDown()  { m_strLog += "down "; }
			public void  SelectionLeft()  { m_strLog += "left "; }
			public void  SelectionRight()  { m_strLog += "right "; }
			public void  SelectionTop()  { m_strLog += "top "; }
			public void  SelectionBottom()  { m_strLog += "bottom "; }
			public void  DeleteSelection()  { m_strLog += "delete "; }
			public void  ClearSelection()  { m_strLog += "clear "; }
			public void  MoveUp()  { m_strLog += "move "; }
			public void  MoveDown()  { m_strLog += "move "; }
			public void  MoveLeft()  { m_strLog += "move "; }
			public void  MoveRight()  { m_strLog += "move "; }
			public void  MoveTop()  {}
			public void  MoveBottom()  {}
			public void  MoveBeginning()  {}
			public void  MoveEnd()  {}
		}

		class App : ObbeRaApp
		{
			/// <summary>
			/// Sets the static Name inherited from ObbeRaApp, which the registry test relies on
			/// before its first registry call.
			/// </summary>
			public static void  Use( string strName )  { Name = strName; }
		}

		/// <summary>
		/// Keeps each character the filter leaves unhandled. For example, "-12a.5\b" through a
		/// signed decimal filter on empty text drops only 'a' and yields "-12.5\b".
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

		#region Jobs
		[Fact]
		public void  TextDocumentSaveAsCloseAndOpenWithTheCanCloseCheck()
		{
			// A GUID in "N" form (32 hex digits, no hyphens) keeps runs from colliding, and
			// File.Delete in finally does not throw if no file was written.
			string  strFile = Path.Combine( Path.GetTempPath(), "ObbeRaTests007" + Guid.NewGuid().ToString( "N" ) + ".txt" );
			try
			{
				Notes  objDoc = new Notes();
				// Line ends are expected to be normalized: "\n" and a lone "\r" both become
				// "\r\n", so "three\r" ends as "three\r\n".
				objDoc.Data = "one\ntwo\r\nthree\r";
				Assert.Equal( "one\r\ntwo\r\nthree\r\n", objDoc.Data );
				// Closing is expected to fail while the new text is unsaved.
				Assert.False( objDoc.CloseFile() );
				// A cancelled Save As writes nothing and still reports true.
				Assert.True( objDoc.SaveFileAs() );
				Assert.False( File.Exists( strFile ) );
				// With an answer set, the next SaveFileAs writes to this path and adopts it as
				// FileName.
				objDoc.m_strAnswer = strFile;
				Assert.True( objDoc.SaveFileAs() );
				Assert.Equal( strFile, objDoc.FileName );
				// After a successful save, closing succeeds and resets FileName to empty.
				Assert.True( objDoc.CloseFile() );
				Assert.Equal( "", objDoc.FileName );

				Notes  objOpened = new Notes();
				Assert.True( objOpened.OpenFile( strFile ) );
				Assert.Equal( "one\r\ntwo\r\nthree\r\n", objOpened.Data );
				// A freshly opened, unchanged document and a cleared one both pass CheckSave.
				Assert.True( objOpened.CheckSave() );
				objOpened.Clear();
				Assert.True( objOpened.CheckSave() );
			}
			finally
			{
				File.Delete( strFile );
			}
		}

		[Fact]
		public void  TextDocumentSaveAsWritesAnUnchangedText()
		{
			// One base name with "a.txt" and "b.txt" suffixes gives the source and the target of
			// Save As.
			string  strFile = Path.Combine( Path.GetTempPath(), "ObbeRaTests007" + Guid.NewGuid().ToString( "N" ) );
			try
			{
				File.WriteAllText( strFile + "a.txt", "kept\r\n" );
				Notes  objDoc = new Notes();
				Assert.True( objDoc.OpenFile( strFile + "a.txt" ) );
				objDoc.m_strAnswer = strFile + "b.txt";
				// Save As is expected to write even though the opened text was never changed.
				Assert.True( objDoc.SaveFileAs() );
				Assert.Equal( "kept\r\n", File.ReadAllText( strFile + "b.txt" ) );
				Assert.True( objDoc.CheckSave() );
			}
			finally
			{
				File.Delete( strFile + "a.txt" );
				File.Delete( strFile + "b.txt" );
			}
		}

		[Fact]
		public void  FormControllerClosesUpHiddenRowsAndSetsValues()
		{
			using( Form winForm = new Form() )
			{
				FormController  objController = new FormController();
				TextBox []  aEdits = new TextBox[ 3 ];
				for( int  i = 0;  i < 3;  i++ )
				{
					Label  winLabel = new Label();
					// Rows are 50 pixels apart: the label sits at 10 + 50i and the edit at 25 +
					// 50i. Hiding row 1 should therefore lift row 2's edit from 125 to 75.
					winLabel.SetBounds( 10, 10 + i * 50, 100, 15 );
					aEdits[ i ] = new TextBox();
					aEdits[ i ].SetBounds( 10, 25 + i * 50, 100, 20 );
					winForm.Controls.Add( winLabel );
					winForm.Controls.Add( aEdits[ i ] );
					objController.AddElement( "f" + i, winLabel, aEdits[ i ], "d" + i );
				}
				CheckBox  winCheck = new CheckBox();
				ComboBox  winCombo = new ComboBox();
				ControlHelper.Fill( winCombo, new ArrayList { new Choice( "A", "Alpha" ), new Choice( "B", "Beta" ) } );
				winForm.Controls.Add( winCheck );
				winForm.Controls.Add( winCombo );
				// The last argument is the default value: "1" checks the box, and "B" selects the
				// Choice with id B, whose text is "Beta".
				objController.AddElement( "check", new Label(), winCheck, "1" );
				objController.AddElement( "combo", new Label(), winCombo, "B" );
				// The form must be shown, because a control's Visible getter reports false while
				// its parent is hidden.
				winForm.Show();

				int  iTop = aEdits[ 2 ].Top;
				objController.ShowElement( "f1", false );
				Assert.False( aEdits[ 1 ].Visible );
				Assert.Equal( iTop - 50, aEdits[ 2 ].Top );
				objController.ShowAll();
				Assert.Equal( iTop, aEdits[ 2 ].Top );

				objController.ClearAll();
				Assert.Equal( "d2", aEdits[ 2 ].Text );
				Assert.True( winCheck.Checked );
				Assert.Equal( "Beta", winCombo.Text );
				objController.EnableAll( false );
				objController.EnableElement( "f0", true );
				Assert.True( aEdits[ 0 ].Enabled );
				Assert.False( aEdits[ 1 ].Enabled );
				// Unknown element names surface as KeyNotFoundException.
				Assert.Throws<System.Collections.Generic.KeyNotFoundException>( () => objController.ShowElement( "none", true ) );
			}
		}

		[Fact]
		public void  ControlGroupShowsOppositeEnablesAllButLabelsAndResets()
		{
			Label  winLabel = new Label();
			TextBox  winText = new TextBox();
			CheckBox  winCheck = new CheckBox();
			winText.Text = "x";
			winCheck.Checked = true;
			ControlGroup  objInner = new ControlGroup( new Control [] { winCheck } );
			// A group may mix controls and nested groups, and settings reach the nested group's
			// controls as well.
			ControlGroup  objGroup = new ControlGroup( new object [] { winLabel, winText, objInner } );
			ControlGroup  objOther = new ControlGroup( new Control [] { new Button() } );
			objGroup.OppositeGroup = objOther;
			// Hiding this group is expected to show its opposite group.
			objGroup.Visible = false;
			Assert.False( winText.Visible );
			Assert.False( winCheck.Visible );
			Assert.True( ( (Control)objOther[ 0 ] ).Visible );

			// Labels keep their enabled state when their group is disabled.
			objGroup.Enabled = false;
			Assert.True( winLabel.Enabled );
			Assert.False( winText.Enabled );
			Assert.False( winCheck.Enabled );

			// Reset clears text and unchecks boxes.
			objGroup.Reset();
			Assert.Equal( "", winText.Text );
			Assert.False( winCheck.Checked );
		}

		[Fact]
		public void  ControlHelperAndListBoxHelperFillAndSelect()
		{
			ComboBox  winCombo = new ComboBox();
			// The true argument adds a blank first item, giving 3 items.
			ControlHelper.Fill( winCombo, new ArrayList { new Choice( "A", "Alpha" ), new Choice( "B", "Beta" ) }, true );
			Assert.Equal( 3, winCombo.Items.Count );
			ControlHelper.SelectId( winCombo, "B" );
			Assert.Equal( "B", ControlHelper.GetSelectedValue( winCombo ) );
			Assert.Equal( "Beta", winCombo.Text );
			// No match selects the first (blank) item.
			ControlHelper.SelectValue( winCombo, "Z" );
			Assert.Equal( 0, winCombo.SelectedIndex );
			Assert.Equal( "", ControlHelper.GetSelectedValue( winCombo ) );
			// An out-of-range index leaves the selection at 0.
			ControlHelper.SelectIndex( winCombo, 7 );
			Assert.Equal( 0, winCombo.SelectedIndex );

			ListBox  winList = new ListBox();
			// SortedList orders by key, so "a"→"first" is listed before "b"→"second".
			ListBoxHelper.Set( winList, new SortedList { { "b", "second" }, { "a", "first" } } );
			Assert.Equal( new object [] { "first", "second" }, new ArrayList( winList.Items ).ToArray() );
			// A null list empties the box.
			ListBoxHelper.Set( winList, (IList)null );
			Assert.Empty( winList.Items );
		}

		[Fact]
		public void  KeyFiltersLetThroughOnlyTheirCharacters()
		{
			Box  objText = new Box { Text = "" };
			Assert.Equal( "-12.5\b", Allowed( new NumberKeyFilter( objText, true, true ), "-12a.5\b" ) );
			// Without the sign and decimal flags, '-' and '.' are refused and "-12.5" yields
			// "125".
			Assert.Equal( "125", Allowed( new NumberKeyFilter( objText ), "-12.5" ) );
			objText.Text = "-1.5";
			// When the current text already holds a sign and a point, '-', '+' and '.' are all
			// refused, leaving "7".
			Assert.Equal( "7", Allowed( new NumberKeyFilter( objText, true, true ), "-+.7" ) );
			// Digits, '/', space, ':', '.' and '-' pass through, while 'x' is dropped.
			Assert.Equal( "12/3 10:30.-", Allowed( new DateTimeKeyFilter( objText ), "12/3x 10:30.-" ) );
		}

		[Fact]
		public void  KeyHandlersMapKeysToSelectionAndRefuseNull()
		{
			Moves  objMoves = new Moves();
			MovableKeyHandler  objKeys = new MovableKeyHandler( objMoves, objMoves );
			// Escape maps to clear and Delete to delete, and A reaches no selection call. Trim
			// removes the trailing space of the last log entry.
			foreach( Keys eKey in new Keys [] { Keys.Left, Keys.Right, Keys.Up, Keys.Down, Keys.Escape, Keys.Delete, Keys.A } )
				objKeys.OnKeyUp( new KeyEventArgs( eKey ) );
			Assert.Equal( "left right up down clear delete", objMoves.m_strLog.Trim() );
			Assert.Throws<ArgumentNullException>( () => new SelectionKeyHandler( null ) );
			Assert.Throws<ArgumentNullException>( () => new MovableKeyHandler( null, objMoves ) );
		}

		[Fact]
		public void  ExplorableTreeLoadsChildrenSiblingsAndRows()
		{
			XmlDocument  xmlDoc = new XmlDocument();
			xmlDoc.LoadXml( "<tree><name>Jobs</name><node><name>Daily</name></node><node><name>Weekly</name></node><node><name>Monthly</name></node></tree>" );
			// The root has no parent and takes its name from the element. Each child is built with
			// the root as parent and its own node element.
			Explorable  objRoot = new Explorable( null );
			objRoot.Load( xmlDoc.DocumentElement );
			foreach( XmlElement xmlChild in xmlDoc.DocumentElement.SelectNodes( "node" ) )
				objRoot.AddChild( new Explorable( objRoot, xmlChild ) );
			Assert.Equal( "Jobs", objRoot.Name );
			Assert.Equal( 3, objRoot.NumChildren );

			ExplorableDictionary  aChildren = objRoot.GetChildren();
			// Index 1 is "Weekly", a direct child of the root and so at level 1.
			Explorable  objMiddle = aChildren[ 1 ] as Explorable;
			Assert.Equal( 1, objMiddle.Level );
			Assert.Equal( "Daily", objMiddle.PreviousSibling.Name );
			Assert.Equal( "Weekly", objMiddle.Name );
			Assert.Equal( "Monthly", objMiddle.NextSibling.Name );
			Assert.Null( ( aChildren[ 2 ] as Explorable ).NextSibling );
			Assert.Null( objRoot.PreviousSibling );

			string  strRows = "";
			// Each child becomes one row, and "Name" reads that child's name.
			foreach( IDataObjectSource objRow in new ExplorableDataSourceList( objRoot ) )
				strRows += objRow.GetString( "Name" ) + ",";
			Assert.Equal( "Daily,Weekly,Monthly,", strRows );
			strRows = "";
			foreach( IExplorable objChild in aChildren )
				strRows += objChild.Name + ",";
			Assert.Equal( "Daily,Weekly,Monthly,", strRows );

			// Remove reports true only when the node was present, and it relinks siblings so that
			// "Daily" then points to "Monthly".
			Assert.True( aChildren.Remove( objMiddle ) );
			Assert.False( aChildren.Remove( objMiddle ) );
			Assert.Equal( "Monthly", ( aChildren[ 0 ] as Explorable ).NextSibling.Name );
			// A leaf has an empty tree list; a released node has none.
			Assert.Empty( objMiddle.TreeChildren );
			Assert.False( objMiddle.HasChildrenInTree );
			// After release, the root has no children and no rows.
			objRoot.ReleaseChildren();
			Assert.Equal( 0, objRoot.NumChildren );
			Assert.Equal( 0, new ExplorableDataSourceList( objRoot ).Count );
		}

		[Fact]
		public void  CellsCompareByPositionAndColumnsKeepWidths()
		{
			// Cells compare by row and column, the copy constructor yields an equal cell, and ==
			// accepts null on either side.
			Assert.True( new Cell( 1, 2 ) == new Cell( new Cell( 1, 2 ) ) );
			Assert.False( new Cell( 1, 2 ) == new Cell( 2, 1 ) );
			Assert.True( (Cell)null == null );
			Assert.False( new Cell( 0, 0 ) == null );
			// Swapped coordinates must hash differently.
			Assert.NotEqual( new Cell( 1, 2 ).GetHashCode(), new Cell( 2, 1 ).GetHashCode() );

			CellColumnList  aColumns = new CellColumnList { new CellColumn( 0 ) { Width = 80 }, new CellColumn( 1 ) { Width = -1 } };
			Assert.Equal( 80, aColumns[ 0 ].ActualWidth );
			// A negative width reports an actual width of 0.
			Assert.Equal( 0, aColumns[ 1 ].ActualWidth );
			Assert.False( aColumns.SetColumnWidths( new System.Drawing.Rectangle( 0, 0, 100, 100 ) ) );
		}

		[Fact]
		public void  ObbeRaAppKeepsRegistryValuesAndWindowPlacement()
		{
			App.Use( "ObbeRaTests007" );
			ObbeRaApp.SetRegKeyValue( "Greeting", "hello" );
			Assert.Equal( "hello", ObbeRaApp.GetRegKeyValue( "Greeting", "none" ) );
			// An empty value reads as absent, so the default "none" is returned.
			ObbeRaApp.SetRegKeyValue( "Greeting", "" );
			Assert.Equal( "none", ObbeRaApp.GetRegKeyValue( "Greeting", "none" ) );
			Assert.Equal( "child", ObbeRaApp.GetName( ObbeRaApp.CreateRegKey( "child" ) ) );
			// Only the "child" key created just above is expected under the application key.
			Assert.Single( ObbeRaApp.GetRegSubKeys( "" ) );

			using( Form winSaved = new Form() )
			using( Form winRestored = new Form() )
			{
				winSaved.SetBounds( 40, 50, 300, 200 );
				ObbeRaApp.SaveWindowLocation( winSaved );
				// Placement is stored as "x,y,width,height," with a trailing state field.
				Assert.Equal( "40,50,300,200,", ObbeRaApp.GetRegKeyValue( "Main Window", "" ) );
				ObbeRaApp.RestoreWindowLocation( winRestored );
				Assert.Equal( winSaved.Bounds, winRestored.Bounds );

				// An "M" in the state field restores the window maximized.
				ObbeRaApp.SetRegKeyValue( "Main Window", "1,2,310,210,M" );
				ObbeRaApp.RestoreWindowLocation( winRestored );
				Assert.Equal( FormWindowState.Maximized, winRestored.WindowState );
			}
			// Removes the whole application key so that later runs start empty.
			Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree( ObbeRaApp.AppKey );
		}
		#endregion
	}
}
