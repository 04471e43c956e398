using System;
using System.Collections;
using System.Windows.Forms;
using System.Xml;

using ObbeRa.Common;
using ObbeRa.Common.Xml;


namespace ObbeRa.WinForms
{
	/// <summary>
	/// Explorable object.
	/// </summary>
	public class Explorable : Model, IExplorable
	{
		private Explorable  m_objParent;				// Parent Explorable object.
		private ExplorableDictionary   m_aChildren;		// Children tree.
		private Guid        m_id = Guid.NewGuid();
		private string      m_strName = "";				// Name of the object.
		private TreeNode    m_objNode;					// Current node in Tree. 
		private bool        m_bShowInTree = true;		// TRUE if the object should show in the tree.
		private bool        m_bExpanded = true;			// TRUE if the nodes should expand by default.
		private bool        m_bPassThru;				// TRUE if this object has children, but doesn't fill the tree. Children pop up to the parent.
		private int         m_iLevel;					// 0 is root.
		private ContextMenuStrip  m_objContextMenu;	    // Context menu for the object.


		/// <summary>
		/// Reads the name from the "name" child of the element; the parent does not add this object
		/// as a child here.
		/// </summary>
		public Explorable( Explorable objParent, XmlElement xmlExplorable )
		{
			m_objParent = objParent;
			Name = cXmlElement.GetChildText( xmlExplorable, "name" );
		}

		public Explorable( Explorable objParent )
		{
			m_objParent = objParent;
		}

		/// <summary>
		/// Name is read before the base load runs.
		/// </summary>
		public override void  Load( System.Xml.XmlNode xmlData )
		{
			Name = cXmlElement.GetChildText( xmlData, "name" );
			base.Load( xmlData );
		}   
		#region Implementation - IExplorable

		/// <summary>
		/// Object's name.
		/// </summary>
		public string  Name
		{
			get
			{
				return m_strName;
			}
			// Keeps any tree node text in step with the name, but only when the name really
			// changes.
			set
			{
				if ( m_strName != value )
				{
					m_strName = value;

					if ( m_objNode != null )
					{
						m_objNode.Text = value;
					}
				}
			}
		}
		public override string  ToString()  { return Name; }
		/// <summary>
		/// A pass-thru object has no node of its own, so expansion goes to its children instead.
		/// </summary>
		public virtual void  ExpandAll()
		{
			if ( PassThru )
			{
				if ( m_aChildren != null )
					foreach( Explorable  objExplorable in m_aChildren )
						objExplorable.ExpandAll();
			}
			else if ( Node != null )
				Node.ExpandAll();
		}
		public virtual void  Expand()
		{
			// Pass-thru objects have no node to expand.
			if ( PassThru )  return;  
			if ( Node != null )
				Node.Expand();
		}



		/// <summary>
		/// Current node in the tree.
		/// </summary>
		public TreeNode  Node  { get { return m_objNode; } }
		public Guid  Id  { get { return m_id; } set { m_id = value; } }
		/// <summary>
		/// Upper case form of the id, so string compares match regardless of how it was made.
		/// </summary>
		public string  IdString  { get { return m_id.ToString().ToUpper(); } }

		/// <summary>
		/// Expandable has children, but they aren't to show in the tree.
		/// The children act like they are at the same level.
		/// </summary>
		public bool  PassThru  { get { return m_bPassThru; } set { m_bPassThru = value; } }
		public bool  IsPassThru  { get { return PassThru; } }

		public bool  ShowInTree  { get { return m_bShowInTree; } set { m_bShowInTree = value; } }
		public bool  CanShowInTree  { get { return ShowInTree; } }

		public virtual bool  Expanded  { get { return m_bExpanded; } set { m_bExpanded = value; } }
		public virtual ContextMenuStrip  ContextMenu  { get { return m_objContextMenu; } set { m_objContextMenu = value; } }
		

		public int  NumChildren  { get { return m_aChildren != null ? m_aChildren.Count : 0; } }
		/// <summary>
		/// Children list is created on first add; the child's level is set to one below this
		/// object.
		/// </summary>
		public virtual void   AddChild( IExplorable objChild )
		{
			if ( m_aChildren == null )
				m_aChildren = new ExplorableDictionary();
			m_aChildren.Add( objChild );
			objChild.Level = Level + 1;
		}
		/// <summary>
		/// A leaf gives an empty list, so a tree walk can go through it.
		/// </summary>
		public IList  TreeChildren  { get { return m_aChildren ?? (IList)new IExplorable[ 0 ]; } }

		/// <summary>
		/// All children.
		/// </summary>
		public IList  Children  { get { return m_aChildren; } }

		/// <summary>
		/// True if the object has children.
		/// </summary>
		public virtual bool  HasChildren  { get { return Children != null && Children.Count > 0; } }

		/// <summary>
		/// True if the object has children showing in the tree.
		/// </summary>
		public virtual bool  HasChildrenInTree  { get { return TreeChildren != null && TreeChildren.Count > 0; } }

		/// <summary>
		/// Object's level in the tree.
		/// </summary>
		public int  Level  { get { return m_iLevel; } set { m_iLevel = value; } }
		public virtual ExplorableDictionary  GetChildren()  { return m_aChildren; }
        /// <summary>
        /// Returns the same id for every index.
        /// </summary>
        public virtual Guid  Key( int i )  { return m_id; }

		/// <summary>
		/// Object's parent.
		/// </summary>
		public IExplorable  Parent  { get { return m_objParent; } }
		/// <summary>
		/// Expects a non-null new parent; the old parent is assumed to already hold a children
		/// list.
		/// </summary>
		protected void  SetParent( Explorable objParent ) 
		{ 
			// Remove from old parent.
			if ( m_objParent != null )
				m_objParent.m_aChildren.RemoveObject( this );

			// Add to new parent.
			m_objParent = objParent;
			m_objParent.AddChild( this );
		}
		/// <summary>
		/// Null when there is no parent, when this is the first child, or when the lookup throws.
		/// </summary>
		public Explorable  PreviousSibling  
		{ 
			get
			{
				try
				{
					ExplorableDictionary  dic = m_objParent.m_aChildren;
	                int  i = dic.IndexOfKey( Key( dic.KeyIndex ) );
					if ( i > 0 )
					{
						return dic.GetValueAt( i - 1 ) as Explorable;
					}
				}
				catch
				{
				}
                return null;
			}
		}
		public Explorable  NextSibling  
		{ 
			get
			{
				try
				{
					ExplorableDictionary  dic = m_objParent.m_aChildren;
                    int  i = dic.IndexOfKey( Key( dic.KeyIndex ) );
					// Index of the last child; the last child has no next sibling.
					int  j = dic.Count - 1;
					if ( i < j )
					{
						return dic.GetValueAt( i + 1 ) as Explorable;
					}
				}
				catch
				{
				}
				return null;
			}
		}

		/// <summary>
		/// Drops the whole children list; NumChildren then reports zero.
		/// </summary>
		public virtual void  ReleaseChildren()  { m_aChildren = null; }

		public virtual void  SetTreeNode( TreeNode objNode )  { m_objNode = objNode; }

		/// <summary>
		/// Put our veiwer in the container control.
		/// If an old viewer is there, it returns it.
		/// </summary>
		public virtual Control  ShowViewer()  { return null;  }

		/// <summary>
		/// Take our viewer out of the container control.
		/// </summary>
		public virtual Control  HideViewer()  { return null; }
		public virtual void  OnOpen() { }
		public virtual void  OnClose( bool bClosing ) { }


		public virtual IList  ImageList  { get { return null; } }
		public virtual int  ImageIndex  { get { return -1; } }
		public virtual int  SelectedImageIndex  { get { return -1; } }

		public virtual bool  MoveLeft()  { return false; }
		public virtual bool  MoveRight()  { return false; }
		public virtual bool  MoveUp()  { return false; }
		public virtual bool  MoveDown()  { return false; }

        public virtual string  GetString( string strColumnName )  { return Common.DataObject.GetString( this, strColumnName ); }
        public virtual IEnumerable  Columns  { get { return null; } }
        public virtual IDataObjectSource  GetSubObject( string idSubObject )  { return null; }
        public virtual DataSourceList GetSubList( string idSubList )  { return null; }

        public virtual void  SetValue( string strColumnName, string strValue ) {}
        public virtual void  SetValue( string strColumnName, int iValue ) {}
        public virtual void  SetValue( string strColumnName, float fValue ) {}
        public virtual void  SetValue( string strColumnName, long iValue ) {}
        public virtual void  SetValue( string strColumnName, bool bValue ) {}
        public virtual void  SetValue( string strColumnName, decimal dValue ) {}
        public virtual void  SetValue( string strColumnName, Guid guidValue ) {}
        public virtual void  SetValue( string strColumnName, DateTime dtValue ) {}
        /// <summary>
        /// The column text is lower-cased before conversion; iDefaultValue is returned when it does
        /// not convert.
        /// </summary>
        public int  GetInt( string strColumnName, int iDefaultValue )
        {
            return Utility.ToInt( GetString( strColumnName ).ToLower(), iDefaultValue );
        }
        public int  GetInt( string strColumnName )
        {
            return GetInt( strColumnName, 0 );
        }
        public float  GetFloat( string strColumnName )
        {
            return Utility.ToFloat( GetString( strColumnName ) );
        }
        public long  GetLong( string strColumnName )
        {
            return Utility.ToLong( GetString( strColumnName ) );
        }
        public decimal  GetDecimal( string strColumnName )
        {
            return Utility.ToDecimal( GetString( strColumnName ) );
        }
        public bool  GetBool( string strColumnName )
        {
            return Utility.IsTrue( GetString( strColumnName ) );
        }
        public Guid  GetGuid( string strColumnName )  
        {
            return Utility.ToGuid( GetString( strColumnName ) );
        }
        public string  GetGuidString( string strColumnName )
        {
            return GetString( strColumnName ).ToUpper();
        }
        public DateTime  GetDateTime( string strColumnName )
        {
            return Utility.ToDateTime( GetString( strColumnName ) );
        }

		#endregion
	}
}
