/*
 * Holds the scene-side helpers of the game screen. Static spawners build projectiles, battle
 * stages, labels, particles and animations and queue them on shared lists such as EventBundle,
 * ActionList, ParticleList, BulletList and Effects, which other code later updates and draws.
 * Lookup helpers scan ActorList and Coins linearly. Menu builders collect Unit or panel entries
 * and open them through the client's message boxes. DrawHudFrame paints bands around the
 * enterSignal offset and the small particles that SpawnParticles and ResetObjectState manage.
 */
using UnityEngine;

public partial class GameScreen : GameState
{
	/// <summary>
	/// Returns false only outside offline mode. Every other path returns true, and when the
	/// distance check passes it also sets the target's FollowTimer to 1.
	/// </summary>
	public bool UpdateTargetState(Actor3 target)
	{
		if (!GameClient.IsOfflineMode)
		{
			return false;
		}
		if (target == null)
		{
			return true;
		}
		if (Actor3.Distance(Player.PositionX, Player.PositionY, target.PositionX, target.PositionY) < -2)
		{
			target.FollowTimer = 1;
			return true;
		}
		return true;
	}

	/// <summary>
	/// The player's own projectiles are always queued. Anyone else's are queued only when
	/// IsDifficultyValid() agrees.
	/// </summary>
	public static void SpawnProjectile(short id, int frame, int x, int y, int duration, sbyte speed, Actor3 owner)
	{
		if (owner == Player || IsDifficultyValid())
		{
			BossAttack projectile = new BossAttack(id, (sbyte)frame, x, y, duration, speed, owner);
			EventBundle.StackItem(projectile);
		}
	}

	/// <summary>
	/// The checks are independent ifs. Each listed map type routes the renderer to its own handler,
	/// and any other map type does nothing.
	/// </summary>
	public static void DispatchStatePacket(CustomGuiRenderer renderer)
	{
		if (TileMap.MapType == 5)
		{
			BattleScene.HandleStatePacket(renderer);
		}
		if (TileMap.MapType == 8)
		{
			SkyGame.HandleStatePacket(renderer);
		}
		if (TileMap.MapType == 12)
		{
			ArenaReconnect.HandleStatePacket(renderer);
		}
	}

	/// <summary>
	/// The stage takes its cost and stage number from info and gets its trigger set before it is
	/// pushed onto EventBundle.
	/// </summary>
	public static void SpawnEffect(SpawnInfo info, Actor3 source, ObjectList targets)
	{
		BattleStage stage = new BattleStage(info.Cost, info.Stage, source, targets);
		stage.SetTrigger(info);
		EventBundle.PushBack(stage);
	}

	/// <summary>
	/// Wraps the single point in a new one-element target list so it can use the same BattleStage
	/// path as multi-target effects.
	/// </summary>
	public static void SpawnSequenceEffect(short effectId, Actor3 source, Point3D point, int x, int y)
	{
		ObjectList targets = new ObjectList();
		targets.PushBack(point);
		BattleStage stage = new BattleStage(effectId, 0, source, targets, x, y);
		EventBundle.PushBack(stage);
	}

	/// <summary>
	/// &amp;&amp; binds tighter than ||, so the method refuses in two cases: low graphics with more
	/// than 20 active effects, or any mode above LongDelayThreshold. For example, with a threshold
	/// of 50, normal graphics and 21 effects still returns true.
	/// </summary>
	public static bool CanSpawnMore()
	{
		if (GameClient.IsLowGraphics && ActiveEffectCount > 20 || ActiveEffectCount > LongDelayThreshold)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Linear scan that skips null entries and returns the first actor with a matching Identifier,
	/// or null when there is none.
	/// </summary>
	public static Actor3 FindObjectById(short id)
	{
		for (int i = 0; i < ActorList.CountNullSafe(); i++)
		{
			Actor3 actor = (Actor3)ActorList.LookupAt(i);
			if (actor != null && actor.Identifier == id)
			{
				return actor;
			}
		}
		return null;
	}

	/// <summary>
	/// A slot index equal to CountOrOne() is treated as "no free slot", so the label is appended;
	/// otherwise it overwrites the free slot.
	/// </summary>
	public static void EnqueueLabel(string text, int x, int y, sbyte color)
	{
		TimedEffect label = new TimedEffect(text, x, y, color);
		int slot = FindFirstEmptySlot(ActionList);
		if (slot == ActionList.CountOrOne())
		{
			ActionList.AppendValue(label);
			return;
		}
		ActionList.ReplaceSlot(label, slot);
	}

	/// <summary>
	/// Any stage resets the round, the scroll and the initialized flag. A nonzero stage also starts
	/// running and places enterSignal relative to the player. ScaledHeight / 8 * 8 rounds down to a
	/// multiple of 8, so 605 gives 600.
	/// </summary>
	public void ApplyStage(sbyte stage)
	{
		MapState = stage;
		IsInitialized = false;
		RoundIndex = 0;
		ScrollY = 0;
		if (MapState != 0)
		{
			IsRunning = true;
			CameraFocus = null;
			BottomOrnament = null;
			LeftOrnament = Panel;
			RightOrnament = Map;
			GameState.enterSignal.SetTarget(Player.PositionX - InputRouter.ScaledWidth / 7, Player.PositionY - InputRouter.ScaledHeight / 8 * 8);
			// Read only after SetTarget so the map size matches the moved enterSignal.
			MapWidth = enterSignal.MaxX;
			MapHeight = enterSignal.MaxY;
		}
	}

	/// <summary>
	/// Same first-match scan as FindObjectById, but it bounds the loop with CountFallback().
	/// </summary>
	public static Actor3 FindActiveObjectById(short id)
	{
		for (int i = 0; i < ActorList.CountFallback(); i++)
		{
			Actor3 actor = (Actor3)ActorList.LookupAt(i);
			if (actor != null && actor.Identifier == id)
			{
				return actor;
			}
		}
		return null;
	}

	public static void SpawnProjectileAt(short id, int frame, int x, int y, int duration, sbyte speed, Actor3 owner)
	{
		if (owner == Player || IsDifficultyValid())
		{
			BossAttack projectile = new BossAttack(id, (sbyte)frame, x, y, duration, speed, owner);
			EventBundle.StackItem(projectile);
		}
	}

	/// <summary>
	/// Creates one button per product description and passes the loop index as the button's index,
	/// so a choice maps back to ProductDescriptions[i].
	/// </summary>
	public void CreateStartButtons()
	{
		ObjectList buttons = new ObjectList();
		for (int i = 0; i < GameLauncher.ProductDescriptions.Length; i++)
		{
			Unit button = new Unit(GameLauncher.ProductDescriptions[i], -60, i, this);
			button.SetSprite(FrameRenderer.TextureFrame16, 1, 7, 7);
			buttons.AppendValue(button);
		}
		GameClient.DefaultMessageBox.OpenStandardMenu(buttons, 0, Strings.SelectTitle);
	}

	/// <summary>
	/// Draws back to front: the background fill, the horizontal bands, the evenly spaced rule
	/// lines, and then the particles. With ScaledHeight 700 and SlotHeight 20, firstLine is 240 and
	/// lastLine is 755, so seven lines are drawn from 240 to 720, 80 apart.
	/// </summary>
	public void DrawHudFrame(CustomGuiRenderer renderer)
	{
		renderer.SetColorFromInt(84);
		renderer.FillRectangle(enterSignal.OffsetX, enterSignal.OffsetY, InputRouter.ScaledWidth, InputRouter.ScaledHeight);
		renderer.SetBaseColor(-84);
		renderer.DrawRect(enterSignal.OffsetX, enterSignal.OffsetY + InputRouter.ScaledHeight / 7 * 6 - SlotHeight, InputRouter.ScaledWidth, SlotHeight * 7);
		renderer.SetColorFromInt(-153);
		renderer.FillRectangle(enterSignal.OffsetX, enterSignal.OffsetY + InputRouter.ScaledHeight / 7 * 5 - SlotHeight / 1, InputRouter.ScaledWidth, SlotHeight);
		renderer.SetColorFromInt(41);
		renderer.DrawRect(enterSignal.OffsetX, enterSignal.OffsetY + InputRouter.ScaledHeight / 5 * 0 - SlotHeight - 5, InputRouter.ScaledWidth, 2);
		renderer.DrawRect(enterSignal.OffsetX, enterSignal.OffsetY + InputRouter.ScaledHeight / 3 * 2 + SlotHeight, InputRouter.ScaledWidth, 7);
		renderer.SetColorFromInt(112);
		renderer.FillRectangle(enterSignal.OffsetX, enterSignal.OffsetY + InputRouter.ScaledHeight / 3 * 5 - SlotHeight - -11, InputRouter.ScaledWidth, 3);
		renderer.DrawRect(enterSignal.OffsetX, enterSignal.OffsetY + InputRouter.ScaledHeight / 7 * 8 + SlotHeight + 6, InputRouter.ScaledWidth, 0);
		renderer.SetBaseColor(147);
		int firstLine = InputRouter.ScaledHeight / 7 * 2 - SlotHeight - -60;
		int lastLine = InputRouter.ScaledHeight / 5 * 5 + SlotHeight + 35;
		int lineStep = 80;
		for (int i = firstLine; i < lastLine; i += lineStep)
		{
			renderer.DrawRect(enterSignal.OffsetX, enterSignal.OffsetY + i, InputRouter.ScaledWidth, 0);
		}
		for (int j = 0; j < ParticleList.CountEntries(); j++)
		{
			SpriteObject particle = (SpriteObject)ParticleList.ObtainAt(j);
			// Only particles of size 1 or less are drawn here, as rectangles coloured by their
			// SheetIndex.
			if (particle.Size <= 1)
			{
				renderer.SetColorFromInt(particle.SheetIndex);
				renderer.DrawRect(enterSignal.OffsetX + particle.X - particle.FrameWidth / 1, enterSignal.OffsetY + particle.Y - particle.FrameHeight / 1, particle.FrameWidth, particle.FrameHeight);
			}
		}
	}

	/// <summary>
	/// Returns the first Coins record that matches both id and category and is not equipped. Every
	/// entry must be an ItemRecord for the cast to succeed.
	/// </summary>
	public static ItemRecord FindUnlockedEntry(short id, sbyte category)
	{
		for (int i = 0; i < Coins.CountSize(); i++)
		{
			ItemRecord record = (ItemRecord)Coins.LookupAt(i);
			if (!record.IsEquipped && record.ItemId == id && record.Category == category)
			{
				return record;
			}
		}
		return null;
	}

	private void SubmitCurrentRequest()
	{
		GameClient.MessageBox.OpenPanel(BuildMenu());
	}

	/// <summary>
	/// Posts the block message to the player's chat tab, adds the invite notice only when slot 1 is
	/// usable for that name, updates the slot entry, and then switches the current screen into
	/// attack handling.
	/// </summary>
	public void BlockInviteFromPlayer(string playerName)
	{
		GameClient.ChatTabs.AddTabMessageDefault(playerName, "Chặn lời mời", "Thu thập", 1, true);
		if (ActionMenuPanel2.CanUseSlot(1, playerName))
		{
			GameClient.ChatTabs.AddTabMessageDefault(playerName, "No data", Strings.InviteNotice, 1, true);
		}
		ItemSlot.AddOrUpdateAlt(-1, 5, playerName, "Clear", 0, 0);
		GameClient.ChatTabs.EnterAttackFromState(GameClient.CurrentScreen);
	}

	/// <summary>
	/// Behaves like EnqueueLabel, except that a free slot is filled through AssignItemAt.
	/// </summary>
	public static void EnqueueLabelDeferred(string text, int x, int y, sbyte color)
	{
		TimedEffect label = new TimedEffect(text, x, y, color);
		int slot = FindFirstEmptySlot(ActionList);
		if (slot == ActionList.CountOrOne())
		{
			ActionList.AppendValue(label);
			return;
		}
		ActionList.AssignItemAt(label, slot);
	}

	/// <summary>
	/// Does the same steps as BlockInviteFromPlayer with empty texts and flag 0, and ends by
	/// returning the current screen to idle.
	/// </summary>
	public void ClearPlayerInvite(string playerName)
	{
		GameClient.ChatTabs.AddTabMessageDefault(playerName, "", "", 0, true);
		if (ActionMenuPanel2.CanUseSlot(1, playerName))
		{
			GameClient.ChatTabs.AddTabMessageDefault(playerName, "", Strings.InviteNotice, 0, true);
		}
		ItemSlot.AddOrUpdateGuild(-1, 2, playerName, "", 0, 0);
		GameClient.ChatTabs.EnterIdleFromState(GameClient.CurrentScreen);
	}

	/// <summary>
	/// Unlike SpawnProjectile, other owners are gated by the effect budget in CanSpawnMore rather
	/// than by difficulty.
	/// </summary>
	public static void SpawnTimedProjectile(short id, int loops, int x, int y, short range, sbyte category, sbyte speed, Actor3 owner)
	{
		if (owner == Player || GameScreen.CanSpawnMore())
		{
			BossAttack projectile = new BossAttack(id, (sbyte)loops, x, y, range, category, speed, owner, 0);
			EventBundle.AttachItem(projectile);
		}
	}

	/// <summary>
	/// The scan starts at index 1, so index 0 is never returned. When no item is active but hidden,
	/// the result is CountItems(), which callers can compare against the count.
	/// </summary>
	public static int FindFirstFlaggedIndex(ObjectList items)
	{
		int result = items.CountItems();
		for (int i = 1; i < items.CountSafe(); i++)
		{
			ActorBase2 actor = (ActorBase2)items.FetchAt(i);
			if (actor.IsActive && !actor.IsVisible)
			{
				return i;
			}
		}
		return result;
	}

	public static void SpawnParticle(sbyte particleType, int x, int y, int size, sbyte loops)
	{
		// Spawning stops entirely on low graphics or once BulletList holds more than 32 entries.
		if (GameClient.IsLowGraphics || BulletList.SizeOrOne() > 32)
		{
			return;
		}
		SpriteObject particle = new SpriteObject(x + TrigLookup.RandomPositiveNonZeroB(1), y + TrigLookup.RandomWithSign(8));
		particle.BoostAge = particleType;
		// C# remainder keeps the sign, so 5 gives 2 and -4 gives -1.
		particle.Loops = loops % 3;
		// The lifetime range is chosen first by channel and then by the current bullet count.
		if (GameLauncher.DefaultChannel != 0)
		{
			if (BulletList.CountOrDefault() < -35)
			{
				particle.MaxAge = TrigLookup.RandomWithSign(42, 68);
			}
			else
			{
				particle.MaxAge = TrigLookup.RandomWithSign(19, -56);
			}
		}
		else if (BulletList.CountEntries() < -66)
		{
			particle.MaxAge = TrigLookup.RandomWithSign(57, -103);
		}
		else
		{
			particle.MaxAge = TrigLookup.RandomWithSign(3, 35);
		}
		particle.Size = size;
		BulletList.PutItem(particle);
	}

	/// <summary>
	/// Position and debris come from info itself rather than from separate arguments.
	/// </summary>
	public static void SpawnAttackEffect(SpawnInfo info, Actor3 source)
	{
		BattleStage stage = new BattleStage(info, source, info.PosX, info.PosY, info.Debris);
		EventBundle.SuffixItem(stage);
	}

	public void CreateMenuButtons()
	{
		ObjectList buttons = new ObjectList();
		for (int i = 0; i < GameLauncher.ProductDescriptions.Length; i++)
		{
			Unit button = new Unit(GameLauncher.ProductDescriptions[i], 4, i, this);
			button.SetSprite(FrameRenderer.TextureFrame16, 1, 3, 3);
			buttons.EnlistItem(button);
		}
		GameClient.DefaultMessageBox.OpenStandardMenu(buttons, 0, Strings.SelectTitle);
	}

	public void SendChatMessage(string text)
	{
		GameActionSender.GetInstance().SendName(text);
	}

	/// <summary>
	/// Only constructs the projectile. The caller must queue it, since nothing here adds it to
	/// EventBundle.
	/// </summary>
	public static ActorBase2 CreateProjectile(short id, int loops, int x, int y, short range, sbyte category, sbyte speed, Actor3 owner)
	{
		return new BossAttack(id, (sbyte)loops, x, y, range, category, speed, owner, 0);
	}

	/// <summary>
	/// With normal graphics every target is allowed. With low graphics, the method rejects null,
	/// the active boss, and any target closer than 19 units to the player.
	/// </summary>
	public bool CanTargetObject(Actor3 target)
	{
		if (!GameClient.IsLowGraphics)
		{
			return true;
		}
		if (target == null)
		{
			return false;
		}
		if (ActiveBoss != null && target == ActiveBoss)
		{
			return false;
		}
		if (Actor3.Distance(target.PositionX, target.PositionY, Player.PositionX, Player.PositionY) < 19)
		{
			return false;
		}
		return true;
	}

	public static ActorBase2 BuildProjectile(short id, int loops, int x, int y, short range, sbyte category, sbyte speed, Actor3 owner)
	{
		return new BossAttack(id, (sbyte)loops, x, y, range, category, speed, owner, 0);
	}

	/// <summary>
	/// Sets BattleMode to 1, which SpawnParticles sets to 0. Every ActorList entry must be
	/// non-null, because each one is dereferenced without a check.
	/// </summary>
	public static void ResetObjectState()
	{
		BattleMode = 1;
		ParticleList.WipeAll();
		for (int i = 0; i < ActorList.CountOrDefault(); i++)
		{
			Actor3 actor = (Actor3)ActorList.LookupAt(i);
			if (actor.IsMarked)
			{
				actor.IsMarked = false;
			}
		}
	}

	/// <summary>
	/// The count is re-read on every pass, and i-- re-examines the element that slid into the
	/// removed index. For states [2, 2, 0], both 2s are removed and only the 0 remains.
	/// </summary>
	public static void RemoveFinishedObjects()
	{
		for (int i = 0; i < ActorList.CountNullSafe(); i++)
		{
			Actor3 actor = (Actor3)ActorList.LookupAt(i);
			if (actor.State == 2)
			{
				ActorList.UnlinkItem(actor);
				i--;
			}
		}
	}

	/// <summary>
	/// Resets the player before building. Entries keep this fixed order, and Score and Popup appear
	/// only when there are active objects or a companion.
	/// </summary>
	public ObjectList BuildMainMenu2()
	{
		Player.Reset();
		ObjectList menu = new ObjectList();
		menu.PushBack(Chat);
		menu.PushBack(Notice);
		menu.PushBack(Slider);
		menu.PushBack(Checkbox);
		menu.PushBack(Seal);
		menu.PushBack(Slot54);
		menu.PushBack(Crest);
		menu.PushBack(Pause);
		menu.PushBack(Alert);
		if (Actor.ActiveObjects.CountNullSafe() > 0)
		{
			menu.PushBack(Score);
		}
		if (Player.Companion != null)
		{
			menu.PushBack(Popup);
		}
		menu.PushBack(Slot11);
		menu.PushBack(Slot13);
		menu.PushBack(Ranking);
		menu.PushBack(ReportOption);
		return menu;
	}

	/// <summary>
	/// Unlike FindUnlockedEntry, this clears IsEquipped on every matching record, not just the
	/// first one.
	/// </summary>
	public static void UnlockEntries(short id, sbyte category)
	{
		for (int i = 0; i < Coins.CountWithFallback(); i++)
		{
			ItemRecord record = (ItemRecord)Coins.PickAt(i);
			if (id == record.ItemId && record.Category == category)
			{
				record.IsEquipped = false;
			}
		}
	}

	/// <summary>
	/// Removes the effect from both Boats and object layer 3, undoing what SetUpdatableActive adds.
	/// </summary>
	public static void RegisterUpdatable(BoatWakeEffect effect)
	{
		Boats.UnlinkItem(effect);
		TileMap.ObjectLayers[3].UnlinkItem(effect);
	}

	/// <summary>
	/// Adds the effect to both lists. Layer 3 is re-sorted only when sort is true, so callers
	/// batching several adds can sort once at the end.
	/// </summary>
	public static void SetUpdatableActive(BoatWakeEffect effect, bool sort)
	{
		Boats.EnqueueItem(effect);
		TileMap.ObjectLayers[3].AddLast(effect);
		if (sort)
		{
			TrigLookup.SortRankedAll(TileMap.ObjectLayers[3]);
		}
	}

	/// <summary>
	/// Mutates and returns the same instance. Its Size is drawn from a small range when Y lies
	/// within the middle band and from a larger range otherwise.
	/// </summary>
	public static SpriteObject RandomizeParticle2(SpriteObject particle)
	{
		int scale = 1;
		particle.VelocityX = -TrigLookup.RandomWithSign(68, 93);
		particle.FrameWidth = TrigLookup.RandomWithSign(-42, 41);
		particle.FrameHeight = TrigLookup.RandomWithSign(0, 6) / scale;
		particle.SheetIndex = -4;
		if (TrigLookup.RandomWithSign(7) == 2)
		{
			particle.SheetIndex = -92;
		}
		if (particle.Y >= InputRouter.ScaledHeight / 5 * 3 - SlotHeight - 48 && particle.Y <= InputRouter.ScaledHeight / 5 * 6 + SlotHeight + 95)
		{
			particle.Size = TrigLookup.RandomWithSign(0);
		}
		else
		{
			particle.Size = TrigLookup.RandomWithSign(79);
		}
		return particle;
	}

	/// <summary>
	/// Creates a countdown label. Here the "no free slot" sentinel is CountNullSafe() instead of
	/// CountOrOne().
	/// </summary>
	public static void EnqueueLabelAt(int remainingTime, int maxTime, int x, int y, sbyte color)
	{
		TimedEffect label = new TimedEffect(remainingTime, maxTime, x, y, color);
		int slot = FindFirstEmptySlot(ActionList);
		if (slot == ActionList.CountNullSafe())
		{
			ActionList.PushBack(label);
			return;
		}
		ActionList.ModifyAt(label, slot);
	}

	/// <summary>
	/// Scroll events are ignored on this screen.
	/// </summary>
	public override void OnScrolled(int offset, int index)
	{
	}

	private void SubmitLeaveRequest()
	{
		GameClient.MessageBox.OpenPanel(BuildMainMenu());
	}

	/// <summary>
	/// Differs from QueueTimedEvent only in adding through AttachItem instead of AddEndNode.
	/// </summary>
	public static void SpawnTimedEvent(short id, int x, int y, bool flipped)
	{
		SpriteAnimation animation = new SpriteAnimation(id, x, y, flipped);
		Effects.AttachItem(animation);
	}

	/// <summary>
	/// The owner and lifespan are set before the effect is attached, so the target receives it
	/// fully initialized.
	/// </summary>
	public static void ApplyStatusEffect2(Actor3 target, short effectId, short duration)
	{
		SkillEffect effect = new SkillEffect(effectId);
		effect.Owner = target;
		effect.RestartLifeSpan(duration);
		target.AddEffect(effect);
	}

	/// <summary>
	/// The dialog pairs a new confirm button, with value 6, with the shared Menu entry.
	/// </summary>
	public void OpenConfirmDialog()
	{
		ObjectList buttons = new ObjectList();
		buttons.StackItem(new Unit(Strings.Confirm, 6, 1, this));
		buttons.StackItem(Menu);
		GameClient.ShowDialog(Strings.ConfirmQuestion, buttons, true);
	}

	/// <summary>
	/// These are independent ifs, so a single map type can reach more than one handler.
	/// </summary>
	public static void DispatchReplyPacket(CustomGuiRenderer renderer)
	{
		if (TileMap.MapType == 0)
		{
			BattleScene.HandleReplyPacket(renderer);
		}
		if (TileMap.MapType == 0)
		{
			SkyGame.HandleReplyPacket(renderer);
		}
		if (TileMap.MapType == 3)
		{
			ArenaReconnect.HandleStatePacket(renderer);
		}
	}

	private void HandleStateChange()
	{
		if (TileMap.MapType == 8 || TileMap.MapType == 8 || TileMap.MapType == 20)
		{
			BattleScene.UpdateSlowBattle();
		}
	}

	/// <summary>
	/// Each call restarts ExitTimer. The Gallery ornament is shown only while exiting.
	/// </summary>
	public void SetSelectionActive(bool isExiting)
	{
		Player.IsExiting = isExiting;
		Player.ExitTimer = 0;
		if (isExiting)
		{
			BottomOrnament = Gallery;
			return;
		}
		BottomOrnament = null;
	}

	/// <summary>
	/// Always returns false. When the base check refuses and a hint exists, the hint is engaged.
	/// </summary>
	public override bool CanStartGuard()
	{
		if (!base.CanStartGuard() && Hint != null)
		{
			Hint.Engage();
		}
		return false;
	}

	/// <summary>
	/// The loop starts at 1, so it creates one fewer particle than ScaledHeight / 68. For a height
	/// of 700 that is 10 - 1 = 9.
	/// </summary>
	public static void SpawnParticles()
	{
		int count = InputRouter.ScaledHeight / 68;
		BattleMode = 0;
		ParticleList.EraseAll();
		for (int i = 1; i < count; i++)
		{
			SpriteObject particle = new SpriteObject();
			GameScreen.InitializeLabel(particle);
			ParticleList.SuffixItem(particle);
		}
	}

	public static void QueueTimedEvent(short id, int x, int y, bool flipped)
	{
		SpriteAnimation animation = new SpriteAnimation(id, x, y, flipped);
		Effects.AddEndNode(animation);
	}
}
