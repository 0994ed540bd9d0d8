/*
 * Draws one frame of the game world and its HUD, and provides helpers that manage the shared
 * static lists that drawing reads: ActorList, EffectList, ActionList, Backgrounds and
 * TileMap.ObjectLayers[3]. Render4 paints back to front, so anything drawn later covers what came
 * before. In the middle of the frame, depth-sorted actors are merged with layer-3 map objects by
 * Y. The other methods build a list of UI members, prune image caches by layer, create or queue
 * effects, reuse ActionList slots, and apply spawn records that create actors or move existing
 * ones.
 */
using System;
using UnityEngine;

public partial class GameScreen : GameState
{
	/// <summary>
	/// Draws in a fixed order. It returns early if the current screen changes after
	/// ProcessListeners, and it skips the backgrounds' top layer when layer 1 is hidden.
	/// </summary>
	public void Render4(CustomGuiRenderer canvas)
	{
		DispatchStatePacket(canvas);
		if (GameClient.SecondaryMenuState != null)
		{
			GameClient.SecondaryMenuState.DrawBackground(canvas);
		}
		// Each background is passed the horizontal scroll origin. Components in slots 0 and 1 go
		// beneath the tiles; slots 2, 4 and 5 are drawn later, and slot 3 is never drawn here.
		for (int i = 0; i < Backgrounds.CountNullSafe(); i++)
		{
			((Boss)Backgrounds.LookupAt(i)).DrawLayer(canvas, GameState.ScrollOrigin.X);
		}
		DrawComponentsAt(canvas, 0);
		DrawComponentsAt(canvas, 1);
		GameClient.Map.DrawTilesAlt(canvas);
		if (IsBossIntro)
		{
			// During a boss intro the tint covers the whole map at 24 pixels per cell, so 40
			// columns give a width of 960. The flash frame is drawn only when there is no intro.
			canvas.DrawHalfTransparentRect(0, 0, GameClient.Map.CellColumns * 24, GameClient.Map.CellRows * 24, FlashColor);
		}
		else if (FlashDuration > 0)
		{
			canvas.DrawFrame(FlashX, FlashY, FlashDuration, FlashIntensity, FlashColor);
		}
		if (GameClient.SecondaryMenuState != null)
		{
			GameClient.SecondaryMenuState.DrawForeground(canvas);
		}
		if (BackgroundHook != null)
		{
			BackgroundHook.DrawShadows2(canvas);
		}
		for (int j = 0; j < BulletList.CountNullSafe(); j++)
		{
			SpriteObject sprite = (SpriteObject)BulletList.LookupAt(j);
			// Only bullets with BoostAge 0 are drawn. The tile index is Loops*3+Phase, so Loops 2
			// and Phase 1 pick tile 7.
			if (sprite.BoostAge == 0)
			{
				FrameRenderer.TextureFrame18.DrawTile(sprite.Loops * 3 + sprite.Phase, sprite.X, sprite.Y, sprite.Size, 3, canvas);
			}
		}
		GameScreen3.DrawBadge(canvas);
		// Team markers appear only on map type 10 and not in low-graphics mode. The icon is loaded
		// on first use and then kept in the static IconSprite.
		if (TileMap.MapType == 10 && !GameClient.IsLowGraphics)
		{
			for (int k = 0; k < ActorList.CountNullSafe(); k++)
			{
				Actor3 actor = (Actor3)ActorList.LookupAt(k);
				if (actor.IsTeammate() && !actor.IsDead)
				{
					if (GameScreen3.IconSprite == null)
					{
						GameScreen3.IconSprite = LoadedImage.LoadImageFromText("/interface/lol11.png");
						GameScreen3.IconSprite.SyncSizeFromPicture8();
					}
					// The icon is drawn twice, half its width left and half its width right of
					// MarkerX, with 0 and 2 as the sixth argument.
					canvas.DrawHolderScaled(GameScreen3.IconSprite, 0, 0, GameScreen3.IconSprite.Width, GameScreen3.IconSprite.Height, 0, actor.MarkerX - GameScreen3.IconSprite.Width / 2, actor.MarkerY, 3);
					canvas.DrawHolderScaled(GameScreen3.IconSprite, 0, 0, GameScreen3.IconSprite.Width, GameScreen3.IconSprite.Height, 2, actor.MarkerX + GameScreen3.IconSprite.Width / 2, actor.MarkerY, 3);
				}
			}
		}
		DrawComponentsAt(canvas, 2);
		// Delay works as a draw stage: EffectList entries with Delay -1 are drawn here, below the
		// actors, Delay 0 after the actors, and Delay 1 after components 4 and 5.
		if (HasPickups)
		{
			for (int l = 0; l < EffectList.CountNullSafe(); l++)
			{
				ActorBase2 effect = (ActorBase2)EffectList.LookupAt(l);
				if (effect != null && (HasPickups || (effect.Target != null && effect.Target.TeamId == Player.TeamId)) && effect.Delay == -1 && !effect.IsVisible && !effect.IsActive)
				{
					effect.DrawEffect(canvas);
				}
			}
			for (int m = 0; m < Effects.CountNullSafe(); m++)
			{
				((SpriteAnimation)Effects.LookupAt(m))?.Draw(canvas);
			}
		}
		// Only ActorList is sorted here. The merge below assumes layer 3 is already ordered, which
		// RemoveFromInventory keeps true when asked to resort.
		TrigLookup.SortRankedAll(ActorList);
		creatureIndex = 0;
		projectileIndex = 0;
		// When one list runs out, its slot keeps the sentinel object, whose PositionY is set to
		// 10000 here.
		placeholderCreature.PositionY = 10000;
		Cannons.PositionY = 10000;
		while (creatureIndex < ActorList.CountNullSafe() || projectileIndex < TileMap.ObjectLayers[3].CountNullSafe())
		{
			// Each index is advanced before its draw call, so a draw that throws into the empty
			// catch still moves the merge forward.
			try
			{
				currentCreature = placeholderCreature;
				CurrentProjectile = Cannons;
				if (creatureIndex < ActorList.CountNullSafe())
				{
					currentCreature = (Actor3)ActorList.LookupAt(creatureIndex);
				}
				if (projectileIndex < TileMap.ObjectLayers[3].CountNullSafe())
				{
					CurrentProjectile = (BoundsProbe)TileMap.ObjectLayers[3].LookupAt(projectileIndex);
				}
				// The actor goes first when its Y+Gravity is above the object's reference line.
				// Example: object Y 96, TileSize 24, actor at 110 gives 110 < 120, so the actor is
				// drawn first. A null object advances both indices.
				if (CurrentProjectile == null || (CurrentProjectile.ChannelKind != 1 && currentCreature.Y + currentCreature.Gravity < CurrentProjectile.Y + TileMap.TileSize) || (CurrentProjectile.ChannelKind == 1 && currentCreature.Y + currentCreature.Gravity < CurrentProjectile.Y))
				{
					creatureIndex++;
					if (CurrentProjectile == null)
					{
						projectileIndex++;
					}
					// An actor that passes neither IsTargetInRange nor IsInteractable is not drawn
					// at all.
					if (IsTargetInRange(currentCreature))
					{
						currentCreature.DrawShadowLayers(canvas);
					}
					else if (IsInteractable(currentCreature))
					{
						if (ShouldAvoidCreature(currentCreature))
						{
							currentCreature.DrawShadowLayers(canvas);
						}
						else if (currentCreature.TeamId != Player.TeamId && currentCreature.ControlType == 0 && !InvisibleMode)
						{
							currentCreature.DrawBodyAlt(canvas);
						}
						else
						{
							currentCreature.DrawBody(canvas);
						}
					}
				}
				else
				{
					projectileIndex++;
					// A layer-3 object is drawn only while the automation background is off and
					// the object passes IsInsideFitShortZeroAlt.
					if (!AutomationController.GetSharedInstance().BackgroundEnabled && CurrentProjectile.IsInsideFitShortZeroAlt())
					{
						CurrentProjectile.OnAttach(canvas);
					}
				}
			}
			catch (Exception)
			{
			}
		}
		if (OverlayHook != null)
		{
			OverlayHook.DrawParticlesOverlay(canvas);
		}
		for (int n = 0; n < TileMap.VecPointChangeName.CountNullSafe(); n++)
		{
			SpriteObject marker = (SpriteObject)TileMap.VecPointChangeName.LookupAt(n);
			// Markers step through six positions: FrameCounter % 6 times the velocity, so frame 14
			// adds 2*VelocityX. The label position comes from the Scale and Rotation fields.
			canvas.DrawHolderScaled(FrameRenderer.CornerTopLeftSprite, 0, 0, 12, 16, TileMap.MarkerColors[marker.Size], marker.X + GameClient.FrameCounter % 6 * marker.VelocityX, marker.Y + GameClient.FrameCounter % 6 * marker.VelocityY, 3);
			FrameRenderer.DrawTextWithShadow(canvas, marker.Label, marker.Scale + GameClient.FrameCounter % 6 * marker.VelocityX, marker.Rotation + GameClient.FrameCounter % 6 * marker.VelocityY, marker.Age);
		}
		if (HasPickups)
		{
			for (int p = 0; p < EffectList.CountNullSafe(); p++)
			{
				ActorBase2 effect2 = (ActorBase2)EffectList.LookupAt(p);
				if (effect2 != null && (HasPickups || (effect2.Target != null && effect2.Target.TeamId == Player.TeamId)) && effect2.Delay == 0 && !effect2.IsVisible && !effect2.IsActive)
				{
					effect2.DrawEffect(canvas);
				}
			}
			for (int q = 0; q < Effects.CountNullSafe(); q++)
			{
				((SpriteAnimation)Effects.LookupAt(q))?.Draw(canvas);
			}
			// ActionList entries have no team test; those with Delay 0 are drawn before those with
			// Delay 1.
			for (int r = 0; r < ActionList.CountNullSafe(); r++)
			{
				ActorBase2 effect3 = (ActorBase2)ActionList.LookupAt(r);
				if (effect3 != null && effect3.Delay == 0 && !effect3.IsVisible && !effect3.IsActive)
				{
					effect3.DrawEffect(canvas);
				}
			}
			for (int s = 0; s < ActionList.CountNullSafe(); s++)
			{
				ActorBase2 effect4 = (ActorBase2)ActionList.LookupAt(s);
				if (effect4 != null && effect4.Delay == 1 && !effect4.IsVisible && !effect4.IsActive)
				{
					effect4.DrawEffect(canvas);
				}
			}
		}
		if (GameClient.ScreenEffect != null)
		{
			GameClient.ScreenEffect.Draw(canvas);
		}
		DrawComponentsAt(canvas, 4);
		DrawComponentsAt(canvas, 5);
		if (HasPickups)
		{
			for (int t = 0; t < EffectList.CountNullSafe(); t++)
			{
				ActorBase2 effect5 = (ActorBase2)EffectList.LookupAt(t);
				if (effect5 != null && (HasPickups || (effect5.Target != null && effect5.Target.TeamId == Player.TeamId)) && effect5.Delay == 1 && !effect5.IsVisible && !effect5.IsActive)
				{
					effect5.DrawEffect(canvas);
				}
			}
		}
		// The boss bar is shown for ControlType 0 or 2, and the title for 0 or 1 unless State is
		// 4. Both need MapState 0 and layer 1 visible.
		if (!IsLayerHidden(1) && ActiveBoss != null && MapState == 0)
		{
			if (ActiveBoss.ControlType == 0 || ActiveBoss.ControlType == 2)
			{
				ActiveBoss.DrawStatusBar(canvas, ActiveBoss.HitPoints, 1);
			}
			if (ActiveBoss.State != 4 && (ActiveBoss.ControlType == 0 || ActiveBoss.ControlType == 1))
			{
				ActiveBoss.DrawTitle(canvas);
			}
		}
		if (!IsLayerHidden(2))
		{
			for (int u = 0; u < ActorList.CountNullSafe(); u++)
			{
				Actor3 actor2 = (Actor3)ActorList.LookupAt(u);
				// While Actor.IsFrozen is set, the player's spot, one Size above its position,
				// gets ProcessLevelTick instead of a chat bubble.
				if (actor2 == Player && Actor.IsFrozen)
				{
					Actor.ProcessLevelTick(canvas, Player.PositionX, Player.PositionY - Player.Size);
				}
				else if (actor2.ChatBubble != null)
				{
					actor2.ChatBubble.Draw(canvas);
				}
			}
		}
		GameScreen3.ProcessListeners(canvas, true);
		// The listeners can switch screens; if they do, no HUD is drawn for this frame.
		if (GameClient.CurrentScreen != this)
		{
			return;
		}
		if (MapState == 0)
		{
			if (TileMap.MapType != 3 && !IsLayerHidden(1))
			{
				GameScreen3.DrawAim(canvas);
			}
			// The HUD pieces below are drawn after the canvas transform is reset.
			GameClient.ResetCanvasTransform(canvas);
			if (GameClient.CurrentScreen == GameClient.MainGameScreen && TileMap.MapType != 3 && !IsLayerHidden(1))
			{
				if (!GameClient.MessageBox.IsVisible && GameClient.OverlayDialog == null && GameClient.PendingDialog == null)
				{
					GameScreen3.DrawSkillSlot(canvas, 0, 0);
					ActionQueueRef.DrawBoard(canvas);
					ActionQueueRef.DrawEntryList2(canvas);
				}
				GameScreen3.DrawNameBanner(canvas);
				GameScreen3.DrawBlinkingLabel(canvas);
				GameScreen3.DrawBanner(canvas);
			}
			if (TileMap.MapType == 3)
			{
				// On map type 3 the progress bar sits 47 pixels in from the right edge at one
				// eighth of the height, with the player name 10 pixels above it.
				GameScreen3.DrawProgressBar(canvas, TileMap.Progress, TileMap.ProgressMax, InputRouter.ViewportWidth - 47, InputRouter.ScaledHeight / 8, LongDelayThreshold, 12, 15);
				TextTheme.TextRenderer.DrawTextBlock(canvas, Actor.PlayerName, InputRouter.ViewportWidth, InputRouter.ScaledHeight / 8 - 10, 2);
			}
			else if (!IsLayerHidden(1))
			{
				if (!IsCompanionMode)
				{
					ActionQueueRef.DrawTargetOverlay(canvas);
					// The attack icon is gray unless colour icons are enabled.
					bool grayAtk = true;
					if (GameClient.UseColorIcons)
					{
						grayAtk = false;
					}
					GameScreen3.DrawRankBadge(canvas, 3, 3 + LevelCounter, grayAtk, TextTheme.IconRenderer);
				}
				else
				{
					GameScreen3.DrawDuelPanels(canvas, Player, Companion);
				}
			}
		}
		else if (GameClient.CurrentScreen == GameClient.MainGameScreen && !GameClient.MessageBox.IsVisible && GameClient.OverlayDialog == null)
		{
			GameClient.ResetCanvasTransform(canvas);
			ActionQueueRef.DrawRows(canvas);
			if (GameClient.IsSpriteMode)
			{
				DrawSprites(canvas);
			}
		}
		GameClient.ResetCanvasTransform(canvas);
		if (!IsLayerHidden(1))
		{
			ActionQueueRef.RenderOverlayAlt(canvas);
		}
		// Sprites or walls are drawn only while no dialog and no message box is open.
		if (GameClient.OverlayDialog == null && GameClient.PendingDialog == null && !GameClient.MessageBox.IsVisible)
		{
			if (GameClient.IsSpriteMode)
			{
				DrawSprites(canvas);
			}
			else
			{
				DrawWalls(canvas);
			}
		}
		GameScreen3.DrawEnemyList(canvas);
		if (GameScreen3.ActiveDrop == null)
		{
			// Status is drawn only when there is no ActiveDrop, half a bar width in from the right
			// edge.
			GameScreen3.DrawStatus(canvas, InputRouter.ViewportWidth - GameScreen3.BarMaxWidth / 2, LevelCounter, false, GameScreen3.HeaderY);
		}
		if (IsLayerHidden(1))
		{
			return;
		}
		for (int v = 0; v < Backgrounds.CountNullSafe(); v++)
		{
			((Boss)Backgrounds.LookupAt(v)).DrawTopLayer(canvas);
		}
	}

	/// <summary>
	/// Resets Player before building the list, then adds members in a fixed order. Score is added
	/// only when more than one object is active, and Popup only when the player has a party.
	/// </summary>
	public ObjectList CreateSnapshot()
	{
		Player.Reset();
		ObjectList snapshot = new ObjectList();
		snapshot.AppendItem(Chat);
		snapshot.QueueItem(Notice);
		snapshot.AttachItem(Slider);
		snapshot.AddItemTail(Checkbox);
		snapshot.QueueItem(Seal);
		snapshot.SuffixItem(Slot54);
		snapshot.SuffixItem(Crest);
		snapshot.AddEntry(Pause);
		snapshot.AddLast(Alert);
		if (Actor.ActiveObjects.TotalCount() > 1)
		{
			snapshot.AddEndNode(Score);
		}
		if (Player.Party != null)
		{
			snapshot.AddEndNode(Popup);
		}
		snapshot.AddLast(Slot11);
		snapshot.AppendValue(Slot13);
		snapshot.SuffixItem(Ranking);
		snapshot.AddLast(ReportOption);
		return snapshot;
	}

	/// <summary>
	/// Layer 0 prunes every cache group, layers 1 to 4 prune only their own group, and any other
	/// value only releases memory. Layers 1 and 3 also set IsVisible on active effects, which
	/// Render4's effect loops skip. Image caches use age 120; the entry cache uses 240.
	/// </summary>
	public static void SetLayerState(int layer, bool enabled)
	{
		bool animated = false;
		if (layer == 0 || layer == 1)
		{
			ImageResources.PruneExpiredQuestImages(SpriteAnimation.Cache, 120, animated);
			ImageResources.PruneExpiredQuestImages(ImageResources.ItemMapPath, 120, animated);
			ImageResources.PruneExpiredQuestImages(ImageResources.ClanPath, 120, animated);
			ImageResources.PruneExpiredQuestImages(ImageResources.ClanBigPath, 120, animated);
			for (int i = 0; i < EffectList.CountNullSafe(); i++)
			{
				ActorBase2 effect = (ActorBase2)EffectList.LookupAt(i);
				if (effect.IsActive)
				{
					effect.IsVisible = true;
				}
			}
		}
		if (layer == 0 || layer == 2)
		{
			ImageResources.PruneExpiredQuestImages(ImageResources.PotionPath, 120, animated);
			ImageResources.PruneExpiredQuestImages(ImageResources.MonsterPath, 120, animated);
			StaticDataTables.PruneExpiredEntries21(StaticDataTables.EntryCache, 240);
			ImageResources.PruneExpiredQuestImages(ImageResources.DialogPath, 120, animated);
		}
		if (layer == 0 || layer == 3)
		{
			ImageResources.PruneExpiredQuestImages(ImageResources.NpcPath, 120, animated);
			ImageResources.PruneExpiredQuestImages(ImageResources.CharPartSmallPath, 120, animated);
			ImageResources.PruneExpiredQuestImages(ImageResources.ItemsPath, 120, animated);
			ImageResources.PruneExpiredQuestImages(ImageResources.MaterialPath, 120, animated);
			for (int j = 0; j < ActionList.CountNullSafe(); j++)
			{
				ActorBase2 action = (ActorBase2)ActionList.LookupAt(j);
				if (action.IsActive)
				{
					action.IsVisible = true;
				}
			}
		}
		if (layer == 0 || layer == 4)
		{
			ImageResources.PruneExpiredQuestImages(ImageResources.EffectPath, 120, animated);
			ImageResources.PruneExpiredQuestImages(ImageResources.CombinedImagePath, 120, animated);
			ImageResources.PruneExpiredQuestImages(ImageResources.DefaultPath, 120, animated);
			ImageResources.PruneExpiredQuestImages(ImageResources.FashionItemPath, 120, animated);
		}
		RuntimeUtils.ReleaseMemory();
	}

	/// <summary>
	/// The owner and life span are set before the effect is added to the target.
	/// </summary>
	public static void AttachStatusEffect(Actor3 target, short effectId, short duration)
	{
		SkillEffect skillEffect = new SkillEffect(effectId);
		skillEffect.Owner = target;
		skillEffect.ResetLifeSpan(duration);
		target.AddEffect(skillEffect);
	}

	/// <summary>
	/// Creates an effect without queuing it. kind is narrowed to sbyte, so 200 becomes -56.
	/// </summary>
	public static ActorBase2 CreateEffect(short effectId, int kind, int x, int y, sbyte speed, Actor3 owner)
	{
		return new BossAttack(effectId, (sbyte)kind, x, y, speed, owner);
	}

	public override void ApplyCrouchPose()
	{
		GameClient.PoseGroup = 2;
		GameClient.PoseFrame = 2;
	}

	/// <summary>
	/// Queues only for the player's own effects, or when IsDifficultyValid allows others.
	/// </summary>
	public static void QueueSpawnEffect(short effectId, int kind, int x, int y, int delay, sbyte speed, Actor3 owner)
	{
		if (owner == Player || IsDifficultyValid())
		{
			BossAttack obj = new BossAttack(effectId, (sbyte)kind, x, y, delay, speed, owner);
			EventBundle.AppendItem(obj);
		}
	}

	/// <summary>
	/// Reuses the first empty ActionList slot. When there is none, FindFirstEmptySlot returns the
	/// node count and the text is appended, so with 5 full nodes it returns 5.
	/// </summary>
	public static void AddFloatingText(string text, int x, int y, sbyte color)
	{
		TimedEffect obj = new TimedEffect(text, x, y, color);
		int slot = FindFirstEmptySlot(ActionList);
		if (slot == ActionList.CountNodes())
		{
			ActionList.AddEntry(obj);
		}
		else
		{
			ActionList.SubstituteAt(obj, slot);
		}
	}

	/// <summary>
	/// The resort flag lets a caller add several wakes and sort layer 3 once; Render4's merge
	/// relies on that order.
	/// </summary>
	public static void RemoveFromInventory(BoatWakeEffect wake, bool resort)
	{
		Boats.PushBack(wake);
		TileMap.ObjectLayers[3].PushItem(wake);
		if (resort)
		{
			TrigLookup.SortRankedAll(TileMap.ObjectLayers[3]);
		}
	}

	public static void ReactivateMatchingEntries(short itemId, sbyte category)
	{
		// Starts at index 1, so the entry at index 0 is never changed.
		for (int i = 1; i < Coins.CountItems(); i++)
		{
			ItemRecord entry = (ItemRecord)Coins.SelectAt(i);
			if (itemId == entry.ItemId && entry.Category == category)
			{
				entry.IsEquipped = false;
			}
		}
	}

	public static void RegisterActor(Actor3 actor)
	{
		ActorList.PushBack(actor);
	}

	/// <summary>
	/// Amount and Quantity serve as the x and y position. An unknown ID creates a monster for
	/// category 1, or a ship for 0 or 2 with Mode randomly 2 or 0, and other categories are
	/// ignored. A known actor within Tolerance of the new point is left alone.
	/// </summary>
	private void ApplySpawnRecord(ItemRecord record)
	{
		Actor3 actor = Actor3.Find(record.ItemId, record.Category);
		if (actor == null)
		{
			if (record.Category == 1)
			{
				Monster monster = new Monster(record.ItemId, record.Amount, record.Quantity);
				RegisterActor(monster);
				GameActionSender.GetInstance().SendShortE(record.ItemId);
				monster.LastUpdateTime = GameClient.LastServerTime;
			}
			else if (record.Category == 0 || record.Category == 2)
			{
				RemoteShip ship = new RemoteShip(record.ItemId, record.Category, "", record.Amount, record.Quantity)
				{
					Mode = (sbyte)((TrigLookup.RandomWithSign(2) != 0) ? 2 : 0)
				};
				RegisterActor(ship);
				GameActionSender.GetInstance().SendShortI(record.ItemId);
				ship.LastUpdateTime = GameClient.LastServerTime;
			}
		}
		else
		{
			if (Actor3.Distance(actor.ClipLeft, actor.ClipTop, record.Amount, record.Quantity) < actor.Tolerance)
			{
				return;
			}
			// The player is moved at once; other actors get a target only when they are not in
			// State 2 or 4 and have no MoveTarget.
			if (actor == Player)
			{
				actor.ClipLeft = record.Amount;
				actor.ClipTop = record.Quantity;
				actor.PositionChanged = true;
			}
			else if (actor.State != 2 && actor.State != 4 && actor.MoveTarget == null)
			{
				if (actor.MoveDelay < 0)
				{
					// A negative delay becomes 1 to 10 from the frame counter, so frame 37 gives
					// 8.
					actor.MoveDelay = GameClient.FrameCounter % 10 + 1;
				}
				actor.TargetX = record.Amount;
				actor.TargetY = record.Quantity;
			}
		}
	}

	/// <summary>
	/// Same as CreateEffect, but it passes a delay and still does not queue the effect.
	/// </summary>
	public static ActorBase2 CreateDelayedEffect(short effectId, int kind, int x, int y, int delay, sbyte speed, Actor3 owner)
	{
		return new BossAttack(effectId, (sbyte)kind, x, y, delay, speed, owner);
	}
}
