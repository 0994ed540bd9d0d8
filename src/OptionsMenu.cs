/*
 * Builds a popup menu for one inventory slot. The constructor chooses at most one action button
 * from the layout kind and the slot's Tier and Group, always appends Back, arranges the buttons
 * along the bottom edge and computes the icon's vertical position. HandleInput moves focus with
 * direction keys 0 and 2 and engages the focused button on key 5. OnItemChanged maps the buttons'
 * action codes to outgoing messages keyed by the slot's MessageId. Render2 draws any nextState
 * first, then the frame, the buttons and the item details on top.
 */
using UnityEngine;

public class OptionsMenu : FlowLayout
{
	private ItemSlot slot;

	public static OptionsMenu Instance;

	private Unit backButton;

	private Unit useButton;

	private Unit equipButton;

	private Unit unequipButton;

	private Unit discardButton;

	private int focusIndex;

	private int iconY;

	private ObjectList items = new ObjectList();

	public OptionsMenu(sbyte layoutKind, ItemSlot slot) : base(layoutKind)
	{
		this.slot = slot;
		this.AreaWidth = FrameRenderer.MenuWidth;
		this.AreaHeight = FrameRenderer.MenuHeight;
		this.OriginX = InputRouter.ViewportWidth - this.AreaWidth / 2;
		this.OriginY = InputRouter.ViewportHeight - this.AreaHeight / 2;
		this.focusIndex = 0;
		// Action codes are -1 Back, 0 Use, 1 Equip, 2 Unequip and 3 Discard, matching the cases in
		// OnItemChanged.
		this.backButton = new Unit(Strings.Back, -1, this);
		this.useButton = new Unit(Strings.Use, 0, this);
		this.equipButton = new Unit(Strings.Equip, 1, this);
		this.unequipButton = new Unit(Strings.Unequip, 2, this);
		this.discardButton = new Unit(Strings.Discard, 3, this);
		// Emptied first so the list holds only the buttons added below.
		this.items.DropAll();
		// The branches are exclusive, so at most one action precedes Back. Kind 5 with Tier 0 gets
		// Equip even when Group is 1, so Discard shows only for kind 5 with Tier not 0 and Group
		// 1.
		if (layoutKind == 1)
		{
			this.items.PushBack(this.useButton);
		}
		else if ((layoutKind == 5 || layoutKind == 4) && slot.Tier == 0)
		{
			this.items.PushBack(this.equipButton);
		}
		else if (layoutKind == 4 && slot.Tier == 1)
		{
			this.items.PushBack(this.unequipButton);
		}
		else if (layoutKind == 5 && slot.Group == 1)
		{
			this.items.PushBack(this.discardButton);
		}
		// Back is always last: with one action it sits at index 1, otherwise at index 0.
		this.items.PushBack(this.backButton);
		this.ArrangeItemsBottomEdge(this.items);
		this.PlaceIcon();
	}

	public override void Initialize()
	{
		// nextState is initialized before this menu's own base initialization.
		if (this.nextState != null)
		{
			this.nextState.Initialize();
		}
		base.Initialize();
	}

	public override void OnItemChanged(int action, int index)
	{
		switch (action)
		{
		case -1:
			ItemListWindow.Current.EnterIdleFromState(GameClient.CurrentScreen);
			return;
		case 0:
			// The cast to short truncates MessageId values above 32767.
			GameActionSender.GetInstance().SendSbyteShortO(2, (short)this.slot.MessageId);
			GameClient.CurrentScreen.StartIdle();
			return;
		case 1:
			// Equip and Unequip send the current LayoutKind, the slot id and their action code.
			GameActionSender.GetInstance().SendSbyteTriple(this.LayoutKind, (short)this.slot.MessageId, 1);
			GameClient.CurrentScreen.StartIdle();
			return;
		case 2:
			GameActionSender.GetInstance().SendSbyteTriple(this.LayoutKind, (short)this.slot.MessageId, 2);
			GameClient.CurrentScreen.StartIdle();
			return;
		case 3:
			// Discard always sends kind 5 whatever LayoutKind is, and unlike the other actions
			// does not call StartIdle.
			GameActionSender.GetInstance().SendSbyteTriple(5, (short)this.slot.MessageId, 3);
			return;
		default:
			return;
		}
	}

	private void DrawFrame(CustomGuiRenderer renderer, int x, int y)
	{
		if (GameClient.IsLowGraphics)
		{
			renderer.DrawSpriteScaled(FrameRenderer.AccentSprite02, x, y, 0);
			return;
		}
		this.DrawTiledBorder(renderer, x, y, this.AreaWidth, this.AreaHeight);
		// Offsets are added here and removed at the end, so the drawing in between is relative to
		// the frame origin; dropping either call shifts later drawing.
		renderer.AddOffsetToggle(x, y);
		// Heights are fractions of AreaHeight, multiplied before dividing: with AreaHeight 310,
		// 4/31 gives 40 and 7/31 gives 70.
		renderer.DrawSpriteScaled(FrameRenderer.AccentSprite01, this.AreaWidth / 2, this.AreaHeight * 4 / 31, CustomGuiRenderer.AlignHCenter | CustomGuiRenderer.AlignVCenter);
		renderer.SetColorFromInt(13019772);
		renderer.DrawRect(15, this.AreaHeight * 7 / 31, this.AreaWidth - 30, 52);
		renderer.DrawRect(15, 100, this.AreaWidth - 32, 16);
		renderer.SetColorFromInt(10781286);
		renderer.DrawRect(16, this.AreaHeight * 7 / 31 + 1, this.AreaWidth - 30, 50);
		renderer.DrawRect(16, 101, this.AreaWidth - 32, 14);
		renderer.DrawSpriteScaled(FrameRenderer.PanelSprites[13], this.AreaWidth / 2, 94, 3);
		renderer.DrawSpriteScaled(FrameRenderer.PanelSprites[14], 23, 130, 3);
		renderer.DrawSpriteScaled(FrameRenderer.PanelSprites[16], 7, 93, 0);
		renderer.DrawHolderScaled(FrameRenderer.PanelSprites[16], 0, 0, 6, 46, 2, this.AreaWidth - 13, 93f, 0);
		renderer.DrawSpriteScaled(FrameRenderer.PanelSprites[15], 102, 145, 3);
		renderer.DrawSpriteScaled(FrameRenderer.PanelSprites[17], 48, 144, 3);
		renderer.AddOffsetToggle(-x, -y);
	}

	private void DrawItemInfo(CustomGuiRenderer renderer, int x, int y, int width, int height)
	{
		if (this.slot != null && this.slot.Layout != null)
		{
			renderer.AddOffsetToggle(x, y);
			this.slot.Layout.DrawIcon(renderer, width / 2, this.iconY, 1, false);
			FrameRenderer.DrawSurround(renderer, this.slot.Layout.Name, width / 2, 103, 2, 0, 8);
			NumberPainter.DrawBaseTenSeries(renderer, this.slot.Layout.Amount, width / 2 + 4, 128);
			renderer.AddOffsetToggle(-x, -y);
		}
	}

	private void PlaceIcon()
	{
		// A zero height is treated as not yet loaded, so the image is loaded first to make
		// ImageHeight usable below.
		if (this.slot.Layout.ImageHeight == 0)
		{
			this.slot.Layout.LoadImage();
		}
		// Centres the icon in the band from 7/31 to 3/5 of the height. With AreaHeight 310 and an
		// image 40 tall: 70 + (186 - 70) / 2 + 20 - 7 = 141.
		this.iconY = this.AreaHeight * 7 / 31 + (this.AreaHeight * 3 / 5 - this.AreaHeight * 7 / 31) / 2 + this.slot.Layout.ImageHeight / 2 - 7;
		if (this.slot.Layout.ImageHeight > 52)
		{
			this.iconY -= 3;
		}
	}

	public override void UpdateSlots()
	{
		base.UpdateSlots();
		if (this.items != null)
		{
			for (int i = 0; i < this.items.CountNullSafe(); i++)
			{
				((Unit)this.items.LookupAt(i)).UpdateSlots();
			}
		}
	}

	public override void HandleInput()
	{
		if (this.items != null)
		{
			int num = this.items.CountNullSafe();
			// Focus moves only with full features and a non-empty list, and hover flags are
			// rewritten only when focus actually changes.
			if (GameClient.CanUseFullFeatures() && num > 0)
			{
				int num2 = this.focusIndex;
				if (GameClient.CheckDirectionKey(0))
				{
					this.focusIndex--;
					GameClient.ClearKeyGroupAlt(0);
				}
				else if (GameClient.CheckDirectionKey(2))
				{
					this.focusIndex++;
					GameClient.ClearKeyGroupAlt(2);
				}
				// Keeps focusIndex within 0 to num - 1 after a step past either end.
				this.focusIndex = FrameRenderer.ClampOrWrap2(this.focusIndex, num - 1, false);
				if (num2 != this.focusIndex && GameClient.CanUseFullFeatures())
				{
					for (int i = 0; i < num; i++)
					{
						Unit unit = (Unit)this.items.LookupAt(i);
						if (i == this.focusIndex)
						{
							unit.IsHovered = true;
						}
						else
						{
							unit.IsHovered = false;
						}
					}
				}
			}
		}
		// Key 5 is read whether or not full features are on, and it is cleared before engaging the
		// button.
		if (GameClient.KeyDownBuffer[5])
		{
			GameClient.ClearKeyDown(5);
			if (this.items != null && this.focusIndex < this.items.CountNullSafe())
			{
				((Unit)this.items.LookupAt(this.focusIndex)).Engage();
			}
		}
		this.HandleMenuInput2();
	}

	public override void Render2(CustomGuiRenderer renderer)
	{
		// nextState is drawn first so this menu appears over it, and the canvas transform is reset
		// before the frame is drawn.
		if (this.nextState != null)
		{
			this.nextState.Render2(renderer);
		}
		GameClient.ResetCanvasTransform(renderer);
		this.DrawFrame(renderer, this.OriginX, this.OriginY);
		if (this.items != null)
		{
			for (int i = 0; i < this.items.CountNullSafe(); i++)
			{
				Unit unit = (Unit)this.items.LookupAt(i);
				unit.Render2(renderer, unit.X, unit.Y);
			}
		}
		this.DrawItemInfo(renderer, this.OriginX, this.OriginY, this.AreaWidth, this.AreaHeight);
	}
}
