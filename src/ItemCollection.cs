using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Represents a priority queue of objects. Items are dequeued in ascending order,
/// meaning that the item for which the comparison function returns smallest value is
/// removed from the queue.
/// </summary>
/// <typeparam name="T">
/// The type contained in the queue. Items are ordered by the comparer the queue was created
/// with; IndexOf, Contains, Remove and Update find an item by its own Equals.
/// </typeparam>
public sealed class ItemCollection<T> : ICollection<T>, ICloneable
{
	private readonly IComparer<T> comparer;

	private readonly bool isDescending;

	private T[] items;

	private int count;

	private int version;

	public static readonly System.Version Version = new System.Version(1, 0, 0, 0);

	public ItemCollection(int capacity, IComparer<T> comparer, bool descending)
	{
		if (capacity <= 0)
		{
			throw new ArgumentOutOfRangeException(StringDecoder.Lookup(-2097815917), capacity, StringDecoder.Lookup(-2097815906));
		}
		if (comparer == null)
		{
			throw new ArgumentNullException(StringDecoder.Lookup(-2097815982));
		}
		// The array is never smaller than 10, which keeps the doubling in Add away from zero.
		items = new T[Math.Max(capacity, 10)];
		this.comparer = comparer;
		isDescending = descending;
	}

	public ItemCollection(int capacity)
		: this(capacity, Comparer<T>.Default, false)
	{
	}

	public ItemCollection()
		: this(10, Comparer<T>.Default, false)
	{
	}

	public ItemCollection(params T[] values)
		: this(Comparer<T>.Default, false, values)
	{
	}

	public ItemCollection(IComparer<T> comparer)
		: this(comparer, false, new T[0])
	{
	}

	public ItemCollection(IComparer<T> comparer, bool descending, params T[] values)
	{
		if (comparer == null)
		{
			throw new ArgumentNullException(StringDecoder.Lookup(-2097815975));
		}
		if (values == null)
		{
			throw new ArgumentNullException(StringDecoder.Lookup(-2097816028));
		}
		items = new T[Math.Max(10, values.Length)];
		values.CopyTo(items, 0);
		count = values.Length;
		this.comparer = comparer;
		isDescending = descending;
		// Heapify: SiftDown is applied from the middle down to the root, so every node with
		// children is fixed after its subtrees. For 7 values that is indexes 3, 2, 1, 0. With no
		// values, SiftDown(0) only rewrites slot 0, which exists because the array has at least 10
		// slots.
		for (int i = count / 2; i >= 0; i--)
		{
			SiftDown(i);
		}
	}

	/// <summary>
	/// Items come out in array (heap) order, not priority order. Any change that bumps the version
	/// makes the next MoveNext throw.
	/// </summary>
	public IEnumerator<T> GetEnumerator()
	{
		int startVersion = version;
		for (int i = 0; i < count; i++)
		{
			if (startVersion != version)
			{
				throw new InvalidOperationException(StringDecoder.Lookup(-2097815851));
			}
			yield return items[i];
		}
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}

	public void AddRange(IEnumerable<T> values)
	{
		if (values == null)
		{
			throw new ArgumentNullException(StringDecoder.Lookup(-2097816013));
		}
		foreach (T value in values)
		{
			Add(value);
		}
	}

	public void Add(T item)
	{
		if (count == items.Length)
		{
			// Doubles the array when full, for example 10 to 20 to 40.
			SetCapacity(Capacity() * 2);
		}
		items[count++] = item;
		SiftUp(0, count - 1);
		BumpVersion();
	}

	private void SiftUp(int start, int index)
	{
		T item = items[index];
		int parent;
		// The loop stops at start, which lets SiftDown keep the item inside the subtree it began
		// in.
		for (; index > start; index = parent)
		{
			parent = (index - 1) / 2;
			T parentItem = items[parent];
			// Equal items stop here, so a newly added item does not pass an equal parent.
			if (Compare(parentItem, item) <= 0)
			{
				break;
			}
			items[index] = parentItem;
		}
		items[index] = item;
		BumpVersion();
	}

	/// <summary>
	/// Bottom-up sift: the hole always descends to a leaf via the preferred child, then the saved
	/// item climbs back up, but never above the starting index. This uses fewer comparisons than
	/// testing the item at each level.
	/// </summary>
	private void SiftDown(int index)
	{
		int end = count;
		int start = index;
		T item = items[index];
		for (int child = 2 * index + 1; child < end; child = 2 * index + 1)
		{
			int right = child + 1;
			// On a tie the right child is taken. Any child is valid for heap order, but this
			// choice affects which of two equal items leaves first.
			if (right < end && Compare(items[right], items[child]) <= 0)
			{
				child = right;
			}
			items[index] = items[child];
			index = child;
		}
		items[index] = item;
		SiftUp(start, index);
		BumpVersion();
	}

	private void BumpVersion()
	{
		version++;
	}

	/// <summary>
	/// Shrinks the storage to the number of elements if that number is less than
	/// 90 percent of the current capacity.
	/// </summary>
	public void TrimExcess()
	{
		// With 20 slots, 17 items trims because 17 < 18, but 18 items does not. SetCapacity still
		// keeps at least 10 slots, so 5 items leave 10 slots.
		if (count < items.Length * 0.9)
		{
			SetCapacity(count);
		}
	}

	public void Enqueue(T item)
	{
		Add(item);
	}

	public T Dequeue()
	{
		if (count == 0)
		{
			throw new InvalidOperationException(StringDecoder.Lookup(-2097816002));
		}
		count--;
		T last = items[count];
		items[count] = default(T);
		T result;
		if (count > 0)
		{
			result = items[0];
			items[0] = last;
			SiftDown(0);
		}
		else
		{
			result = last;
		}
		BumpVersion();
		return result;
	}

	public T ReplaceAt(int index, T item)
	{
		if (index < 0 || index >= count)
		{
			throw new ArgumentOutOfRangeException(StringDecoder.Lookup(-2097816086));
		}
		T old = items[index];
		// The root has no parent, so a sift down is enough. Other positions are removed and
		// re-added, which also moves them to their new place.
		if (index == 0)
		{
			items[0] = item;
			SiftDown(0);
			BumpVersion();
			return old;
		}
		RemoveAt(index);
		Add(item);
		return old;
	}

	public void RemoveAt(int index)
	{
		if (index < 0 || index >= count)
		{
			throw new ArgumentOutOfRangeException(StringDecoder.Lookup(-2097816079));
		}
		// The last element fills the hole and may belong above or below it. It moves up only when
		// it is smaller than the new parent; otherwise it sifts down. Removing the last slot
		// itself needs no sift.
		if (index < count - 1)
		{
			items[index] = items[count - 1];
		}
		count--;
		// Clear the vacated slot so the array stops referencing the removed item.
		items[count] = default(T);
		if (index < count)
		{
			if (index > 0 && Compare(items[index], items[(index - 1) / 2]) < 0)
			{
				SiftUp(0, index);
			}
			else
			{
				SiftDown(index);
			}
		}
		BumpVersion();
	}

	public bool Update(T oldItem, T newItem)
	{
		int index = IndexOf(oldItem);
		if (index < 0)
		{
			return false;
		}
		ReplaceAt(index, newItem);
		return true;
	}

	private int Compare(T x, T y)
	{
		int result = comparer.Compare(x, y);
		// Descending order is made by negating every comparer result, so the heap code stays a
		// min-heap.
		if (isDescending)
		{
			result = -result;
		}
		return result;
	}

	public void Clear()
	{
		for (int i = 0; i < count; i++)
		{
			items[i] = default(T);
		}
		count = 0;
		BumpVersion();
	}

	public bool Contains(T item)
	{
		return IndexOf(item) >= 0;
	}

	public int IndexOf(T item)
	{
		for (int i = 0; i < count; i++)
		{
			// Lookup is a linear scan using Equals, not the comparer.
			if (EqualityComparer<T>.Default.Equals(item, items[i]))
			{
				return i;
			}
		}
		return -1;
	}

	public int ParentIndex(int index)
	{
		if (index < 0 || index >= count)
		{
			throw new ArgumentOutOfRangeException(StringDecoder.Lookup(-2097816068));
		}
		if (count == 0)
		{
			return -1;
		}
		if (index == 0)
		{
			return -1;
		}
		return (index - 1) / 2;
	}

	public int LeftChildIndex(int index)
	{
		if (index < 0 || index >= count)
		{
			throw new ArgumentOutOfRangeException(StringDecoder.Lookup(-2097816117));
		}
		index = index * 2 + 1;
		if (index >= count)
		{
			return -1;
		}
		return index;
	}

	public int RightChildIndex(int index)
	{
		if (index < 0 || index >= count)
		{
			throw new ArgumentOutOfRangeException(StringDecoder.Lookup(-2097816106));
		}
		index = index * 2 + 2;
		if (index >= count)
		{
			return -1;
		}
		return index;
	}

	public void CopyTo(T[] array, int arrayIndex)
	{
		if (array == null)
		{
			throw new ArgumentNullException(StringDecoder.Lookup(-2097816099));
		}
		if (arrayIndex < 0)
		{
			throw new ArgumentOutOfRangeException(StringDecoder.Lookup(-2097816152), arrayIndex, StringDecoder.Lookup(-2097816137));
		}
		if (arrayIndex + Count > array.Length)
		{
			throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, StringDecoder.Lookup(-2097816165), Count, array.Length, arrayIndex));
		}
		for (int i = 0; i < count; i++)
		{
			array[arrayIndex + i] = items[i];
		}
	}

	public bool Remove(T item)
	{
		if (Count == 0)
		{
			return false;
		}
		int index = IndexOf(item);
		if (index < 0)
		{
			return false;
		}
		RemoveAt(index);
		return true;
	}

	/// <summary>
	/// The number of elements in the queue.
	/// </summary>
	public int Count
	{
		get
		{
			return count;
		}
	}

	/// <summary>
	/// A comparer that can compare two T instances to decide which one has higher priority.
	/// </summary>
	public IComparer<T> GetComparer()
	{
		return comparer;
	}

	/// <summary>
	/// Determines whether the comparer.Compare() result is reversed.
	/// </summary>
	public bool IsDescending()
	{
		return isDescending;
	}

	public T this[int index]
	{
		get
		{
			if (index < 0 || index >= count)
			{
				throw new ArgumentOutOfRangeException(StringDecoder.Lookup(-2097816291));
			}
			// Index 0 holds the next item to dequeue. Other indexes follow heap order only.
			return items[index];
		}
	}

	/// <summary>
	/// Gets the total number of elements the internal data structure can hold without resizing.
	/// </summary>
	public int Capacity()
	{
		return items.Length;
	}

	/// <exception cref="ArgumentOutOfRangeException">The value specified cannot be less than the elements in the queue.</exception>
	public void SetCapacity(int capacity)
	{
		if (capacity < count)
		{
			throw new ArgumentOutOfRangeException(StringDecoder.Lookup(-2097816344), capacity,
				StringDecoder.Lookup(-2097816329) + capacity.ToString() + StringDecoder.Lookup(-2097816414) + Count.ToString() + StringDecoder.Lookup(-2097816439));
		}
		int newLength = Math.Max(capacity, 10);
		if (newLength != items.Length)
		{
			T[] newItems = new T[newLength];
			if (items.Length != 0)
			{
				// At least count elements are copied, because capacity >= count here.
				Array.Copy(items, 0, newItems, 0, Math.Min(items.Length, capacity));
			}
			items = newItems;
			version++;
		}
	}

	/// <summary>
	/// A boolean flag that specifies whether the queue is in read-only mode.
	/// </summary>
	public bool IsReadOnly
	{
		get
		{
			return false;
		}
	}

	/// <summary>
	/// Clone is a shallow copy.
	/// </summary>
	/// <returns>the cloned instance.</returns>
	public ItemCollection<T> Clone()
	{
		ItemCollection<T> copy = new ItemCollection<T>(comparer, isDescending, new T[0]);
		copy.SetCapacity(items.Length);
		copy.count = count;
		for (int i = 0; i < count; i++)
		{
			copy.items[i] = items[i];
		}
		// The copy starts with the same version as the source.
		copy.version = version;
		return copy;
	}

	object ICloneable.Clone()
	{
		return Clone();
	}
}
