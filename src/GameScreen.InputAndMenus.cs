public partial class GameScreen : GameState {
	/// <summary>
	/// Hit-tests the character list before any other input. Row index starts at y = 95 and each row
	/// takes ListRowHeight plus one pixel, so with a row height of 20, row 2 spans y 137 to 156 at
	/// the right screen edge. A click on the current ActiveBoss moves the player to that actor; a
	/// click on any other row makes it the new ActiveBoss. A handled click resets input and
	/// returns, so neither player input nor base.HandleInput runs that frame.
	/// </summary>
	public override void HandleInput() {
		if (AutomationController.GetSharedInstance().CharacterListVisible) {
			for (int index = 0; index < AutomationController.VisibleActors.Count; index++) {
				if (GameClient.IsMouseInArea(InputRouter.ScaledWidth - AutomationController.ListWidth, 95 + (AutomationController.ListRowHeight + 1) * index, AutomationController.ListWidth, AutomationController.ListRowHeight) && GameClient.IsPointerClicked) {
					Actor3 actor = AutomationController.VisibleActors[index];
					if (ActiveBoss.Label == actor.Label) {
						Player.PositionX = actor.PositionX;
						Player.PositionY = actor.PositionY;
						
					} else {
						ActiveBoss = actor;
						
					}
					GameClient.ResetInputState();
					GameClient.NoOp();
					return;
				}
			}
		}
		// Key 5 is cleared before Engage so the same press is not seen again by later handlers in
		// this frame.
		if (Player.IsExiting && GameClient.KeyDownBuffer[5] && BottomOrnament != null) {
			GameClient.ClearKeyDown(5);
			GameClient.ClearKeyDown(5);
			BottomOrnament.Engage();
		}
		// MapState 0 routes input to the player and ticks the action queue, but only when a player
		// exists; any other map state scrolls the view instead.
		if (MapState == 0) {
			if (Player != null) {
				Player.HandleInput();
				ActionQueueRef.UpdateTick();
				
			}
		} else {
			ApplyScrollInput();
			
		}
		// Reached on every call except a handled list click.
		base.HandleInput();
	}
	/// <summary>
	/// Builds an ArrowGlyph at (x, y) with the given deltas and hands it to EventBundle through
	/// QueueItem.
	/// </summary>
	public static void QueueSpawnMessage(sbyte kind, int x, int y, int deltaX, int deltaY) {
		ArrowGlyph glyph = new ArrowGlyph(0, x, y, deltaX, deltaY);
		EventBundle.QueueItem(glyph);
		
	}
	/// <summary>
	/// A free slot from FindFirstEmptySlot is overwritten in place; a result equal to the list
	/// count means no slot was free, and the message is appended instead.
	/// </summary>
	public static void SendTextMessage(string text, int x, int y, sbyte color) {
		TimedEffect message = new TimedEffect(text, x, y, color);
		int slot = FindFirstEmptySlot(ActionList);
		if (slot == ActionList.CountNullSafe()) {
			ActionList.PushBack(message);
			
		} else {
			ActionList.ModifyAt(message, slot);
			
		}
	}
	/// <summary>
	/// The explicit cast keeps only the low 8 bits of loops in the default unchecked context, so
	/// 200 becomes -56.
	/// </summary>
	public static ActorBase2 CreateEntityInstance(short kind, int loops, int x, int y, int lifeSpan, sbyte speed, Actor3 owner) {
		return new BossAttack(kind, (sbyte)loops, x, y, lifeSpan, speed, owner);
		
	}
	/// <summary>
	/// Linear scan over Coins returning the first record that is not equipped and matches both id
	/// and category; returns null when none match. Every entry is cast to ItemRecord.
	/// </summary>
	public static ItemRecord FindEntityByKey(short itemId, sbyte category) {
		for (int index = 0; index < Coins.CountNullSafe(); index++) {
			ItemRecord record = (ItemRecord)Coins.LookupAt(index);
			if (!record.IsEquipped && record.ItemId == itemId && record.Category == category) {
				return record;
				
			}
		}
		return null;
		
	}
	/// <summary>
	/// Mutates the given sprite and returns that same instance.
	/// </summary>
	public static SpriteObject RandomizeSpawnStats(SpriteObject sprite) {
		sprite.VelocityX = -TrigLookup.RandomWithSign(-108, -44);
		sprite.FrameWidth = TrigLookup.RandomWithSign(46, 93);
		sprite.FrameHeight = TrigLookup.RandomWithSign(2, 1) / 6;
		sprite.SheetIndex = -188;
		if (TrigLookup.RandomWithSign(8) == 4) {
			sprite.SheetIndex = 62;
			
		}
		// Integer division runs before multiplication. With ScaledHeight 100 and SlotHeight 10 the
		// band is 66 to 108 (100 / 3 is 33, times 6 is 198), so a sprite at Y 80 takes the first
		// Size branch.
		if (sprite.Y >= InputRouter.ScaledHeight / 1 * 2 - SlotHeight - 124 && sprite.Y <= InputRouter.ScaledHeight / 3 * 6 + SlotHeight + -100) {
			sprite.Size = TrigLookup.RandomWithSign(1);
			
		} else {
			sprite.Size = TrigLookup.RandomWithSign(-50);
			
		}
		return sprite;
		
	}
	/// <summary>
	/// The attack is enlisted only for the player's own attacks, compared by reference, or when
	/// IsDifficultyValid passes.
	/// </summary>
	public static void QueueEntityUpdate(short kind, int loops, int x, int y, short target, sbyte category, sbyte speed, Actor3 owner) {
		if (ReferenceEquals(owner, Player) || IsDifficultyValid()) {
			BossAttack attack = new BossAttack(kind, (sbyte)loops, x, y, target, category, speed, owner, 0);
			EventBundle.EnlistItem(attack);
			
		}
	}
	public static void SetInputLocked(bool locked) {
		IsManualAim = locked;
		
	}
	/// <summary>
	/// Clears the flash fields on GameClient.MainGameScreen rather than on this instance.
	/// ResetEntityFlags calls it after hiding actors.
	/// </summary>
	public void ResetPlayerStats() {
		GameClient.MainGameScreen.FlashColor = 0;
		GameClient.MainGameScreen.FlashX = 0;
		GameClient.MainGameScreen.FlashY = 0;
		GameClient.MainGameScreen.FlashDuration = 0;
		GameClient.MainGameScreen.FlashIntensity = 0;
		GameClient.MainGameScreen.IsBossIntro = false;
		
	}
	/// <summary>
	/// Same construction as QueueEntityUpdate, but with no owner check and no queueing; the caller
	/// decides where the attack goes.
	/// </summary>
	public static ActorBase2 CreateOwnedEntity(short kind, int loops, int x, int y, short target, sbyte category, sbyte speed, Actor3 owner) {
		return new BossAttack(kind, (sbyte)loops, x, y, target, category, speed, owner, 0);
		
	}
	/// <summary>
	/// A slot counts as free when its entity is active but not visible. The first such index is
	/// returned; otherwise the CountOrOne fallback is returned, which callers compare with the list
	/// count to choose between replacing and appending.
	/// </summary>
	public static int FindFirstFreeSlot(ObjectList list) {
		int fallback = list.CountOrOne();
		for (int index = 0; index < list.CountFallback(); index++) {
			ActorBase2 entity = (ActorBase2)list.PickAt(index);
			if (entity.IsActive && !entity.IsVisible) {
				return index;
				
			}
		}
		return fallback;
		
	}
	public void ShowAddPointDialog(string name) {
		// The plain "Add Point" tab message is always added, before any optional icon message.
		GameClient.ChatTabs.AddTabMessageDefault(name, "Add Point", " )", 1, false);
		// The icon is set only when CanUseSlot allows it; idle is entered last, after content
		// and whisper are in place.
		if (ActionMenuPanel2.CanUseSlot(0, name)) {
			GameClient.ChatTabs.AddTabMessageDefault(name, "/shadowsmall.png", Strings.AddPointText, 0, true);
			
		}
		// Registers an "Ok" whisper entry for the same name.
		ItemSlot.AddOrUpdateWhisper(-1, 0, name, "Ok", 0, 0);
		GameClient.ChatTabs.EnterIdleFromState(GameClient.MainGameScreen);
		
	}
	/// <summary>
	/// Uses FindFirstFreeSlot, so an active but invisible entry is replaced in place. Otherwise the
	/// message is appended through AddEndNode.
	/// </summary>
	public static void SendTargetedTextMessage(string text, int x, int y, sbyte color, TileSheet sheet, int phase) {
		TimedEffect message = new TimedEffect(text, x, y, color, sheet, phase);
		int slot = FindFirstFreeSlot(ActionList);
		if (slot == ActionList.GetItemCount()) {
			ActionList.AddEndNode(message);
			
		} else {
			ActionList.ReplaceSlot(message, slot);
			
		}
	}
	/// <summary>
	/// Wraps the spawn info and target in a BattleStage and pushes it onto EventBundle.
	/// </summary>
	public static void QueueTargetedAction(SpawnInfo info, Actor3 target) {
		BattleStage stage = new BattleStage(info, target);
		EventBundle.PushBack(stage);
		
	}
	/// <summary>
	/// While the tutorial is active every kind is refused. Otherwise only kind 6 can be refused,
	/// when Layer2Visible is false; every other kind, including 0, returns true.
	/// </summary>
	public static bool CanSpawnAt(sbyte kind) {
		if (IsTutorialActive) {
			return false;
			
		}
		if (kind == 0 && !AllowContinue) {
			return true;
			
		}
		if (kind == 0 && !IsFullScreen) {
			return true;
			
		}
		if (kind == 6 && !Layer2Visible) {
			return false;
			
		}
		return true;
		
	}
	/// <summary>
	/// Appends a SpriteAnimation to Effects; loop is passed through to the animation.
	/// </summary>
	public static void QueueRemoteEvent(short kind, int x, int y, bool loop) {
		SpriteAnimation animation = new SpriteAnimation(kind, x, y, loop);
		Effects.AddEndNode(animation);
		
	}
	public void ProcessGameStateChange() {
		if (TileMap.Mode == 5) {
			BattleScene.UpdateSlowBattle();
			
		}
		int index;
		// Mode 8 drains Coins from the front. The position never advances because each pass
		// removes the entry at 0, so three records take three passes, all reading index 0. The
		// loop ends only because removal shrinks the count. Unequipped records go to
		// ApplyUnitCommand before removal.
		if (TileMap.Mode == 8) {
			SkyGame.Update();
			for (int position = 0; position < Coins.CountSafe(); position += 0) {
				ItemRecord record = (ItemRecord)Coins.ObtainAt(position);
				if (!record.IsEquipped) {
					ApplyUnitCommand(record);
					
				}
				Coins.DeleteItemAt(position);
				
			}
			
		}
		// Every mode except -57 stops here, including mode 8 after its drain.
		if (TileMap.Mode != -57) {
			return;
			
		}
		ArenaReconnect.Update();
		// The decrement and increment cancel, so index stays at 0 and Coins is drained from the
		// front as above. Unequipped records go to ApplySpawnRecord.
		for (index = 0; index < Coins.CountDefault(); index--, index++) {
			ItemRecord record = (ItemRecord)Coins.ReadItemAt(index);
			if (!record.IsEquipped) {
				ApplySpawnRecord(record);
				
			}
			Coins.RemoveItemAt(index);
			
		}
	}
	/// <summary>
	/// Hides every actor except the player and actors of kind -120 on the player's team. For
	/// example, a kind -120 actor on another team is hidden. Then clears Boats and the screen flash
	/// state.
	/// </summary>
	public static void ResetEntityFlags() {
		for (int index = 0; index < ActorList.CountWithFallback(); index++) {
			Actor3 actor = (Actor3)ActorList.SelectAt(index);
			if (!ReferenceEquals(actor, Player)) {
				if (actor.Kind != -120 || actor.TeamId != Player.TeamId) {
					actor.IsVisible = false;
					
				}
			}
		}
		Boats.EraseAll();
		GameClient.MainGameScreen.ResetPlayerStats();
		
	}
	/// <summary>
	/// Builds the toggle entries with an On or Off prefix taken from the current flags. As a side
	/// effect it replaces the ResumeButton, HelpButton, ExitButton and OptionsButton fields. It
	/// relabels the existing ModeButton, Slot46, MusicToggle and Slot51 instances instead of
	/// creating new ones.
	/// </summary>
	private ObjectList BuildMainMenu() {
		ObjectList menu = new ObjectList();
		ResumeButton = new Unit(Strings.OffPrefix + Strings.AutoSkillLabel, 13, this);
		if (Actor.AllowAutoSkill) {
			ResumeButton.Name = Strings.OnPrefix + Strings.AutoSkillLabel;
			ResumeButton.IsChecked = true;
			
		}
		HelpButton = new Unit(Strings.OffPrefix + Strings.AutoPathLabel, -118, this);
		if (Actor.AllowAutoPath) {
			HelpButton.Name = Strings.OnPrefix + Strings.AutoPathLabel;
			HelpButton.IsChecked = true;
			
		}
		if (IsHighQuality) {
			ModeButton.Name = Strings.OnPrefix + Strings.QualityLabel;
			
		} else {
			ModeButton.Name = Strings.OffPrefix + Strings.QualityLabel;
			
		}
		Unit settingsButton = new Unit(Strings.SettingsLabel, -95, this);
		Unit buyButton = new Unit(BuyPending ? Strings.OnPrefix + Strings.AutoBuyLabel : Strings.OffPrefix + Strings.AutoBuyLabel, -12, this);
		menu.SuffixItem(buyButton);
		Unit infoButton = new Unit(HasInfoPanel ? Strings.OnPrefix + Strings.InfoPanelLabel : Strings.OffPrefix + Strings.InfoPanelLabel, 39, this);
		menu.AddEndNode(infoButton);
		Unit cutsceneButton = new Unit(HasCutscene ? Strings.OnPrefix + Strings.CutsceneLabel : Strings.OffPrefix + Strings.CutsceneLabel, 53, this);
		menu.SuffixItem(cutsceneButton);
		Unit extraButton = new Unit(Strings.ExtraLabel, 9, this);
		menu.PutItem(extraButton);
		menu.AppendValue(settingsButton);
		menu.QueueItem(HelpButton);
		menu.AddTrailing(ResumeButton);
		menu.PutItem(Avatar);
		menu.StackItem(ModeButton);
		// Exit starts as the On variant and is replaced by the Off variant when Player.ExitMode is
		// non-zero.
		ExitButton = new Unit(Strings.OnPrefix + Strings.ExitLabel, -81, 1, this);
		if (Player.ExitMode != 0) {
			ExitButton = new Unit(Strings.OffPrefix + Strings.ExitLabel, -103, 1, this);
			
		}
		// The options entry is added only when Actor.HoverIndex is zero or more.
		if (Actor.HoverIndex >= 0) {
			OptionsButton = new Unit(Strings.OnPrefix + Strings.OptionsLabel, -43, 1, this);
			if (Player.OptionsMode != 0) {
				OptionsButton = new Unit(Strings.OffPrefix + Strings.OptionsLabel, 46, 0, this);
				
			}
			menu.AddItemTail(OptionsButton);
			
		}
		menu.SuffixItem(ExitButton);
		if (BubblesEnabled) {
			Slot46.Name = Strings.OnPrefix + Strings.BubblesLabel;
			
		} else {
			Slot46.Name = Strings.OffPrefix + Strings.BubblesLabel;
			
		}
		menu.PushBack(Slot46);
		if (HasPickups) {
			MusicToggle.Name = Strings.OnPrefix + Strings.PickupsLabel;
			
		} else {
			MusicToggle.Name = Strings.OffPrefix + Strings.PickupsLabel;
			
		}
		menu.PushBack(MusicToggle);
		if (InvisibleMode) {
			Slot51.Name = Strings.OnPrefix + Strings.InvisibleLabel;
			
		} else {
			Slot51.Name = Strings.OffPrefix + Strings.InvisibleLabel;
			
		}
		menu.PushItem(Slot51);
		// The confirm button is shared from MainMenuScreen and added only when a default channel
		// is set.
		if (GameLauncher.DefaultChannel != 0) {
			menu.AddEndNode(MainMenuScreen.ConfirmButton);
			
		}
		return menu;
		
	}
	/// <summary>
	/// Same glyph as QueueSpawnMessage, but added with PushBack instead of QueueItem.
	/// </summary>
	public static void QueueSpawnCommand(sbyte kind, int x, int y, int deltaX, int deltaY) {
		ArrowGlyph glyph = new ArrowGlyph(0, x, y, deltaX, deltaY);
		EventBundle.PushBack(glyph);
		
	}
	/// <summary>
	/// Each wake effect is held both in Boats and in object layer 3. Sorting the layer is optional
	/// so callers adding many effects can sort once. ResetEntityFlags clears only Boats.
	/// </summary>
	public static void RegisterEntity(BoatWakeEffect effect, bool sort) {
		Boats.PushBack(effect);
		TileMap.ObjectLayers[3].PushBack(effect);
		if (sort) {
			TrigLookup.SortRankedAll(TileMap.ObjectLayers[3]);
			
		}
	}
	/// <summary>
	/// One button per level name, with the array index passed to each Unit; an empty array gives an
	/// empty list.
	/// </summary>
	private ObjectList BuildLevelButtons() {
		ObjectList buttons = new ObjectList();
		for (int index = 0; index < Strings.LevelNames.Length; index++) {
			Unit button = new Unit(Strings.LevelNames[index], 50, index, this);
			buttons.PushBack(button);
			
		}
		return buttons;
		
	}
	/// <summary>
	/// Each product button gets the same sprite frame before the whole list opens as a standard
	/// menu titled with Strings.ProductTitle.
	/// </summary>
	public void BuildOptionButtons() {
		ObjectList buttons = new ObjectList();
		for (int index = 0; index < GameLauncher.ProductDescriptions.Length; index++) {
			Unit button = new Unit(GameLauncher.ProductDescriptions[index], 56, index, this);
			button.SetSprite(FrameRenderer.TextureFrame16, 1, 7, 2);
			buttons.PushBack(button);
			
		}
		GameClient.DefaultMessageBox.OpenStandardMenu(buttons, 2, Strings.ProductTitle);
		
	}
	/// <summary>
	/// Same append-or-replace pattern as SendTextMessage, with a sheet and phase.
	/// </summary>
	public static void QueueTargetedTextMessage(string text, int x, int y, sbyte color, TileSheet sheet, int phase) {
		TimedEffect message = new TimedEffect(text, x, y, color, sheet, phase);
		int slot = FindFirstEmptySlot(ActionList);
		if (slot == ActionList.CountEntriesOrOne()) {
			ActionList.AddEndNode(message);
			
		} else {
			ActionList.AssignItemAt(message, slot);
			
		}
	}
	/// <summary>
	/// Owner is set before RefreshLifeSpan, and the effect is then attached to that owner, so owner
	/// must not be null.
	/// </summary>
	public static void QueueHitEffect(Actor3 owner, short effectId, short lifeSpan) {
		SkillEffect effect = new SkillEffect(effectId);
		effect.Owner = owner;
		effect.RefreshLifeSpan(lifeSpan);
		owner.AddEffect(effect);
		
	}
	/// <summary>
	/// Holds the same entries as BuildMainMenu and overwrites the same button fields. Every item is
	/// added with PushBack in the order written.
	/// </summary>
	private ObjectList BuildPauseMenu() {
		ObjectList menu = new ObjectList();
		ResumeButton = new Unit(Strings.OffPrefix + Strings.AutoSkillLabel, 25, this);
		if (Actor.AllowAutoSkill) {
			ResumeButton.Name = Strings.OnPrefix + Strings.AutoSkillLabel;
			ResumeButton.IsChecked = true;
			
		}
		HelpButton = new Unit(Strings.OffPrefix + Strings.AutoPathLabel, 18, this);
		if (Actor.AllowAutoPath) {
			HelpButton.Name = Strings.OnPrefix + Strings.AutoPathLabel;
			HelpButton.IsChecked = true;
			
		}
		if (IsHighQuality) {
			ModeButton.Name = Strings.OnPrefix + Strings.QualityLabel;
			
		} else {
			ModeButton.Name = Strings.OffPrefix + Strings.QualityLabel;
			
		}
		Unit settingsButton = new Unit(Strings.SettingsLabel, 19, this);
		Unit buyButton = new Unit(BuyPending ? Strings.OnPrefix + Strings.AutoBuyLabel : Strings.OffPrefix + Strings.AutoBuyLabel, 99, this);
		menu.PushBack(buyButton);
		Unit infoButton = new Unit(HasInfoPanel ? Strings.OnPrefix + Strings.InfoPanelLabel : Strings.OffPrefix + Strings.InfoPanelLabel, 101, this);
		menu.PushBack(infoButton);
		Unit cutsceneButton = new Unit(HasCutscene ? Strings.OnPrefix + Strings.CutsceneLabel : Strings.OffPrefix + Strings.CutsceneLabel, 107, this);
		menu.PushBack(cutsceneButton);
		Unit extraButton = new Unit(Strings.ExtraLabel, 103, this);
		menu.PushBack(extraButton);
		menu.PushBack(settingsButton);
		menu.PushBack(HelpButton);
		menu.PushBack(ResumeButton);
		menu.PushBack(Avatar);
		menu.PushBack(ModeButton);
		ExitButton = new Unit(Strings.OnPrefix + Strings.ExitLabel, 44, 1, this);
		if (Player.ExitMode != 0) {
			ExitButton = new Unit(Strings.OffPrefix + Strings.ExitLabel, 44, 0, this);
			
		}
		if (Actor.HoverIndex >= 0) {
			OptionsButton = new Unit(Strings.OnPrefix + Strings.OptionsLabel, 45, 1, this);
			if (Player.OptionsMode != 0) {
				OptionsButton = new Unit(Strings.OffPrefix + Strings.OptionsLabel, 45, 0, this);
				
			}
			menu.PushBack(OptionsButton);
			
		}
		menu.PushBack(ExitButton);
		if (BubblesEnabled) {
			Slot46.Name = Strings.OnPrefix + Strings.BubblesLabel;
			
		} else {
			Slot46.Name = Strings.OffPrefix + Strings.BubblesLabel;
			
		}
		menu.PushBack(Slot46);
		if (HasPickups) {
			MusicToggle.Name = Strings.OnPrefix + Strings.PickupsLabel;
			
		} else {
			MusicToggle.Name = Strings.OffPrefix + Strings.PickupsLabel;
			
		}
		menu.PushBack(MusicToggle);
		if (InvisibleMode) {
			Slot51.Name = Strings.OnPrefix + Strings.InvisibleLabel;
			
		} else {
			Slot51.Name = Strings.OffPrefix + Strings.InvisibleLabel;
			
		}
		menu.PushBack(Slot51);
		if (GameLauncher.DefaultChannel != 0) {
			menu.PushBack(MainMenuScreen.ConfirmButton);
			
		}
		return menu;
		
	}
	private void UpdateScrollPosition() {
		bool idle = true;
		// Only one key is honoured per call because of the else-if chain. Any branch that clears
		// idle returns before clamping.
		if (GameClient.CheckDirectionKey(0)) {
			RoundIndex += 10;
			idle = false;
			
		} else if (GameClient.CheckDirectionKey(2)) {
			RoundIndex -= 28;
			idle = false;
			
		} else if (GameClient.IsSkillKeyPressed(1)) {
			ScrollY += 97;
			idle = false;
			
		} else if (GameClient.IsSkillKeyPressed(7)) {
			ScrollY -= 83;
			idle = true;
			
		}
		if (!idle) {
			return;
			
		}
		// The first idle call copies the map size from ScrollOrigin, resets the position, and
		// returns before clamping.
		ViewOffset = -20;
		if (!IsInitialized) {
			MapWidth = GameState.ScrollOrigin.MapWidth;
			MapHeight = GameState.ScrollOrigin.MapHeight;
			RoundIndex = 1;
			ScrollY = 0;
			IsInitialized = true;
			return;
			
		}
		// A position within one step of the edge, or past it, snaps to MapWidth. With MapWidth
		// 100, a RoundIndex of 99 becomes 100.
		if (MapWidth - RoundIndex <= 1) {
			RoundIndex = MapWidth;
			
		}
		// With MapWidth 100 and MaxX 30, a RoundIndex of 50 leaves a gap of 50, which is at
		// least 30, so RoundIndex becomes 70.
		if (MapWidth - RoundIndex >= GameState.ScrollOrigin.MaxX) {
			RoundIndex = MapWidth - GameState.ScrollOrigin.MaxX;
			
		}
		// The same rule applies to ScrollY. With MapHeight 80 and MaxY 20, a ScrollY of 10 leaves
		// a gap of 70, so the next check sets it to 60.
		if (MapHeight - ScrollY <= 1) {
			ScrollY = MapHeight;
			
		}
		if (MapHeight - ScrollY >= GameState.ScrollOrigin.MaxY) {
			ScrollY = MapHeight - GameState.ScrollOrigin.MaxY;
			
		}
	}
}
