/// <summary>
/// Holds one record of identity, counts, small type codes, a position and an options array, plus an
/// active flag and a time stamp. The static readers parse a count-prefixed, big-endian table into
/// such records. Each record is marked active, stamped with GameClient.LastServerTime and stored in
/// Monster.MonsterCacheStore. Once the table is read, the reader is closed and
/// AutoPlayBot.IsBotEnabled is set. The Set* methods all assign the same three fields.
/// </summary>
public class MenuEntry
{
	
	public int Id;

	
	public int Slot;

	
	public int Amount;

	
	public sbyte Kind;

	
	public sbyte Variant;

	
	public sbyte Tier;

	
	public short PosX;

	
	public short PosY;

	
	public short Quantity;

	
	public short Value;

	
	public short[] Options;

	
	public const sbyte StateOff = 0;

	
	public const sbyte StateOn = 1;

	
	public bool IsActive;

	
	public long Expiry;

	
	/// <summary>
	/// Stores the caller's array reference in Options, so later changes to that array show through
	/// this entry; SetAnchor and the other Set* methods below do exactly the same.
	/// </summary>
	public void SetPlacement(short posX, short posY, short[] options)
	{
		this.PosX = posX;
		this.PosY = posY;
		this.Options = options;
	}

	public string Label = "";

	public MenuEntry(int id, int slot, int amount, sbyte kind, string label, sbyte variant, short quantity, sbyte tier)
	{
		this.Id = id;
		this.Slot = slot;
		this.Amount = amount;
		this.Kind = kind;
		this.Label = label;
		this.Variant = variant;
		this.Quantity = quantity;
		this.Tier = tier;
	}

	
	public void SetAnchor(short posX, short posY, short[] options)
	{
		this.PosX = posX;
		this.PosY = posY;
		this.Options = options;
	}

	
	public void SetGridOptions(short posX, short posY, short[] options)
	{
		this.PosX = posX;
		this.PosY = posY;
		this.Options = options;
	}

	
	public void SetOrigin(short posX, short posY, short[] options)
	{
		this.PosX = posX;
		this.PosY = posY;
		this.Options = options;
	}

	
	public void SetBounds(short posX, short posY, short[] options)
	{
		this.PosX = posX;
		this.PosY = posY;
		this.Options = options;
	}

	
	public void SetOffset(short posX, short posY, short[] options)
	{
		this.PosX = posX;
		this.PosY = posY;
		this.Options = options;
	}

	/// <summary>
	/// Sets only Id, so the numbers stay zero, Options stays null, IsActive stays false and Label
	/// keeps its "" initializer.
	/// </summary>
	public MenuEntry(int id)
	{
		this.Id = id;
	}

	
	public void SetSlotOptions(short posX, short posY, short[] options)
	{
		this.PosX = posX;
		this.PosY = posY;
		this.Options = options;
	}

	/// <summary>
	/// One monster template: [short id][UTF name][b kind][b variant][b tier][int amount][short quantity].
	/// It replaces the cached record of that id (Monster.MonsterCacheStore), which becomes active.
	/// </summary>
	public static void ReadPlainEntry(AssetReader reader)
	{
		short id = reader.ReadInt16BigEndian();
		string label = reader.ReadString();
		sbyte kind = reader.ReadRawSByte();
		sbyte variant = reader.ReadRawSByte();
		sbyte tier = reader.ReadRawSByte();
		int amount = reader.ReadInt32BigEndian();
		short quantity = reader.ReadInt16BigEndian();
		// Records read this way always get Slot 0.
		MenuEntry entry = new MenuEntry(id, 0, amount, kind, label, variant, quantity, tier);
		entry.IsActive = true;
		entry.Expiry = GameClient.LastServerTime;
		// The key is the decimal text of the id, so id 12 is stored under "12".
		Monster.MonsterCacheStore.SetValue(id.ToString(), entry);
	}

	/// <summary>
	/// The monster table (dataMon): [short count], then count templates as in ReadPlainEntry.
	/// </summary>
	public static void ReadMonEntries(AssetReader reader, bool saveVersion)
	{
		short count = reader.ReadInt16BigEndian();
		// A count of zero or less reads no entries, yet the reader is still closed and the flag
		// still set.
		for (int i = 0; i < count; i++)
		{
			ReadPlainEntry(reader);
		}
		// The caller must not read from this reader after the call returns.
		reader.Close();
		// With the monster table in place the map-loading screen may place the player.
		AutoPlayBot.IsBotEnabled = true;
	}
}
