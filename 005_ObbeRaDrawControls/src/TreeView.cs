/*
 * A tree control that hands drawing, selection and data to an inner TreeViewGrid. MaxLevel, Style,
 * DataSource and SelectedItem pass straight through to the grid, and the grid's
 * SelectedIndexChanged is raised again with this control as sender. Drawing children means drawing
 * the grid, and repaints cover only this control's bounds on the canvas. The key handlers do
 * nothing; only OnKeyDown is virtual, so subclasses can override it.
 */
using System;
using System.Windows.Forms;

using ObbeRa.Draw;
using ObbeRa.WinForms;
using Object = ObbeRa.Draw.Object;

namespace ObbeRa.DrawControls
{
    public class TreeView : DrawControl, IKeyHandler
    {
        private TreeViewGrid m_objGrid = null;
        private Style        m_objStyle = Style.Default;
        public  event EventHandler SelectedIndexChanged;

        public TreeView(Object winParent) : base(winParent)
        {
            m_objGrid = new TreeViewGrid(this);
            m_objGrid.SelectedIndexChanged += new EventHandler(m_objGrid_SelectedIndexChanged);
        }

        public TreeView(Control winCanvas) : base(winCanvas)
        {
            m_objGrid = new TreeViewGrid(this);
            m_objGrid.SelectedIndexChanged += new EventHandler(m_objGrid_SelectedIndexChanged);
        }

        /// <summary>
        /// Passes the grid's event arguments through unchanged, so handlers see the TreeView as
        /// sender.
        /// </summary>
        void m_objGrid_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (SelectedIndexChanged != null)
            {
                SelectedIndexChanged(this, e);
            }
        }

        public int MaxLevel
        {
            get { return m_objGrid.MaxLevel; }
            set { m_objGrid.MaxLevel = value; }
        }

        public Style Style
        { 
            get { return m_objGrid.Style; }
            set { m_objGrid.Style = value; }
        }

        public override void Invalidate()
        {
            Canvas.Invalidate(Bounds);
        }

        public IExplorable SelectedItem
        {
            get { return m_objGrid.SelectedItem; }
        }

        public IExplorable DataSource
        {
            get { return m_objGrid.DataSource; }
            set { m_objGrid.DataSource = value;  }
        }

        /// <summary>
        /// The grid stands in for child objects and is drawn in their place.
        /// </summary>
        protected override void DrawChildren(Context objContext)
        {
            m_objGrid.Draw(objContext);
        }

        #region IKeyHandler Members

        public virtual void OnKeyDown(KeyEventArgs e)
        {
            
        }

        public void OnKeyUp(KeyEventArgs e)
        {
            
        }

        public void OnKeyPress(KeyPressEventArgs e)
        {
            
        }
        #endregion
    }
}
