/// <summary>
/// Keeps one entry per effect id in the shared static NamedTable Cache, keyed by the id's decimal
/// string. Every LoadEffectImage method runs the same lookup: a miss builds an entry, whose
/// constructor loads the effect's png, and stores it; a hit stamps lastUsed with
/// GameClient.LastServerTime. Either way the entry's image is returned. Each ClearCache method
/// passes Cache to one NamedTable clearing call. Any entry gone from Cache afterwards is rebuilt,
/// reloading its image, on its next lookup.
/// </summary>
public class EffectCache {

	/// <summary>
	/// Set to GameClient.LastServerTime when the entry is built, and again on each cache hit.
	/// </summary>
	private long lastUsed;

	/// <summary>
	/// The id this entry was built for; its string form is also the entry's key in Cache.
	/// </summary>
	private int effectId;

	/// <summary>
	/// Loaded once in the constructor. Every later hit on the same id returns this same object
	/// rather than loading the file again.
	/// </summary>
	private LoadedImage image;

	/// <summary>
	/// Shares NamedTable.EmptyEntries with ClearCache11, so the two have the same effect on Cache.
	/// </summary>
	public static void ClearCache01 ()
	{
		Cache.EmptyEntries ();
	}

	public static LoadedImage LoadEffectImage01 (int effectId)
	{
		// Keys are the id's ToString form, so id 42 is stored and found under "42".
		var cached = EffectCache.Cache.GetValue (effectId.ToString ());
		// A null lookup result casts to null and falls into the miss branch. A stored value that
		// is not an EffectCache would make this cast throw InvalidCastException.
		EffectCache entry = (EffectCache)cached;
		if (entry == null) {
			// The constructor calls LoadedImage.LoadImageFromText before the entry is stored, so
			// only a miss triggers that call.
			entry = new EffectCache (effectId);
			EffectCache.Cache.SetValue (effectId.ToString (),
					entry);
		} else {
			// A hit only refreshes the timestamp; the image already held by the entry is returned
			// unchanged.
			entry.lastUsed = GameClient.LastServerTime;
		}
		return entry.image;
	}

	/// <summary>
	/// Makes the same NamedTable.ResetEntries call as ClearCache03, ClearCache12 and ClearCache17,
	/// so any of them has the same effect on Cache.
	/// </summary>
	public static void ClearCache02 ()
	{
		Cache.ResetEntries ();
	}

	public static void ClearCache03 ()
	{
		Cache.ResetEntries ();
	}

	/// <summary>
	/// Uses the same lookup, miss construction and hit refresh as LoadEffectImage01, against the
	/// same shared Cache. An entry created through either method is therefore found by the other.
	/// </summary>
	public static LoadedImage LoadEffectImage02 (int effectId)
	{
		var cached = EffectCache.Cache.GetValue (effectId.ToString ());
		EffectCache entry = (EffectCache)cached;
		if (entry == null) {
			entry = new EffectCache (effectId);
			EffectCache.Cache.SetValue (effectId.ToString (),
					entry);
		} else {
			entry.lastUsed = GameClient.LastServerTime;
		}
		return entry.image;
	}

	public static LoadedImage LoadEffectImage03 (int effectId)
	{
		var cached = EffectCache.Cache.GetValue (effectId.ToString ());
		EffectCache entry = (EffectCache)cached;
		if (entry == null) {
			entry = new EffectCache (effectId);
			EffectCache.Cache.SetValue (effectId.ToString (),
					entry);
		} else {
			entry.lastUsed = GameClient.LastServerTime;
		}
		return entry.image;
	}

	public static LoadedImage LoadEffectImage04 (int effectId)
	{
		var cached = EffectCache.Cache.GetValue (effectId.ToString ());
		EffectCache entry = (EffectCache)cached;
		if (entry == null) {
			entry = new EffectCache (effectId);
			EffectCache.Cache.SetValue (effectId.ToString (),
					entry);
		} else {
			entry.lastUsed = GameClient.LastServerTime;
		}
		return entry.image;
	}

	public static LoadedImage LoadEffectImage05 (int effectId)
	{
		var cached = EffectCache.Cache.GetValue (effectId.ToString ());
		EffectCache entry = (EffectCache)cached;
		if (entry == null) {
			entry = new EffectCache (effectId);
			EffectCache.Cache.SetValue (effectId.ToString (),
					entry);
		} else {
			entry.lastUsed = GameClient.LastServerTime;
		}
		return entry.image;
	}

	public static LoadedImage LoadEffectImage06 (int effectId)
	{
		var cached = EffectCache.Cache.GetValue (effectId.ToString ());
		EffectCache entry = (EffectCache)cached;
		if (entry == null) {
			entry = new EffectCache (effectId);
			EffectCache.Cache.SetValue (effectId.ToString (),
					entry);
		} else {
			entry.lastUsed = GameClient.LastServerTime;
		}
		return entry.image;
	}

	/// <summary>
	/// Calls NamedTable.ClearAll, as ClearCache07, 08, 13 and 14 do.
	/// </summary>
	public static void ClearCache04 ()
	{
		Cache.ClearAll ();
	}

	public static LoadedImage LoadEffectImage07 (int effectId)
	{
		var cached = EffectCache.Cache.GetValue (effectId.ToString ());
		EffectCache entry = (EffectCache)cached;
		if (entry == null) {
			entry = new EffectCache (effectId);
			EffectCache.Cache.SetValue (effectId.ToString (),
					entry);
		} else {
			entry.lastUsed = GameClient.LastServerTime;
		}
		return entry.image;
	}

	public static LoadedImage LoadEffectImage08 (int effectId)
	{
		var cached = EffectCache.Cache.GetValue (effectId.ToString ());
		EffectCache entry = (EffectCache)cached;
		if (entry == null) {
			entry = new EffectCache (effectId);
			EffectCache.Cache.SetValue (effectId.ToString (),
					entry);
		} else {
			entry.lastUsed = GameClient.LastServerTime;
		}
		return entry.image;
	}

	public static LoadedImage LoadEffectImage09 (int effectId)
	{
		var cached = EffectCache.Cache.GetValue (effectId.ToString ());
		EffectCache entry = (EffectCache)cached;
		if (entry == null) {
			entry = new EffectCache (effectId);
			EffectCache.Cache.SetValue (effectId.ToString (),
					entry);
		} else {
			entry.lastUsed = GameClient.LastServerTime;
		}
		return entry.image;
	}

	/// <summary>
	/// Only ClearCache05 reaches NamedTable.FlushEntries; its effect on stored entries is defined
	/// by NamedTable.
	/// </summary>
	public static void ClearCache05 ()
	{
		Cache.FlushEntries ();
	}

	public static LoadedImage LoadEffectImage10 (int effectId)
	{
		var cached = EffectCache.Cache.GetValue (effectId.ToString ());
		EffectCache entry = (EffectCache)cached;
		if (entry == null) {
			entry = new EffectCache (effectId);
			EffectCache.Cache.SetValue (effectId.ToString (),
					entry);
		} else {
			entry.lastUsed = GameClient.LastServerTime;
		}
		return entry.image;
	}

	/// <summary>
	/// Its cast and null check behave as in LoadEffectImage01: a missing key or a null stored value
	/// leads to construction and insertion.
	/// </summary>
	public static LoadedImage LoadEffectImage11 (int effectId)
	{
		var cached = EffectCache.Cache.GetValue (effectId.ToString ());
		EffectCache entry = (EffectCache)cached;
		if (entry == null) {
			entry = new EffectCache (effectId);
			EffectCache.Cache.SetValue (effectId.ToString (),
					entry);
		} else {
			entry.lastUsed = GameClient.LastServerTime;
		}
		return entry.image;
	}

	public static LoadedImage LoadEffectImage12 (int effectId)
	{
		var cached = EffectCache.Cache.GetValue (effectId.ToString ());
		EffectCache entry = (EffectCache)cached;
		if (entry == null) {
			entry = new EffectCache (effectId);
			EffectCache.Cache.SetValue (effectId.ToString (),
					entry);
		} else {
			entry.lastUsed = GameClient.LastServerTime;
		}
		return entry.image;
	}

	public static LoadedImage LoadEffectImage13 (int effectId)
	{
		var cached = EffectCache.Cache.GetValue (effectId.ToString ());
		EffectCache entry = (EffectCache)cached;
		if (entry == null) {
			entry = new EffectCache (effectId);
			EffectCache.Cache.SetValue (effectId.ToString (),
					entry);
		} else {
			entry.lastUsed = GameClient.LastServerTime;
		}
		return entry.image;
	}

	/// <summary>
	/// ClearCache09, 10 and 16 make this same NamedTable.WipeEntries call.
	/// </summary>
	public static void ClearCache06 ()
	{
		Cache.WipeEntries ();
	}

	public static void ClearCache07 ()
	{
		Cache.ClearAll ();
	}

	public static LoadedImage LoadEffectImage14 (int effectId)
	{
		var cached = EffectCache.Cache.GetValue (effectId.ToString ());
		EffectCache entry = (EffectCache)cached;
		if (entry == null) {
			entry = new EffectCache (effectId);
			EffectCache.Cache.SetValue (effectId.ToString (),
					entry);
		} else {
			entry.lastUsed = GameClient.LastServerTime;
		}
		return entry.image;
	}

	public static void ClearCache08 ()
	{
		Cache.ClearAll ();
	}

	/// <summary>
	/// Static and created at type initialisation, so every loader and clear method works on this
	/// one table, which maps id strings to EffectCache entries.
	/// </summary>
	public static NamedTable Cache = new NamedTable ();

	public static LoadedImage LoadEffectImage15 (int effectId)
	{
		var cached = EffectCache.Cache.GetValue (effectId.ToString ());
		EffectCache entry = (EffectCache)cached;
		if (entry == null) {
			entry = new EffectCache (effectId);
			EffectCache.Cache.SetValue (effectId.ToString (),
					entry);
		} else {
			entry.lastUsed = GameClient.LastServerTime;
		}
		return entry.image;
	}

	public static void ClearCache09 ()
	{
		Cache.WipeEntries ();
	}

	public static void ClearCache10 ()
	{
		Cache.WipeEntries ();
	}

	public static void ClearCache11 ()
	{
		Cache.EmptyEntries ();
	}

	public static LoadedImage LoadEffectImage16 (int effectId)
	{
		var cached = EffectCache.Cache.GetValue (effectId.ToString ());
		EffectCache entry = (EffectCache)cached;
		if (entry == null) {
			entry = new EffectCache (effectId);
			EffectCache.Cache.SetValue (effectId.ToString (),
					entry);
		} else {
			entry.lastUsed = GameClient.LastServerTime;
		}
		return entry.image;
	}

	public static void ClearCache12 ()
	{
		Cache.ResetEntries ();
	}

	public static LoadedImage LoadEffectImage17 (int effectId)
	{
		var cached = EffectCache.Cache.GetValue (effectId.ToString ());
		EffectCache entry = (EffectCache)cached;
		if (entry == null) {
			entry = new EffectCache (effectId);
			EffectCache.Cache.SetValue (effectId.ToString (),
					entry);
		} else {
			entry.lastUsed = GameClient.LastServerTime;
		}
		return entry.image;
	}

	public static void ClearCache13 ()
	{
		Cache.ClearAll ();
	}

	public static LoadedImage LoadEffectImage18 (int effectId)
	{
		var cached = EffectCache.Cache.GetValue (effectId.ToString ());
		EffectCache entry = (EffectCache)cached;
		if (entry == null) {
			entry = new EffectCache (effectId);
			EffectCache.Cache.SetValue (effectId.ToString (),
					entry);
		} else {
			entry.lastUsed = GameClient.LastServerTime;
		}
		return entry.image;
	}

	public static void ClearCache14 ()
	{
		Cache.ClearAll ();
	}

	public static LoadedImage LoadEffectImage19 (int effectId)
	{
		var cached = EffectCache.Cache.GetValue (effectId.ToString ());
		EffectCache entry = (EffectCache)cached;
		if (entry == null) {
			entry = new EffectCache (effectId);
			EffectCache.Cache.SetValue (effectId.ToString (),
					entry);
		} else {
			entry.lastUsed = GameClient.LastServerTime;
		}
		return entry.image;
	}

	/// <summary>
	/// This is the only clear method that calls NamedTable.PurgeEntries.
	/// </summary>
	public static void ClearCache15 ()
	{
		Cache.PurgeEntries ();
	}

	public static void ClearCache16 ()
	{
		Cache.WipeEntries ();
	}

	/// <summary>
	/// Constructing an entry directly does not register it in Cache; only the LoadEffectImage
	/// methods store entries there.
	/// </summary>
	public EffectCache (int effectId)
	{
		this.effectId = effectId;
		// The path is built from the id, so id 42 gives "/effauto/eff_42.png".
		this.image = LoadedImage
				.LoadImageFromText ("/effauto/eff_" + effectId.ToString ()
						+ ".png");
		// Starts at GameClient.LastServerTime, the same value a hit would write.
		this.lastUsed = GameClient.LastServerTime;
	}

	public static void ClearCache17 ()
	{
		Cache.ResetEntries ();
	}

	public static LoadedImage LoadEffectImage20 (int effectId)
	{
		var cached = EffectCache.Cache.GetValue (effectId.ToString ());
		EffectCache entry = (EffectCache)cached;
		if (entry == null) {
			entry = new EffectCache (effectId);
			EffectCache.Cache.SetValue (effectId.ToString (),
					entry);
		} else {
			entry.lastUsed = GameClient.LastServerTime;
		}
		return entry.image;
	}

	public static LoadedImage LoadEffectImage21 (int effectId)
	{
		var cached = EffectCache.Cache.GetValue (effectId.ToString ());
		EffectCache entry = (EffectCache)cached;
		if (entry == null) {
			entry = new EffectCache (effectId);
			EffectCache.Cache.SetValue (effectId.ToString (),
					entry);
		} else {
			entry.lastUsed = GameClient.LastServerTime;
		}
		return entry.image;
	}

	/// <summary>
	/// As with the other loaders, an id not yet in Cache costs one image load and one insert.
	/// Repeated calls with that id then only refresh lastUsed.
	/// </summary>
	public static LoadedImage LoadEffectImage22 (int effectId)
	{
		var cached = EffectCache.Cache.GetValue (effectId.ToString ());
		EffectCache entry = (EffectCache)cached;
		if (entry == null) {
			entry = new EffectCache (effectId);
			EffectCache.Cache.SetValue (effectId.ToString (),
					entry);
		} else {
			entry.lastUsed = GameClient.LastServerTime;
		}
		return entry.image;
	}

}
