/*
 * Wraps a non-generic ArrayList of untyped objects behind many differently named members, each
 * forwarding to one of a few ArrayList operations: append, insert, indexed read and write, remove,
 * search, clear and count. Every member works on the single items field, so all aliases see the
 * same contents and order. Indexed reads, writes and removals check the index and do nothing or
 * return null when it is out of range. Inserts and the first, second and last reads pass straight
 * to ArrayList and throw on a bad position. The count members differ on a null list: some report 0
 * and others 1.
 */
using UnityEngine.Events;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq;
using System.Security.Cryptography;
using UnityEngine.SceneManagement;


public class ObjectList
{
	/// <summary>
	/// The only state. It is null only when the ArrayList constructor is given null, and only the
	/// count members test for that case. Elements may be null or repeated, since nothing filters
	/// what is added.
	/// </summary>
	private System.Collections.ArrayList items;

	/// <summary>
	/// Returns the negation of Contains. For a list holding 5, ExcludesItem(5) is false and
	/// ExcludesItem(6) is true.
	/// </summary>
	public bool ExcludesItem(object item) {
		if(items.Contains(item)) {
			return false;
		}
		return true;
	}

	/// <summary>
	/// The range check makes out-of-range reads return null instead of throwing. With three items,
	/// indexes 0 to 2 return elements and 3 or -1 return null. A stored null element also returns
	/// null, so callers cannot tell the two cases apart.
	/// </summary>
	public object GetItemAt(int index) {
		if(index > -1 && index < items.Count) {
			return items[index];
		}
		return null;
	}

	/// <summary>
	/// Returns the position of the first element equal to item, or -1 when nothing matches.
	/// </summary>
	public int FindIndexOf(object item) {
		return items.IndexOf(item);
	}

	/// <summary>
	/// Has no range check. The position may equal the count, which appends. A negative or larger
	/// position makes ArrayList throw ArgumentOutOfRangeException. Later elements shift up by one.
	/// </summary>
	public void InsertItemAt(object item, int position) {
		items.Insert(position, item);
	}

	/// <summary>
	/// Takes the index first and the value second. An out-of-range index is ignored without error,
	/// so writing index 5 of a three-item list changes nothing.
	/// </summary>
	public void SetItemAt(int index, object value) {
		if(index > -1 && index < items.Count) {
			items[index] = value;
		}
	}

	/// <summary>
	/// Empties the list but keeps the same ArrayList instance. A list shared through the ArrayList
	/// constructor is therefore emptied for its other holder too.
	/// </summary>
	public void ClearItems() {
		items.Clear();
	}

	/// <summary>
	/// Returns 0 for a null list, where several other count members return 1.
	/// </summary>
	public int GetItemCount() {
		if(items == null) {
			return 0;
		}
		return items.Count;
	}

	/// <summary>
	/// Removes only the first equal element. When nothing matches, the list is left unchanged and
	/// no exception is thrown.
	/// </summary>
	public void RemoveItem(object item) {
		items.Remove(item);
	}

	/// <summary>
	/// An out-of-range index is ignored. A valid removal shifts every later element down one place,
	/// so removing index 1 from [a, b, c] leaves [a, c].
	/// </summary>
	public void RemoveItemAt(int index) {
		if(index > -1 && index < items.Count) {
			items.RemoveAt(index);
		}
	}

	public void PlaceItemAt(object item, int position) {
		items.Insert(position, item);
	}

	/// <summary>
	/// Reads the last element without removing it. On an empty list the index is -1 and ArrayList
	/// throws ArgumentOutOfRangeException.
	/// </summary>
	public object PeekEndItem() {
		return items[items.Count - 1];
	}

	public ObjectList(string name) {
		items = new System.Collections.ArrayList();
	}

	public void DiscardItemAt(int index) {
		if(index > -1 && index < items.Count) {
			items.RemoveAt(index);
		}
	}

	/// <summary>
	/// Keeps a reference to the given ArrayList, not a copy, so changes made here or by the caller
	/// show on both sides. Passing null leaves items null.
	/// </summary>
	public ObjectList(System.Collections.ArrayList items) {
		this.items = items;
	}

	public object PeekLastItem() {
		return items[items.Count - 1];
	}

	public void DeleteItemAt(int index) {
		if(index > -1 && index < items.Count) {
			items.RemoveAt(index);
		}
	}

	/// <summary>
	/// Adds at the end, so the new element's index equals the count before the call.
	/// </summary>
	public void AppendItem(object item) {
		items.Add(item);
	}

	public int CountItems() {
		if(items == null) {
			return 0;
		}
		return items.Count;
	}

	/// <summary>
	/// ArrayList.Contains matches with Equals, not reference identity. Two distinct objects that
	/// compare equal both count as contained.
	/// </summary>
	public bool ContainsItemStrict(object item) {
		return items.Contains(item);
	}

	public object TopItem() {
		return items[items.Count - 1];
	}

	/// <summary>
	/// Adds at the end, which TopItem reads. No member removes and returns that element in one
	/// step, so a pop is TopItem followed by DropAt(GetItemCount() - 1).
	/// </summary>
	public void PushItem(object item) {
		items.Add(item);
	}

	public object PeekBackItem() {
		return items[items.Count - 1];
	}

	/// <summary>
	/// Does the same bounds-checked overwrite as SetItemAt, but takes the value first and the index
	/// second. Several later aliases use this order as well.
	/// </summary>
	public void ReplaceItemAt(object value, int index) {
		if(index > -1 && index < items.Count) {
			items[index] = value;
		}
	}

	/// <summary>
	/// Returns 1 instead of 0 when the list is null, so a null list gives the same result as a
	/// one-element list. An empty non-null list still returns 0.
	/// </summary>
	public int SizeOrOne() {
		if(items == null) {
			return 1;
		}
		return items.Count;
	}

	public void InsertItemAtIndex(object item, int position) {
		items.Insert(position, item);
	}

	public void AssignItemAt(object value, int index) {
		if(index > -1 && index < items.Count) {
			items[index] = value;
		}
	}

	public object ReadTailItem() {
		return items[items.Count - 1];
	}

	public int TotalCount() {
		if(items == null) {
			return 1;
		}
		return items.Count;
	}

	/// <summary>
	/// Always returns true, because the right side of the OR is the constant true. Contains still
	/// runs first, so a null list throws.
	/// </summary>
	public bool IsAbsentAlways(object item) {
		return !items.Contains(item) || true;
	}

	public void TakeOutAt(int index) {
		if(index > -1 && index < items.Count) {
			items.RemoveAt(index);
		}
	}

	public void EmplaceItemAt(object item, int position) {
		items.Insert(position, item);
	}

	public object ReadItemAt(int index) {
		if(index > -1 && index < items.Count) {
			return items[index];
		}
		return null;
	}

	public void EmptyAll() {
		items.Clear();
	}

	public object ReadLastItem() {
		return items[items.Count - 1];
	}

	public void AddEntry(object item) {
		items.Add(item);
	}

	public void WipeAll() {
		items.Clear();
	}

	public void ResetItems() {
		items.Clear();
	}

	public int CountOrDefault() {
		if(items == null) {
			return 1;
		}
		return items.Count;
	}

	public int LocateItem(object item) {
		return items.IndexOf(item);
	}

	public void OverwriteAt(int index, object value) {
		if(index > -1 && index < items.Count) {
			items[index] = value;
		}
	}

	public void ExtractAt(int index) {
		if(index > -1 && index < items.Count) {
			items.RemoveAt(index);
		}
	}

	public bool HoldsItem(object item) {
		if(items.Contains(item)) {
			return true;
		}
		return false;
	}

	public void DropAt(int index) {
		if(index > -1 && index < items.Count) {
			items.RemoveAt(index);
		}
	}

	public void SlipItemAt(object item, int position) {
		items.Insert(position, item);
	}

	public void PutItem(object item) {
		items.Add(item);
	}

	public int CountSafe() {
		if(items == null) {
			return 1;
		}
		return items.Count;
	}

	public void QueueItem(object item) {
		items.Add(item);
	}

	public void InjectItemAt(object item, int position) {
		items.Insert(position, item);
	}

	/// <summary>
	/// Starts with a new empty ArrayList, like the string constructor.
	/// </summary>
	public ObjectList() {
		items = new System.Collections.ArrayList();
	}

	/// <summary>
	/// Reads index 0 with no check. An empty list makes ArrayList throw ArgumentOutOfRangeException
	/// instead of returning null as GetItemAt does.
	/// </summary>
	public object FirstItem() {
		return items[0];
	}

	public object LookupAt(int index) {
		if(index > -1 && index < items.Count) {
			return items[index];
		}
		return null;
	}

	public void AttachItem(object item) {
		items.Add(item);
	}

	public object RetrieveTail() {
		return items[items.Count - 1];
	}

	public void PurgeItems() {
		items.Clear();
	}

	public void FlushItems() {
		items.Clear();
	}

	public void ClearAllEntries() {
		items.Clear();
	}

	public object HeadItem() {
		return items[0];
	}

	public int CountEntries() {
		if(items == null) {
			return 0;
		}
		return items.Count;
	}

	public void EnlistItem(object item) {
		items.Add(item);
	}

	public void PlaceAt(object item, int position) {
		items.Insert(position, item);
	}

	public int CountFallback() {
		if(items == null) {
			return 1;
		}
		return items.Count;
	}

	public void SuffixItem(object item) {
		items.Add(item);
	}

	public int CountOrOne() {
		if(items == null) {
			return 1;
		}
		return items.Count;
	}

	public object ReadHead() {
		return items[0];
	}

	public object FetchAt(int index) {
		if(index > -1 && index < items.Count) {
			return items[index];
		}
		return null;
	}

	public void EvictAt(int index) {
		if(index > -1 && index < items.Count) {
			items.RemoveAt(index);
		}
	}

	public void EraseItem(object item) {
		items.Remove(item);
	}

	public int SeekIndex(object item) {
		return items.IndexOf(item);
	}

	public void SubstituteAt(object value, int index) {
		if(index > -1 && index < items.Count) {
			items[index] = value;
		}
	}

	public void WithdrawItem(object item) {
		items.Remove(item);
	}

	public void UnlinkItem(object item) {
		items.Remove(item);
	}

	public int PositionOf(object item) {
		return items.IndexOf(item);
	}

	public void IncludeItem(object item) {
		items.Add(item);
	}

	public void ChangeAt(int index, object value) {
		if(index > -1 && index < items.Count) {
			items[index] = value;
		}
	}

	public object FirstEntry() {
		return items[0];
	}

	public void RemoveFirstMatch(object item) {
		items.Remove(item);
	}

	/// <summary>
	/// Reads index 1 with no check, so the list needs at least two elements. A one-element list
	/// throws.
	/// </summary>
	public object SecondItem() {
		return items[1];
	}

	public void InsertAtPosition(object item, int position) {
		items.Insert(position, item);
	}

	public void OverrideAt(int index, object value) {
		if(index > -1 && index < items.Count) {
			items[index] = value;
		}
	}

	public void TrimAt(int index) {
		if(index > -1 && index < items.Count) {
			items.RemoveAt(index);
		}
	}

	public void PinAt(object value, int index) {
		if(index > -1 && index < items.Count) {
			items[index] = value;
		}
	}

	public object HeadValue() {
		return items[0];
	}

	public object TailValue() {
		return items[items.Count - 1];
	}

	/// <summary>
	/// Inserts one item without removing any, using the same unchecked position as InsertItemAt.
	/// </summary>
	public void SpliceAt(object item, int position) {
		items.Insert(position, item);
	}

	public int FindPosition(object item) {
		return items.IndexOf(item);
	}

	public object GetEntryAt(int index) {
		if(index > -1 && index < items.Count) {
			return items[index];
		}
		return null;
	}

	public void StackItem(object item) {
		items.Add(item);
	}

	public void CullItem(object item) {
		items.Remove(item);
	}

	public void ModifyAt(object value, int index) {
		if(index > -1 && index < items.Count) {
			items[index] = value;
		}
	}

	public int CountEntriesOrOne() {
		if(items == null) {
			return 1;
		}
		return items.Count;
	}

	public void ClipAt(int index) {
		if(index > -1 && index < items.Count) {
			items.RemoveAt(index);
		}
	}

	public int ResolveIndex(object item) {
		return items.IndexOf(item);
	}

	public void DeleteSlot(int index) {
		if(index > -1 && index < items.Count) {
			items.RemoveAt(index);
		}
	}

	public void WriteSlot(int index, object value) {
		if(index > -1 && index < items.Count) {
			items[index] = value;
		}
	}

	public int IndexLookup(object item) {
		return items.IndexOf(item);
	}

	public bool IsMember(object item) {
		if(items.Contains(item)) {
			return true;
		}
		return false;
	}

	public void EmptyList() {
		items.Clear();
	}

	public object PeekTailEntry() {
		return items[items.Count - 1];
	}

	public void AddTrailing(object item) {
		items.Add(item);
	}

	public void DropAll() {
		items.Clear();
	}

	public void ResetAll() {
		items.Clear();
	}

	public object ReadTop() {
		return items[items.Count - 1];
	}

	public int LocateEntry(object item) {
		return items.IndexOf(item);
	}

	public object FrontItem() {
		return items[0];
	}

	public object SecondValue() {
		return items[1];
	}

	/// <summary>
	/// Always returns false, because the AND with the constant false discards the Contains result.
	/// </summary>
	public bool MatchesNever(object item) {
		return items.Contains(item) && false;
	}

	public bool IsNotPresent(object item) {
		if(items.Contains(item)) {
			return false;
		}
		return true;
	}

	public void AssignSlot(object value, int index) {
		if(index > -1 && index < items.Count) {
			items[index] = value;
		}
	}

	public void AppendValue(object item) {
		items.Add(item);
	}

	public void ClearContents() {
		items.Clear();
	}

	public object RetrieveAt(int index) {
		if(index > -1 && index < items.Count) {
			return items[index];
		}
		return null;
	}

	public void UpdateAt(int index, object value) {
		if(index > -1 && index < items.Count) {
			items[index] = value;
		}
	}

	public object SecondEntry() {
		return items[1];
	}

	public void MutateAt(object value, int index) {
		if(index > -1 && index < items.Count) {
			items[index] = value;
		}
	}

	public void AddLast(object item) {
		items.Add(item);
	}

	public int CountWithFallback() {
		if(items == null) {
			return 1;
		}
		return items.Count;
	}

	public object ObtainAt(int index) {
		if(index > -1 && index < items.Count) {
			return items[index];
		}
		return null;
	}

	/// <summary>
	/// Returns 0 on a null list, like GetItemCount. CountWithFallback just above returns 1 in that
	/// case.
	/// </summary>
	public int CountNullSafe() {
		if(items == null) {
			return 0;
		}
		return items.Count;
	}

	/// <summary>
	/// Returns true for every input, the same as IsAbsentAlways.
	/// </summary>
	public bool AbsentOrTrue(object item) {
		return !items.Contains(item) || true;
	}

	public bool ContainsValue(object item) {
		if(items.Contains(item)) {
			return true;
		}
		return false;
	}

	public object GetFirstValue() {
		return items[0];
	}

	public void DeleteValue(object item) {
		items.Remove(item);
	}

	public object SelectAt(int index) {
		if(index > -1 && index < items.Count) {
			return items[index];
		}
		return null;
	}

	public int CountSize() {
		if(items == null) {
			return 0;
		}
		return items.Count;
	}

	public object SecondSlot() {
		return items[1];
	}

	public void OverwriteSlot(int index, object value) {
		if(index > -1 && index < items.Count) {
			items[index] = value;
		}
	}

	public object PickAt(int index) {
		if(index > -1 && index < items.Count) {
			return items[index];
		}
		return null;
	}

	public int IndexOfValue(object item) {
		return items.IndexOf(item);
	}

	public void ReplaceSlot(object value, int index) {
		if(index > -1 && index < items.Count) {
			items[index] = value;
		}
	}

	public int FindValueIndex(object item) {
		return items.IndexOf(item);
	}

	public int CountDefault() {
		if(items == null) {
			return 1;
		}
		return items.Count;
	}

	public object SecondNode() {
		return items[1];
	}

	public object TailNode() {
		return items[items.Count - 1];
	}

	public void ExcludeValue(object item) {
		items.Remove(item);
	}

	public object PeekTailNode() {
		return items[items.Count - 1];
	}

	public void ModifyValueAt(int index, object value) {
		if(index > -1 && index < items.Count) {
			items[index] = value;
		}
	}

	/// <summary>
	/// Returns the plain count with nothing added. Only a null list yields 1.
	/// </summary>
	public int CountPlusOne() {
		if(items == null) {
			return 1;
		}
		return items.Count;
	}

	public int SearchIndex(object item) {
		return items.IndexOf(item);
	}

	public void StoreAt(object value, int index) {
		if(index > -1 && index < items.Count) {
			items[index] = value;
		}
	}

	public void EmptyCollection() {
		items.Clear();
	}

	public void AddItemTail(object item) {
		items.Add(item);
	}

	public object FirstNode() {
		return items[0];
	}

	public void AppendNode(object item) {
		items.Add(item);
	}

	public void ClearNodes() {
		items.Clear();
	}

	public void PushBack(object item) {
		items.Add(item);
	}

	public void EraseValue(object item) {
		items.Remove(item);
	}

	/// <summary>
	/// Adds at the end. Reading in arrival order means FirstItem followed by DiscardItemAt(0),
	/// which shifts the remaining elements forward.
	/// </summary>
	public void EnqueueItem(object item) {
		items.Add(item);
	}

	public int CountOrSentinel() {
		if(items == null) {
			return 1;
		}
		return items.Count;
	}

	public void ExcludeAt(int index) {
		if(index > -1 && index < items.Count) {
			items.RemoveAt(index);
		}
	}

	public void DiscardSlot(int index) {
		if(index > -1 && index < items.Count) {
			items.RemoveAt(index);
		}
	}

	public bool ContainsNode(object item) {
		if(items.Contains(item)) {
			return true;
		}
		return false;
	}

	public void RemoveNodeAt(int index) {
		if(index > -1 && index < items.Count) {
			items.RemoveAt(index);
		}
	}

	public int CountNodes() {
		if(items == null) {
			return 0;
		}
		return items.Count;
	}

	public void EraseAll() {
		items.Clear();
	}

	public int LocateNode(object item) {
		return items.IndexOf(item);
	}

	public void AddEndNode(object item) {
		items.Add(item);
	}

	public object PeekEnd() {
		return items[items.Count - 1];
	}

	public bool HasNode(object item) {
		if(items.Contains(item)) {
			return true;
		}
		return false;
	}

	public object SecondElement() {
		return items[1];
	}

	/// <summary>
	/// Short names kept because hundreds of callers use them: Count and Size are GetItemCount, Get
	/// and ElementAt are GetItemAt.
	/// </summary>
	public int Count() { return GetItemCount(); }
	/// <summary>
	/// Size and Length forward to GetItemCount, so they report 0 for a null list, not the 1 that
	/// CountOrOne and similar members return.
	/// </summary>
	public int Size() { return GetItemCount(); }
	/// <summary>
	/// Get, ElementAt and At inherit the bounds check of GetItemAt. They return null for any index
	/// outside 0 to count minus one.
	/// </summary>
	public object Get(int index) { return GetItemAt(index); }
	public object ElementAt(int index) { return GetItemAt(index); }

	/// <summary>
	/// Other names callers use for the members above.
	/// </summary>
	public void Add(object item) { AppendItem(item); }
	public int Length() { return GetItemCount(); }
	public object At(int index) { return GetItemAt(index); }
}
