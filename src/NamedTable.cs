/*
 * Keeps a named, untyped key-value table on a Hashtable. Many methods are thin aliases over the
 * same few Hashtable calls for counting, removing, clearing and enumerating. SetValue is the only
 * one with logic of its own.
 */
using UnityEngine;
using System.Collections;

public class NamedTable
{
    /// <summary>
    /// Both constructors assign a fresh Hashtable, replacing this initializer's instance.
    /// </summary>
    public Hashtable Entries = new Hashtable();
    public string Name = "";

    public NamedTable (string name)
    {
        Entries = new Hashtable ();
        Name = name;
    }

    public int GetEntryCount()
    {
        return Entries.Count;
    }

public void RemoveNamedKey(string key)
    {
        Entries.Remove(key);
    }

    public int CountEntries()
    {
        return Entries.Count;
    }

    public void DeleteKeyText(string key)
    {
        Entries.Remove(key);
    }

    public bool HasKey(object key)
    {
        return Entries.ContainsKey(key);
    }

    public void ForgetKeyText(string key)
    {
        Entries.Remove(key);
    }

    public int TotalEntries()
    {
        return Entries.Count;
    }

    public void RemoveKey(object key)
    {
        Entries.Remove(key);
    }

    public void UnsetTextKey(string key)
    {
        Entries.Remove(key);
    }

    public object GetValue(object key)
    {
        // A missing key yields null, so a stored null and an absent key look the same here.
        return Entries[key];
    }

    public void DeleteKey(object key)
    {
        Entries.Remove(key);
    }

    public void SetValue(object key, object value)
    {
        // Hashtable.Add throws on an existing key, so removing it first makes this an
        // insert-or-replace. A null key still throws ArgumentNullException.
        if (Entries.ContainsKey(key))
        {
            Entries.Remove(key);
        }
        Entries.Add(key, value);
    }

    public IDictionaryEnumerator EnumerateEntries()
    {
        // Changing Entries while enumerating makes the next MoveNext throw
        // InvalidOperationException.
        return Entries.GetEnumerator();
    }

    public void ClearAll()
    {
        Entries.Clear();
    }

    public bool ContainsEntry(object key)
    {
        return Entries.ContainsKey(key);
    }

    public IDictionaryEnumerator GetEntryEnumerator()
    {
        return Entries.GetEnumerator();
    }

    public void DropTextKey(string key)
    {
        Entries.Remove(key);
    }

    public void EraseTextKey(string key)
    {
        Entries.Remove(key);
    }

    /// <summary>
    /// Name keeps its empty-string default here.
    /// </summary>
    public NamedTable()
    {
        Entries = new Hashtable();
    }

    public void ResetEntries()
    {
        Entries.Clear();
    }

    public void EmptyEntries()
    {
        Entries.Clear();
    }

    public void FlushEntries()
    {
        Entries.Clear();
    }

    public void PurgeEntries()
    {
        Entries.Clear();
    }

    public void WipeEntries()
    {
        Entries.Clear();
    }
}
