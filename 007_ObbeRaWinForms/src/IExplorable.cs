/*
 * Defines the contract for nodes shown in a WinForms tree: each node binds to its TreeNode through
 * SetTreeNode and exposes its parent, its child lists, its depth level, its icon indices and its
 * expansion state. It also carries move operations that report success and a context menu it can
 * get or replace.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using ObbeRa.Common;

namespace ObbeRa.WinForms
{
    /// <summary>
    /// Handler signature for events that pass a single explorable node.
    /// </summary>
    public delegate void ExplorableEventHandler(IExplorable objNode);

    public interface IExplorable : IIdentifiable, IDictionaryEntry<Guid>, IViewable, IDataObjectSource
    {
        void SetTreeNode(TreeNode objNode);

        IExplorable Parent { get; }

        IList TreeChildren { get; }
        IList Children { get; }
        bool HasChildren { get; }
        bool HasChildrenInTree { get; }

        int Level { get; set; }

        void ReleaseChildren();

        void OnOpen();
        void OnClose(bool bClosing);

        IList ImageList { get; }
        int ImageIndex { get; }
        int SelectedImageIndex { get; }

        bool IsPassThru { get; }

        bool CanShowInTree { get; }

        bool Expanded { get; set; }

        bool MoveLeft();
        bool MoveRight();
        bool MoveUp();
        bool MoveDown();

        ContextMenuStrip ContextMenu { get; set; }
    }
}
