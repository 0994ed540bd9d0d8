// Tests of the item jobs (ITEMS part): inventory use and removal, upgrade, enhance, skill points and
// stat points. Each drives the screen's own action against the test peer and checks the message it
// sends, field by field; the server messages go through the client's own dispatch.
using System;
using UnityEngine;
using Xunit;
using static TestPeer;

public class ItemsTests
{
	/// <summary>Starts the game, passes the first-run exchange and connects again to the peer, as the login does.</summary>
	private static GameRunner Connect(TestPeer peer)
	{
		peer.Reply(-38, -40, "", (short)0);
		peer.Reply(-38, -41);
		var game = new GameRunner();
		Assert.True(game.RunUntil(() => peer.First(-38) != null, 300));
		Assert.True(game.RunUntil(() => !GameSession.GetSessionInstance().IsConnectedNow(), 200));
		GameSession.GetSessionInstance().ConnectInBackground("127.0.0.1", peer.Port);
		Assert.True(game.RunUntil(() => peer.Connections == 2 && GameSession.GetSessionInstance().IsConnectedNow(), 300));
		return game;
	}

	/// <summary>
	/// The player-info message (3) up to its potential points and skill groups: one stat group
	/// "Str" at 5, `points` potential points, `skillPoints` skill points and 8 skill levels.
	/// </summary>
	private static void ReceivePlayer(short points, short skillPoints)
	{
		GameScreen.Player = null;
		Receive(3, (short)77, "Tester", 500, 100, 450, 90, (short)1, (short)2, (short)3, (short)4, 0, (sbyte)1, 10,
			points, (sbyte)0, (sbyte)0, (sbyte)0, (sbyte)0,
			(sbyte)1, "Str", (short)5, (short)0, (sbyte)0,
			skillPoints, (sbyte)8, new byte[8], new byte[8], (sbyte)0);
	}

	private static TestPeer.Message Sent(GameRunner game, TestPeer peer, sbyte id)
	{
		Assert.True(game.RunUntil(() => peer.First(id) != null, 200));
		return peer.First(id);
	}

	/// <summary>A gear (kind 3) record of the inventory message: id, name, then its fixed fields.</summary>
	private static byte[] Gear(short id, string name)
	{
		return TestPeer.Encode(id, name, new byte[2], (short)5, (short)5, new byte[5], 300, (short)0, new byte[6]);
	}

	[Fact]
	public void InventoryFromTheServerListsItsItemsUsingOneSendsItAndItsRemovalDropsIt()
	{
		using var peer = new TestPeer();
		GameRunner game = Connect(peer);
		ReceivePlayer(0, 0);
		Actor.EventList.DropAll();
		// The inventory (100 [b 0][b kind 3][b n] n gear records) fills the bag list.
		Receive(100, (sbyte)0, (sbyte)3, (sbyte)2, Gear(12, "Old sword"), Gear(13, "Gold ring"));
		Assert.Equal(2, Actor.EventList.CountNullSafe());
		var sword = (GameItem)Actor.EventList.LookupAt(0);
		Assert.Equal("Old sword", sword.ItemName);
		// The world's menu command (6) opens the main menu on the inventory tab; a second press on
		// the chosen cell opens the item's menu of the tab's own buttons.
		GameState before = GameClient.CurrentScreen;
		GameClient.MainGameScreen.Cursor.Engage();
		Assert.Same(GameClient.MainMenuTabs, GameClient.CurrentScreen);
		CombatScreen bag = GameClient.CombatMenu;
		game.ClickCanvas(bag.ContentLeft + 5, bag.ContentTop + 5);
		game.ClickCanvas(bag.ContentLeft + 5, bag.ContentTop + 5);
		Assert.Same(sword, bag.SelectedItem);
		MenuPanel box = GameClient.DefaultMessageBox;
		Assert.Same(GameClient.CombatMenu.Use, box.Items.LookupAt(0));
		// Its first entry, Use (7), sends -22 [short item id][b kind].
		box.OnItemChanged(0, 0);
		TestPeer.Message use = Sent(game, peer, -22);
		Assert.Equal(12, use.Short());
		Assert.Equal(3, use.Byte());
		// Its second, Sell (26, 0), asks to confirm; its Ok sends -21 [b 0][short item id][b kind][short 1].
		game.ClickCanvas(bag.ContentLeft + 5, bag.ContentTop + 5);
		box.SelectedIndex = 1;
		box.OnItemChanged(0, 0);
		((Unit)((MessageWindow)GameClient.OverlayDialog).Children.LookupAt(0)).Engage();
		TestPeer.Message sell = Sent(game, peer, -21);
		Assert.Equal(0, sell.Byte());
		Assert.Equal(12, sell.Short());
		Assert.Equal(3, sell.Byte());
		Assert.Equal(1, sell.Short());
		// The server's removal (100 [b 2][b kind][short id]) takes it out of the inventory.
		Receive(100, (sbyte)2, (sbyte)3, (short)12);
		Assert.False(Actor.EventList.HoldsItem(sword));
		Assert.Equal(1, Actor.EventList.CountNullSafe());
		// Leaves the screen that was current before the menu for the tests that follow.
		GameClient.CurrentScreen = before;
	}

	[Fact]
	public void UpgradeDialogSendsTheChosenItemAndTheServerStepSetsTheBaseItem()
	{
		using var peer = new TestPeer();
		GameRunner game = Connect(peer);
		// The upgrade screen draws over the world; the world here is empty.
		GameScreen.ActorList.DropAll();
		var gear = new GameItem(3, 40, 21);
		Actor.EventList.DropAll();
		Actor.EventList.PushBack(gear);
		// Upgrade dialog (-104) type 7 opens the upgrade screen on the inventory, first item chosen.
		AutoUpgradePanel.Instance = null;
		Receive(-104, (sbyte)7);
		game.Frames(3);
		Assert.Same(AutoUpgradePanel.Instance, GameClient.CurrentScreen);
		// Its action (11) on gear (kind 3) sends -94 [b 4][short item id][b 0][b 0].
		AutoUpgradePanel.Instance.OnItemChanged(11, 0);
		TestPeer.Message upgrade = Sent(game, peer, -94);
		Assert.Equal(4, upgrade.Byte());
		Assert.Equal(21, upgrade.Short());
		Assert.Equal(0, upgrade.Byte());
		Assert.Equal(0, upgrade.Byte());
		// Upgrade step 0 (-94 [b 0][short id][b kind][short amount]) puts the item in the base slot.
		Receive(-94, (sbyte)0, (short)21, (sbyte)3, (short)5);
		Assert.Equal(21, AutoUpgradePanel.ItemSlots[0].ItemId2);
		Assert.Equal(5, AutoUpgradePanel.ItemSlots[0].Stars);
	}

	[Fact]
	public void UpgradeOverlaysDrawTheFirstTwoLinesOfAWrappedItemText()
	{
		using var peer = new TestPeer();
		GameRunner game = Connect(peer);
		BattleScene2.Instance = new BattleScene2(0, -1);
		// Mode 96 draws the overlay, mode 30 the content (low graphics keeps the frame behind them
		// to its plain badge); both show the item text's first two wrapped lines.
		GameClient.IsLowGraphics = true;
		var overlay = new AutoUpgradePanel(96, -1);
		var content = new AutoUpgradePanel(30, -1);
		var item = new GameItem(3, 40, 21);
		item.Text = "Blade of the north wind";
		AutoUpgradePanel.ItemSlots = new GameItem[] { item, item };
		GUI.Labels.Clear();
		overlay.DrawOverlay3(GameClient.Instance.Canvas);
		string[] lines = TextTheme.Preset16.WrapTextArrayG(item.Text, 41);
		Assert.True(game.Shows(lines[0]) && game.Shows(lines[1]));
		GUI.Labels.Clear();
		content.DrawContent(GameClient.Instance.Canvas);
		lines = TextTheme.Preset16.WrapTextArrayD(item.Text, 4);
		Assert.True(game.Shows(lines[0]) && game.Shows(lines[1]));
		GameClient.IsLowGraphics = false;
		BattleScene2.Instance = null;
	}

	[Fact]
	public void UpgradeSceneStartStepQueuesItsEffectsAndSetsItsDeadline()
	{
		using var peer = new TestPeer();
		Connect(peer);
		// Mode 1 (as the server's scene message makes it) runs the defense phase; its start step (phase 0, no deadline yet) sets one.
		var scene = new BattleScene2(1, -1) { PendingTarget = new GameItem(3, 40, 21) };
		AutoUpgradePanel.ItemSlots[1] = new GameItem(3, 40, 22);
		scene.UpdateWave();
		Assert.NotEqual(0, scene.NextActionFrame);
		// The attack phase has the same start step.
		var attack = new BattleScene2(0, -1) { PendingTarget = new GameItem(3, 40, 21) };
		AutoUpgradePanel.ItemSlots[0] = new GameItem(3, 40, 21);
		typeof(BattleScene2).GetMethod("UpdateAttackPhase", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(attack, null);
		Assert.NotEqual(0, attack.NextActionFrame);
		// Mode 2 runs the cooldown phase, whose start step comes on the second (even) frame.
		var cooldown = new BattleScene2(2, -1);
		AutoUpgradePanel.ItemSlots[0] = new GameItem(3, 40, 21);
		cooldown.UpdateWave();
		cooldown.UpdateWave();
		Assert.NotEqual(0, cooldown.NextActionFrame);
		AutoUpgradePanel.ItemSlots[0] = null;
		AutoUpgradePanel.ItemSlots[1] = null;
	}

	[Fact]
	public void SkillItemDrawsItsCooldownAndItsExpiredLabel()
	{
		using var peer = new TestPeer();
		Connect(peer);
		var canvas = new CustomGuiRenderer();
		// Without its picture an item draws the placeholder strip, which nothing here loads: one empty frame.
		TileSheet placeholder = FrameRenderer.TextureFrame11;
		FrameRenderer.TextureFrame11 = new TileSheet(new LoadedImage[1]);
		// Selected value 5 starts a 300 cooldown; the avatar draws the running clock.
		new BattleMoveAnimation(3, 40, 21, "Bolt", 5, 0, 0).DrawAvatar(canvas, 100, 100, 24);
		// Selected value 0: the backdrop shows the expired label.
		GUI.Labels.Clear();
		new BattleMoveAnimation(3, 40, 21, "Bolt", 0, 0, 0).DrawBackdrop(canvas, 100, 100, 24);
		Assert.Contains(GUI.Labels, l => l.text == Strings.Expired);
		FrameRenderer.TextureFrame11 = placeholder;
	}

	[Fact]
	public void EnhanceDialogFromServerSendsItsModeAndTheChosenOption()
	{
		using var peer = new TestPeer();
		GameRunner game = Connect(peer);
		// The server's enhance message (75 [b mode][b 2][short rows]{[short n][n short]}) opens the dialog.
		GameClient.EnhanceScreen = null;
		Receive(75, (sbyte)5, (sbyte)2, (short)1, (short)1, (short)7);
		Assert.Same(GameClient.EnhanceScreen, GameClient.PendingDialog);
		// Its second option (1) sends 75 [b mode][b option].
		GameClient.EnhanceScreen.OnItemChanged(1, 0);
		TestPeer.Message enhance = Sent(game, peer, 75);
		Assert.Equal(5, enhance.Byte());
		Assert.Equal(1, enhance.Byte());
	}

	[Fact]
	public void LearningASkillWithOnePointSendsItAfterConfirm()
	{
		using var peer = new TestPeer();
		GameRunner game = Connect(peer);
		ReceivePlayer(0, 1);
		Assert.Equal(1, Actor.BonusPoints);
		var clock = new Clock("Skills");
		Clock.FlatItems = new ObjectList();
		Clock.FlatItems.PushBack(new SkillInfo(3, 3, 3, 1, 0, "Slash", 1, 10, 1));
		Clock.ItemCount = 1;
		clock.SelectedIndex = 0;
		clock.SelectCurrent();
		// Upgrade (0) with one point left asks to confirm; the confirm's Ok is action 1, index 1.
		clock.OnItemChanged(0, 0);
		clock.OnItemChanged(1, 1);
		TestPeer.Message learn = Sent(game, peer, -17);
		Assert.Equal(3, learn.Short());
		Assert.Equal(1, learn.Short());
	}

	[Fact]
	public void LastPotentialPointGoesToTheSelectedStat()
	{
		using var peer = new TestPeer();
		GameRunner game = Connect(peer);
		ReceivePlayer(1, 0);
		// The world's menu, its stats tab (the third), then its page 1 (the header's band) draws the
		// points left and each stat with its value.
		GameState before = GameClient.CurrentScreen;
		GameClient.MainGameScreen.Cursor.Engage();
		TabScreen menu = GameClient.MainMenuTabs;
		game.ClickCanvas(menu.OriginX + 22, TextStyle.PanelTop + 36 + TextStyle.TabSpacing * 2);
		var panel = (BackgroundSelectPanel)menu.SelectedTab;
		game.ClickCanvas(TextStyle.PanelLeft + 22 + (TextStyle.PanelWidth - 22) / 2, TextStyle.PanelTop + 15);
		Assert.Equal(1, panel.CurrentTab);
		game.Frames(2);
		Assert.True(game.Shows(Strings.PointsLeftLabel + ": 1"));
		// A press on the stat's row with one point left sends it at once.
		var row = game.Where("Str: 5").Value;
		game.Click(row.x + 5, row.y + 5);
		TestPeer.Message add = Sent(game, peer, -16);
		GameClient.CurrentScreen = before;
		Assert.Equal(0, add.Byte());
		Assert.Equal(1, add.Short());
	}

	[Fact]
	public void ItemMenuPutsTheIconOfAnItemWhosePictureIsLoadedInItsInfoBox()
	{
		using var peer = new TestPeer();
		Connect(peer);
		// The menu of an item (kind 1) whose picture, 40 high, an earlier opening has loaded.
		var slot = new ItemSlot(5);
		slot.ApplyPlacementAlt4(0, 0, 1, 2, 3, 4);
		slot.Layout.ImageHeight = 40;
		var menu = new OptionsMenu(1, slot);
		// The icon is drawn inside the info box, which starts at 7/31 of the menu's height and is 52 high.
		int iconY = (int)typeof(OptionsMenu).GetField("iconY", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(menu);
		Assert.InRange(iconY, menu.AreaHeight * 7 / 31, menu.AreaHeight * 7 / 31 + 52);
	}

	/// <summary>
	/// An alert from a new sender shorter than its cut is listed with the whole sender: named (channel 3),
	/// broadcast and feed (channel 4). A new sender of a command, party, whisper, quest or crew message,
	/// with nothing blocked, is listed too.
	/// </summary>
	[Fact]
	public void NamedAlertFromAShortSenderIsListedWhole()
	{
		ItemSlot Listed(string target, sbyte channel)
		{
			ItemSlot slot = ItemSlot.FindEntryInStore(target, channel);
			Actor.EventList2.RemoveItem(slot);
			GameScreen3.EventList.RemoveItem(slot);
			return slot;
		}
		Strings.LoadDefaultTexts();
		string sender = new string('b', 40);
		foreach (var (add, channel) in new (Action<int, sbyte, string, string, int, int>, sbyte)[] { (ItemSlot.AddOrUpdateNamed, 3), (ItemSlot.AddOrUpdateBroadcast, 4), (ItemSlot.AddOrUpdateFeed, 4) })
		{
			add(-1, channel, sender, " is here", 0, 0);
			ItemSlot slot = Listed(Strings.AlertSender, channel);
			Assert.Equal(sender, slot.Body);
			Assert.Equal(sender + " is here", slot.FullText);
		}
		foreach (var (add, channel) in new (Action<int, sbyte, string, string, int, int>, sbyte)[] { (ItemSlot.AddOrUpdateCommand, 0), (ItemSlot.AddOrUpdateParty, 0),
			(ItemSlot.AddOrUpdateWhisper, 0), (ItemSlot.AddOrUpdateQuest, 4), (ItemSlot.AddOrUpdateCrew, 2) })
		{
			add(-1, channel, "Bob", "Ok", 0, 0);
			Assert.NotNull(Listed("Bob", channel));
		}
	}

	[Fact]
	public void ListTrackersFollowAPressADragAndItsRelease()
	{
		// Each step runs on a thread of its own, so that one that never returns fails here.
		void Step(Action step) => Assert.True(System.Threading.Tasks.Task.Run(step).Wait(5000));
		// A list 300 long over the region (0,0)-(100,100).
		LevelTracker NewTracker() => new LevelTracker(0, 0, 100, 100, 20, 10, 300, true);
		// Begun as dragging, at level 100.
		LevelTracker BeginAt100(LevelTracker tracker)
		{
			tracker.BeginTracking();
			tracker.SetCurrentLevel(100);
			tracker.TargetLevel = 100;
			return tracker;
		}
		// A click held at the place set moves the list from 100 to 60, and the release flings it.
		void HoldClickThenRelease(LevelTracker tracker, Action step)
		{
			GameClient.IsPointerReleased = false;
			GameClient.IsPointerClicked = true;
			Step(step);
			Assert.Equal(60, tracker.CurrentLevel);
			GameClient.IsPointerClicked = false;
			GameClient.IsPointerReleased = true;
			Step(step);
		}
		try
		{
			var vertical = NewTracker();
			vertical.SetCurrentLevel(100);
			vertical.TargetLevel = 100;
			// ProcessSampleOne: a press in the region starts the drag, two moves move the list and
			// the release ends the drag with a fling.
			GameClient.MouseX = 50;
			GameClient.MouseY = 50;
			GameClient.IsPointerPressed = true;
			Step(vertical.ProcessSampleOne);
			Assert.True(vertical.IsActive);
			GameClient.MouseY = 40;
			Step(vertical.ProcessSampleOne);
			GameClient.MouseY = 30;
			Step(vertical.ProcessSampleOne);
			Assert.NotEqual(100, vertical.CurrentLevel);
			GameClient.IsPointerPressed = false;
			GameClient.IsPointerReleased = true;
			Step(vertical.ProcessSampleOne);
			// UpdateSlowTracking on a tracker begun as dragging: a click held at a new place moves
			// the list, and the release flings it.
			var slow = BeginAt100(NewTracker());
			GameClient.MouseX = 40;
			HoldClickThenRelease(slow, slow.UpdateSlowTracking);
			// UpdateTrackingSecondary: a press in the idle region, then a move of a tracker begun
			// as dragging.
			var secondary = NewTracker();
			GameClient.IsPointerReleased = false;
			GameClient.IsPointerPressed = true;
			Step(secondary.UpdateTrackingSecondary);
			BeginAt100(secondary);
			GameClient.MouseX = 60;
			Step(secondary.UpdateTrackingSecondary);
			Assert.Equal(40, secondary.CurrentLevel);
			// ProcessSampleTwo and UpdateTrackingQuaternary: a press in the idle region, then a
			// move of a tracker begun as dragging; the quaternary's release flings it.
			var sampleTwo = NewTracker();
			var quaternary = NewTracker();
			GameClient.MouseX = 50;
			Step(sampleTwo.ProcessSampleTwo);
			Step(quaternary.UpdateTrackingQuaternary);
			BeginAt100(sampleTwo);
			BeginAt100(quaternary);
			GameClient.MouseX = 60;
			Step(sampleTwo.ProcessSampleTwo);
			Assert.Equal(90, sampleTwo.CurrentLevel);
			Step(quaternary.UpdateTrackingQuaternary);
			Assert.Equal(90, quaternary.CurrentLevel);
			GameClient.IsPointerPressed = false;
			GameClient.IsPointerReleased = true;
			Step(quaternary.UpdateTrackingQuaternary);
			// UpdateLevelWithHistory on a tracker begun as dragging: a click held lower moves the
			// list, and the release flings it.
			var history = BeginAt100(NewTracker());
			GameClient.MouseY = 40;
			HoldClickThenRelease(history, history.UpdateLevelWithHistory);
			// UpdateFastTracking, UpdateTrackingSeptenary, ProcessSampleThree to Six, UpdateCenteredTracking
			// and the primary, tertiary, quinary and senary steps: a held click pressed in the idle region,
			// then a move of a tracker begun as dragging, and its release.
			var fast = NewTracker();
			var septenary = NewTracker();
			var trackers = new System.Collections.Generic.List<LevelTracker> { fast, septenary };
			Action Of(Func<LevelTracker, Action> method)
			{
				trackers.Add(NewTracker());
				return method(trackers[^1]);
			}
			Action[] steps = { fast.UpdateFastTracking, septenary.UpdateTrackingSeptenary, Of(t => t.ProcessSampleThree), Of(t => t.ProcessSampleFour),
				Of(t => t.ProcessSampleFive), Of(t => t.ProcessSampleSix), Of(t => t.UpdateCenteredTracking), Of(t => t.UpdateTrackingPrimary),
				Of(t => t.UpdateTrackingTertiary), Of(t => t.UpdateTrackingQuinary), Of(t => t.UpdateTrackingSenary) };
			GameClient.IsPointerReleased = false;
			GameClient.IsPointerPressed = true;
			GameClient.IsPointerClicked = true;
			GameClient.MouseX = 50;
			GameClient.MouseY = 50;
			Array.ForEach(steps, Step);
			Assert.True(fast.IsActive);
			trackers.ForEach(tracker => BeginAt100(tracker));
			GameClient.MouseX = 90;
			GameClient.MouseY = 90;
			Array.ForEach(steps, Step);
			Assert.Equal(60, fast.CurrentLevel);
			Assert.Equal(60, septenary.CurrentLevel);
			GameClient.IsPointerPressed = false;
			GameClient.IsPointerClicked = false;
			foreach (Action release in steps)
			{
				GameClient.IsPointerReleased = true;
				Step(release);
			}
		}
		finally
		{
			GameClient.IsPointerPressed = false;
			GameClient.IsPointerClicked = false;
			GameClient.IsPointerReleased = false;
		}
	}
}
