/*
 * Keeps a stack of reusable objects of a class with a parameterless constructor, filled at
 * construction. Rent pops a free object or creates one, and Return hands it back through an
 * optional callback, keeping at most maxSize free objects. ActiveCount tracks outstanding rentals,
 * and every clear method empties the free stack and sets that count to zero.
 */
using System;
using System.Collections.Generic;

public class ObjectPool<T> where T : class, new()
{
    private readonly Stack<T> items;
    private readonly Action<T> onReturn;
    private readonly int maxSize;
    public int ReadActiveCount() => activeCount;

    private int activeCount;

    public int ReadFreeCount() => items.Count;

    public void ClearPool()
    {
        items.Clear();
        ActiveCount = 0;
    }

    public int ReadActiveCountValue() => activeCount;

    public int ReadFreeCountValue() => items.Count;

    public void ClearPooledItems()
    {
        items.Clear();
        ActiveCount = 0;
    }

    public int ReadActiveCountRaw() => activeCount;

    public int ReadFreeCountStored() => items.Count;

    public void EmptyPoolReset()
    {
        items.Clear();
        ActiveCount = 0;
    }

    public T Rent()
    {
        // An empty stack does not block. A new object is created instead, so maxSize does not
        // limit how many can be rented.
        var a = items.Count > 0 ? items.Pop() : new T();
        ActiveCount++;
        return a;
    }

    public int ReadFreeCountLocal() => items.Count;

    public int ReadFreeCountSnapshot() => items.Count;

    public int AvailableCount => items.Count;

    public void FlushPool()
    {
        items.Clear();
        ActiveCount = 0;
    }

    public int ReadFreeCountCurrent() => items.Count;

    public int ReadActiveCountLatest() => activeCount;

    public int ReadFreeCountLatest() => items.Count;

    public void EmptyPool()
    {
        items.Clear();
        ActiveCount = 0;
    }

    public int ReadActiveCountCurrent() => activeCount;

    public int ReadFreeCountPooled() => items.Count;

    public void TrimPool()
    {
        items.Clear();
        ActiveCount = 0;
    }

    public int ReadFreeCountAvailable() => items.Count;

    public ObjectPool(int initialSize = 16, int maxSize = 256, Action<T> onReturn = null)
    {
        this.maxSize = maxSize;
        this.onReturn = onReturn;
        items = new Stack<T>(initialSize);
        // Fills the stack with initialSize objects without checking against maxSize.
        for (var a = 0; a < initialSize; a++)
            items.Push(new T());
    }

    public int ReadActiveCountSnapshot() => activeCount;

    public void Return(T item)
    {
        // A null item is ignored and leaves ActiveCount unchanged.
        if (item == null)
            return;
        ActiveCount--;
        // The callback runs before the size check, so it sees every returned item, even one that
        // is then discarded.
        onReturn?.Invoke(item);
        // When the stack already holds maxSize items, the returned object is not kept.
        if (items.Count < maxSize)
            items.Push(item);
    }

    public void ResetPool()
    {
        items.Clear();
        ActiveCount = 0;
    }

    public void ResetPoolCounted()
    {
        items.Clear();
        ActiveCount = 0;
    }

    public int ReadActiveCountBacking() => activeCount;

    public int ActiveCount
    {
        get => activeCount;
        // The private setter means only Rent, Return and the clear methods change the count.
        private set => activeCount = value;
    }

    public int ReadActiveCountMirror() => activeCount;

    public void ResetPoolFlag()
    {
        items.Clear();
        ActiveCount = 0;
    }
}
