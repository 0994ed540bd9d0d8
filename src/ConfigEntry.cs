/*
 * Holds one config item record; each constructor fills a different subset of fields and leaves the
 * rest at their defaults, while ItemName and Quality read Label and Level.
 */
using UnityEngine;

public class ConfigEntry
{
    public sbyte Category, Level, Tier;
    /// <summary>
    /// Stays -1 unless the constructor taking a slot index sets it.
    /// </summary>
    public sbyte SlotIndex = -1;
    
    public int Id;
    public string Label;
    
    public ConfigEntry(sbyte category, int id)
    { Category = category; Id = id; }
    
    public ConfigEntry(sbyte category, int id, sbyte slotIndex)
    { Category = category; Id = id; SlotIndex = slotIndex; }
    
    public ConfigEntry(string label, sbyte level, sbyte tier)
    { Label = label; Level = level; 
        Tier = tier; SlotIndex = -1; }
    
    public ConfigEntry(string label, int id)
    { Label = label; Id = id; }

    // Other names callers use: the item name is Label, the value format Tier, the quality Level.
    public string ItemName { get { return Label; } }
    public sbyte Quality { get { return Level; } }
    /// <summary>
    /// The int category is cast to sbyte, so 200 becomes -56.
    /// </summary>
    public ConfigEntry(int category, int id) : this((sbyte)category, id) { }
}
