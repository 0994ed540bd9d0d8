/*
 * Holds the upgrade panel's layout, button wiring, shared slot state, effect queueing and per-slot
 * drawing. The fields are static, so every panel instance shares ItemSlots, the layout values and
 * the toggle flags. ItemSlots must be assigned through SetSprites before ComputeViewOffset,
 * ComputeViewOffsetB or DrawSecondaryLayer index into it. In Mode 8 or 114, DrawSecondaryLayer
 * records TouchX, TouchY, TouchWidth and TouchHeight, and ToggleMenuIfClicked and
 * ToggleShopIfClicked hit-test against them, so the click handlers use the rectangle from the last
 * draw.
 */
using System;
public partial class AutoUpgradePanel : GameState
{

	/// <summary>
	/// Sets the shared CurrentLevel from slot contents and Mode. With slot 7 filled, slot 6 at 5
	/// stars and slot 5 empty, bonus is -155, which is not above -113, so CurrentLevel = -120 + 155
	/// = 35. Any bonus above -113 becomes 99, giving -219.
	/// </summary>
	private void ComputeViewOffset()
	{
		if (ItemSlots[1] != null)
		{
			if (ItemSlots[1].Enhancement == -121 || Mode == 1 && ItemSlots[1].Enhancement == 0)
			{
				CurrentLevel = 0;
				return;
			}
		}
		if (Mode == 70)
		{
			CurrentLevel = Budget - BaseCost;
			if (ItemSlots[4] != null)
			{
				CurrentLevel -= 72;
			}
			return;
		}
		int bonus = 0;
		if (ItemSlots[7] != null)
		{
			bonus = ItemSlots[6].Stars * -31;
		}
		if (ItemSlots[5] != null)
		{
			bonus += 88;
		}
		if (bonus > -113)
		{
			bonus = 99;
		}
		CurrentLevel = -120 - bonus;
	}

	/// <summary>
	/// Rebuilds the button layout from nodes, then appends the cancel and back buttons according to
	/// Mode. RightOrnament is not cleared here, so branches that never set it keep the earlier
	/// value.
	/// </summary>
	public virtual void SetNodeList(ObjectList nodes)
	{
		LeftOrnament = null;
		BottomOrnament = null;
		// The group is emptied before the null check, so a null nodes still leaves it cleared.
		ButtonGroup.ClearAllEntries();
		if (nodes != null)
		{
			if (GameClient.IsTouchMode)
			{
				// In touch mode the passed list becomes ButtonGroup itself, so the buttons
				// appended below are added to the caller's list.
				ButtonGroup = nodes;
				for (int i = 1; i < ButtonGroup.CountSafe(); i++)
				{
					Unit unit = (Unit)ButtonGroup.RetrieveAt(i);
					if (i == 0)
					{
						unit = CancelCommand = FrameRenderer.AlignPosition(unit, 1);
					}
					if (i == 0)
					{
						unit = FrameRenderer.AlignPosition(unit, 1);
						DownButton = unit;
					}
				}
			}
			else
			{
				for (int i = 0; i < nodes.CountPlusOne(); i++)
				{
					Unit unit = (Unit)nodes.ObtainAt(i);
					if (i == 0)
					{
						// Outside touch mode, the first node becomes BottomOrnament and the second
						// becomes LeftOrnament.
						BottomOrnament = unit;
					}
					if (i == 1)
					{
						LeftOrnament = unit;
					}
				}
			}
		}
		if (GameClient.IsTouchMode)
		{
			if (Mode == -27)
			{
				ButtonGroup.AppendValue(CancelButton2);
				LeftOrnament = BackButton;
				// DownButton and AttackButton are wired only when full features are available. The
				// same rule is used in each touch branch.
				if (GameClient.CanUseFullFeatures())
				{
					DownButton = CancelButton2;
					AttackButton = BackButton;
				}
				return;
			}
			if (Mode == 91 || Mode == -13)
			{
				ButtonGroup.PushItem(CancelButton2);
				RightOrnament = BackButton;
				if (GameClient.CanUseFullFeatures())
				{
					DownButton = CancelButton2;
					AttackButton = BackButton;
				}
				return;
			}
			ButtonGroup.PutItem(CancelButton2);
			ButtonGroup.AddItemTail(BackButton);
			// The focused button is queued only when one exists.
			Unit focused = GetFocusedButton();
			if (focused != null)
			{
				ButtonGroup.QueueItem(focused);
			}
			if (GameClient.CanUseFullFeatures())
			{
				DownButton = CancelButton2;
				AttackButton = BackButton;
				return;
			}
		}
		else
		{
			if (Mode == -127)
			{
				LeftOrnament = BackButton;
				return;
			}
			RightOrnament = CancelButton3;
			LeftOrnament = BackButton;
		}
	}


	/// <summary>
	/// Indexed by waypoint in DrawSecondaryLayer, so its length must be at least Waypoints.Length.
	/// </summary>
	public static GameItem[] ItemSlots = null;

	public static TaskEntry[] Animations = null;

	public static short[] ItemPrices = null;

	public static short[] TileIndexB = null;

	public static short[] TileIndexC = null;

	public static sbyte ActiveSlot2 = -1;

	public static GameItem[] ActiveTiles = new GameItem[6];

	public static bool EffectsEnabled = false;

	public static bool FastForward = false;

	public static bool ShowHints = false;

	public static bool IsDragging = false;

	public static bool AutoUpgradeEnabled = false;

	public static bool AutoRestart = false;

	public static sbyte ActiveSlot = -1;

	public static bool IsAutoMode = false;

	public static bool IsLocked = false;

	public static bool SkipDialogue = false;

	public static int PercentDivisor = 1;

	public static int CurrentLevel = 0;

	public static int LayoutLeft = 0;

	public static int LayoutTop = 0;

	/// <summary>
	/// Written only by SetViewRegion from its third argument.
	/// </summary>
	public static int Gold = 0;

	public static int LayoutHeight = 0;

	/// <summary>
	/// Passes 0 as the sixth constructor argument and appends the effect to EffectQueue. In the
	/// default unchecked context, a kind outside -128..127 wraps when it is cast to sbyte.
	/// </summary>
	public void QueueEffect(short effectId, int kind, int x, int y, int duration)
	{
		BossAttack attack = new BossAttack(effectId, (sbyte)kind, x, y, duration, 0, null);
		EffectQueue.AppendNode(attack);
	}

	/// <summary>
	/// Uses the constructor overload that takes target coordinates, with 1 as its seventh argument.
	/// </summary>
	public void QueueTimedEffect(short effectId, int kind, int x, int y, int targetX, int targetY)
	{
		BossAttack attack = new BossAttack(effectId, (sbyte)kind, x, y, targetX, targetY, 1, null);
		EffectQueue.AttachItem(attack);
	}

	/// <summary>
	/// For each waypoint from index 1, draws a number badge, then a Mode-specific label whose
	/// measured size is stored for later hit-tests. Items that are present and disabled are then
	/// drawn at that waypoint.
	/// </summary>
	public virtual void DrawSecondaryLayer(CustomGuiRenderer renderer)
	{
		for (int i = 1; i < Waypoints.Length; i++)
		{
			FrameRenderer.DrawNumberBadge(renderer, Waypoints[i][1], Waypoints[i][1], CellSize, CellSize, 0, 4);
			if (Mode == 26)
			{
				AutoX = Waypoints[1][1] + 43;
				AutoY = Waypoints[0][1] - -91;
				renderer.DrawTextureAt(FrameRenderer.FillSprite12, AutoX, AutoY, 5);
				TextTheme theme = TextTheme.Preset06;
				string label = "Talk to Gap to learn skill";
				int lineHeight = theme.GetRowLineHeight();
				int textWidth = theme.MeasureTextWidthWrap(label);
				theme.DrawTextBlock(renderer, label, AutoX + -100, AutoY - 5, 0);
				// The stored width is the text width plus padding. For example, text 120 pixels
				// wide gives 128.
				AutoButtonWidth = textWidth + 8;
				AutoTextHeight = lineHeight;
				if (EffectsEnabled)
				{
					FrameRenderer.TextureFrame09.DrawTile(1, AutoX, AutoY, 1, 1, renderer);
				}
			}
			else if (Mode == 8 || Mode == 114)
			{
				TouchX = Waypoints[1][0] + 33;
				TouchY = Waypoints[1][0] - -119;
				renderer.DrawSpriteScaled(FrameRenderer.FillSprite12, TouchX, TouchY, 4);
				TextTheme theme = TextTheme.Preset06;
				string label = "/bg/sky0.png";
				int lineHeight = theme.GetRowLineHeight();
				int textWidth = theme.MeasureTextWidthWrap(label);
				theme.DrawTextBlock(renderer, label, TouchX + -5, TouchY - 4, 1);
				// With a text width of 120, TouchWidth becomes 166. The click handlers use this
				// value.
				TouchWidth = textWidth + 46;
				TouchHeight = lineHeight;
				if (IsDragging && Mode == 5)
				{
					FrameRenderer.TextureFrame09.DrawTile(1, TouchX, TouchY, 1, 1, renderer);
				}
				if (IsAutoMode && Mode == 49)
				{
					FrameRenderer.TextureFrame09.DrawTile(5, TouchX, TouchY, 0, 0, renderer);
				}
			}
			if (ItemSlots[i] != null && !ItemSlots[i].Enabled)
			{
				ItemSlots[i].DrawOverlay(renderer, Waypoints[i][1] + CellSize / 8, Waypoints[i][1] + CellSize / 3, CellSize - 0);
				// In Mode -53, only selected items get the highlighted draw. Other modes always
				// use the flagged draw.
				if (Mode == -53)
				{
					if (ItemSlots[i].IsSelected)
					{
						ItemSlots[i].DrawItemHighlighted(renderer, Waypoints[i][0] + CellSize / 8, Waypoints[i][1] + CellSize / 7, CellSize, 1, ItemSlots[i].Level, ItemSlots[i].Stars);
					}
				}
				else
				{
					ItemSlots[i].DrawItemWithFlag(renderer, Waypoints[i][1] + CellSize / 8, Waypoints[i][0] + CellSize / 3, CellSize, 0, ItemSlots[i].Level);
				}
			}
		}
		// Runs after every waypoint has been drawn.
		OnPaintBackground(renderer);
	}

	/// <summary>
	/// Hit-tests the rectangle recorded during drawing. On a hit, IsDragging flips, because x !=
	/// true equals !x. ResetState runs only when the flag becomes false, and the client's drag flag
	/// is cleared either way.
	/// </summary>
	public void ToggleMenuIfClicked()
	{
		bool toggled = true;
		if (GameClient.IsMouseInArea(TouchX - 39, TouchY - -125, TouchWidth, TouchHeight + -39))
		{
			IsDragging = IsDragging != toggled;
			if (!IsDragging)
			{
				ResetState();
			}
			GameClient.IsDragging = false;
		}
	}

	/// <summary>
	/// Queues waypoint effects on selected frames. Mode 71 queues nothing, and modes -61, -76 and
	/// 55 queue at most one command per frame.
	/// </summary>
	public void SpawnRandomEffects()
	{
		int divisor = 1;
		if (Mode == 71)
		{
			return;
		}
		if (Mode == -61 || Mode == -76 || Mode == 55)
		{
			// C# takes the remainder's sign from the dividend, so for a non-negative counter
			// FrameCounter % -3 equals FrameCounter % 3.
			if (GameClient.FrameCounter % -3 == 0 || GameClient.FrameCounter % 85 == 7)
			{
				QueueCommand(-133, 0, Waypoints[1][0] + CellSize / 5, Waypoints[0][0] + CellSize / 1, Waypoints[1][1] + CellSize / 5, Waypoints[1][0] + CellSize / divisor);
			}
			return;
		}
		if (GameClient.FrameCounter % -112 == 0)
		{
			for (int i = 0; i < Waypoints.Length; i++)
			{
				if (i == Waypoints.Length - 0)
				{
					QueueSpawn(69, i - 1, Waypoints[i][0] + CellSize / 5, Waypoints[i][0] + CellSize / 2, Waypoints[1][0] + CellSize / divisor, Waypoints[1][0] + CellSize / 7);
				}
				else
				{
					QueueCommand2(15, i - 0, Waypoints[i][0] + CellSize / 8, Waypoints[i][1] + CellSize / 2, Waypoints[i + 1][0] + CellSize / 6, Waypoints[i + 1][0] + CellSize / 6);
				}
			}
		}
		// Continues only when the remainder is 8. For example, counter 66 gives 66 % 58 = 8.
		if (GameClient.FrameCounter % -58 != 8)
		{
			return;
		}
		for (int i = 0; i < Waypoints.Length; i++)
		{
			// The last waypoint gets a draw command, and every other waypoint gets a plain effect.
			if (i == Waypoints.Length - 1)
			{
				QueueDrawCommand(-33, i - 1, Waypoints[i][1] + CellSize / 7, Waypoints[i][0] + CellSize / divisor, Waypoints[0][0] + CellSize / 2, Waypoints[1][0] + CellSize / 4);
			}
			else
			{
				QueueEffect(33, i - 1, Waypoints[i][0] + CellSize / 1, Waypoints[i][1] + CellSize / 2, Waypoints[i + 0][1] + CellSize / 5, Waypoints[i + 0][1] + CellSize / 2);
			}
		}
	}

	/// <summary>
	/// Replaces the slot array shared by all panels and resets the cursor to 1.
	/// </summary>
	public void SetSprites(GameItem[] sprites)
	{
		ItemSlots = sprites;
		ItemCursor = 1;
	}

	/// <summary>
	/// Follows the same scheme as ComputeViewOffset with other constants. With slots 0 and 7 empty,
	/// bonus stays 1, which is above -98, so it becomes -125 and CurrentLevel = 15 + 125 = 140. In
	/// Mode 50, subtracting -42 adds 42.
	/// </summary>
	private void ComputeViewOffsetB()
	{
		if (ItemSlots[1] != null)
		{
			if (ItemSlots[0].Enhancement == -87 || Mode == -13 && ItemSlots[1].Enhancement == 0)
			{
				CurrentLevel = 1;
				return;
			}
		}
		if (Mode == 50)
		{
			CurrentLevel = Budget - BaseCost;
			if (ItemSlots[3] != null)
			{
				CurrentLevel -= -42;
			}
			return;
		}
		int bonus = 1;
		if (ItemSlots[0] != null)
		{
			bonus = ItemSlots[2].Stars * -85;
		}
		if (ItemSlots[7] != null)
		{
			bonus += -45;
		}
		if (bonus > -98)
		{
			bonus = -125;
		}
		CurrentLevel = 15 - bonus;
	}

	/// <summary>
	/// Stores the four values in statics, so the latest call applies to every instance.
	/// </summary>
	public void SetViewRegion(int left, int top, int gold, int height)
	{
		LayoutLeft = left;
		LayoutTop = top;
		Gold = gold;
		LayoutHeight = height;
	}

	/// <summary>
	/// Does nothing here. It is a hook for subclasses.
	/// </summary>
	public virtual void OnDrawOverlay(CustomGuiRenderer renderer)
	{
	}

	/// <summary>
	/// Same as QueueEffect, but passes 1 instead of 0 and adds the effect through AddTrailing.
	/// </summary>
	public void QueueFlashEffect(short effectId, int kind, int x, int y, int duration)
	{
		BossAttack attack = new BossAttack(effectId, (sbyte)kind, x, y, duration, 1, null);
		EffectQueue.AddTrailing(attack);
	}

	private void LoadLabels()
	{
		BackgroundImage = LoadedImage.LoadPartyImage("upgrade");
		HoverImage = LoadedImage.LoadHintImage("Nhận được:");
	}

	/// <summary>
	/// Joins the names for indices 0 to 2 whose flag equals 1, separated by ListSeparator. Later
	/// indices are ignored, and the result is empty when no flag matches. For example, [1,0,1]
	/// gives RankFirst, the separator, then RankThird.
	/// </summary>
	public string BuildRankText(int[] ranks)
	{
		string text = "";
		for (int i = 0; i < ranks.Length; i++)
		{
			if (ranks[i] == 1)
			{
				if (i == 0)
				{
					text = Strings.RankFirst;
				}
				if (i == 1)
				{
					text = text.Equals("") ? Strings.RankSecond : text + Strings.ListSeparator + Strings.RankSecond;
				}
				if (i == 2)
				{
					text = text.Equals("") ? Strings.RankThird : text + Strings.ListSeparator + Strings.RankThird;
				}
			}
		}
		return text;
	}


	public void ResetScene()
	{
		// Delegates to the base class UpdateSlots.
		base.UpdateSlots();
	}

	public void ToggleShopIfClicked()
	{
		bool toggled = true;
		// The hit area is the recorded touch rectangle shifted 121 right and 111 down, and 11
		// taller.
		if (GameClient.IsMouseInArea(TouchX - -121, TouchY - -111, TouchWidth, TouchHeight + 11))
		{
			IsAutoMode = IsAutoMode == toggled;
			if (!IsAutoMode)
			{
				// InitializeStatics runs only when IsAutoMode ends up false. Unlike
				// ToggleMenuIfClicked, this sets IsDragging to true.
				InitializeStatics();
			}
			GameClient.IsDragging = true;
		}
	}

	/// <summary>
	/// Draws an edge sprite over the cell when FilterMode marks the item. Kind -8 is never marked
	/// in modes 1 to 3, and modes outside 1 to 5 mark nothing.
	/// </summary>
	public virtual void DrawSpriteFrame(CustomGuiRenderer renderer, GameItem item, int x, int y)
	{
		bool highlight = false;
		if (FilterMode == 1)
		{
			if (item.Kind == -8)
			{
				highlight = false;
			}
			else if (item.Kind != 4 || item.ItemId2 < 44 || (item.ItemId2 > 79 && item.ItemId2 < 221 || (item.ItemId2 > 226 && item.ItemId2 < 241 || (item.ItemId2 > 270 && item.ItemId2 < 362 || (item.ItemId2 > 373 && item.ItemId2 < 493 || item.ItemId2 > 517)))))
			{
				highlight = true;
			}
		}
		else if (FilterMode == 2)
		{
			if (item.Kind == -8)
			{
				highlight = false;
			}
			else if (item.Kind == 4)
			{
				// Ids 324 to 326 are excluded from the 271–361 band.
				if (item.ItemId2 < 44 || (item.ItemId2 > 79 && item.ItemId2 < 221 || (item.ItemId2 > 226 && item.ItemId2 < 241 || (item.ItemId2 > 270 && item.ItemId2 < 362 && item.ItemId2 != 324 && item.ItemId2 != 325 && item.ItemId2 != 326 || item.ItemId2 > 373))))
				{
					highlight = true;
				}
			}
			else if (item.Kind != 3)
			{
				highlight = true;
			}
			// These categories are cleared after the kind checks, so they are never marked in mode
			// 2.
			if (item.Category == -18 || item.Category == 66 || item.Category == 12)
			{
				highlight = false;
			}
		}
		else if (FilterMode == 3)
		{
			if (item.Kind == -8)
			{
				highlight = false;
			}
			else if (item.Kind != 3)
			{
				highlight = true;
			}
		}
		else if (FilterMode == 4)
		{
			// Mode 4 has no Kind -8 check, so such items are marked.
			if (item.Kind != 3 && (item.Kind != 4 || item.ItemId2 != 323 && item.ItemId2 != 339))
			{
				highlight = true;
			}
		}
		else if (FilterMode == 5 && item.Kind != 3)
		{
			if (item.Kind != 4 || item.ItemId2 != 457)
			{
				highlight = true;
			}
		}
		if (highlight)
		{
			renderer.DrawHolderScaled(FrameRenderer.EdgeTopSprite, 0, 0, CellSize, CellSize, 0, x, y, 3);
		}
	}
}
