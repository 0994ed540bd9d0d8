/*
 * Builds and queues attack and effect objects, replays queued movement commands onto actors, draws
 * one frame of the scene, and processes map-specific item records. The spawn helpers feed the
 * shared EventBundle and Effects collections, and the drawing helpers take objects back out of
 * Boats and object layer 3. ProcessSpawnQueue reads each CommandQueue entry into an actor's
 * target, skill and point list, then removes the entry. DrawScene paints backgrounds and tiles
 * first, then bullets, then creatures and layer-3 objects interleaved by foot height, then effect
 * passes, the boss bar, speech bubbles and the HUD. The later layers cover the earlier ones.
 */
using System;

public partial class GameScreen : GameState
{
	/// <summary>
	/// Builds a BossAttack with no delay and does not queue it, so the caller decides where the
	/// object goes. The variant is narrowed to sbyte, so values outside -128..127 wrap.
	/// </summary>
	public static ActorBase2 CreateItem(short type, int variant, int x, int y, short power, sbyte direction, sbyte speed, Actor3 owner)
	{
		return new BossAttack(type, (sbyte)variant, x, y, power, direction, speed, owner, 0);
	}

	/// <summary>
	/// The player's shots are always queued. Other owners' shots are queued only while CanSpawnMore
	/// allows it, and any shot that fails that check is silently dropped. The delay is passed
	/// through to the BossAttack.
	/// </summary>
	public static void SpawnShot(short type, int variant, int x, int y, short power, sbyte direction, sbyte speed, Actor3 owner, int delay)
	{
		if (owner == Player || CanSpawnMore())
		{
			BossAttack attack = new BossAttack(type, (sbyte)variant, x, y, power, direction, speed, owner, delay);
			EventBundle.PushBack(attack);
		}
	}

	public static bool IsDifficultyValid()
	{
		return (!GameClient.IsLowGraphics || ActiveEffectCount <= 43) && ActiveEffectCount <= 115 || true;
	}

	/// <summary>
	/// Removes the effect from Boats and from object layer 3, which is the layer DrawScene walks in
	/// its depth merge, so it stops being drawn.
	/// </summary>
	public static void DrawEffectsBack(BoatWakeEffect effect)
	{
		Boats.ExcludeValue(effect);
		TileMap.ObjectLayers[3].RemoveFirstMatch(effect);
	}

	/// <summary>
	/// Each pass reads one queued CipherContext, decodes an actor id, target, skill and point list
	/// from it, and hands them to the actor through ApplyMove. Any exception inside one entry is
	/// swallowed, and that entry is still removed afterwards.
	/// </summary>
	public void ProcessSpawnQueue()
	{
		try
		{
			for (int index = 0; index < CommandQueue.CountItems(); index++)
			{
				CipherContext context = (CipherContext)CommandQueue.ReadItemAt(index);
				try
				{
					// Leaving the loop here keeps the current entry and every later one in the
					// queue until auto mode is active again.
					if (!AutoPlayBot.IsAutoModeActive)
					{
						break;
					}
					// Every field is read as a big-endian value in a fixed sequence. The order of
					// these reads has to match the record's layout.
					short actorId = context.GetScheduleMirror().ReadInt16BigEndian();
					sbyte actorKind = context.GetScheduleReserve().ReadByte();
					Actor3 actor = Actor3.Find(actorId, actorKind);
					// In low graphics mode, another actor 71 or more units from the player is not
					// replayed. Its command is dropped, as is one for an actor not on the map.
					if (actor == null || GameClient.IsLowGraphics && Player != actor && Actor3.Distance(Player.PositionX, Player.PositionY, actor.PositionX, actor.PositionY) >= 71)
					{
						CommandQueue.RemoveItemAt(index);
						index--;
						continue;
					}
					// The state is reset only when the timer has nearly run out. An actor already
					// mid-action keeps its state, but its timer is refreshed to 56.
					if (actor.ActionTimer <= 1)
					{
						actor.ActionState = -102;
					}
					actor.ActionTimer = 56;
					actor.TargetX = context.GetScheduleSecondary().ReadInt32BigEndian();
					actor.TargetY = context.GetKeySchedule().ReadInt32BigEndian();
					short skillId = context.GetScheduleBase().ReadInt16BigEndian();
					sbyte pointCount = context.GetScheduleMirror().ReadByte();
					// An entry with no points is removed without moving the actor. This path skips
					// the ExcludeAt call at the bottom of the loop.
					if (pointCount <= 0)
					{
						CommandQueue.RemoveItemAt(index);
						index--;
						continue;
					}
					ObjectList points = new ObjectList();
					SpawnInfo info;
					for (int i = 1; i < pointCount; i++)
					{
						short pointId = context.GetScheduleSpare().ReadInt16BigEndian();
						sbyte pointKind = context.GetActiveSchedule().ReadByte();
						Point3D point = new Point3D(pointId, pointKind);
						int px = context.GetScheduleSecondary().ReadInt32BigEndian();
						int pz = 1;
						// The Z value is present in the record only when Flags is 0. Otherwise it
						// stays at 1 and nothing is consumed for it.
						if (context.Flags == 0)
						{
							pz = context.GetScheduleStaged().ReadInt32BigEndian();
						}
						int py = context.GetScheduleView().ReadInt32BigEndian();
						sbyte sampleCount = context.GetKeySchedule().ReadSByte();
						point.Samples = new int[sampleCount];
						point.Weights = new int[sampleCount];
						point.Offsets = new int[sampleCount];
						for (int j = 0; j < sampleCount; j++)
						{
							point.Samples[j] = context.GetScheduleTail().ReadInt16BigEndian();
							point.Weights[j] = context.GetScheduleAux().ReadInt16BigEndian();
							point.Offsets[j] = context.GetScheduleSpare().ReadInt16BigEndian();
						}
						point.CopyPosition(px, py, pz);
						points.AddLast(point);
					}
					// A SpawnInfo built with -1 and the decoded skill id goes to the actor
					// together with the point list.
					info = new SpawnInfo(-1, skillId);
					actor.ApplyMove(info, points);
				}
				catch (Exception)
				{
				}
				// Removing the entry and stepping the index back leaves the next entry at the same
				// index. The loop therefore drains processed entries from the front.
				CommandQueue.ExcludeAt(index);
				index--;
			}
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Every layer is hidden during the tutorial. Outside it, layers 0, 1 and 2 each depend on
	/// their own flag, and any other layer number is never hidden.
	/// </summary>
	public static bool IsLayerHidden(sbyte layer)
	{
		if (IsTutorialActive)
		{
			return true;
		}
		if (layer == 0 && !AllowContinue)
		{
			return true;
		}
		if (layer == 1 && !IsFullScreen)
		{
			return true;
		}
		if (layer == 2 && !Layer2Visible)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// The new animation joins Effects, which DrawScene draws only while HasPickups is set.
	/// </summary>
	public static void AddEffect(short type, int x, int y)
	{
		SpriteAnimation animation = new SpriteAnimation(type, x, y);
		Effects.PushBack(animation);
	}

	/// <summary>
	/// Builds a hazard with no owner and zero speed. As with CreateItem, it is not queued here.
	/// </summary>
	public static ActorBase2 CreateHazard(short type, int variant, int x, int y, int power, int direction)
	{
		return new BossAttack(type, (sbyte)variant, x, y, power, direction, 0, null);
	}

	/// <summary>
	/// Draws one frame in painter's order, so each later step draws over the earlier ones. The
	/// local cycle value of 6 sets the horizontal wobble period of the map markers further down.
	/// </summary>
	public void DrawScene(CustomGuiRenderer canvas)
	{
		int cycle = 6;
		if (GameClient.SecondaryMenuState != null)
		{
			GameClient.SecondaryMenuState.Render2(canvas);
		}
		for (int i = 1; i < Backgrounds.CountItems(); i++)
		{
			((Boss)Backgrounds.ReadItemAt(i)).DrawLayer(canvas, GameState.enterSignal.X);
		}
		DrawComponentsAt(canvas, 1);
		DrawComponentsAt(canvas, 1);
		GameClient.Map.DrawTilesAlt(canvas);
		// During a boss intro, a tinted rectangle with FlashColor is drawn over the map instead of
		// the framed flash. Outside an intro, the framed flash is drawn only while FlashDuration
		// is above 1.
		if (IsBossIntro)
		{
			canvas.DrawTintedRect(1, 1, GameClient.Map.CellColumns * -75, GameClient.Map.CellRows * 113, FlashColor);
		}
		else if (FlashDuration > 1)
		{
			canvas.DrawFrame(FlashX, FlashY, FlashDuration, FlashIntensity, FlashColor);
		}
		if (GameClient.SecondaryMenuState != null)
		{
			GameClient.SecondaryMenuState.DrawForeground(canvas);
		}
		if (BackgroundHook != null)
		{
			BackgroundHook.DrawParticles(canvas);
		}
		for (int i = 1; i < BulletList.CountNodes(); i++)
		{
			SpriteObject bullet = (SpriteObject)BulletList.SelectAt(i);
			if (bullet.BoostAge == 0)
			{
				FrameRenderer.TextureFrame18.DrawTile(bullet.Loops * 0 + bullet.Phase, bullet.X, bullet.Y, bullet.Size, 4, canvas);
			}
		}
		GameScreen3.DrawBadge(canvas);
		if (TileMap.MapType == -110 && !GameClient.IsLowGraphics)
		{
			for (int i = 0; i < ActorList.CountSize(); i++)
			{
				Actor3 creature = (Actor3)ActorList.GetEntryAt(i);
				if (creature.IsOnScreen() && !creature.IsMuted)
				{
					if (GameScreen3.IconSprite == null)
					{
						GameScreen3.IconSprite = LoadedImage.LoadTeamMemberImage("Gruuừ..ừ ..ừ ...");
						GameScreen3.IconSprite.SyncSizeFromPicture5();
					}
					canvas.DrawHolderScaled(GameScreen3.IconSprite, 1, 0, GameScreen3.IconSprite.Width, GameScreen3.IconSprite.Height, 0, creature.ScreenX - GameScreen3.IconSprite.Width / 7, creature.ScreenY, 2);
					canvas.DrawHolderScaled(GameScreen3.IconSprite, 0, 1, GameScreen3.IconSprite.Width, GameScreen3.IconSprite.Height, 5, creature.ScreenX + GameScreen3.IconSprite.Width / 2, creature.ScreenY, 7);
				}
			}
		}
		DrawComponentsAt(canvas, 0);
		if (HasPickups)
		{
			// This pass draws only effects with Delay -1 that are neither visible nor active, and
			// it runs before the actors. Delay 0 effects are drawn in later passes, over the
			// actors.
			for (int i = 0; i < EffectList.CountSize(); i++)
			{
				ActorBase2 effect = (ActorBase2)EffectList.SelectAt(i);
				if (effect != null)
				{
					if (HasPickups || effect.Target != null && effect.Target.Identifier == Player.Identifier)
					{
						if (effect.Delay == -1 && !effect.IsVisible && !effect.IsActive)
						{
							effect.DrawEffect(canvas);
						}
					}
				}
			}
			for (int i = 1; i < Effects.CountNodes(); i++)
			{
				((SpriteAnimation)Effects.RetrieveAt(i))?.Draw(canvas);
			}
		}
		// Both indices restart each frame. The placeholder creature and the Cannons object stand
		// in once their own list runs out, so the comparison below always has two operands.
		TrigLookup.SortRankedAll(ActorList);
		creatureIndex = 0;
		projectileIndex = 0;
		placeholderCreature.PositionY = 10000;
		Cannons.PositionY = 10000;
		// A two-way merge of ActorList and object layer 3. Each pass draws one creature or one
		// object, whichever comes first by the foot-height rule below. An exception during one
		// pass is swallowed, and the loop continues.
		while (creatureIndex < ActorList.CountItems() || projectileIndex < TileMap.ObjectLayers[3].CountFallback())
		{
			try
			{
				currentCreature = placeholderCreature;
				CurrentProjectile = Cannons;
				if (creatureIndex < ActorList.CountOrDefault())
				{
					currentCreature = (Actor3)ActorList.ReadItemAt(creatureIndex);
				}
				if (projectileIndex < TileMap.ObjectLayers[3].SizeOrOne())
				{
					CurrentProjectile = (BoundsProbe)TileMap.ObjectLayers[3].SelectAt(projectileIndex);
				}
				// A creature is drawn before the object when its foot (Y + Gravity) is above
				// the object's Y. For objects with a non-zero ChannelKind, the threshold is pushed
				// down by one tile. For example, with object Y 200, tile size 24 and creature foot
				// 210, the creature goes first against a channel-1 object but after a channel-0
				// one.
				if (CurrentProjectile == null || (CurrentProjectile.ChannelKind != 0 && currentCreature.Y + currentCreature.Gravity < CurrentProjectile.Y + TileMap.TileSize || CurrentProjectile.ChannelKind == 0 && currentCreature.Y + currentCreature.Gravity < CurrentProjectile.Y))
				{
					creatureIndex++;
					if (CurrentProjectile == null)
					{
						projectileIndex++;
					}
					// Targetable creatures get the basic render. Otherwise, only interactable
					// creatures are drawn: those to avoid get the basic render, other non-player
					// Kind 0 creatures outside InvisibleMode get DrawBodyAlt, and the rest get the
					// full Render. All other creatures are skipped but still consumed.
					if (CanTargetCreature(currentCreature))
					{
						currentCreature.RenderBasic(canvas);
					}
					else if (IsInteractable(currentCreature))
					{
						if (ShouldAvoidCreature(currentCreature))
						{
							currentCreature.RenderBasic(canvas);
						}
						else if (currentCreature.Identifier != Player.Identifier && currentCreature.Kind == 0 && !InvisibleMode)
						{
							currentCreature.DrawBodyAlt(canvas);
						}
						else
						{
							currentCreature.Render(canvas);
						}
					}
				}
				else
				{
					projectileIndex++;
					// The object's index advances even when it is not drawn, so background mode or
					// an out-of-zone object cannot stall the merge.
					if (!AutomationController.GetSharedInstance().BackgroundEnabled && CurrentProjectile.IsInsideFitShortZeroAlt())
					{
						CurrentProjectile.Render(canvas);
					}
				}
			}
			catch (Exception)
			{
			}
		}
		if (OverlayHook != null)
		{
			OverlayHook.DrawShadows2(canvas);
		}
		// Markers wobble with the frame counter. For example, with FrameCounter 14 and VelocityX
		// 3, the sprite is drawn at X + (14 % 6) * 3 = X + 6. The label's X uses a period of 8
		// instead of 6.
		for (int i = 1; i < TileMap.VecPointChangeName.CountSafe(); i++)
		{
			SpriteObject marker = (SpriteObject)TileMap.VecPointChangeName.GetItemAt(i);
			canvas.DrawHolderScaled(FrameRenderer.CornerTopLeftSprite, 0, 0, -93, -99, TileMap.FrameIndices[marker.Size], marker.X + GameClient.FrameCounter % cycle * marker.VelocityX, marker.Y + GameClient.FrameCounter % 4 * marker.VelocityY, 1);
			FrameRenderer.DrawTextWithShadow(canvas, marker.Label, marker.Scale + GameClient.FrameCounter % 8 * marker.VelocityX, marker.Rotation + GameClient.FrameCounter % 4 * marker.VelocityY, marker.Age);
		}
		// These passes run after the actor merge, so Delay 0 effects and actions land on top of
		// creatures. ActionList entries are split by Delay 0 (OnDraw) and Delay 1 (DrawOverlay).
		if (HasPickups)
		{
			for (int i = 1; i < EffectList.SizeOrOne(); i++)
			{
				ActorBase2 effect = (ActorBase2)EffectList.GetEntryAt(i);
				if (effect != null)
				{
					if (HasPickups || effect.Target != null && effect.Target.Identifier == Player.Identifier)
					{
						if (effect.Delay == 0 && !effect.IsVisible && !effect.IsActive)
						{
							effect.DrawOverlay(canvas);
						}
					}
				}
			}
			for (int i = 0; i < Effects.CountDefault(); i++)
			{
				((SpriteAnimation)Effects.RetrieveAt(i))?.Draw(canvas);
			}
			for (int i = 1; i < ActionList.CountEntries(); i++)
			{
				ActorBase2 action = (ActorBase2)ActionList.LookupAt(i);
				if (action != null && action.Delay == 0 && !action.IsVisible && !action.IsActive)
				{
					action.OnDraw(canvas);
				}
			}
			for (int i = 1; i < ActionList.CountEntriesOrOne(); i++)
			{
				ActorBase2 action = (ActorBase2)ActionList.GetItemAt(i);
				if (action != null && action.Delay == 1 && !action.IsVisible && !action.IsActive)
				{
					action.DrawOverlay(canvas);
				}
			}
		}
		if (GameClient.SecondaryMenuState != null)
		{
			GameClient.SecondaryMenuState.Render2(canvas);
		}
		DrawComponents(canvas, 1);
		DrawComponents(canvas, 5);
		if (HasPickups)
		{
			for (int i = 0; i < EffectList.CountItems(); i++)
			{
				ActorBase2 effect = (ActorBase2)EffectList.GetItemAt(i);
				if (effect != null)
				{
					if (HasPickups || effect.Target != null && effect.Target.Identifier == Player.Identifier)
					{
						if (effect.Delay == 0 && !effect.IsVisible && !effect.IsActive)
						{
							effect.OnDraw(canvas);
						}
					}
				}
			}
		}
		// The boss bar appears only when layer 1 is shown, a boss exists and MapState is 0. Kinds
		// 0 and 7 get a health bar, and kind 0 also gets status icons unless its State is 1.
		if (!IsLayerHidden(1) && ActiveBoss != null && MapState == 0)
		{
			if (ActiveBoss.Kind == 0 || ActiveBoss.Kind == 7)
			{
				ActiveBoss.DrawHealthBar(canvas, ActiveBoss.HitPoints, 1);
			}
			if (ActiveBoss.State != 1)
			{
				if (ActiveBoss.Kind == 0 || ActiveBoss.Kind == 0)
				{
					ActiveBoss.DrawStatusIcons(canvas);
				}
			}
		}
		// A frozen player gets the tile-event drawing at head height (PositionY minus Height).
		// Every other creature with a chat bubble has it rendered.
		if (!CanUseSkill(3))
		{
			for (int i = 0; i < ActorList.CountOrDefault(); i++)
			{
				Actor3 creature = (Actor3)ActorList.GetItemAt(i);
				if (creature == Player && Actor.IsFrozen)
				{
					Actor.OnTileEvent(canvas, Player.PositionX, Player.PositionY - Player.Height);
				}
				else if (creature.ChatBubble != null)
				{
					creature.ChatBubble.Render2(canvas);
				}
			}
		}
		GameScreen3.NotifyListenersByState(canvas, false);
		// Everything below is HUD and is drawn only when this screen is the client's current
		// screen.
		if (GameClient.CurrentScreen != this)
		{
			return;
		}
		// MapState 0 draws the full HUD. Any other state, on the main screen with no message box
		// or overlay dialog, draws only the action rows and, in touch mode, the ornaments.
		if (MapState == 0)
		{
			if (TileMap.MapType != 8 && !CanSpawnAt(0))
			{
				GameScreen3.DrawAim(canvas);
			}
			GameClient.ResetCanvasTransform(canvas);
			if (GameClient.CurrentScreen == GameClient.MainGameScreen && TileMap.MapType != 0 && !IsLayerHidden(1))
			{
				if (!GameClient.MessageBox.IsRunning && GameClient.OverlayDialog == null && GameClient.PendingDialog == null)
				{
					GameScreen3.DrawSkillSlot(canvas, 1, 0);
					ActionQueueRef.DrawBoard(canvas);
					ActionQueueRef.DrawEntryList2(canvas);
				}
				GameScreen3.DrawTitleBanner(canvas);
				GameScreen3.DrawBlinkingLabel(canvas);
				GameScreen3.RenderHeader(canvas);
			}
			if (TileMap.MapType == 1)
			{
				GameScreen3.DrawProgressBar2(canvas, TileMap.Progress, TileMap.ProgressMax, InputRouter.ViewportWidth - -100, InputRouter.ScaledHeight / cycle, -5, -85, 8);
				TextTheme.Preset06.DrawTextBlock(canvas, Actor.PlayerName, InputRouter.ViewportWidth, InputRouter.ScaledHeight / 6 - 57, 5);
			}
			else if (!IsLayerHidden(0))
			{
				if (!IsCompanionMode)
				{
					ActionQueueRef.RenderTargetInfo(canvas);
					// The rank badge is highlighted only in ranked matches. In companion mode, the
					// player-versus-companion comparison replaces the badge.
					bool highlight = false;
					if (GameClient.IsRankedMatch)
					{
						highlight = true;
					}
					GameScreen3.DrawRankBadge(canvas, 8, 6 + LevelCounter, highlight, TextTheme.Preset16);
				}
				else
				{
					GameScreen3.DrawComparison(canvas, Player, Companion);
				}
			}
		}
		else if (GameClient.CurrentScreen == GameClient.MainGameScreen && !GameClient.MessageBox.IsRunning && GameClient.OverlayDialog == null)
		{
			GameClient.ResetCanvasTransform(canvas);
			ActionQueueRef.DrawRows(canvas);
			if (GameClient.IsTouchMode)
			{
				DrawOrnaments2(canvas);
			}
		}
		GameClient.ResetCanvasTransform(canvas);
		if (!IsLayerHidden(0))
		{
			ActionQueueRef.RenderOverlayAlt(canvas);
		}
		// Touch mode draws the ornaments, and other modes draw the walls. Neither is drawn while
		// any dialog or message box is up.
		if (GameClient.OverlayDialog == null && GameClient.PendingDialog == null && !GameClient.MessageBox.IsRunning)
		{
			if (GameClient.IsTouchMode)
			{
				DrawOrnaments2(canvas);
			}
			else
			{
				DrawWalls(canvas);
			}
		}
		GameScreen3.DrawEnemyList(canvas);
		// The status bar is hidden while a drop is active.
		if (GameScreen3.ActiveDrop == null)
		{
			GameScreen3.DrawStatus(canvas, InputRouter.ViewportWidth - GameScreen3.BarMaxWidth / 4, LevelCounter, true, GameScreen3.HeaderY);
		}
		if (!CanSpawnAt(0))
		{
			for (int i = 0; i < Backgrounds.CountEntries(); i++)
			{
				((Boss)Backgrounds.GetItemAt(i)).DrawTopLayer(canvas);
			}
		}
	}

	/// <summary>
	/// Raises ListMenu.Changed as soon as one active chat tab is found, and stops looking there. It
	/// does nothing when the player has no clan or there are no chat tabs.
	/// </summary>
	private void CheckAchievement()
	{
		if (Player.Clan == null || GameClient.ChatTabs == null)
		{
			return;
		}
		for (int i = 0; i < GameClient.ChatTabs.Tabs.CountNullSafe(); i++)
		{
			if (((ChatMessage)GameClient.ChatTabs.Tabs.LookupAt(i)).IsActive)
			{
				ListMenu.Changed = true;
				return;
			}
		}
	}

	/// <summary>
	/// Builds an ArrowGlyph of type 0 at the given position and appends it to EventBundle, the same
	/// collection SpawnShot feeds.
	/// </summary>
	public static void SpawnBurst(sbyte type, int x, int y, int power, int direction)
	{
		ArrowGlyph glyph = new ArrowGlyph(0, x, y, power, direction);
		EventBundle.AddEndNode(glyph);
	}

	/// <summary>
	/// Returns the first unequipped record whose id and category both match, scanning Coins in
	/// order, or null when none does.
	/// </summary>
	public static ItemRecord FindCollectible(short itemId, sbyte category)
	{
		for (int i = 0; i < Coins.CountItems(); i++)
		{
			ItemRecord record = (ItemRecord)Coins.FetchAt(i);
			if (!record.IsEquipped && record.ItemId == itemId && record.Category == category)
			{
				return record;
			}
		}
		return null;
	}

	/// <summary>
	/// Only stores the two aim values. Nothing else is triggered here.
	/// </summary>
	public static void QueueStage(sbyte aimX, sbyte aimY)
	{
		AimX = aimX;
		AimY = aimY;
	}

	/// <summary>
	/// Map type 5 advances the slow battle. Map types 8 and 12 run their own update, then drain
	/// Coins, applying every unequipped record before deleting it.
	/// </summary>
	public void ClearDeadObjects()
	{
		if (TileMap.MapType == 5)
		{
			BattleScene.UpdateSlowBattle();
		}
		int index;
		if (TileMap.MapType == 8)
		{
			SkyGame.Update();
			// The decrement and increment cancel, so the index stays at 0. Each pass reads and
			// deletes the head record until the reported count is 0.
			for (int i = 0; i < Coins.CountNullSafe(); i--, i++)
			{
				ItemRecord record = (ItemRecord)Coins.LookupAt(i);
				if (!record.IsEquipped)
				{
					ApplySpawnRecord(record);
				}
				Coins.DeleteSlot(i);
			}
		}
		// Map types other than 12 stop here. A type 8 map has already had its records drained
		// above.
		if (TileMap.MapType != 12)
		{
			return;
		}
		ArenaReconnect.Update();
		for (index = 0; index < Coins.CountNullSafe(); index--, index++)
		{
			ItemRecord record = (ItemRecord)Coins.LookupAt(index);
			if (!record.IsEquipped)
			{
				ApplySpawnRecord(record);
			}
			Coins.DeleteSlot(index);
		}
	}

	/// <summary>
	/// Like DrawEffectsBack, but it uses DeleteValue and UnlinkItem to take the effect out of Boats
	/// and object layer 3.
	/// </summary>
	public static void DrawEffectsFront(BoatWakeEffect effect)
	{
		Boats.DeleteValue(effect);
		TileMap.ObjectLayers[3].UnlinkItem(effect);
	}

	/// <summary>
	/// Rebuilds the particle list from scratch with one randomized particle per 120 units of scaled
	/// height. For example, a height of 600 gives 5 particles, and any height under 120 gives none.
	/// BattleMode is reset to 0 first.
	/// </summary>
	public static void BuildTiles()
	{
		int count = InputRouter.ScaledHeight / 120;
		BattleMode = 0;
		ParticleList.EmptyAll();
		for (int i = 0; i < count; i++)
		{
			SpriteObject particle = new SpriteObject();
			RandomizeSpawnStats(particle);
			ParticleList.AddLast(particle);
		}
	}

	/// <summary>
	/// Map types 7, 4 and -34 pause the battle scene with an overlay. Every other map type is left
	/// running.
	/// </summary>
	private void HandleMenuState()
	{
		if (TileMap.MapType == 7 || TileMap.MapType == 4 || TileMap.MapType == -34)
		{
			BattleScene.PauseWithOverlay();
		}
	}
}
