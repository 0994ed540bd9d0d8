/*
 * Holds a signed-byte payload keyed by either a short id or a string label, chosen by constructor.
 */
using UnityEngine;

public class DataRecord
{
    public short RecordId;

    public sbyte[] Payload;

    public string Label;

    /// <summary>
    /// Leaves Label null.
    /// </summary>
    public DataRecord(short recordId, sbyte[] payload)
    {
        this.RecordId = recordId;
        this.Payload = payload;
    }

    /// <summary>
    /// Leaves RecordId at zero.
    /// </summary>
    public DataRecord(string label, sbyte[] payload)
    {
        this.Label = label;
        this.Payload = payload;
    }
}
