using System;
using UnityEngine;

/// <summary>
/// One use of a skill or effect: the key of the skill template (SkillInfo, found with
/// SkillInfo.FindSkillByKeyIndex(Id)) and the effect id that picks the BattleStage script
/// (its Priority). Hotkey slots, movement orders and battle stages carry it.
/// </summary>
public class SpawnInfo
{
	public short Id;
	public int Cost;
	public int Stage;
	public int Range;
	public int OrderType;
	public short ImageId;
	public int IconId;
	public short ItemId;
	public short MaxLevel;
	public int GraphicId;
	public short Attack;
	public sbyte Tier2;
	public sbyte Facing;
	public long Seed;
	public short SlotIndex;
	public int Lifetime;
	public int StatusKind;
	public int StatusId;
	public int PosX;
	public int PosY;
	public ObjectList Debris;
	public int ManaCost;
	public int SpeciesId;
	public int SpeciesLevel;
	public int SilentMode;
	public int Amount;
	public int Quantity;
	public int Cooldown;
	public int SerialId;
	public sbyte DrawMode;
	public bool IsUpgraded;
	public bool IsElite;
	public bool IsSpecial;
	public bool IsDisabled;

	// Other names the callers use for the members above.
	public short ItemId2 { get { return Id; } set { Id = value; } }
	public int CooldownId { get { return IconId; } set { IconId = value; } }
	public sbyte KillCount { get { return Tier2; } }

	public SpawnInfo(int id, int level)
	{
		Id = (short)id;
		Cost = level;
		Seed = GameClient.LastServerTime;
	}

	/// <summary>A passive template (kind 6) is never cast.</summary>
	public bool IsPassive
	{
		get
		{
			SkillInfo skill = SkillInfo.FindSkillByKeyIndex(Id);
			return skill != null && skill.Level5 == SkillInfo.KindPassive;
		}
	}

	public bool IsReady
	{
		get { return !IsDisabled && Cooldown == 0 && !IsPassive; }
	}

	/// <summary>Attaches a status effect: its kind, its effect id and how long it lasts.</summary>
	public void ApplyStatus(int kind, int effectId, int duration)
	{
		StatusKind = kind;
		StatusId = effectId;
		Lifetime = duration;
	}

	/// <summary>The start point, the path and the move type of a moving use.</summary>
	public void SetTargets(short x, short y, ObjectList path, sbyte moveType)
	{
		PosX = x;
		PosY = y;
		Debris = path;
		OrderType = moveType;
	}

	/// <summary>Takes the cast values of the learned template with this key, if there is one.</summary>
	public void Prepare()
	{
		SkillInfo skill = SkillInfo.FindSkillByKeyIndex(Id);
		if (skill == null)
		{
			return;
		}
		Range = skill.Range;
		MaxLevel = skill.MaxLevel;
		GraphicId = skill.GraphicId;
		Attack = skill.Attack;
		Tier2 = skill.Tier2;
	}

	/// <summary>Draws the skill's icon (ImageId) with the frame of the given mode on a slot.</summary>
	public void DrawOverlay(CustomGuiRenderer renderer, int x, int y, sbyte mode)
	{
		SkillInfo.ShowHitEffect(renderer, x, y, ImageId, mode);
	}
}
