// The GAMES jobs: register an account, the lucky wheel, the slot machine, the lucky spin, the auction list, trading with a player
// and the pet list, each through the client's own session talking to a loopback TestPeer: a screen
// action sends its message, a scripted server message reaches its handler through the dispatch
// and changes what the screen shows.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class GamesTests
{
	/// <summary>A start past the first-run download, connected again as after login.</summary>
	private static GameRunner Connected(TestPeer peer)
	{
		peer.Reply(-38, -40, "", (short)0);
		peer.Reply(-38, -41);
		ChoiceMenuScreen previous = GameClient.StartScreen;
		var game = new GameRunner();
		// The start settles on its title screen before the tests open their screens over it.
		Assert.True(game.RunUntil(() => GameClient.StartScreen != previous && GameClient.CurrentScreen == GameClient.StartScreen, 2000));
		Assert.True(game.RunUntil(() => !GameSession.GetSessionInstance().IsConnectedNow(), 200));
		// The closed connection's sender thread checks every 5 ms whether to stop; connecting again
		// sooner leaves two senders writing one stream.
		System.Threading.Thread.Sleep(30);
		GameClient.ConnectToServer();
		Assert.True(game.RunUntil(() => peer.Connections == 2 && GameSession.GetSessionInstance().IsConnectedNow(), 300));
		return game;
	}

	[Fact]
	public void RegisterSendsUserAndPasswordAndShowsTheCreatedAccount()
	{
		using (var peer = new TestPeer())
		{
			peer.Reply(-38, -40, "", (short)0);
			peer.Reply(-38, -41);
			peer.Reply(-26, -26, "carol", "pass99");
			ChoiceMenuScreen previous = GameClient.StartScreen;
			var game = new GameRunner();
			Assert.True(game.RunUntil(() => GameClient.StartScreen != previous && GameClient.CurrentScreen == GameClient.StartScreen));
			game.Frames(1);
			game.ClickCanvas(GameClient.StartScreen.ActionButton.X, GameClient.StartScreen.ActionButton.Y);
			MainMenuScreen login = GameClient.LoginScreen;
			game.ClickCanvas(login.LeftMenuButton.Left + 10, login.LeftMenuButton.Top + login.LeftMenuButton.Height / 2);
			game.Type("carol");
			game.ClickCanvas(login.Bounds.Left + 10, login.Bounds.Top + login.Bounds.Height / 2);
			game.Type("pass99");
			// The menu's register entry switches the button to Register (action 3).
			login.OnItemChanged(2, 0);
			game.ClickCanvas(login.BottomOrnament.X, login.BottomOrnament.Y);
			Assert.True(game.RunUntil(() => peer.First(-26) != null));
			TestPeer.Message signUp = peer.First(-26);
			Assert.Equal("carol", signUp.Utf());
			Assert.Equal("pass99", signUp.Utf());
			Assert.True(signUp.AtEnd);
			// The server's answer shows the account and keeps it for the next login.
			Assert.True(game.RunUntil(() => game.Shows(Strings.RegisterSuccessText)));
			Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "rms_MAIN_user_pass")));
		}
	}

	[Fact]
	public void RegisterWithAnEmptyPasswordSendsNothingAndSaysSo()
	{
		using (var peer = new TestPeer())
		{
			GameRunner game = Connected(peer);
			MainMenuScreen login = GameClient.LoginScreen;
			login.LeftMenuButton.SetTextAndCaret("carol");
			login.Bounds.SetTextAndCaret(" ");
			login.OnItemChanged(3, 0);
			Assert.True(game.RunUntil(() => game.Shows(Strings.EnterAccountAndPassword)));
			Assert.Null(peer.First(-26));
		}
	}

	[Fact]
	public void WheelOpenedByTheServerAsksForItsPrizesShowsThemAndSpinsFromBothButtons()
	{
		using (var peer = new TestPeer())
		{
			GameRunner game = Connected(peer);
			peer.Send(77, (sbyte)0, "Lucky wheel");
			Assert.True(game.RunUntil(() => peer.First(77) != null));
			Assert.Same(WheelPanel.Instance, GameClient.CurrentScreen);
			Assert.Equal("Lucky wheel", WheelPanel.Instance.Title);
			Assert.Equal(1, peer.First(77).Byte());
			// The prizes: count, then per slot type, kind, template, amount and state.
			peer.Send(77, (sbyte)1, (sbyte)2, (sbyte)0, (sbyte)3, (short)12, 5, (sbyte)0, (sbyte)1, (sbyte)4, (short)40, 100, (sbyte)1);
			Assert.True(game.RunUntil(() => GameScreen2.WheelItems.CountNullSafe() == 2));
			Assert.Equal(100, ((GameItem)GameScreen2.WheelItems.LookupAt(1)).Quantity);
			// The constructor lists the one-spin button (77 [4]) first, then the multi-spin one (77 [3]).
			Unit one = (Unit)WheelPanel.Instance.ControlList2.LookupAt(0), many = (Unit)WheelPanel.Instance.ControlList2.LookupAt(1);
			game.ClickCanvas(one.X, one.Y);
			game.ClickCanvas(many.X, many.Y);
			Assert.True(game.RunUntil(() => peer.All(77).Count == 3));
			Assert.Equal(new[] { 4, 3 }, new int[] { peer.All(77)[1].Byte(), peer.All(77)[2].Byte() });
		}
	}

	[Fact]
	public void SlotMachinePrizesFromTheServerAreSetOnItsRing()
	{
		using (var peer = new TestPeer())
		{
			GameRunner game = Connected(peer);
			peer.Send(82, (sbyte)0);
			Assert.True(game.RunUntil(() => peer.First(82) != null));
			Assert.Same(SlotMachineScreen.Instance, GameClient.CurrentScreen);
			// The prizes (case 3): count, then kind and id of each.
			peer.Send(82, (sbyte)3, (sbyte)2, (sbyte)1, (short)10, (sbyte)2, (short)11);
			Assert.True(game.RunUntil(() => GameScreen2.Items.CountNullSafe() == 2 && ((GameItem)GameScreen2.Items.LookupAt(1)).ImageId == 11));
			// The second prize sits at 45 degrees on the ring around the wheel centre.
			GameItem second = (GameItem)GameScreen2.Items.LookupAt(1);
			Assert.True(second.PosX > SlotMachineScreen.Instance.WheelCenterX && second.PosY > SlotMachineScreen.Instance.WheelCenterY);
		}
	}

	[Fact]
	public void LuckySpinOfThreeSpinsAgainAfterEachEmptyAnswerAndShowsTheWonBadge()
	{
		using (var peer = new TestPeer())
		{
			GameRunner game = Connected(peer);
			// Opens the spin (step 0): potion id, potions held, position, image.
			peer.Send(-95, (sbyte)3, (sbyte)0, (short)77, (short)5, (sbyte)4, (short)12);
			Assert.True(game.RunUntil(() => GameClient.CurrentScreen is PotionSpinScreen));
			PotionSpinScreen spin = PotionSpinScreen.Instance;
			spin.OnItemChanged(1, 0);
			spin.dialog.InputField.SetTextAndCaret("3");
			spin.OnItemChanged(2, 0);
			for (int n = 1; n <= 3; n++)
			{
				Assert.True(game.RunUntil(() => peer.All(-95).Count == n, 1000));
				TestPeer.Message sent = peer.All(-95)[n - 1];
				Assert.Equal(new[] { 3, 1, 77 }, new int[] { sent.Byte(), sent.Byte(), sent.Short() });
				// The answer (step 1): potions left, badge image (-1: none), with a badge its kind.
				peer.Send(-95, n < 3 ? new object[] { (sbyte)3, (sbyte)1, (short)(5 - n), (short)-1 } : new object[] { (sbyte)3, (sbyte)1, (short)2, (short)12, (sbyte)1 });
			}
			Assert.True(game.RunUntil(() => Enumerable.Range(0, spin.BetServer.CountNullSafe()).Any(i => spin.BetServer.LookupAt(i) is TimedEffect), 1000));
			Assert.False(PotionSpinScreen.spinRunning);
			Assert.Equal(3, peer.All(-95).Count);
		}
	}

	[Fact]
	public void AuctionAskedFromTheGameMenuOpensWithTheServersLots()
	{
		using (var peer = new TestPeer())
		{
			GameRunner game = Connected(peer);
			AuctionScreen2.Instance = null;
			GameClient.MainGameScreen.OnItemChanged(22, 0);
			Assert.True(game.RunUntil(() => peer.First(-30) != null));
			TestPeer.Message ask = peer.First(-30);
			Assert.Equal(new sbyte[] { 2, 2, 0 }, new[] { ask.Byte(), ask.Byte(), ask.Byte() });
			// One lot: id, grid x, y, index, kind, name, index, template, style, status.
			peer.Send(-30, (sbyte)0, (sbyte)1, (sbyte)9, 1, 2, 3, (sbyte)3, "Old sword", (short)4, (short)55, (sbyte)0, (sbyte)0);
			Assert.True(game.RunUntil(() => AuctionScreen2.Instance != null));
			Assert.Same(AuctionScreen2.Instance, GameClient.CurrentScreen);
			Assert.Equal(1, AuctionScreen2.Instance.Entries.CountNullSafe());
			ItemSlot lot = (ItemSlot)AuctionScreen2.Instance.Entries.LookupAt(0);
			Assert.Equal(9, lot.MessageId);
			// A bid result (type 1): lot id, bidder, price, time left; the player's own bid marks the lot.
			GameScreen.Player = new Actor { Identifier = 77 };
			peer.Send(-30, (sbyte)1, (sbyte)9, (short)77, 1500, 60);
			Assert.True(game.RunUntil(() => lot.Sound.BidPrice == 1500));
			Assert.Equal(1, lot.Status);
			Assert.Equal(60, lot.Sound.TimeLeft);
		}
	}

	[Fact]
	public void TradeOpenedByTheServerSendsTheOfferedMoneyAndShowsThePartners()
	{
		using (var peer = new TestPeer())
		{
			GameRunner game = Connected(peer);
			SelectionScreen.Current = null;
			GameScreen.Player = new Actor { Name = "Me" };
			// The touch layout places picture buttons; the tests have no pictures, so keys drive it.
			GameClient.IsTouchMode = false;
			peer.Send(-49, (sbyte)0, (sbyte)0, "Dave");
			Assert.True(game.RunUntil(() => SelectionScreen.Current != null));
			SelectionScreen trade = SelectionScreen.Current;
			Assert.Same(trade, GameClient.CurrentScreen);
			Assert.Equal("Dave", trade.RightPanel.Name);
			// Money: the amount dialog, then its confirm button (command 3, index 0).
			trade.OnItemChanged(2, 0);
			((SelectionPanel)GameClient.OverlayDialog).InputField.SetTextAndCaret("500");
			trade.OnItemChanged(3, 0);
			Assert.True(game.RunUntil(() => peer.First(-49) != null));
			TestPeer.Message offer = peer.First(-49);
			Assert.Equal(1, offer.Byte());
			Assert.Equal(0, offer.Short());
			Assert.Equal(6, offer.Byte());
			Assert.Equal(500, offer.Int());
			// The partner's money: action 1, side 1, type 2, amount.
			peer.Send(-49, (sbyte)1, (sbyte)1, (sbyte)2, 700);
			Assert.True(game.RunUntil(() => trade.RightPanel.Money == 700));
		}
	}

	[Fact]
	public void PetListFromTheServerSendsTheChosenEntry()
	{
		using (var peer = new TestPeer())
		{
			GameRunner game = Connected(peer);
			// The list (-80 type 0): steps left, count, then index, name, rank, level; type 2 opens it.
			peer.Send(-80, (sbyte)0, (short)3, (sbyte)2, (short)11, "Parrot", (short)1, (short)5, (short)12, "Monkey", (short)2, (short)6);
			peer.Send(-80, (sbyte)2, (short)3);
			Assert.True(game.RunUntil(() => GameClient.CurrentScreen == ItemListMenu2.Instance && ItemListMenu2.Instance != null));
			Assert.Equal(2, Actor.MaxLevelAttributeList.Size());
			game.Key(KeyCode.DownArrow);
			game.Key(KeyCode.Return);
			Assert.True(game.RunUntil(() => peer.First(49) != null));
			TestPeer.Message chosen = peer.First(49);
			Assert.Equal(0, chosen.Byte());
			Assert.Equal(12, chosen.Short());
		}
	}

	[Fact]
	public void AnimationReadInTheAltLayoutKeepsEveryFrameAndItsSequence()
	{
		var animation = new SpriteAnimation(null, false);
		// Two frame records (five bytes each), one group whose part count 2 holds one part (x, y,
		// frame, kind, level), a sequence of two, then the skipped byte, three empty segment tables
		// and the three flags.
		animation.ParseFramesAlt(new sbyte[] {
			2, 0, 1, 2, 3, 4, 1, 5, 6, 7, 8,
			0, 1, 2, 0, 10, 0, 20, 1, 0, 0,
			2, 0, 3, 0, 4,
			0, 0, 0, 0, 9, 8, 7 }, false);
		Assert.Equal(7, animation.Frames2[1].Width);
		Assert.Equal(1, animation.Frames.CountSize());
		Assert.Equal(new sbyte[] { 3, 4 }, animation.Sequence);
	}

	[Fact]
	public void UpgradeGridForThreeItemsHasAWaypointAndASlotForEach()
	{
		GameItem[] slots = AutoUpgradePanel.ItemSlots;
		try
		{
			var panel = new AutoUpgradePanel();
			panel.BuildLayout3(0, 3);
			Assert.Equal(3, panel.Waypoints.Length);
			Assert.Equal(3, AutoUpgradePanel.ItemSlots.Length);
		}
		finally
		{
			AutoUpgradePanel.ItemSlots = slots;
		}
	}

	[Fact]
	public void AnimationDrawnAtAPlaceWithTwoBackPartsReturns()
	{
		var animation = new SpriteAnimation(null, false);
		animation.Frames2 = new[] { new SpriteFrame(0, 0, 0, 4, 4) };
		var back = new ObjectList();
		back.AddEntry(new PackedCoords(1, 2, 0));
		back.AddEntry(new PackedCoords(3, 4, 0));
		animation.Frames.AddEntry(new ListMerger(new ObjectList(), back));
		// A server time before the first request time keeps the draw from asking the server for the picture;
		// the entry it leaves in the shared animation cache is dropped, as later starts expect it empty.
		long time = GameClient.LastServerTime;
		GameClient.LastServerTime = -1;
		try
		{
			Assert.True(System.Threading.Tasks.Task.Run(() => animation.DrawAltAt(new CustomGuiRenderer(), 10, 10, 0)).Wait(5000));
		}
		finally
		{
			GameClient.LastServerTime = time;
			SpriteAnimation.Cache.ClearAll();
		}
	}

	[Fact]
	public void UpgradePathsInMode76OnFrame49QueueTheirEffect()
	{
		GameItem[] slots = AutoUpgradePanel.ItemSlots;
		int frame = GameClient.FrameCounter;
		try
		{
			var panel = new AutoUpgradePanel();
			panel.BuildLayout3(0, 3);
			panel.Mode = 76;
			GameClient.FrameCounter = 49;
			panel.DrawPaths();
			Assert.Equal(1, panel.EffectQueue.CountNullSafe());
		}
		finally
		{
			AutoUpgradePanel.ItemSlots = slots;
			GameClient.FrameCounter = frame;
		}
	}
}
