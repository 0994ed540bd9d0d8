/// <summary>
/// Holds at most one occupant for a slot, either a GameItem in Terminal or a SpawnInfo in Link.
/// Each attach or set method fills one field and nulls the other, so the queries see a single
/// occupant. Kind queries test Terminal first and return -1 when both are null, while value and
/// draw methods test Link first. RebindAllTerminals walks the static Actor.ActionSlots grid and
/// repoints matching Terminals to a given item.
/// </summary>
public class Occupant
{
	public GameItem Terminal;
	public SpawnInfo Link;

	/// <summary>
	/// Returns 0 for an item, 1 for a link and -1 when empty; if both fields were assigned
	/// directly, Terminal wins.
	/// </summary>
	public sbyte GetOccupantKind()
	{
		if (Terminal != null)
		{
			return 0;
		}
		if (Link != null)
		{
			return 1;
		}
		return -1;
	}

	/// <summary>
	/// Only the item path uses count, and it passes 0 as the last DrawStackCount argument, where
	/// ForwardToLinkMode and ForwardToLinkGrouped pass 1.
	/// </summary>
	public void ForwardToLink(CustomGuiRenderer renderer, int x, int y, int count)
	{
		if (Link != null)
		{
			Link.DrawOverlay(renderer, x, y, Link.DrawMode);
		}
		else if (Terminal != null)
		{
			Terminal.DrawStackCount(renderer, x, y, count, 0);
		}
	}

	public static void RebindAllTerminals(GameItem item)
	{
		// Rows of the jagged array may differ in length, so each row's own Length bounds the inner
		// loop.
		for (int i = 0; i < Actor.ActionSlots.Length; i++)
		{
			for (int j = 0; j < Actor.ActionSlots[i].Length; j++)
			{
				// A slot matches when both Kind and ItemId2 are equal, so a slot holding another
				// instance of the same item is repointed to this one; link-only slots have a null
				// Terminal and are skipped.
				if (Actor.ActionSlots[i][j].Terminal != null && Actor.ActionSlots[i][j].Terminal.Kind == item.Kind && Actor.ActionSlots[i][j].Terminal.ItemId2 == item.ItemId2)
				{
					Actor.ActionSlots[i][j].Terminal = item;
				}
			}
		}
	}

	public sbyte GetOccupantKindChecked()
	{
		if (Terminal != null)
		{
			return 0;
		}
		if (Link != null)
		{
			return 1;
		}
		return -1;
	}

	public sbyte GetOccupantKindSafe()
	{
		if (Terminal != null)
		{
			return 0;
		}
		if (Link != null)
		{
			return 1;
		}
		return -1;
	}

	public void AttachLinkWithCode(SpawnInfo link, short imageId)
	{
		// link must be non-null, since it is dereferenced on the next line.
		this.Link = link;
		this.Link.ImageId = imageId;
		Terminal = null;
		// The skill is looked up with FindSkillById, unlike the other link attach methods, which
		// use FindSkillByKeyIndex; the result is used without a null check.
		SkillInfo skill = SkillInfo.FindSkillById(link.Id);
		if (skill.Level5 == 4)
		{
			this.Link.ApplyStatus(0, 121, 1);
		}
		// DrawMode is copied last, so later draw calls use the skill's mode.
		this.Link.DrawMode = skill.DrawMode;
	}

	public void AttachTerminal(GameItem item)
	{
		Terminal = item;
		// Clearing Link matters because the draw and value methods check Link first, so a leftover
		// link would hide the new item.
		Link = null;
	}

	public void ForwardToLinkMode(CustomGuiRenderer renderer, int x, int y, int count)
	{
		if (Link != null)
		{
			Link.DrawOverlay(renderer, x, y, Link.DrawMode);
		}
		else if (Terminal != null)
		{
			Terminal.DrawStackCount(renderer, x, y, count, 1);
		}
	}

	public void ForwardToLinkGrouped(CustomGuiRenderer renderer, int x, int y, int count)
	{
		if (Link != null)
		{
			Link.DrawOverlay(renderer, x, y, Link.DrawMode);
		}
		else if (Terminal != null)
		{
			Terminal.DrawStackCount(renderer, x, y, count, 1);
		}
	}

	/// <summary>
	/// Tests in the same order as GetOccupantKind, but returns 1 for an item and 0 for a link.
	/// </summary>
	public sbyte GetOccupantKindInverted()
	{
		if (Terminal != null)
		{
			return 1;
		}
		if (Link != null)
		{
			return 0;
		}
		return -1;
	}

	/// <summary>
	/// A result of -1 for an empty slot cannot be told apart from an occupant whose Amount is -1.
	/// </summary>
	public int GetOccupantValue()
	{
		if (Link != null)
		{
			return Link.Amount;
		}
		if (Terminal != null)
		{
			return Terminal.Amount;
		}
		return -1;
	}

	/// <summary>
	/// Both kinds give 0, so this only separates empty from occupied.
	/// </summary>
	public sbyte GetOccupantKindNoLink()
	{
		if (Terminal != null)
		{
			return 0;
		}
		if (Link != null)
		{
			return 0;
		}
		return -1;
	}

	public int GetOccupantValueChecked()
	{
		if (Link != null)
		{
			return Link.Amount;
		}
		if (Terminal != null)
		{
			return Terminal.Amount;
		}
		return -1;
	}

	public void SetTerminal(GameItem item)
	{
		Terminal = item;
		Link = null;
	}

	public sbyte GetOccupantKindFallback()
	{
		if (Terminal != null)
		{
			return 0;
		}
		if (Link != null)
		{
			return 0;
		}
		return -1;
	}

	public void AttachLinkOnTwo(SpawnInfo link, short imageId)
	{
		this.Link = link;
		this.Link.ImageId = imageId;
		Terminal = null;
		// Same steps as AttachLinkWithCode, except that status is applied only when Level5 is 2.
		SkillInfo skill = SkillInfo.FindSkillByKeyIndex(link.Id);
		if (skill.Level5 == 2)
		{
			this.Link.ApplyStatus(1, 46, 0);
		}
		this.Link.DrawMode = skill.DrawMode;
	}

	public void AttachLinkWithSpecialStatus(SpawnInfo link, short imageId)
	{
		this.Link = link;
		this.Link.ImageId = imageId;
		Terminal = null;
		SkillInfo skill = SkillInfo.FindSkillByKeyIndex(link.Id);
		if (skill.Level5 == 4)
		{
			this.Link.ApplyStatus(0, 15, 0);
		}
		this.Link.DrawMode = skill.DrawMode;
	}

	/// <summary>
	/// Any occupant gives 1 and an empty slot gives -1.
	/// </summary>
	public sbyte GetOccupantKindAlwaysOne()
	{
		if (Terminal != null)
		{
			return 1;
		}
		if (Link != null)
		{
			return 1;
		}
		return -1;
	}

	public void ForwardToLinkAlternate(CustomGuiRenderer renderer, int x, int y, int count)
	{
		if (Link != null)
		{
			Link.DrawOverlay(renderer, x, y, Link.DrawMode);
		}
		else if (Terminal != null)
		{
			Terminal.DrawStackCount(renderer, x, y, count, 0);
		}
	}

	public void AttachLinkOnOne(SpawnInfo link, short imageId)
	{
		this.Link = link;
		this.Link.ImageId = imageId;
		Terminal = null;
		SkillInfo skill = SkillInfo.FindSkillByKeyIndex(link.Id);
		if (skill.Level5 == 1)
		{
			this.Link.ApplyStatus(1, 68, 1);
		}
		this.Link.DrawMode = skill.DrawMode;
	}

	public sbyte GetOccupantKindZeroBoth()
	{
		if (Terminal != null)
		{
			return 0;
		}
		if (Link != null)
		{
			return 0;
		}
		return -1;
	}

	public void AttachLinkOnThree(SpawnInfo link, short imageId)
	{
		this.Link = link;
		this.Link.ImageId = imageId;
		Terminal = null;
		SkillInfo skill = SkillInfo.FindSkillByKeyIndex(link.Id);
		if (skill.Level5 == 3)
		{
			this.Link.ApplyStatus(0, -117, 1);
		}
		this.Link.DrawMode = skill.DrawMode;
	}

	public int GetOccupantValueDefault()
	{
		if (Link != null)
		{
			return Link.Amount;
		}
		if (Terminal != null)
		{
			return Terminal.Amount;
		}
		return -1;
	}
}
