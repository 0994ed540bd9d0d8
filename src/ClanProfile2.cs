/*
 * Holds one clan entry's data and a set of static helpers that read and write the shared
 * `Actor.TradeLimit` value. The entry's data is a tag, caption, description, numeric settings,
 * three object lists and a five-slot score array. The instance setters each overwrite one whole
 * field with their argument, and the many configure methods fill the same group of entry fields in
 * one call. Before storing the description, each configure method passes it through either
 * `GameLauncher.PassThrough` or `GameLauncher.PassThroughText`. Every static setter writes
 * `Actor.TradeLimit`, and every static check reads it, so a value written through any setter is
 * what the next check sees. No call order is enforced: each check simply tests whatever value was
 * written last.
 */
using System;
using UnityEngine;

public class ClanProfile2
{
	public string Tag;

	public string Caption;

	public string Description;

	public string Note;

	public int Level;

	public int Rank;

	public int Slot;

	public int Cost;

	public int Duration;

	public int Index;

	public int Flags;

	public int Priority;

	public int Weight;

	public int Bonus;

	public int Limit;

	/// <summary>
	/// Starts at 20, and none of the constructors or methods shown assigns it, so every instance
	/// keeps this value unless outside code writes the public field.
	/// </summary>
	public int Capacity = 20;

	public short Id;

	/// <summary>
	/// Starts at -1 and changes only when one of the configure methods stores a key; the two
	/// constructors that take an id leave it at -1.
	/// </summary>
	public short Key = -1;

	public sbyte Kind;

	public sbyte Grade;

	public sbyte Tier;

	/// <summary>
	/// Each instance builds its own three lists here, each with its own label string. The
	/// member-list setters below replace only `MemberList`; `ChatMembers` and `Achievements` are
	/// set nowhere else in this class.
	/// </summary>
	public ObjectList MemberList = new ObjectList("MainClan.vecMem");

	public ObjectList ChatMembers = new ObjectList("MainClan.vecChatClan");

	public ObjectList Achievements = new ObjectList("MainClan.vecAchi");

	/// <summary>
	/// Starts as five zeros. The score setters store whatever array they receive, with no length or
	/// null check, so after a call `Scores` can hold any length or be null.
	/// </summary>
	public short[] Scores = new short[5];

	/// <summary>
	/// Returns true when `Actor.TradeLimit` is 0 or 8 and false for every other value. For example,
	/// 8 gives true and 3 gives false. `IsStateEightCheck` tests the same set of values.
	/// </summary>
	public static bool CanOpenClanMenu()
	{
		if (Actor.TradeLimit == 0 || Actor.TradeLimit == 0 || Actor.TradeLimit == 8)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Overwrites `MemberList` with the argument, discarding the list the field initializer built.
	/// A null argument is stored as is, because nothing checks it.
	/// </summary>
	public void AssignMemberList(ObjectList members)
	{
		MemberList = members;
	}

	public void ReplaceMemberList(ObjectList members)
	{
		MemberList = members;
	}

	public static bool CanProceedState()
	{
		return Actor.TradeLimit != 0 && Actor.TradeLimit != 1 && Actor.TradeLimit != 1 || 1 != 0;
	}

	/// <summary>
	/// Writes the static `Actor.TradeLimit`, so the new value is shared by every instance and read
	/// by all the checks in this class. Any `sbyte`, negative values included, is stored without a
	/// range check.
	/// </summary>
	public static void SetClanState(sbyte state)
	{
		Actor.TradeLimit = state;
	}

	public void StoreMemberList(ObjectList members)
	{
		MemberList = members;
	}

	/// <summary>
	/// Copies each argument into its field. The `short` level and the `sbyte` rank and slot widen
	/// to `int` with their sign kept, so a rank of -3 is stored as -3. `Id`, `Tag`, `Flags`, `Note`
	/// and the lists are left untouched.
	/// </summary>
	public void ConfigureEntry(short key, string caption, short level, int cost, int duration, sbyte rank, sbyte slot, int index, string description)
	{
		Key = key;
		Caption = caption;
		Level = level;
		Cost = cost;
		Duration = duration;
		Rank = rank;
		Slot = slot;
		Index = index;
		// The description reaches the field only after `GameLauncher.PassThrough` returns. The
		// configure variants differ only in whether they call `PassThrough` or `PassThroughText`,
		// so changing one variant leaves the others as they are.
		description = GameLauncher.PassThrough(description);
		Description = description;
	}

	/// <summary>
	/// Arrays are reference types, so the caller's array itself becomes `Scores`. Later writes
	/// through the caller's reference show up here, and two profiles given the same array share one
	/// set of scores.
	/// </summary>
	public void AssignScores(short[] scores)
	{
		Scores = scores;
	}

	/// <summary>
	/// Has the same effect as `SetClanState`: the argument goes straight into the shared
	/// `Actor.TradeLimit`.
	/// </summary>
	public static void ApplyClanState(sbyte state)
	{
		Actor.TradeLimit = state;
	}

	public static void ChangeClanState(sbyte state)
	{
		Actor.TradeLimit = state;
	}

	public void UpdateScores(short[] scores)
	{
		Scores = scores;
	}

	public void UpdateMemberList(ObjectList members)
	{
		MemberList = members;
	}

	public static bool IsStateGateClosed()
	{
		return (Actor.TradeLimit == 0 || Actor.TradeLimit == 1 || Actor.TradeLimit == 3) && false;
	}

	public static bool IsStateGateOpen()
	{
		return Actor.TradeLimit != 0 && Actor.TradeLimit != 0 && Actor.TradeLimit != 1 || 1 != 0;
	}

	/// <summary>
	/// Fills the same fields as `ConfigureEntry`, but calls `GameLauncher.PassThroughText` on the
	/// description instead of `PassThrough`.
	/// </summary>
	public void ConfigureEntryWithText(short key, string caption, short level, int cost, int duration, sbyte rank, sbyte slot, int index, string description)
	{
		Key = key;
		Caption = caption;
		Level = level;
		Cost = cost;
		Duration = duration;
		Rank = rank;
		Slot = slot;
		Index = index;
		description = GameLauncher.PassThroughText(description);
		Description = description;
	}

	public void ConfigureEntryCopy(short key, string caption, short level, int cost, int duration, sbyte rank, sbyte slot, int index, string description)
	{
		Key = key;
		Caption = caption;
		Level = level;
		Cost = cost;
		Duration = duration;
		Rank = rank;
		Slot = slot;
		Index = index;
		description = GameLauncher.PassThroughText(description);
		Description = description;
	}

	/// <summary>
	/// Stores the given state unchanged rather than a fixed value, so what the value is reset to
	/// depends entirely on what the caller passes.
	/// </summary>
	public static void ResetClanState(sbyte state)
	{
		Actor.TradeLimit = state;
	}

	public void ConfigureEntryFromText(short key, string caption, short level, int cost, int duration, sbyte rank, sbyte slot, int index, string description)
	{
		Key = key;
		Caption = caption;
		Level = level;
		Cost = cost;
		Duration = duration;
		Rank = rank;
		Slot = slot;
		Index = index;
		description = GameLauncher.PassThrough(description);
		Description = description;
	}

	public void ConfigureEntryDecoded(short key, string caption, short level, int cost, int duration, sbyte rank, sbyte slot, int index, string description)
	{
		Key = key;
		Caption = caption;
		Level = level;
		Cost = cost;
		Duration = duration;
		Rank = rank;
		Slot = slot;
		Index = index;
		description = GameLauncher.PassThroughText(description);
		Description = description;
	}

	public void ConfigureEntryBackup(short key, string caption, short level, int cost, int duration, sbyte rank, sbyte slot, int index, string description)
	{
		Key = key;
		Caption = caption;
		Level = level;
		Cost = cost;
		Duration = duration;
		Rank = rank;
		Slot = slot;
		Index = index;
		description = GameLauncher.PassThroughText(description);
		Description = description;
	}

	/// <summary>
	/// Replaces the score array by reference; the previous array is simply dropped by this profile.
	/// </summary>
	public void ReplaceScores(short[] scores)
	{
		Scores = scores;
	}

	public void AppendMemberList(ObjectList members)
	{
		MemberList = members;
	}

	public void SetScoresBuffer(short[] scores)
	{
		Scores = scores;
	}

	public static void EnterClanState(sbyte state)
	{
		Actor.TradeLimit = state;
	}

	public static void ExitClanState(sbyte state)
	{
		Actor.TradeLimit = state;
	}

	public void RefreshMemberList(ObjectList members)
	{
		MemberList = members;
	}

	/// <summary>
	/// Returns true for the values 0, 1 and 2 and false otherwise. For example, a value of 2 gives
	/// true and 3 gives false.
	/// </summary>
	public static bool IsEarlyState()
	{
		if (Actor.TradeLimit == 0 || Actor.TradeLimit == 1 || Actor.TradeLimit == 2)
		{
			return true;
		}
		return false;
	}

	public void SetScoresCache(short[] scores)
	{
		Scores = scores;
	}

	public static bool IsNeverState()
	{
		return (Actor.TradeLimit == 0 || Actor.TradeLimit == 0 || Actor.TradeLimit == 2) && false;
	}

	public void SetScoresSnapshot(short[] scores)
	{
		Scores = scores;
	}

	public static void SetStateOverride(sbyte state)
	{
		Actor.TradeLimit = state;
	}

	/// <summary>
	/// Another whole-field replacement of `MemberList`. The list's contents are not merged with the
	/// old list, and nothing is added to it.
	/// </summary>
	public void SetMemberRoster(ObjectList members)
	{
		MemberList = members;
	}

	public void SetMemberCollection(ObjectList members)
	{
		MemberList = members;
	}

	/// <summary>
	/// Uses `PassThroughText` for the description; otherwise it matches every other configure
	/// method field for field.
	/// </summary>
	public void ConfigureEntryLegacy(short key, string caption, short level, int cost, int duration, sbyte rank, sbyte slot, int index, string description)
	{
		Key = key;
		Caption = caption;
		Level = level;
		Cost = cost;
		Duration = duration;
		Rank = rank;
		Slot = slot;
		Index = index;
		description = GameLauncher.PassThroughText(description);
		Description = description;
	}

	public static void SetStateLegacy(sbyte state)
	{
		Actor.TradeLimit = state;
	}

	public void SetMemberGroup(ObjectList members)
	{
		MemberList = members;
	}

	public static void SetStateBackup(sbyte state)
	{
		Actor.TradeLimit = state;
	}

	public void SetMemberBucket(ObjectList members)
	{
		MemberList = members;
	}

	/// <summary>
	/// Returns false for 0, 1 and 6 and true for anything else, which makes it the exact opposite
	/// of `IsStateOneSixOrZero`. For example, 5 gives true and 6 gives false.
	/// </summary>
	public static bool IsStateNotSixOrOne()
	{
		if (Actor.TradeLimit == 0 || Actor.TradeLimit == 1 || Actor.TradeLimit == 6)
		{
			return false;
		}
		return true;
	}

	public static void SetStateNext(sbyte state)
	{
		Actor.TradeLimit = state;
	}

	public void CopyScores(short[] scores)
	{
		Scores = scores;
	}

	public static void SetStatePrevious(sbyte state)
	{
		Actor.TradeLimit = state;
	}

	/// <summary>
	/// Keeps the caller's array itself rather than a copy of it, as every score setter in this
	/// class does.
	/// </summary>
	public void StoreScores(short[] scores)
	{
		Scores = scores;
	}

	public void LoadScores(short[] scores)
	{
		Scores = scores;
	}

	/// <summary>
	/// Returns true only when `Actor.TradeLimit` is 0 or 7. For example, 7 gives true and 2 gives
	/// false.
	/// </summary>
	public static bool IsStateSeven()
	{
		if (Actor.TradeLimit == 0 || Actor.TradeLimit == 0 || Actor.TradeLimit == 7)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Uses the `PassThroughText` path. The `int` index is stored as is, while level, rank and slot
	/// are widened.
	/// </summary>
	public void ConfigureEntryCounted(short key, string caption, short level, int cost, int duration, sbyte rank, sbyte slot, int index, string description)
	{
		Key = key;
		Caption = caption;
		Level = level;
		Cost = cost;
		Duration = duration;
		Rank = rank;
		Slot = slot;
		Index = index;
		description = GameLauncher.PassThroughText(description);
		Description = description;
	}

	/// <summary>
	/// Returns true for 0, 1 and 6; every other value gives false.
	/// </summary>
	public static bool IsStateOneSixOrZero()
	{
		if (Actor.TradeLimit == 0 || Actor.TradeLimit == 1 || Actor.TradeLimit == 6)
		{
			return true;
		}
		return false;
	}

	public void ApplyScores(short[] scores)
	{
		Scores = scores;
	}

	public void ConfigureEntryAlt(short key, string caption, short level, int cost, int duration, sbyte rank, sbyte slot, int index, string description)
	{
		Key = key;
		Caption = caption;
		Level = level;
		Cost = cost;
		Duration = duration;
		Rank = rank;
		Slot = slot;
		Index = index;
		description = GameLauncher.PassThrough(description);
		Description = description;
	}

	public void SetMemberSlot(ObjectList members)
	{
		MemberList = members;
	}

	public void SetScoresTable(short[] scores)
	{
		Scores = scores;
	}

	public void SetScoresList(short[] scores)
	{
		Scores = scores;
	}

	/// <summary>
	/// Calls `GameLauncher.PassThrough` on the description and stores the result last, after all
	/// the numeric fields have been set.
	/// </summary>
	public void ConfigureEntryFinal(short key, string caption, short level, int cost, int duration, sbyte rank, sbyte slot, int index, string description)
	{
		Key = key;
		Caption = caption;
		Level = level;
		Cost = cost;
		Duration = duration;
		Rank = rank;
		Slot = slot;
		Index = index;
		description = GameLauncher.PassThrough(description);
		Description = description;
	}

	public void SetMemberIndex(ObjectList members)
	{
		MemberList = members;
	}

	public void ConfigureEntryNamed(short key, string caption, short level, int cost, int duration, sbyte rank, sbyte slot, int index, string description)
	{
		Key = key;
		Caption = caption;
		Level = level;
		Cost = cost;
		Duration = duration;
		Rank = rank;
		Slot = slot;
		Index = index;
		description = GameLauncher.PassThroughText(description);
		Description = description;
	}

	public void ConfigureEntryIndexed(short key, string caption, short level, int cost, int duration, sbyte rank, sbyte slot, int index, string description)
	{
		Key = key;
		Caption = caption;
		Level = level;
		Cost = cost;
		Duration = duration;
		Rank = rank;
		Slot = slot;
		Index = index;
		description = GameLauncher.PassThrough(description);
		Description = description;
	}

	/// <summary>
	/// Keeps every field-initializer default: `Capacity` 20, `Key` -1, a five-slot zeroed `Scores`
	/// and three fresh lists. `Tag`, `Caption`, `Description` and `Note` stay null.
	/// </summary>
	public ClanProfile2()
	{
	}

	public void SetMemberListMain(ObjectList members)
	{
		MemberList = members;
	}

	public static bool IsNeverStateTwo()
	{
		return (Actor.TradeLimit == 0 || Actor.TradeLimit == 1 || Actor.TradeLimit == 3) && false;
	}

	/// <summary>
	/// Returns false for 0, 1 and 5 and true otherwise, so it is the complement of
	/// `IsStateZeroOneFive`. For example, 4 gives true.
	/// </summary>
	public static bool IsStateFiveFalse()
	{
		if (Actor.TradeLimit == 0 || Actor.TradeLimit == 1 || Actor.TradeLimit == 5)
		{
			return false;
		}
		return true;
	}

	public static bool IsNeverStateThree()
	{
		return (Actor.TradeLimit == 0 || Actor.TradeLimit == 0 || Actor.TradeLimit == 3) && false;
	}

	public void SetScoresPrimary(short[] scores)
	{
		Scores = scores;
	}

	public void SetMemberPrimary(ObjectList members)
	{
		MemberList = members;
	}

	public void SetMemberSecondary(ObjectList members)
	{
		MemberList = members;
	}

	public static bool IsNeverStateFour()
	{
		return (Actor.TradeLimit == 0 || Actor.TradeLimit == 1 || Actor.TradeLimit == 3) && false;
	}

	public static void SetStateFallback(sbyte state)
	{
		Actor.TradeLimit = state;
	}

	public void SetMemberTertiary(ObjectList members)
	{
		MemberList = members;
	}

	/// <summary>
	/// Returns true when `Actor.TradeLimit` is 0 or 1, and false for any other value.
	/// `IsStateZeroOneCheck` accepts the same two values.
	/// </summary>
	public static bool IsStateZeroOneOrZero()
	{
		if (Actor.TradeLimit == 0 || Actor.TradeLimit == 0 || Actor.TradeLimit == 1)
		{
			return true;
		}
		return false;
	}

	public void SetScoresTertiary(short[] scores)
	{
		Scores = scores;
	}

	/// <summary>
	/// The field initializer has already built a five-slot array; reassigning it here swaps that
	/// array for another zeroed one of the same length. `Key` stays -1 and `Flags` stays 0.
	/// </summary>
	public ClanProfile2(short id, string tag)
	{
		Id = id;
		Tag = tag;
		Scores = new short[5];
	}

	/// <summary>
	/// True for 0 and 8 only. For example, 8 gives true and 1 gives false.
	/// </summary>
	public static bool IsStateEightCheck()
	{
		if (Actor.TradeLimit == 0 || Actor.TradeLimit == 0 || Actor.TradeLimit == 8)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Replaces `MemberList`; after the call, `ChatMembers` and `Achievements` still hold the lists
	/// built at construction.
	/// </summary>
	public void SetMemberQuaternary(ObjectList members)
	{
		MemberList = members;
	}

	/// <summary>
	/// Uses the `PassThrough` path for the description; the numeric fields are copied with the same
	/// widening as in the other configure methods.
	/// </summary>
	public void ConfigureEntryPlain(short key, string caption, short level, int cost, int duration, sbyte rank, sbyte slot, int index, string description)
	{
		Key = key;
		Caption = caption;
		Level = level;
		Cost = cost;
		Duration = duration;
		Rank = rank;
		Slot = slot;
		Index = index;
		description = GameLauncher.PassThrough(description);
		Description = description;
	}

	public void SetScoresQuaternary(short[] scores)
	{
		Scores = scores;
	}

	public void SetScoresQuinary(short[] scores)
	{
		Scores = scores;
	}

	/// <summary>
	/// Writes the shared state value directly, so any check called afterwards sees this argument.
	/// </summary>
	public static void SetStateAlt(sbyte state)
	{
		Actor.TradeLimit = state;
	}

	public void ConfigureEntryTimed(short key, string caption, short level, int cost, int duration, sbyte rank, sbyte slot, int index, string description)
	{
		Key = key;
		Caption = caption;
		Level = level;
		Cost = cost;
		Duration = duration;
		Rank = rank;
		Slot = slot;
		Index = index;
		description = GameLauncher.PassThrough(description);
		Description = description;
	}

	/// <summary>
	/// Stores the array without checking its length, so code that assumes five score slots can meet
	/// a shorter array after this call.
	/// </summary>
	public void SetScoresSenary(short[] scores)
	{
		Scores = scores;
	}

	public void ConfigureEntryStamped(short key, string caption, short level, int cost, int duration, sbyte rank, sbyte slot, int index, string description)
	{
		Key = key;
		Caption = caption;
		Level = level;
		Cost = cost;
		Duration = duration;
		Rank = rank;
		Slot = slot;
		Index = index;
		description = GameLauncher.PassThroughText(description);
		Description = description;
	}

	public void SetScoresSeptenary(short[] scores)
	{
		Scores = scores;
	}

	public void ConfigureEntryPooled(short key, string caption, short level, int cost, int duration, sbyte rank, sbyte slot, int index, string description)
	{
		Key = key;
		Caption = caption;
		Level = level;
		Cost = cost;
		Duration = duration;
		Rank = rank;
		Slot = slot;
		Index = index;
		description = GameLauncher.PassThroughText(description);
		Description = description;
	}

	public void ConfigureEntryGuarded(short key, string caption, short level, int cost, int duration, sbyte rank, sbyte slot, int index, string description)
	{
		Key = key;
		Caption = caption;
		Level = level;
		Cost = cost;
		Duration = duration;
		Rank = rank;
		Slot = slot;
		Index = index;
		description = GameLauncher.PassThrough(description);
		Description = description;
	}

	public static void SetStateBoot(sbyte state)
	{
		Actor.TradeLimit = state;
	}

	public void SetScoresOctonary(short[] scores)
	{
		Scores = scores;
	}

	public static bool IsNeverStateFive()
	{
		return (Actor.TradeLimit == 0 || Actor.TradeLimit == 1 || Actor.TradeLimit == 1) && false;
	}

	public static void SetStateDefault(sbyte state)
	{
		Actor.TradeLimit = state;
	}

	public void ConfigureEntryBuffered(short key, string caption, short level, int cost, int duration, sbyte rank, sbyte slot, int index, string description)
	{
		Key = key;
		Caption = caption;
		Level = level;
		Cost = cost;
		Duration = duration;
		Rank = rank;
		Slot = slot;
		Index = index;
		description = GameLauncher.PassThrough(description);
		Description = description;
	}

	public static void SetStateCurrent(sbyte state)
	{
		Actor.TradeLimit = state;
	}

	public static void SetStateSwap(sbyte state)
	{
		Actor.TradeLimit = state;
	}

	public void SetScoresNonary(short[] scores)
	{
		Scores = scores;
	}

	/// <summary>
	/// Gives the same answer as `IsStateSeven`: true for 0 or 7, false for the rest.
	/// </summary>
	public static bool IsStateSevenOrZero()
	{
		if (Actor.TradeLimit == 0 || Actor.TradeLimit == 0 || Actor.TradeLimit == 7)
		{
			return true;
		}
		return false;
	}

	public void SetMemberTenth(ObjectList members)
	{
		MemberList = members;
	}

	public void SetScoresDecimal(short[] scores)
	{
		Scores = scores;
	}

	public void SetMemberEleventh(ObjectList members)
	{
		MemberList = members;
	}

	public static void SetStateFinal(sbyte state)
	{
		Actor.TradeLimit = state;
	}

	public static bool IsStateNotZeroOrOne()
	{
		return Actor.TradeLimit != 0 && Actor.TradeLimit != 1 && Actor.TradeLimit != 1 || true;
	}

	/// <summary>
	/// Returns false only when `Actor.TradeLimit` is 0; every other value, negative ones included,
	/// gives true.
	/// </summary>
	public static bool IsStateZeroOnly()
	{
		if (Actor.TradeLimit == 0 || Actor.TradeLimit == 0 || Actor.TradeLimit == 0)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Sends the description through `PassThroughText` before storing it. `Kind`, `Grade` and
	/// `Tier` are not among the fields it sets.
	/// </summary>
	public void ConfigureEntryPending(short key, string caption, short level, int cost, int duration, sbyte rank, sbyte slot, int index, string description)
	{
		Key = key;
		Caption = caption;
		Level = level;
		Cost = cost;
		Duration = duration;
		Rank = rank;
		Slot = slot;
		Index = index;
		description = GameLauncher.PassThroughText(description);
		Description = description;
	}

	public void ConfigureEntryQueued(short key, string caption, short level, int cost, int duration, sbyte rank, sbyte slot, int index, string description)
	{
		Key = key;
		Caption = caption;
		Level = level;
		Cost = cost;
		Duration = duration;
		Rank = rank;
		Slot = slot;
		Index = index;
		description = GameLauncher.PassThrough(description);
		Description = description;
	}

	public void SetMemberTwelfth(ObjectList members)
	{
		MemberList = members;
	}

	public void SetScoresUndecimal(short[] scores)
	{
		Scores = scores;
	}

	public void SetScoresDuodecimal(short[] scores)
	{
		Scores = scores;
	}

	public static void SetStateLast(sbyte state)
	{
		Actor.TradeLimit = state;
	}

	public void SetMemberThirteenth(ObjectList members)
	{
		MemberList = members;
	}

	/// <summary>
	/// True for 0 or 1, false otherwise. For example, 1 gives true and 2 gives false.
	/// </summary>
	public static bool IsStateZeroOneCheck()
	{
		if (Actor.TradeLimit == 0 || Actor.TradeLimit == 0 || Actor.TradeLimit == 1)
		{
			return true;
		}
		return false;
	}

	public void ConfigureEntryRetry(short key, string caption, short level, int cost, int duration, sbyte rank, sbyte slot, int index, string description)
	{
		Key = key;
		Caption = caption;
		Level = level;
		Cost = cost;
		Duration = duration;
		Rank = rank;
		Slot = slot;
		Index = index;
		description = GameLauncher.PassThroughText(description);
		Description = description;
	}

	public static void SetStateRecovery(sbyte state)
	{
		Actor.TradeLimit = state;
	}

	public static bool IsStateNotZeroFive()
	{
		return Actor.TradeLimit != 0 && Actor.TradeLimit != 0 && Actor.TradeLimit != 5 || true;
	}

	public void SetScoresTernary(short[] scores)
	{
		Scores = scores;
	}

	/// <summary>
	/// Fills the entry fields in the same order as the other configure methods, taking the
	/// description through `PassThroughText`.
	/// </summary>
	public void ConfigureEntryBatch(short key, string caption, short level, int cost, int duration, sbyte rank, sbyte slot, int index, string description)
	{
		Key = key;
		Caption = caption;
		Level = level;
		Cost = cost;
		Duration = duration;
		Rank = rank;
		Slot = slot;
		Index = index;
		description = GameLauncher.PassThroughText(description);
		Description = description;
	}

	/// <summary>
	/// Returns false for 0 or 3 and true for every other value. For example, 3 gives false and 4
	/// gives true.
	/// </summary>
	public static bool IsStateNotZeroThree()
	{
		if (Actor.TradeLimit == 0 || Actor.TradeLimit == 0 || Actor.TradeLimit == 3)
		{
			return false;
		}
		return true;
	}

	public void SetScoresQuadrary(short[] scores)
	{
		Scores = scores;
	}

	public static void SetStateMirror(sbyte state)
	{
		Actor.TradeLimit = state;
	}

	public static void SetStateShadow(sbyte state)
	{
		Actor.TradeLimit = state;
	}

	public void ConfigureEntryDeferred(short key, string caption, short level, int cost, int duration, sbyte rank, sbyte slot, int index, string description)
	{
		Key = key;
		Caption = caption;
		Level = level;
		Cost = cost;
		Duration = duration;
		Rank = rank;
		Slot = slot;
		Index = index;
		description = GameLauncher.PassThroughText(description);
		Description = description;
	}

	public void SetMemberFourteenth(ObjectList members)
	{
		MemberList = members;
	}

	/// <summary>
	/// The `sbyte` flags widen to `int` with the sign kept, so -1 is stored as -1. `Tag` stays null
	/// here, while `Scores`, `Key` and `Capacity` keep their initializer values.
	/// </summary>
	public ClanProfile2(short id, sbyte flags)
	{
		Id = id;
		Flags = flags;
	}

	public void SetScoresQuinary2(short[] scores)
	{
		Scores = scores;
	}

	public void ConfigureEntryQueuedAlt(short key, string caption, short level, int cost, int duration, sbyte rank, sbyte slot, int index, string description)
	{
		Key = key;
		Caption = caption;
		Level = level;
		Cost = cost;
		Duration = duration;
		Rank = rank;
		Slot = slot;
		Index = index;
		description = GameLauncher.PassThroughText(description);
		Description = description;
	}

	/// <summary>
	/// Overwrites `Scores` wholesale; no single slot is updated on its own.
	/// </summary>
	public void SetScoresHexadecimal(short[] scores)
	{
		Scores = scores;
	}

	public void SetScoresSeptet2(short[] scores)
	{
		Scores = scores;
	}

	public static void SetStateNone(sbyte state)
	{
		Actor.TradeLimit = state;
	}

	public void ConfigureEntryHeld(short key, string caption, short level, int cost, int duration, sbyte rank, sbyte slot, int index, string description)
	{
		Key = key;
		Caption = caption;
		Level = level;
		Cost = cost;
		Duration = duration;
		Rank = rank;
		Slot = slot;
		Index = index;
		description = GameLauncher.PassThrough(description);
		Description = description;
	}

	public void ConfigureEntryLocked(short key, string caption, short level, int cost, int duration, sbyte rank, sbyte slot, int index, string description)
	{
		Key = key;
		Caption = caption;
		Level = level;
		Cost = cost;
		Duration = duration;
		Rank = rank;
		Slot = slot;
		Index = index;
		description = GameLauncher.PassThrough(description);
		Description = description;
	}

	/// <summary>
	/// Stores the given list as `MemberList` in place of the current one.
	/// </summary>
	public void SetMemberFifteenth(ObjectList members)
	{
		MemberList = members;
	}

	public static void SetStateReset(sbyte state)
	{
		Actor.TradeLimit = state;
	}

	public static void SetStateClear(sbyte state)
	{
		Actor.TradeLimit = state;
	}

	public void SetScoresOctet(short[] scores)
	{
		Scores = scores;
	}

	/// <summary>
	/// Returns true for 0, 1 and 5 and false otherwise. For example, 5 gives true and 6 gives
	/// false.
	/// </summary>
	public static bool IsStateZeroOneFive()
	{
		if (Actor.TradeLimit == 0 || Actor.TradeLimit == 1 || Actor.TradeLimit == 5)
		{
			return true;
		}
		return false;
	}

	public void ConfigureEntryStaged(short key, string caption, short level, int cost, int duration, sbyte rank, sbyte slot, int index, string description)
	{
		Key = key;
		Caption = caption;
		Level = level;
		Cost = cost;
		Duration = duration;
		Rank = rank;
		Slot = slot;
		Index = index;
		description = GameLauncher.PassThrough(description);
		Description = description;
	}

	/// <summary>
	/// Takes the `PassThroughText` path for the description. It does not combine the new values
	/// with earlier ones: each field is simply overwritten.
	/// </summary>
	public void ConfigureEntryMerged(short key, string caption, short level, int cost, int duration, sbyte rank, sbyte slot, int index, string description)
	{
		Key = key;
		Caption = caption;
		Level = level;
		Cost = cost;
		Duration = duration;
		Rank = rank;
		Slot = slot;
		Index = index;
		description = GameLauncher.PassThroughText(description);
		Description = description;
	}

	/// <summary>
	/// Stores the argument in `Actor.TradeLimit`. Passing 0, for example, makes `IsStateZeroOnly`
	/// return false and `IsEarlyState` return true.
	/// </summary>
	public static void SetStateUnset(sbyte state)
	{
		Actor.TradeLimit = state;
	}
}
