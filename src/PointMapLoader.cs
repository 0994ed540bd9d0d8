/// <summary>
/// Keeps two signed-byte buffers and a few scalar fields, and fills a per-instance point list from
/// records read through a CipherContext. The StorePrimaryData and StoreSecondaryData methods each
/// replace one buffer reference. The ImportPointBatch methods read a signed-byte count and then
/// that many records of a label, an X and a Y, adding each record as a SpriteObject to PointStore.
/// The import variants differ in which context accessor supplies each value and which ObjectList
/// method adds the item. The import methods never touch the buffers, so the two groups of methods
/// can be called in any order.
/// </summary>
public class PointMapLoader {
    /// <summary>
    /// Replaced whole by the StorePrimaryData methods. It holds the caller's array reference, so
    /// later writes the caller makes to that array show here, and a null argument is stored as
    /// given.
    /// </summary>
    public System.SByte[] PrimaryBuffer;
    /// <summary>
    /// Follows the same rule as PrimaryBuffer, but the StoreSecondaryData methods set it.
    /// </summary>
    public System.SByte[] SecondaryBuffer;
    public System.Int16 ChunkIndex;
    public System.SByte ModeFlag;
    public System.String Label;
    /// <summary>
    /// Every Store method has this one-line shape, and the last call wins whatever its number
    /// suffix. For example, StoreSecondaryData01(a) followed by StoreSecondaryData20(b) leaves b in
    /// place.
    /// </summary>
    public void StoreSecondaryData01(System.SByte[] data) {
        this.SecondaryBuffer = data;
    }
    public void StorePrimaryData01(System.SByte[] data) {
        this.PrimaryBuffer = data;
    }
    /// <summary>
    /// Being static, a single NamedTable is created when the type is initialised, and all
    /// PointMapLoader instances share it.
    /// </summary>
    public static NamedTable DefaultContext = new NamedTable();
    public void StorePrimaryData02(System.SByte[] data) {
        this.PrimaryBuffer = data;
    }
    public void StoreSecondaryData02(System.SByte[] data) {
        this.SecondaryBuffer = data;
    }
    public void StoreSecondaryData03(System.SByte[] data) {
        this.SecondaryBuffer = data;
    }
    /// <summary>
    /// Reads a count, then count records of label, X and Y from the readers the context hands out,
    /// and appends each record to PointStore as a new SpriteObject.
    /// </summary>
    public void ImportPointBatch02(CipherContext context) // 读取buff
    {
        // Any exception from the context or a reader ends the loop early and is discarded. Points
        // added before the failure stay in PointStore, and the caller gets no signal.
        try {
            // The count is a signed byte, so a batch holds at most 127 records. A count of zero or
            // less skips the loop and leaves PointStore unchanged.
            System.SByte b = context.GetScheduleAlt().ReadSByte();
            for (System.Int32 i = 0; i < b; i++) {
                SpriteObject binPointCSV = new SpriteObject();
                binPointCSV.Label = context.GetScheduleBase().ReadString();
                // X and Y are read as big-endian 16-bit values, so the bytes 0x01 0x02 give X =
                // 258. The label is read first, so each record is laid out as string, X, Y.
                binPointCSV.X = context.GetScheduleView().ReadInt16BigEndian();
                binPointCSV.Y = context.GetKeySchedule().ReadInt16BigEndian();
                // A fresh SpriteObject is built for each record, so no two entries added here
                // share an instance.
                this.PointStore.IncludeItem(binPointCSV);
            }
        } catch (System.Exception ex) {
        }
    }
    public void StoreSecondaryData04(System.SByte[] data) {
        this.SecondaryBuffer = data;
    }
    /// <summary>
    /// Uses the same record layout as ImportPointBatch02, but the count and each value come from
    /// other context accessors, and items go in through QueueItem.
    /// </summary>
    public void ImportPointBatch04(CipherContext context) // 读取buff
    {
        try {
            System.SByte b = context.GetSchedulePrimary().ReadSByte();
            for (System.Int32 i = 0; i < b; i++) {
                SpriteObject binPointCSV = new SpriteObject();
                binPointCSV.Label = context.GetScheduleHandle().ReadString();
                binPointCSV.X = context.GetScheduleBase().ReadInt16BigEndian();
                binPointCSV.Y = context.GetActiveSchedule().ReadInt16BigEndian();
                this.PointStore.QueueItem(binPointCSV);
            }
        } catch (System.Exception ex) {
        }
    }
    /// <summary>
    /// Adds items through AppendValue, as ImportPointBatch06 does. The two differ only in which
    /// accessors supply the count, label, X and Y.
    /// </summary>
    public void ImportPointBatch05(CipherContext context) // 读取buff
    {
        try {
            System.SByte b = context.GetActiveSchedule().ReadSByte();
            for (System.Int32 i = 0; i < b; i++) {
                SpriteObject binPointCSV = new SpriteObject();
                binPointCSV.Label = context.GetScheduleView().ReadString();
                binPointCSV.X = context.GetScheduleTail().ReadInt16BigEndian();
                binPointCSV.Y = context.GetScheduleView().ReadInt16BigEndian();
                this.PointStore.AppendValue(binPointCSV);
            }
        } catch (System.Exception ex) {
        }
    }
    public void ImportPointBatch06(CipherContext context) // 读取buff
    {
        try {
            System.SByte b = context.GetScheduleTail().ReadSByte();
            for (System.Int32 i = 0; i < b; i++) {
                SpriteObject binPointCSV = new SpriteObject();
                binPointCSV.Label = context.GetScheduleSpare().ReadString();
                binPointCSV.X = context.GetScheduleStaged().ReadInt16BigEndian();
                binPointCSV.Y = context.GetActiveSchedule().ReadInt16BigEndian();
                this.PointStore.AppendValue(binPointCSV);
            }
        } catch (System.Exception ex) {
        }
    }
    public void StoreSecondaryData05(System.SByte[] data) {
        this.SecondaryBuffer = data;
    }
    public void StorePrimaryData03(System.SByte[] data) {
        this.PrimaryBuffer = data;
    }
    /// <summary>
    /// Traced with a count of 2, this makes two rounds of one string read and two Int16 reads, and
    /// ends with two AppendItem calls.
    /// </summary>
    public void ImportPointBatch07(CipherContext context) // 读取buff
    {
        try {
            System.SByte b = context.GetScheduleStaged().ReadSByte();
            for (System.Int32 i = 0; i < b; i++) {
                SpriteObject binPointCSV = new SpriteObject();
                binPointCSV.Label = context.GetScheduleAux().ReadString();
                binPointCSV.X = context.GetScheduleReserve().ReadInt16BigEndian();
                binPointCSV.Y = context.GetScheduleHandle().ReadInt16BigEndian();
                this.PointStore.AppendItem(binPointCSV);
            }
        } catch (System.Exception ex) {
        }
    }
    public void StoreSecondaryData06(System.SByte[] data) {
        this.SecondaryBuffer = data;
    }
    public void ImportPointBatch11(CipherContext context) // 读取buff
    {
        try {
            // Both the count and the label come from GetScheduleHandle. X comes from
            // GetActiveSchedule and Y from GetSchedulePrimary.
            System.SByte b = context.GetScheduleHandle().ReadSByte();
            for (System.Int32 i = 0; i < b; i++) {
                SpriteObject binPointCSV = new SpriteObject();
                binPointCSV.Label = context.GetScheduleHandle().ReadString();
                binPointCSV.X = context.GetActiveSchedule().ReadInt16BigEndian();
                binPointCSV.Y = context.GetSchedulePrimary().ReadInt16BigEndian();
                this.PointStore.PushItem(binPointCSV);
            }
        } catch (System.Exception ex) {
        }
    }
    public void StorePrimaryData04(System.SByte[] data) {
        this.PrimaryBuffer = data;
    }
    public void StorePrimaryData05(System.SByte[] data) {
        this.PrimaryBuffer = data;
    }
    public void StorePrimaryData06(System.SByte[] data) {
        this.PrimaryBuffer = data;
    }
    public void StoreSecondaryData20(System.SByte[] data) {
        this.SecondaryBuffer = data;
    }
    public void StorePrimaryData07(System.SByte[] data) {
        this.PrimaryBuffer = data;
    }
    /// <summary>
    /// This list receives the output of every ImportPointBatch method. Each instance gets its own
    /// list, named DataMap.vecPointMap. Nothing here clears it, so repeated imports pile up points.
    /// </summary>
    public ObjectList PointStore = new ObjectList("DataMap.vecPointMap");
    /// <summary>
    /// The constructor does no work. PointStore is ready from its initializer, both buffers and
    /// Label start null, and ChunkIndex and ModeFlag start at zero.
    /// </summary>
    public PointMapLoader() {
    }
    public void StorePrimaryData08(System.SByte[] data) {
        this.PrimaryBuffer = data;
    }
    public void StoreSecondaryData07(System.SByte[] data) {
        this.SecondaryBuffer = data;
    }
    public void StorePrimaryData09(System.SByte[] data) {
        this.PrimaryBuffer = data;
    }
    public void StoreSecondaryData08(System.SByte[] data) {
        this.SecondaryBuffer = data;
    }
    public void StoreSecondaryData09(System.SByte[] data) {
        this.SecondaryBuffer = data;
    }
    public void StoreSecondaryData10(System.SByte[] data) {
        this.SecondaryBuffer = data;
    }
    public void StorePrimaryData10(System.SByte[] data) {
        this.PrimaryBuffer = data;
    }
    public void StoreSecondaryData21(System.SByte[] data) {
        this.SecondaryBuffer = data;
    }
    public void StorePrimaryData11(System.SByte[] data) {
        this.PrimaryBuffer = data;
    }
    public void StoreSecondaryData11(System.SByte[] data) {
        this.SecondaryBuffer = data;
    }
    public void StoreSecondaryData12(System.SByte[] data) {
        this.SecondaryBuffer = data;
    }
    public void StorePrimaryData12(System.SByte[] data) {
        this.PrimaryBuffer = data;
    }
    public void StoreSecondaryData13(System.SByte[] data) {
        this.SecondaryBuffer = data;
    }
    public void StorePrimaryData13(System.SByte[] data) {
        this.PrimaryBuffer = data;
    }
    public void StoreSecondaryData14(System.SByte[] data) {
        this.SecondaryBuffer = data;
    }
    public void StoreSecondaryData15(System.SByte[] data) {
        this.SecondaryBuffer = data;
    }
    public void StorePrimaryData14(System.SByte[] data) {
        this.PrimaryBuffer = data;
    }
    public void StoreSecondaryData16(System.SByte[] data) {
        this.SecondaryBuffer = data;
    }
    public void StoreSecondaryData17(System.SByte[] data) {
        this.SecondaryBuffer = data;
    }
    public void StoreSecondaryData18(System.SByte[] data) {
        this.SecondaryBuffer = data;
    }
    /// <summary>
    /// All four reads go through GetScheduleAlt, in the order count, label, X, Y, and items are
    /// added with PushBack.
    /// </summary>
    public void ImportPointBatch18(CipherContext context) // 读取buff
    {
        try {
            System.SByte b = context.GetScheduleAlt().ReadSByte();
            for (System.Int32 i = 0; i < b; i++) {
                SpriteObject binPointCSV = new SpriteObject();
                binPointCSV.Label = context.GetScheduleAlt().ReadString();
                binPointCSV.X = context.GetScheduleAlt().ReadInt16BigEndian();
                binPointCSV.Y = context.GetScheduleAlt().ReadInt16BigEndian();
                this.PointStore.PushBack(binPointCSV);
            }
        } catch (System.Exception ex) {
        }
    }
    public void StorePrimaryData15(System.SByte[] data) {
        this.PrimaryBuffer = data;
    }
    public void StoreSecondaryData19(System.SByte[] data) {
        this.SecondaryBuffer = data;
    }
    /// <summary>
    /// The count and X come from GetKeySchedule, the label from GetActiveSchedule and Y from
    /// GetScheduleStaged. Items go in through EnqueueItem.
    /// </summary>
    public void ImportPointBatch19(CipherContext context) // 读取buff
    {
        try {
            System.SByte b = context.GetKeySchedule().ReadSByte();
            for (System.Int32 i = 0; i < b; i++) {
                SpriteObject binPointCSV = new SpriteObject();
                binPointCSV.Label = context.GetActiveSchedule().ReadString();
                binPointCSV.X = context.GetKeySchedule().ReadInt16BigEndian();
                binPointCSV.Y = context.GetScheduleStaged().ReadInt16BigEndian();
                this.PointStore.EnqueueItem(binPointCSV);
            }
        } catch (System.Exception ex) {
        }
    }
    public void StorePrimaryData16(System.SByte[] data) {
        this.PrimaryBuffer = data;
    }
    public void StorePrimaryData17(System.SByte[] data) {
        this.PrimaryBuffer = data;
    }
    /// <summary>
    /// The count comes from GetScheduleTail, the label from GetScheduleView, X from GetScheduleAlt
    /// and Y from GetScheduleMirror, and items are added by AttachItem. As in the other variants,
    /// an exception partway through keeps the earlier points and drops the rest.
    /// </summary>
    public void ImportPointBatch21(CipherContext context) // 读取buff
    {
        try {
            System.SByte b = context.GetScheduleTail().ReadSByte();
            for (System.Int32 i = 0; i < b; i++) {
                SpriteObject binPointCSV = new SpriteObject();
                binPointCSV.Label = context.GetScheduleView().ReadString();
                binPointCSV.X = context.GetScheduleAlt().ReadInt16BigEndian();
                binPointCSV.Y = context.GetScheduleMirror().ReadInt16BigEndian();
                this.PointStore.AttachItem(binPointCSV);
            }
        } catch (System.Exception ex) {
        }
    }
}
