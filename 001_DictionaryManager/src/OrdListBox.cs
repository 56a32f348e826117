using System;
using System.Windows.Forms;

namespace DictionaryManager
{
	/// <summary>
	/// Extends a ListBox to allow the addition of an order value along with a given item
	/// </summary>
	public class OrdListBox : ListBox
	{
		/// <summary>
		/// Called to add an item in the ordered ListBox
		/// </summary>
		public void AddOrderedItem(string ItemText, string ItemOrder)
		{
			// Inserts before the first item with a strictly greater order, so items with equal
			// orders keep the order they were added in.
			ItemData id = new ItemData(ItemText,ItemOrder);
			int n = Items.Count;
			for (int i=0;i<Items.Count;i++)
			{
				if (id.IsLess((ItemData)Items[i],bNumeric))
				{
					Items.Insert(i,id);
					break;
				}
			}
			// An unchanged count means no greater order was found, so the item goes last.
			if (n==Items.Count)
				Items.Insert(n,id);
		}

		/// <summary>
		/// Retrieves the order string for the item at the given index
		/// </summary>
		public string GetItemOrder(int index)
		{
			if (index<0 || index>=Items.Count)
				return null;
			return ((ItemData)Items[index]).ItemOrder;
		}

		/// <summary>
		/// Swaps the order of the item at the given index with the item above it
		/// </summary>
		public void MoveUp(int index)
		{
			if (index<1 || index>=Items.Count)
				return;
			ItemData current = (ItemData)Items[index];
			ItemData above = (ItemData)Items[index-1];
			// Remove the higher index first so the lower index still points at the neighbour.
			Items.RemoveAt(index);
			Items.RemoveAt(index-1);
			// Re-adding both items with swapped orders lets the insertion logic place them.
			AddOrderedItem(current.ToString(),above.ItemOrder);
			AddOrderedItem(above.ToString(),current.ItemOrder);
		}

		/// <summary>
		/// Swaps the order of the item at the given index with the item below it
		/// </summary>
		public void MoveDown(int index)
		{
			if (index<0 || index>=Items.Count-1)
				return;
			ItemData current = (ItemData)Items[index];
			ItemData below = (ItemData)Items[index+1];
			Items.RemoveAt(index+1);
			Items.RemoveAt(index);
			AddOrderedItem(current.ToString(),below.ItemOrder);
			AddOrderedItem(below.ToString(),current.ItemOrder);
		}

		/// <summary>
		/// Private class demensionally storing data to keep track of
		/// a given item with its associated order
		/// </summary>
		private class ItemData
		{
			/// <summary>
			/// Create a class pairing the given text with its order value
			/// </summary>
			public ItemData(string str1, string str2)
			{
				m_ItemText = str1;
				m_ItemOrder = str2;
			}

			/// <summary>
			/// Redirect the output string to the text of this item
			/// </summary>
			public override string ToString()
			{
				// The ListBox displays this text, not the order.
				return m_ItemText;
			}

			/// <summary>
			/// Used when an item is added to determine its ordered position
			/// </summary>
			public bool IsLess(ItemData d, bool bNum)
			{
				if (bNum)
				{
					// Numeric mode puts "9" before "10", while text mode puts "10" first.
					// Non-numeric strings throw FormatException.
					int num1 = Convert.ToInt32(m_ItemOrder);
					int num2 = Convert.ToInt32(d.m_ItemOrder);
					return (num1 < num2);
				}
				else
				{
					// A null order on this item throws here.
					return (m_ItemOrder.CompareTo(d.m_ItemOrder) < 0);
				}
			}

			public string ItemOrder
			{
				get {return m_ItemOrder;}
			}

			private string m_ItemText;
			private string m_ItemOrder;
		}

		/// <summary>
		/// Constructor indicating that order strings will be numeric
		/// </summary>
		public OrdListBox()
		{
			bNumeric = true;
			// Sorting by display text would override the order keys.
			this.Sorted=false;
		}

		/// <summary>
		/// Constructor indicating that order strings will be non-numeric if bNum is not true
		/// </summary>
		public OrdListBox(bool bNum)
		{
			bNumeric = bNum;
			this.Sorted=false;
		}

		private bool bNumeric = false;
	}
}
