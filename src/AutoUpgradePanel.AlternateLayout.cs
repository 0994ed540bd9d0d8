/*
 * Computes screen positions for the panel's item slots in one of two arrangements: a ring of
 * points around a center when slotCount is negative, or a grid three cells tall plus one detached
 * point otherwise. BuildAlternateLayout fills Waypoints, picks the title and buttons by mode, then
 * sizes ItemSlots to match Waypoints. HasMatchingTile scans the actor's event list, and
 * ResetStatics restores the shared static state.
 */
using UnityEngine;

public partial class AutoUpgradePanel : GameState
{
	public virtual void BuildAlternateLayout(sbyte mode, int slotCount)
	{
		int centerX = OriginX + BorderWidth + (Width - Spacing * 3 - BorderWidth) / 2 + 10;
		int centerY = OriginY + Height / 2 - CellSize / 2 - 10;
		if (slotCount < 0)
		{
			int angle = 270;
			// The radius is clamped to at least CellSize so that ring points stay one cell away
			// from the center on narrow panels.
			int radius = (Width - Spacing * 3 - BorderWidth) / 2 - 20;
			if (radius < CellSize)
			{
				radius = CellSize;
			}
			TitleText = Strings.TitleDefault;
			Waypoints = RuntimeUtils.CreateJaggedInt(5, 2);
			if (mode == 15)
			{
				Waypoints = RuntimeUtils.CreateJaggedInt(6, 2);
				centerY += CellSize / 4;
				TitleText = Strings.TitleVariantA;
			}
			if (mode == 18)
			{
				Waypoints = RuntimeUtils.CreateJaggedInt(7, 2);
				centerY += CellSize / 4;
				TitleText = Strings.TitleVariantB;
			}
			if (mode == 22)
			{
				Waypoints = RuntimeUtils.CreateJaggedInt(6, 2);
				centerY += CellSize / 4;
				TitleText = Strings.TitleVariantC;
				FilterMode = 1;
				SelectedIndex = -1;
			}
			// Index 0 holds the center point, and indices 1 onward lie on the ring.
			Waypoints[0][0] = centerX;
			Waypoints[0][1] = centerY;
			if (mode == 22)
			{
				angle = 180;
			}
			for (int i = 1; i < Waypoints.Length; i++)
			{
				if (mode == 18 || mode == 22)
				{
					// Modes 18 and 22 swap sine and cosine, so their ring starts from a different
					// direction than the other modes.
					Waypoints[i][0] = centerX + TrigLookup.SineLookupDegrees(TrigLookup.NormalizeDegrees(angle)) * radius / 1000;
					Waypoints[i][1] = centerY + TrigLookup.CosineLookupDegrees(TrigLookup.NormalizeDegrees(angle)) * radius / 1000;
				}
				else
				{
					Waypoints[i][0] = centerX + TrigLookup.CosineLookupDegrees(TrigLookup.NormalizeDegrees(angle)) * radius / 1000;
					Waypoints[i][1] = centerY + TrigLookup.SineLookupDegrees(TrigLookup.NormalizeDegrees(angle)) * radius / 1000;
				}
				// The step uses integer division over the ring points only. For example, 5
				// waypoints give 4 ring points at 90 degrees apart, and 7 waypoints give 60
				// degrees.
				angle += 360 / (Waypoints.Length - 1);
			}
			ActionButton = new Unit(Strings.ActionLabel, 0, this);
			BackButton = new Unit(Strings.BackLabel, 1, this);
			if (mode == 15)
			{
				ActionButton = new Unit(Strings.ActionLabel, 4, this);
				BackButton = new Unit(Strings.BackLabel, 5, this);
			}
			if (mode == 18)
			{
				ActionButton = new Unit(Strings.ActionLabel, 11, this);
				BackButton = new Unit(Strings.BackLabel, 12, this);
			}
			if (mode == 22)
			{
				ActionButton = new Unit(Strings.ActionLabel, 13, this);
				BackButton = new Unit(Strings.BackLabel, 14, this);
			}
			switch (mode)
			{
				case 18:
					break;
				case 22:
					break;
				default:
					if (GameClient.IsTouchMode)
					{
						BackButton.Place(Waypoints[0][0] + CellSize / 2, OriginY + Height - Unit.DefaultHeight / 2 - 10, null, BackButton.Name);
						ButtonGroup.PushBack(BackButton);
					}
					break;
			}
			if (!GameClient.IsTouchMode)
			{
				RightOrnament = CancelButton3;
				LeftOrnament = BackButton;
			}
		}
		else
		{
			centerX = OriginX + BorderWidth + (Width - Spacing * 3 - BorderWidth) / 6 + 5;
			centerY = OriginY + Height / 2 - CellSize / 2 - 5;
			int columns = 3;
			Waypoints = RuntimeUtils.CreateJaggedInt(slotCount + 1, 2);
			int startY = 0;
			int remainder = slotCount % 2;
			// A slot count above three starts one step above the center. An odd count starts
			// slotCount/2 steps above it, so 3 slots start 1 step up. An even count measures from
			// the panel's middle instead.
			startY = slotCount > columns ? centerY - (CellSize + CellSize / 4) : remainder != 0 ? centerY - slotCount / 2 * (CellSize + CellSize / 4) : OriginY + Height / 2 - 5 - slotCount / 2 * (CellSize + CellSize / 4);
			for (int i = 0; i < Waypoints.Length; i++)
			{
				// The grid fills column by column: i/3 picks the column and i%3 the row, so i=4
				// lands in column 1, row 1.
				Waypoints[i][0] = centerX + i / columns * (CellSize + CellSize / 4);
				Waypoints[i][1] = startY + i % columns * (CellSize + CellSize / 4);
				if (i == Waypoints.Length - 1)
				{
					// The final waypoint is moved out of the grid to four sixths of the inner
					// width, level with centerY.
					Waypoints[Waypoints.Length - 1][0] = centerX + (Width - Spacing * 3 - BorderWidth) / 6 * 4;
					Waypoints[Waypoints.Length - 1][1] = centerY;
				}
			}
			BackButton = new Unit(Strings.BackLabel, 10, this);
			LeftOrnament = BackButton;
		}
		ItemSlots = new GameItem[Waypoints.Length];
		// Mode 22 sets SelectedIndex to -1 beforehand, so that mode never reaches StepBack here.
		if (SelectedIndex >= 0)
		{
			StepBack();
		}
	}

	public bool HasMatchingTile(short itemId, int minStars)
	{
		for (int i = 0; i < Actor.EventList.CountEntries(); i++)
		{
			GameItem item = (GameItem)Actor.EventList.RetrieveAt(i);
			if (item != null && item.ItemId2 == itemId && item.Kind == 6 && item.Stars >= minStars)
			{
				return true;
			}
		}
		return false;
	}

	public virtual void OnPaintBackground(CustomGuiRenderer renderer)
	{
	}

	public static void ResetStatics()
	{
		IsAutoMode = true;
		IsLocked = false;
		ActiveSlot = -1;
		ActiveTiles = new GameItem[7];
	}
}
