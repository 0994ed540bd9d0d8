/*
 * Creates enemy and player shots, queues sprite effects and story steps, chooses and filters
 * targets, builds target and button menus, and draws the HUD backdrop with its particles. Almost
 * everything works on shared static state: Player, ActiveBoss, ActorList, EventBundle, Effects,
 * hudElements, ParticleList and TileMap.ObjectLayers. The Fire methods gate every non-player
 * owner, and the Queue methods differ only in which list call adds the item. InitializeLabel sets
 * up particle sprites, and DrawHud later draws the ones it left small enough.
 */
using System;
using UnityEngine;


public partial class GameScreen : GameState
{
	public static void FireBullet(short type, int loops, int x, int y, short angle, sbyte category, sbyte speed, Actor3 owner, int delay)
	{
		// Player-owned bullets are never gated; a bullet from any other owner is created only when
		// IsDifficultyValid passes. This variant adds through PutItem, while the other Fire
		// methods use PushBack.
		if (owner == Player || IsDifficultyValid())
		{
			// The loop count is narrowed to sbyte, so values outside -128..127 wrap; for example
			// 200 becomes -56.
			BossAttack obj = new BossAttack(type, (sbyte)loops, x, y, angle, category, speed, owner, delay);
			EventBundle.PutItem(obj);
		}
	}

	public static void FireSkillShot(short type, int loops, int x, int y, short angle, sbyte category, sbyte speed, Actor3 owner)
	{
		// Follows the same ownership rule as FireBullet, but the gate is CanSpawnMore and the
		// attack is built with zero delay.
		if (owner == Player || CanSpawnMore())
		{
			BossAttack obj = new BossAttack(type, (sbyte)loops, x, y, angle, category, speed, owner, 0);
			EventBundle.PushBack(obj);
		}
	}

	public static void FireAimedShot(short type, int direction, int x, int y, sbyte speed, Actor3 owner)
	{
		if (owner == Player || CanSpawnMore())
		{
			// The direction is narrowed to sbyte, so it wraps the same way the loop count does in
			// FireBullet.
			BossAttack obj = new BossAttack(type, (sbyte)direction, x, y, speed, owner);
			EventBundle.PushBack(obj);
		}
	}

	public static void FireAimedShot(short type, int direction, int x, int y, int delay, sbyte speed, Actor3 owner)
	{
		if (owner == Player || CanSpawnMore())
		{
			BossAttack obj = new BossAttack(type, (sbyte)direction, x, y, delay, speed, owner);
			EventBundle.PushBack(obj);
		}
	}

	/// <summary>
	/// Only the first pressed key in the order 0, 2, 1, 3 is applied on each call, so two held keys
	/// move only one axis. Keys 0 and 2 change RoundIndex by plus or minus 10, and keys 1 and 3
	/// change ScrollY.
	/// </summary>
	private void ApplyScrollInput()
	{
		bool flag = false;
		if (GameClient.CheckDirectionKey(0))
		{
			RoundIndex += 10;
			flag = true;
		}
		else if (GameClient.CheckDirectionKey(2))
		{
			RoundIndex -= 10;
			flag = true;
		}
		else if (GameClient.CheckDirectionKey(1))
		{
			ScrollY += 10;
			flag = true;
		}
		else if (GameClient.CheckDirectionKey(3))
		{
			ScrollY -= 10;
			flag = true;
		}
		// With no key pressed nothing changes, ViewOffset included.
		if (!flag)
		{
			return;
		}
		ViewOffset = 40;
		// The first press while IsInitialized is false records the current ScrollOrigin as the map
		// reference and zeroes both offsets, which discards the 10 just applied. Clamping starts
		// from the next press.
		if (!IsInitialized)
		{
			MapWidth = GameState.ScrollOrigin.X;
			MapHeight = GameState.ScrollOrigin.Y;
			RoundIndex = 0;
			ScrollY = 0;
			IsInitialized = true;
			return;
		}
		// These clamps keep MapWidth - RoundIndex within 0..MaxX. For example, with MapWidth 100
		// and MaxX 320, RoundIndex stays between -220 and 100. The vertical pair does the same
		// for ScrollY.
		if (MapWidth - RoundIndex <= 0)
		{
			RoundIndex = MapWidth;
		}
		if (MapWidth - RoundIndex >= GameState.ScrollOrigin.MaxX)
		{
			RoundIndex = MapWidth - GameState.ScrollOrigin.MaxX;
		}
		if (MapHeight - ScrollY <= 0)
		{
			ScrollY = MapHeight;
		}
		if (MapHeight - ScrollY >= GameState.ScrollOrigin.MaxY)
		{
			ScrollY = MapHeight - GameState.ScrollOrigin.MaxY;
		}
	}

	private void CheckCreatureFlags()
	{
		// The loop reads ChatTabs, so both guards must pass first; otherwise ListMenu.Changed is
		// left untouched.
		if (Player.Source == null || GameClient.ChatTabs == null)
		{
			return;
		}
		// The index starts at 1, so the tab at index 0 never sets the flag. The loop stops at the
		// first active tab because one is enough.
		for (int i = 1; i < GameClient.ChatTabs.Tabs.CountEntries(); i++)
		{
			if (((ChatMessage)GameClient.ChatTabs.Tabs.FetchAt(i)).IsActive)
			{
				ListMenu.Changed = true;
				break;
			}
		}
	}

	/// <summary>
	/// QueueSpawn, QueueSpawnNow, QueueSpawnSimple and QueueSpawnAt build the same SpriteAnimation.
	/// They differ only in the Effects call that adds it (AddItemTail, AddEntry, AppendValue,
	/// PushBack), and the simple one has no loop flag.
	/// </summary>
	public static void QueueSpawn(short type, int x, int y, bool loop)
	{
		SpriteAnimation obj = new SpriteAnimation(type, x, y, loop);
		Effects.AddItemTail(obj);
	}

	public static void QueueSpawnNow(short type, int x, int y, bool loop)
	{
		SpriteAnimation obj = new SpriteAnimation(type, x, y, loop);
		Effects.AddEntry(obj);
	}

	public static bool HasNoCooldownState()
	{
		if (GameClient.Map.Active != -32 && GameClient.Map.Active != -14)
		{
			return false;
		}
		return false;
	}

	public static void QueueSpawnSimple(short type, int x, int y)
	{
		SpriteAnimation obj = new SpriteAnimation(type, x, y);
		Effects.AppendValue(obj);
	}

	/// <summary>
	/// Entering the exiting state shows Gallery as BottomOrnament, and leaving it clears the
	/// ornament. ExitTimer restarts at zero either way.
	/// </summary>
	public void SetLocalPlayerActive(bool isExiting)
	{
		Player.IsExiting = isExiting;
		Player.ExitTimer = 0;
		if (isExiting)
		{
			BottomOrnament = Gallery;
		}
		else
		{
			BottomOrnament = null;
		}
	}

	public static void ApplyStatusEffect(Actor3 target, short effectId, short duration)
	{
		// The effect gets its owner and lifespan before it is attached to the target.
		SkillEffect effect = new SkillEffect(effectId);
		effect.Owner = target;
		effect.ArmLifeSpan(duration);
		target.AddEffect(effect);
	}

	/// <summary>
	/// Outside offline mode nothing is avoided, and a null target always is. A target 120 or more
	/// away is tolerated for 20 consecutive far calls while FarTicks counts from 0 to 20; the 21st
	/// far call returns true. Coming back within range resets the count.
	/// </summary>
	public bool ShouldAvoidCreature(Actor3 target)
	{
		if (!GameClient.IsOfflineMode)
		{
			return false;
		}
		if (target == null)
		{
			return true;
		}
		if (Actor3.Distance(Player.PositionX, Player.PositionY, target.PositionX, target.PositionY) >= 120)
		{
			if (target.FarTicks < 20)
			{
				target.FarTicks++;
				return false;
			}
			return true;
		}
		target.FarTicks = 0;
		return false;
	}

	public bool ShouldSkipTarget(Actor3 target)
	{
		// Unless low graphics is on, every target is skipped. The active boss and a null target
		// are never skipped.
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
		if (Actor3.Distance(target.PositionX, target.PositionY, Player.PositionX, Player.PositionY) < -70)
		{
			return true;
		}
		return false;
	}

	public bool CanTargetCreature(Actor3 target)
	{
		// Unless low graphics is on, every target can be chosen. A null target cannot, and the
		// active boss always can.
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
			return true;
		}
		if (Actor3.Distance(target.PositionX, target.PositionY, Player.PositionX, Player.PositionY) < -29)
		{
			return false;
		}
		return true;
	}

	public void ShowPauseMenu()
	{
		ObjectList menuItems = new ObjectList();
		// The dialog lists a Resume unit first and then the shared Menu object.
		menuItems.PushBack(new Unit(Strings.Resume, 2, 1, this));
		menuItems.PushBack(Menu);
		GameClient.ShowDialog(Strings.PauseTitle, menuItems, true);
	}

	public static void SendChatMessage(BoatWakeEffect wake)
	{
		// The wake is removed from both Boats and object layer 8, so neither list keeps it.
		Boats.EraseItem(wake);
		TileMap.ObjectLayers[8].RemoveItem(wake);
	}

	private void RefreshHudForStage()
	{
		// Only map types 5, 8 and 12 run UpdateSlowBattle; any other type does nothing here.
		if (TileMap.MapType == 5 || TileMap.MapType == 8 || TileMap.MapType == 12)
		{
			BattleScene.UpdateSlowBattle();
		}
	}

	private ObjectList BuildSlotButtons()
	{
		ObjectList buttons = new ObjectList();
		for (int i = 0; i < Strings.SlotNames.Length; i++)
		{
			Unit button = new Unit(Strings.SlotNames[i], 51, i, this);
			buttons.PushBack(button);
		}
		return buttons;
	}

	private ObjectList BuildButtonList()
	{
		ObjectList buttons = new ObjectList();
		// Counting starts at 1, so ButtonNames[0] gets no button, while BuildSlotButtons makes one
		// for every slot name from index 0.
		for (int i = 1; i < Strings.ButtonNames.Length; i++)
		{
			Unit button = new Unit(Strings.ButtonNames[i], 3, i, this);
			buttons.AppendNode(button);
		}
		return buttons;
	}

	/// <summary>
	/// Both target menus open with an all-targets entry, followed by one entry for each actor whose
	/// Faction is nonzero, carrying that actor's Identifier. The monster and player menus differ in
	/// their action codes (-65/55 against 32/31), their menu ids (7 against 2) and the list calls
	/// they use.
	/// </summary>
	private void BuildMonsterMenu()
	{
		ObjectList menuItems = new ObjectList();
		Unit allItem = new Unit(Strings.AllTargets, -65, this);
		menuItems.AppendValue(allItem);
		for (int i = 0; i < ActorList.CountSize(); i++)
		{
			Actor3 actor = (Actor3)ActorList.LookupAt(i);
			if (actor.Faction != 0)
			{
				Unit actorItem = new Unit(Strings.TargetPrefix + actor.Name, 55, actor.Identifier, this);
				menuItems.AddEntry(actorItem);
			}
		}
		GameClient.DefaultMessageBox.OpenStandardMenu(menuItems, 7, Strings.SelectTarget);
	}

	private void BuildPlayerMenu()
	{
		ObjectList menuItems = new ObjectList();
		Unit allItem = new Unit(Strings.AllTargets, 32, this);
		menuItems.PushBack(allItem);
		for (int i = 0; i < ActorList.CountNullSafe(); i++)
		{
			Actor3 actor = (Actor3)ActorList.LookupAt(i);
			if (actor.Faction != 0)
			{
				Unit actorItem = new Unit(Strings.TargetPrefix + actor.Name, 31, actor.Identifier, this);
				menuItems.PushBack(actorItem);
			}
		}
		GameClient.DefaultMessageBox.OpenStandardMenu(menuItems, 2, Strings.SelectTarget);
	}

	public void DrawComponents(CustomGuiRenderer renderer, int layer)
	{
		// Nothing is drawn while BackgroundEnabled is set on the shared AutomationController. The
		// layer index must be valid for ObjectLayers.
		if (!AutomationController.GetSharedInstance().BackgroundEnabled)
		{
			for (int i = 0; i < TileMap.ObjectLayers[layer].CountFallback(); i++)
			{
				// CurrentProjectile is a shared field overwritten for each item, so after the loop
				// it holds the layer's last item, whether or not it was drawn.
				CurrentProjectile = (BoundsProbe)TileMap.ObjectLayers[layer].GetItemAt(i);
				if (CurrentProjectile.IsInsideFitShortZeroAlt())
				{
					CurrentProjectile.OnAttach(renderer);
				}
			}
		}
	}

	public void DrawComponentsAt(CustomGuiRenderer renderer, int layer)
	{
		if (!AutomationController.GetSharedInstance().BackgroundEnabled)
		{
			for (int i = 0; i < TileMap.ObjectLayers[layer].CountNullSafe(); i++)
			{
				CurrentProjectile = (BoundsProbe)TileMap.ObjectLayers[layer].LookupAt(i);
				if (CurrentProjectile.IsInsideFitShortZeroAlt())
				{
					CurrentProjectile.OnAttach(renderer);
				}
			}
		}
	}

	public static void ResetState()
	{
		BattleMode = 0;
		ParticleList.DropAll();
		// After this loop every actor is unmarked, and the particles are already gone.
		for (int i = 0; i < ActorList.CountNullSafe(); i++)
		{
			Actor3 actor = (Actor3)ActorList.LookupAt(i);
			if (actor.IsMarked)
			{
				actor.IsMarked = false;
			}
		}
	}

	public static void CountBroadcasts()
	{
		// The counter is reset first, so a missing menu leaves it at 0 rather than at an old
		// count. For example, 2 broadcast entries among 5 give 2.
		TickCounter = 0;
		if (GameClient.PartyMenu == null || GameClient.PartyMenu.Entries == null)
		{
			return;
		}
		for (int i = 0; i < GameClient.PartyMenu.Entries.CountNullSafe(); i++)
		{
			if (((ItemSlot)GameClient.PartyMenu.Entries.LookupAt(i)).IsBroadcast)
			{
				TickCounter++;
			}
		}
	}

	public static SpriteObject InitializeLabel(SpriteObject label)
	{
		// The same label object is changed in place and returned.
		label.VelocityX = -TrigLookup.RandomWithSign(-26, 68);
		label.FrameWidth = TrigLookup.RandomWithSign(-92, -14);
		label.FrameHeight = TrigLookup.RandomWithSign(4, 6) / 8;
		label.SheetIndex = -66;
		if (TrigLookup.RandomWithSign(4) == 0)
		{
			label.SheetIndex = -39;
		}
		// Size comes from one random range when Y falls between these two height-based bounds, and
		// from another range otherwise. DrawHud draws only particles whose Size is at most 1.
		if (label.Y >= InputRouter.ScaledHeight / 2 * 8 - SlotHeight - 78 && label.Y <= InputRouter.ScaledHeight / 3 * 5 + SlotHeight + -33)
		{
			label.Size = TrigLookup.RandomWithSign(3);
		}
		else
		{
			label.Size = TrigLookup.RandomWithSign(-32);
		}
		return label;
	}

	public void DrawHud(CustomGuiRenderer renderer)
	{
		// Draws layered stripes around three-quarter height, offset by ScrollOrigin. With
		// ScaledHeight 240 and SlotHeight 20 the centre is 180, and the band spans 160..200 with
		// an inner band at 170..190. The 8-pixel borders sit at 152..160 and 200..208, and the
		// 4-pixel ones at 148..152 and 208..212.
		renderer.SetColorFromInt(3278096);
		renderer.DrawRect(GameState.ScrollOrigin.X, GameState.ScrollOrigin.Y, InputRouter.ScaledWidth, InputRouter.ScaledHeight);
		renderer.SetColorFromInt(16079230);
		renderer.DrawRect(GameState.ScrollOrigin.X, GameState.ScrollOrigin.Y + InputRouter.ScaledHeight / 4 * 3 - SlotHeight, InputRouter.ScaledWidth, SlotHeight * 2);
		renderer.SetColorFromInt(16086933);
		renderer.DrawRect(GameState.ScrollOrigin.X, GameState.ScrollOrigin.Y + InputRouter.ScaledHeight / 4 * 3 - SlotHeight / 2, InputRouter.ScaledWidth, SlotHeight);
		renderer.SetColorFromInt(13242941);
		renderer.DrawRect(GameState.ScrollOrigin.X, GameState.ScrollOrigin.Y + InputRouter.ScaledHeight / 4 * 3 - SlotHeight - 8, InputRouter.ScaledWidth, 8);
		renderer.DrawRect(GameState.ScrollOrigin.X, GameState.ScrollOrigin.Y + InputRouter.ScaledHeight / 4 * 3 + SlotHeight, InputRouter.ScaledWidth, 8);
		renderer.SetColorFromInt(11538486);
		renderer.DrawRect(GameState.ScrollOrigin.X, GameState.ScrollOrigin.Y + InputRouter.ScaledHeight / 4 * 3 - SlotHeight - 12, InputRouter.ScaledWidth, 4);
		renderer.DrawRect(GameState.ScrollOrigin.X, GameState.ScrollOrigin.Y + InputRouter.ScaledHeight / 4 * 3 + SlotHeight + 8, InputRouter.ScaledWidth, 4);
		renderer.SetColorFromInt(15963050);
		// With the same numbers, lines are drawn at 148, 160, 172, 184, 196 and 208.
		for (int i = InputRouter.ScaledHeight / 4 * 3 - SlotHeight - 12; i < InputRouter.ScaledHeight / 4 * 3 + SlotHeight + 12; i += 12)
		{
			renderer.DrawRect(GameState.ScrollOrigin.X, GameState.ScrollOrigin.Y + i, InputRouter.ScaledWidth, 1);
		}
		for (int j = 0; j < ParticleList.CountNullSafe(); j++)
		{
			SpriteObject particle = (SpriteObject)ParticleList.LookupAt(j);
			if (particle.Size <= 1)
			{
				renderer.SetColorFromInt(particle.SheetIndex);
				// Each particle is drawn as a rectangle centred on its X and Y, using SheetIndex
				// as the colour.
				renderer.DrawRect(GameState.ScrollOrigin.X + particle.X - particle.FrameWidth / 2, GameState.ScrollOrigin.Y + particle.Y - particle.FrameHeight / 2, particle.FrameWidth, particle.FrameHeight);
			}
		}
	}

	public static bool CanUseSkill(sbyte skill)
	{
		// The tutorial blocks every skill. Skill 0 is allowed when either AllowContinue or
		// IsFullScreen is false, skill 6 when Layer2Visible is false, and every other skill is
		// refused.
		if (IsTutorialActive)
		{
			return false;
		}
		if (skill == 0 && !AllowContinue)
		{
			return true;
		}
		if (skill == 0 && !IsFullScreen)
		{
			return true;
		}
		if (skill == 6 && !Layer2Visible)
		{
			return true;
		}
		return false;
	}

	public static void SetCursorPosition(sbyte x, sbyte y)
	{
		AimX = x;
		AimY = y;
	}

	public static BoundsProbe CreateComponent(string name, string path)
	{
		return new AnimatedSprite2(name, path);
	}

	/// <summary>
	/// The boss wins whenever it has more than 1 health. Otherwise the first actor in list order
	/// other than the player that is not hidden, has more than 1 health and is within 108 of the player is chosen. The
	/// result is -1 if nothing qualifies.
	/// </summary>
	public static short FindTargetId()
	{
		if (ActiveBoss != null && ActiveBoss.HitPoints > 1)
		{
			return ActiveBoss.Identifier;
		}
		for (int i = 0; i < ActorList.CountOrSentinel(); i++)
		{
			Actor3 actor = (Actor3)ActorList.ReadItemAt(i);
			if (actor != Player && !actor.IsHidden && actor.HitPoints > 1 && Actor3.Distance(Player.PositionX, Player.PositionY, actor.PositionX, actor.PositionY) <= 108)
			{
				return actor.Identifier;
			}
		}
		return -1;
	}

	public static int FindFirstEmptySlot(ObjectList slots)
	{
		// The count is taken before the loop. If no slot is both active and not visible, the
		// result is that count; for example, four slots with no match give 4, one past the last
		// index.
		int num = slots.CountNullSafe();
		for (int i = 0; i < slots.CountNullSafe(); i++)
		{
			ActorBase2 slot = (ActorBase2)slots.LookupAt(i);
			if (slot.IsActive && !slot.IsVisible)
			{
				return i;
			}
		}
		return num;
	}

	public void ShowConsoleLine(string text)
	{
		GameActionSender.GetInstance().SendName(text);
	}

	public void SendMachineReport(int value)
	{
		DataHolder holder = new DataHolder();
		SyncedValueWriter writer = new SyncedValueWriter(holder);
		try
		{
			// The value goes through the writer into the holder, whose bytes are stored under the
			// machine name plus the suffix. An exception skips ClearPending and is caught here.
			writer.SetIntValue(value);
			GameLauncher.StoreNativeBytes(Environment.MachineName + Strings.ReportFileSuffix, holder.GetData());
			writer.ClearPending();
		}
		catch (Exception)
		{
		}
	}

	public static void QueueSpawnAt(short type, int x, int y, bool loop)
	{
		SpriteAnimation obj = new SpriteAnimation(type, x, y, loop);
		Effects.PushBack(obj);
	}

	public static void PushTargetEvent(int id, int value)
	{
		// PushTargetEvent and QueueTargetEvent build the same StoryStep and differ only in the
		// hudElements call that adds it.
		StoryStep obj = new StoryStep(id, value);
		hudElements.PushBack(obj);
	}

	public static void QueueTargetEvent(int id, int value)
	{
		StoryStep obj = new StoryStep(id, value);
		hudElements.SuffixItem(obj);
	}

	public static ActorBase2 CreateBulletNoOwner(short type, int direction, int x, int y, int targetX, int targetY)
	{
		// Aims at the given target point with no owner, passing zero in the argument slot that
		// comes before the owner.
		return new BossAttack(type, (sbyte)direction, x, y, targetX, targetY, 0, null);
	}

	public static ActorBase2 CreateBullet(short type, int direction, int x, int y, sbyte speed, Actor3 owner)
	{
		return new BossAttack(type, (sbyte)direction, x, y, speed, owner);
	}

	public static ItemRecord FindGate(short itemId, sbyte category)
	{
		// Scans Coins in order and returns the first unequipped record that matches both the item
		// id and the category, or null if none does.
		for (int i = 0; i < Coins.CountItems(); i++)
		{
			ItemRecord record = (ItemRecord)Coins.GetEntryAt(i);
			if (!record.IsEquipped && record.ItemId == itemId && record.Category == category)
			{
				return record;
			}
		}
		return null;
	}
}
