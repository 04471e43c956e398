/*
 * Static helpers that replace a ListBox's contents with the items of a list. The refill is wrapped
 * in BeginUpdate and EndUpdate, so the control redraws once instead of once per item.
 */
using System.Windows.Forms;
using System.Collections;

namespace ObbeRa.WinForms
{
	public sealed class ListBoxHelper
	{
		// Can't create instances of this kind of object
		private ListBoxHelper()
		{
		}

		// Add items to a list box
		public static void Set(ListBox winListBox, IList aItems)
		{
			winListBox.BeginUpdate();
			winListBox.Items.Clear();
			// A null list leaves the box empty rather than failing.
			if (aItems != null)
			{
				foreach (object obj in aItems)
				{
					winListBox.Items.Add(obj);
				}
			}
			winListBox.EndUpdate();
		}

		public static void Set(ListBox winListBox, SortedList aItems)
		{
			winListBox.BeginUpdate();
			winListBox.Items.Clear();
			if (aItems != null)
			{
				// Only the SortedList values are added, in key order; the keys themselves never
				// appear in the box.
				foreach(object obj in aItems.GetValueList())
				{
					winListBox.Items.Add(obj);
				}
			}
			winListBox.EndUpdate();
		}
	}
}
