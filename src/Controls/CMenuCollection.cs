/*
 * Keeps an ordered list of CMenu_ items in an ArrayList and exposes it both typed and through the
 * non-generic IList that the designer's CMenuCollectionEditor works with. The explicit IList
 * members reject null and non-CMenu_ objects and forward to the typed methods, so every add path
 * stores only CMenu_. Instances can be created only inside this assembly.
 */
using System;
using System.Collections;
using System.ComponentModel;

namespace TorsaVel.Lib.Controls
{
	[Editor(typeof(Design.CMenuCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
	public sealed class CMenuCollection : IList, ICollection, IEnumerable
	{
		private ArrayList _cMenus;

		internal CMenuCollection()
		{
			_cMenus = new ArrayList();
		}

		/// <summary>
		/// Read-only typed access; the cast matches what the Add and Insert paths store.
		/// </summary>
		public CMenu_ this[int index]
		{
			get
			{
				return (CMenu_)_cMenus[index];
			}
		}

		object IList.this[int index]
		{
			get
			{
				return _cMenus[index];
			}

			// The cast throws InvalidCastException for objects of other types.
			set
			{
				_cMenus[index] = (CMenu_) value;
			}
		}

		/// <summary>
		/// Returns the new item's index, e.g. 2 when two items were already present.
		/// </summary>
		public int Add(CMenu_ item)
		{
			if (item == null)
			{
				throw new ArgumentNullException("item");
			}

			_cMenus.Add(item);

			return _cMenus.Count - 1;
		}

		public void Clear()
		{
			_cMenus.Clear();
		}

		/// <summary>
		/// Null yields false rather than an exception, unlike the other typed members.
		/// </summary>
		public bool Contains(CMenu_ item)
		{
			if (item == null)
			{
				return false;
			}

			return _cMenus.Contains(item);
		}

		public int IndexOf(CMenu_ item)
		{
			if (item == null)
			{
				throw new ArgumentNullException("item");
			}

			return _cMenus.IndexOf(item);
		}

		public void Insert(int index, CMenu_ item)
		{
			if (item == null)
			{
				throw new ArgumentNullException("item");
			}

			_cMenus.Insert(index, item);
		}

		public void RemoveAt(int index)
		{
			_cMenus.RemoveAt(index);
		}

		/// <summary>
		/// Removing an item that is not in the list does nothing.
		/// </summary>
		public void Remove(CMenu_ item)
		{
			if (item == null)
			{
				throw new ArgumentNullException("item");
			}
			
			int index = IndexOf(item);
			if (index >= 0)
			{
				RemoveAt(index);
			}
		}

		public IEnumerator GetEnumerator()
		{
			return _cMenus.GetEnumerator();
		}

		/// <summary>
		/// Hidden from the property grid and from designer serialization, like IsSynchronized and
		/// SyncRoot.
		/// </summary>
		[Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int Count
		{
			get
			{
				return _cMenus.Count;
			}
		}

		public void CopyTo(Array array, int index)
		{
			_cMenus.CopyTo(array, index);
		}

		[Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsSynchronized
		{
			get
			{
				return false;
			}
		}

		[Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object SyncRoot
		{
			// The collection itself serves as the lock object; no member here synchronizes.
			get
			{
				return this;
			}
		}

		bool IList.IsFixedSize
		{
			get
			{
				return false;
			}
		}

		bool IList.IsReadOnly
		{
			get
			{
				return false;
			}
		}

		int IList.Add(object item)
		{
			if (item == null)
			{
				throw new ArgumentNullException("item");
			}

			if (!(item is CMenu_))
			{
				throw new ArgumentException("item must be a CMenu_");
			}

			return Add((CMenu_) item);
		}

		void IList.Clear()
		{
			Clear();
		}

		/// <summary>
		/// The as-cast turns objects of other types into null, so they report false instead of
		/// throwing.
		/// </summary>
		bool IList.Contains(object item)
		{
			return Contains(item as CMenu_);
		}

		int IList.IndexOf(object item)
		{
			if (item == null)
			{
				throw new ArgumentNullException("item");
			}

			if (!(item is CMenu_))
			{
				throw new ArgumentException("item must be a CMenu_");
			}

			return IndexOf((CMenu_) item);
		}

		void IList.Insert(int index, object item)
		{
			if (item == null)
			{
				throw new ArgumentNullException("item");
			}

			if (!(item is CMenu_))
			{
				throw new ArgumentException("item must be a CMenu_");
			}

			Insert(index, (CMenu_) item);
		}

		void IList.Remove(object item)
		{
			if (item == null)
			{
				throw new ArgumentNullException("item");
			}

			if (!(item is CMenu_))
			{
				throw new ArgumentException("item must be a CMenu_");
			}

			Remove((CMenu_) item);
		}

		void IList.RemoveAt(int index)
		{
			RemoveAt(index);
		}
	}
}
