#region using

using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Collections;
using System.Web.UI;
using System.Web.UI.WebControls;
using TorsaVel.Lib.Controls.Design;

#endregion

namespace TorsaVel.Lib.Controls 
{

	#region CTabCollection class

	/// <summary>
	/// CTab collection.
	/// </summary>
    [Editor(typeof(Design.CTabCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
	public sealed class CTabCollection: IList
	{

        #region private field
		//
		// private fields
		//
		private ArrayList _cTabs;
		#endregion

		#region constructor
		
		/// <summary>
		/// Internal, so only this assembly can create a collection.
		/// </summary>
		internal CTabCollection()
		{
            _cTabs = new ArrayList();
		}

		#endregion

        #region indexer

        public CTab_ this[int index]
		{
			get { return (CTab_)_cTabs[index]; }
		}

		object IList.this[int index]
		{
			get { return _cTabs[index]; }
			// The cast rejects a non-CTab_ with InvalidCastException but lets null through, so
			// this setter is the one path that can store null.
			set { _cTabs[index] = (CTab_)value; }
		}

		#endregion

		#region public methods

		/// <summary>
		/// Adds the specified ListItem object to the collection.
		/// </summary>
		public int Add(CTab_ item)
		{
			if (item == null)
			{
				throw new ArgumentNullException("item");
			}
			_cTabs.Add(item);
			// Items are appended, so the returned index is always the last one.
			return _cTabs.Count - 1;
		}

		/// <summary>
		/// Removes all items from the collection.
		/// </summary>
		public void Clear()
		{
			_cTabs.Clear();
		}

		/// <summary>
		/// Determines whether the ListItem object belongs to the collection.
		/// </summary>
		public bool Contains(CTab_ item)
		{
			if (item == null)
			{
				// Null returns false here, whereas IndexOf, Insert and Remove throw on null.
				return false;
			}
			return _cTabs.Contains(item);
		}

		/// <summary>
		/// Returns the index of the ListItem within the collection.
		/// </summary>
		public int IndexOf(CTab_ item)
		{
  			if (item == null)
			{
				throw new ArgumentNullException("item");
			}
			// Returns -1 when absent. Matching uses the item's Equals, and the first match wins.
			return _cTabs.IndexOf(item);
		}

		/// <summary>
		/// Inserts a ListItem into the collection at a certain index.
		/// </summary>
		public void Insert(int index, CTab_ item)
		{
			if (item == null)
			{
				throw new ArgumentNullException("item");
			}
			// index may range from 0 to Count, where Count appends. Any other value throws
			// ArgumentOutOfRangeException.
			_cTabs.Insert(index, item);
		}

		/// <summary>
		/// Removes the item at the specified index.
		/// </summary>
		public void RemoveAt(int index)
		{
			_cTabs.RemoveAt(index);
		}

		/// <summary>
		/// Removes the ListItem object from the collection.
		/// </summary>
		public void Remove(CTab_ item)
		{
			if (item == null)
			{
				throw new ArgumentNullException("item");
			}
			// Removes only the first equal item. An item not in the list is ignored without error.
			int index = IndexOf(item);
			if (index >= 0)
			{
				RemoveAt(index);
			}
		}
		#endregion

		#region ienumerable methods
		//
		// IEnumerable methods
		//
		public IEnumerator GetEnumerator()
		{
			// The enumerator fails if the collection changes while iterating.
			return _cTabs.GetEnumerator();
		}
		#endregion

		#region ICollection methods
		//
		// ICollection methods
		//
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int Count
		{
			get { return _cTabs.Count; }
		}

		/// <summary>
		/// Copies the entire Collection to a compatible one-dimensional Array, starting at the specified index of the target array.
		/// </summary>
		public void CopyTo(Array array, int index)
		{
			_cTabs.CopyTo(array, index);
		}

		/// <summary>
		/// Specifies whether access to the collection is synchronized (thread-safe).
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsSynchronized
		{
			get { return false; }
		}

		/// <summary>
		/// Specifies an object that can be used to synchronize access to the collection.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object SyncRoot
		{
			// The collection itself is the lock object. Callers must lock it themselves, since
			// IsSynchronized is false.
			get { return this; }
		}
		#endregion

		#region IList methods
		//
		// IList methods
		//
		bool IList.IsFixedSize
		{
			get { return false; }
		}

		bool IList.IsReadOnly
		{
			get { return false; }
		}

		int IList.Add(object item)
		{
			if (item == null)
			{
				throw new ArgumentNullException("item");
			}
			if (!(item is CTab_))
			{
				throw new ArgumentException("item must be a CTab_");
			}
			return Add((CTab_)item);
		}

		void IList.Clear()
		{
			Clear();
		}

		bool IList.Contains(object item)
		{
			// A non-CTab_ becomes null through as, so a wrong type yields false instead of the
			// ArgumentException the other IList members throw.
			return Contains(item as CTab_);
		}

		int IList.IndexOf(object item)
		{
			if (item == null)
			{
				throw new ArgumentNullException("item");
			}
			if (!(item is CTab_))
			{
				throw new ArgumentException("item must be a CTab_");
			}
			return IndexOf((CTab_)item);
		}

		void IList.Insert(int index, object item)
		{
			if (item == null)
			{
				throw new ArgumentNullException("item");
			}
			if (!(item is CTab_))
			{
				throw new ArgumentException("item must be a CTab_");
			}
			Insert(index, (CTab_)item);
		}

		void IList.Remove(object item)
		{
			if (item == null)
			{
				throw new ArgumentNullException("item");
			}
			if (!(item is CTab_))
			{
				throw new ArgumentException("item must be a CTab_");
			}
			Remove((CTab_)item);
		}

		void IList.RemoveAt(int index)
		{
			RemoveAt(index);
		}
			
		#endregion

	}

	#endregion

}
