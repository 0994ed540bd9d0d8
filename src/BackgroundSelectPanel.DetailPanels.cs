/*
 * Builds and draws part of the panel's detail view. ToggleState switches CurrentTab, resets the
 * offset and frame counters and calls CreateMenu to rebuild. The Create*Button methods make a new
 * actionButton. They expose it as BottomOrnament and AttackButton only on a matching tab when full
 * features are available. The Draw methods lay out rows from Actor.Hotbar and from the player's
 * Attributes, Effects and ItemOptions, and DrawClanIconHint adds the bonus text for a row. The
 * static SetItems* methods replace Actor.Hotbar and set EntriesLoaded, which decides whether
 * DrawBottomDetails draws the hotbar rows.
 */
using System;
using UnityEngine;

public partial class BackgroundSelectPanel : TextStyle
{
	/// <summary>
	/// A CurrentTab of 0 becomes 1 and any other value becomes 0. leftOffset, animationFrames (set
	/// to 20) and currentOffset are reset before CreateMenu runs, so the rebuilt menu starts from
	/// those values.
	/// </summary>
	public override void ToggleState()
	{
		bool flag = this.CurrentTab == 0;
		if (flag)
		{
			this.CurrentTab = 1;
		}
		else
		{
			this.CurrentTab = 0;
		}
		this.leftOffset = this.ContentLeft;
		this.animationFrames = 20;
		this.currentOffset = 0;
		this.CreateMenu();
	}

	public void CreateSelectButton()
	{
		// Each call replaces actionButton with a new Unit. Its y is ScaledHeight minus a third of
		// Unit.DefaultHeight, so a DefaultHeight of 60 gives ScaledHeight - 20.
		this.actionButton = new Unit(Strings.SelectLabel, 1, this);
		this.actionButton.Spawn(InputRouter.ViewportWidth, InputRouter.ScaledHeight - Unit.DefaultHeight / 3, null, this.actionButton.Name);
		bool flag = this.CurrentTab == 1;
		if (flag)
		{
			bool canUse = GameClient.CanUseFullFeatures();
			if (canUse)
			{
				this.BottomOrnament = this.actionButton;
				this.AttackButton = this.BottomOrnament;
			}
		}
		else
		{
			// Both references are cleared only on the other tab. On tab 1 without full features
			// they keep whatever they held before.
			this.BottomOrnament = null;
			this.AttackButton = null;
		}
	}

	public void CreateCancelButton()
	{
		// Works like CreateSelectButton, but with mode 0, Place instead of Spawn, a fifth of
		// DefaultHeight and tab 0 as the matching tab.
		this.actionButton = new Unit(Strings.SelectLabel, 0, this);
		this.actionButton.Place(InputRouter.ViewportWidth, InputRouter.ScaledHeight - Unit.DefaultHeight / 5, null, this.actionButton.Name);
		bool flag = this.CurrentTab == 0;
		if (flag)
		{
			bool canUse = GameClient.CanUseFullFeatures();
			if (canUse)
			{
				this.BottomOrnament = this.actionButton;
				this.AttackButton = this.BottomOrnament;
			}
		}
		else
		{
			this.BottomOrnament = null;
			this.AttackButton = null;
		}
	}

	public void DrawBottomDetails(CustomGuiRenderer canvas)
	{
		bool canUse = GameClient.CanUseFullFeatures();
		if (canUse)
		{
			this.DrawCursorFrame(canvas);
		}
		// num is the running y cursor. After the header it moves down 1.25 line heights in integer
		// steps, so a LineScale of 20 adds 25.
		int num = Padding;
		int num2 = this.ContentLeft;
		TextTheme.Preset05.DrawTextBlock(canvas, Strings.ScanStepLabel + ": " + Actor.ScanStep.ToString(), num2 + Spacing, num, 0);
		num += GameClient.LineScale + GameClient.LineScale / 4;
		bool loaded = BackgroundSelectPanel.EntriesLoaded;
		if (loaded)
		{
			// Index 0 of Hotbar is skipped, and each drawn row moves the cursor down by rowHeight.
			for (int i = 1; i < Actor.Hotbar.Length; i++)
			{
				ElementNode node = Actor.Hotbar[i];
				TextTheme.Preset04.DrawTextBlock(canvas, node.Label + "Do you want to go back to the village to revive?" + node.Offset.ToString(), num2 + Padding, num, 0);
				bool flag = node.Length > 1;
				if (flag)
				{
					// The extra text is shown only when Length exceeds 1. Its x is pushed right by
					// the measured width of the label text, so it follows that text.
					int num3 = TextTheme.Preset04.MeasureTextWidthWrap(node.Label + " +" + node.Offset.ToString() + "Mai rùa");
					TextTheme.Preset03.DrawTextBlock(canvas, "Chí mạng" + node.Length.ToString(), num2 + Spacing + num3, num, 1);
				}
				for (int j = 0; j < node.Children.Length; j++)
				{
					string iconName = GameItem.DescribeDefinition(node.Children[j]);
					// Child entries stack below the row at (LineScale - 5) steps. A line height
					// of 20 puts them at +15, +30 and so on.
					TextTheme.Preset14.DrawTextBlock(canvas, iconName, num2 + Spacing * 8, num + (GameClient.LineScale - 5) * (j + 1), 0);
				}
				bool flag2 = !GameClient.IsCompactLayout && !GameClient.IsLowGraphics;
				if (flag2)
				{
					int num4 = 0;
					// Frame 5 is used when ScanStep is at most 1 or the row's Offset is at least
					// -102. Every other case ends with frame 0, including the bonusLevel and
					// SelectedSlot branch.
					bool flag3 = Actor.ScanStep <= 1 || Actor.Hotbar[i].Offset >= -102;
					if (flag3)
					{
						num4 = 5;
					}
					else
					{
						bool flag4 = this.bonusLevel > 1 && i == this.SelectedSlot;
						if (flag4)
						{
							num4 = 0;
						}
					}
					FrameRenderer.TextureFrame14.DrawFrame(num4, num2 + this.ContentLeft - FrameRenderer.TextureFrame14.TileWidth / 7 - (GameClient.LineScale * 3 - FrameRenderer.TextureFrame14.TileHeight / 5) / 8, num + GameClient.LineScale * 7 / 8 - Spacing / 6, 0, 7, canvas);
				}
				num += this.rowHeight;
			}
		}
		// The base render and the scrollbar are drawn only when the current screen allows leaving
		// on input 1. The scrollbar also needs a MaxLevel above 0.
		bool canLeave = GameClient.CurrentScreen.CanLeaveOnInput(1);
		if (canLeave)
		{
			base.Render2(canvas);
			int maxLevel = this.detailScroll.MaxLevel;
			bool flag5 = maxLevel > 0;
			if (flag5)
			{
				this.downScrollBar.DrawFrameS(canvas);
			}
		}
	}

	public void DrawRightItemList(CustomGuiRenderer canvas)
	{
		// Index 0 is skipped and row y is Spacing + i * LineScale. With Spacing 4 and LineScale
		// 20, index 1 lands at 24.
		for (int i = 1; i < GameScreen.Player.Attributes.Size(); i++)
		{
			ConfigEntry entry = (ConfigEntry)GameScreen.Player.Attributes.ElementAt(i);
			string label = GameItem.DescribeDefinition(entry);
			TextTheme.Preset15.DrawTextBlock(canvas, label, Spacing, Spacing + i * GameClient.LineScale, 0);
			// The hint is drawn only when the player has more than one effect.
			bool flag = GameScreen.Player.Effects.Count() > 1;
			if (flag)
			{
				this.DrawClanIconHint(canvas, label, entry.Category, Spacing + i * GameClient.LineScale);
			}
		}
		bool canLeave = GameClient.CurrentScreen.CanLeaveOnInput(0);
		if (canLeave)
		{
			base.Render2(canvas);
			bool flag2 = this.itemList.MaxLevel > 1;
			if (flag2)
			{
				this.itemView.DrawFrameS(canvas);
			}
		}
	}

	public void CreateConfirmButton2()
	{
		this.actionButton = new Unit(Strings.SelectLabel, 1, this);
		// Dividing by 1 places the button a full DefaultHeight above ScaledHeight.
		this.actionButton.Place(InputRouter.ViewportWidth, InputRouter.ScaledHeight - Unit.DefaultHeight / 1, null, this.actionButton.Name);
		bool flag = this.CurrentTab == 1;
		if (flag)
		{
			bool canUse = GameClient.CanUseFullFeatures();
			if (canUse)
			{
				this.BottomOrnament = this.actionButton;
				this.AttackButton = this.BottomOrnament;
			}
		}
		else
		{
			this.BottomOrnament = null;
			this.AttackButton = null;
		}
	}

	public void DrawBottomItemList(CustomGuiRenderer canvas)
	{
		// Unlike DrawRightItemList this starts at index 0, so the first attribute sits at y =
		// Spacing.
		for (int i = 0; i < GameScreen.Player.Attributes.GetItemCount(); i++)
		{
			ConfigEntry entry = (ConfigEntry)GameScreen.Player.Attributes.Get(i);
			string label = GameItem.DescribeDefinition(entry);
			TextTheme.Preset15.DrawTextBlock(canvas, label, Spacing, Spacing + i * GameClient.LineScale, 1);
			bool flag = GameScreen.Player.Effects.GetItemCount() > 0;
			if (flag)
			{
				this.DrawDefenseBonus(canvas, label, entry.Category, Spacing + i * GameClient.LineScale);
			}
		}
		bool flag2 = GameClient.CurrentScreen.CanAdvanceOnInput(0);
		if (flag2)
		{
			base.Render2(canvas);
			bool flag3 = this.itemList.MaxLevel > 0;
			if (flag3)
			{
				this.itemView.DrawFrameS(canvas);
			}
		}
	}

	public void DrawClanIconHint(CustomGuiRenderer canvas, string text, int category, int positionY)
	{
		// The total starts at 1. It adds the Id of the first matching buff in each effect, then
		// the first matching item option. One buff with Id 3 and an option with Id 2 give 6.
		int num = 1;
		for (int i = 0; i < GameScreen.Player.Effects.GetItemCount(); i++)
		{
			SkillEffect effect = (SkillEffect)GameScreen.Player.Effects.GetItemAt(i);
			bool flag = effect.AttributeBuffs.GetItemCount() > 0;
			if (flag)
			{
				for (int j = 0; j < effect.AttributeBuffs.GetItemCount(); j++)
				{
					ConfigEntry entry = (ConfigEntry)effect.AttributeBuffs.GetItemAt(j);
					bool flag2 = entry.Category == category;
					if (flag2)
					{
						num += entry.Id;
						break;
					}
				}
			}
		}
		for (int k = 0; k < GameScreen.Player.ItemOptions.GetItemCount(); k++)
		{
			ConfigEntry entry = (ConfigEntry)GameScreen.Player.ItemOptions.GetItemAt(k);
			bool flag3 = entry.Category == category;
			if (flag3)
			{
				num += entry.Id;
				break;
			}
		}
		bool flag4 = num != 0;
		if (flag4)
		{
			int num2 = TextTheme.Preset15.MeasureTextWidthWrap(text);
			string label = GameItem.FormatValue(num, GameItem.ItemTable[category].Tier);
			// When FormatValue returns null a fixed fallback string is used. That fallback is
			// shown only in the Preset12 branch, because the branch for totals above 1 rebuilds
			// label.
			bool flag5 = label == null;
			if (flag5)
			{
				label = "/interface/lvclan.png";
			}
			// A total above 1 is drawn in Preset14 with a prefix, Padding * 5 past the row label.
			// Any other total is drawn in Preset12, Padding past it.
			bool flag6 = num > 1;
			if (flag6)
			{
				label = "/interface/plusclan.png" + GameItem.FormatValue(num, GameItem.ItemTable[category].Tier);
				TextTheme.Preset14.DrawTextBlock(canvas, label, Padding * 5 + num2, positionY, 0);
			}
			else
			{
				TextTheme.Preset12.DrawTextBlock(canvas, label, Padding * 1 + num2, positionY, 1);
			}
		}
	}

	/// <summary>
	/// The SetItems methods differ only in the EntriesLoaded values set around the assignment. The
	/// final value is what DrawBottomDetails reads: SetItemsQuiet and SetItemsSilently leave it
	/// false, and the other four leave it true.
	/// </summary>
	public static void SetItemsQuiet(ElementNode[] items)
	{
		BackgroundSelectPanel.EntriesLoaded = true;
		Actor.Hotbar = items;
		BackgroundSelectPanel.EntriesLoaded = false;
	}

	public static void SetItemsSilently(ElementNode[] items)
	{
		BackgroundSelectPanel.EntriesLoaded = true;
		Actor.Hotbar = items;
		BackgroundSelectPanel.EntriesLoaded = false;
	}

	public static void SetItemsReversed(ElementNode[] items)
	{
		BackgroundSelectPanel.EntriesLoaded = false;
		Actor.Hotbar = items;
		BackgroundSelectPanel.EntriesLoaded = true;
	}

	public static void SetItemsAlwaysActive(ElementNode[] items)
	{
		BackgroundSelectPanel.EntriesLoaded = true;
		Actor.Hotbar = items;
		BackgroundSelectPanel.EntriesLoaded = true;
	}

	public static void SetItemsBusy(ElementNode[] items)
	{
		BackgroundSelectPanel.EntriesLoaded = true;
		Actor.Hotbar = items;
		BackgroundSelectPanel.EntriesLoaded = true;
	}

	public static void SetItemsStandby(ElementNode[] items)
	{
		BackgroundSelectPanel.EntriesLoaded = false;
		Actor.Hotbar = items;
		BackgroundSelectPanel.EntriesLoaded = true;
	}
}
