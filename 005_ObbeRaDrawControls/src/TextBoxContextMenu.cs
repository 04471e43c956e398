/*
 * Builds a fixed edit menu (Undo, Cut, Copy, Paste, Delete, Select All) and forwards each item's
 * Click to whatever text box is held in Client. Item enabling is computed only inside the Client
 * setter, from the client's text, caret, selection and the clipboard at that moment, so Client
 * should be assigned just before the menu opens. Later edits or clipboard changes are not
 * reflected until it is set again. Every click handler checks for a client first, so with no
 * client a click does nothing.
 */
using System.Windows.Forms;
using System.Drawing;

namespace ObbeRa.DrawControls {
    public class TextBoxContextMenu : ContextMenuStrip {
        private ToolStripMenuItem m_menuTextBoxUndo;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem m_menuTextBoxCut;
        private ToolStripMenuItem m_menuTextBoxCopy;
        private ToolStripMenuItem m_menuTextBoxPaste;
        private ToolStripMenuItem m_menuTextBoxDelete;
        private ToolStripSeparator toolStripMenuItem2;
        private ToolStripMenuItem m_menuTextBoxSelectAll;
        private TextBox m_winClient;

        public TextBoxContextMenu() {
            m_menuTextBoxUndo = CreateItem("Undo");
            m_menuTextBoxCut = CreateItem("Cut");
            m_menuTextBoxCopy = CreateItem("Copy");
            m_menuTextBoxPaste = CreateItem("Paste");
            m_menuTextBoxDelete = CreateItem("Delete");
            m_menuTextBoxSelectAll = CreateItem("Select All");
            toolStripMenuItem1 = CreateSeparator();
            toolStripMenuItem2 = CreateSeparator();

            // The array order is the on-screen order: one separator splits Undo from the editing
            // commands, and the other sets Select All apart.
            Items.AddRange(new ToolStripItem[]{m_menuTextBoxUndo, 
                                               toolStripMenuItem1, 
                                               m_menuTextBoxCut, 
                                               m_menuTextBoxCopy, 
                                               m_menuTextBoxPaste, 
                                               m_menuTextBoxDelete, 
                                               toolStripMenuItem2, 
                                               m_menuTextBoxSelectAll});

            m_menuTextBoxCopy.Click += new System.EventHandler(this.m_menuTextBoxCopy_Click);
            m_menuTextBoxCut.Click += new System.EventHandler(this.m_menuTextBoxCut_Click);
            m_menuTextBoxPaste.Click += new System.EventHandler(this.m_menuTextBoxPaste_Click);
            m_menuTextBoxDelete.Click += new System.EventHandler(this.m_menuTextBoxDelete_Click);
            m_menuTextBoxUndo.Click += new System.EventHandler(this.m_menuTextBoxUndo_Click);
            m_menuTextBoxSelectAll.Click += new System.EventHandler(this.m_menuTextBoxSelectAll_Click);
        }

        public TextBox Client {
            get {
                return m_winClient;
            }
            set {
                m_winClient = value;
                // Assigning null keeps the Enabled states from the previous client.
                if(m_winClient != null) {
                    string strText = m_winClient.Text;
                    int iPosition = m_winClient.CaretPosition;
                    m_menuTextBoxCut.Enabled = !m_winClient.Selection.IsEmpty;
                    m_menuTextBoxCopy.Enabled = !m_winClient.Selection.IsEmpty;
                    // Paste depends on whether the clipboard held text when Client was assigned,
                    // not when the item is clicked.
                    m_menuTextBoxPaste.Enabled = Clipboard.ContainsText();
                    // Delete needs a selection or a character after the caret; for text "abc" with
                    // an empty selection, caret 1 enables it and caret 3 disables it.
                    m_menuTextBoxDelete.Enabled = !m_winClient.Selection.IsEmpty || 
                                                   (strText.Length > 0 && iPosition < strText.Length);
                    // This setter always turns Undo off, so its handler runs only if other code
                    // enables the item after Client is set.
                    m_menuTextBoxUndo.Enabled = false;
                    // Select All is offered only when there is text; an empty client disables it.
                    m_menuTextBoxSelectAll.Enabled = strText.Length > 0;
                }
            }
        }

        private void m_menuTextBoxSelectAll_Click(object sender, System.EventArgs e) {
            if(m_winClient != null) {
                m_winClient.SelectAll();
            }
        }

        private void m_menuTextBoxUndo_Click(object sender, System.EventArgs e) {
            if(m_winClient != null) {
                m_winClient.Undo();
            }
        }

        private void m_menuTextBoxDelete_Click(object sender, System.EventArgs e) {
            if(m_winClient != null) {
                m_winClient.Delete();
            }
        }

        private void m_menuTextBoxPaste_Click(object sender, System.EventArgs e) {
            if(m_winClient != null) {
                m_winClient.Paste();
            }
        }

        private void m_menuTextBoxCut_Click(object sender, System.EventArgs e) {
            if(m_winClient != null) {
                m_winClient.Cut();
            }
        }

        private void m_menuTextBoxCopy_Click(object sender, System.EventArgs e) {
            if(m_winClient != null) {
                m_winClient.Copy();
            }
        }

        /// <summary>
        /// Separators share the 128-pixel width of the items but are 6 pixels high instead of 22.
        /// </summary>
        private static ToolStripSeparator CreateSeparator() {
            ToolStripSeparator menu = new ToolStripSeparator();
            menu.Size = new Size(128, 6);
            return menu;
        }

        private static ToolStripMenuItem CreateItem(string strText) {
            ToolStripMenuItem menu = new ToolStripMenuItem();
            menu.Text = strText;
            menu.Size = new Size(128, 22);
            return menu;
        }
    }
}
