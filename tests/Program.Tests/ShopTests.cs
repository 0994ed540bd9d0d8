// Issue 8's jobs: the NPC shop opened by the server's shop-stock message (67, HandleActionResult)
// and its buy message (-18), and the create-character screen opened by an empty character list (-2)
// that sends -8. The client runs from Main frame by frame and talks to a loopback TestPeer.
using System;
using UnityEngine;
using Xunit;
using static TestPeer;

public class ShopTests
{
	private const sbyte ShopStock = 67;

	// Item type 107 records: id, image, name, text, level.
	private static readonly object[] RedPotion = { (short)11, (short)3, "Red potion", "Heals a little", (short)0 };
	private static readonly object[] BluePotion = { (short)12, (short)4, "Blue potion", "Restores mana", (short)0 };

	/// <summary>The shop-stock message: shop type, title, item type 107, count, then the records.</summary>
	private static object[] Stock(sbyte shopType, short count, params object[][] records)
	{
		var fields = new System.Collections.Generic.List<object> { shopType, "Potion shop", (sbyte)107, count };
		foreach (object[] record in records)
		{
			fields.AddRange(record);
		}
		return fields.ToArray();
	}

	/// <summary>Starts the client against a peer that answers the login path with this character list, and presses quick play.</summary>
	private static GameRunner LogIn(TestPeer peer, params object[] characterList)
	{
		peer.Reply(-6, -6, (short)1, (short)1, (short)1, (short)1, (short)1, (short)1, (short)1, (short)1, (short)1, (short)1);
		peer.Reply(-2, -2, characterList);
		GameRunner runner = StartAtTitle();
		runner.ClickCanvas(GameClient.StartScreen.PrimaryButton.X, GameClient.StartScreen.PrimaryButton.Y);
		return runner;
	}

	/// <summary>A fresh start run to the title screen.</summary>
	private static GameRunner StartAtTitle()
	{
		SceneManager.CachedInstance = null;
		ChoiceMenuScreen previous = GameClient.StartScreen;
		GameRunner runner = new GameRunner();
		// Stores the resource version as the first-run download (-38) does, so the start goes straight to the title screen.
		DataHolder version = new DataHolder();
		new SyncedValueWriter(version).SetText(GameClient.ClientVersion);
		TrigLookup.WriteFileSafeG("Main_Load_Image_Android_OK", version.GetData());
		Assert.True(runner.RunUntil(() => GameClient.StartScreen != previous && GameClient.CurrentScreen == GameClient.StartScreen), "title screen");
		runner.Frames(1);
		return runner;
	}

	private static string Seen(TestPeer peer, GameRunner runner, string expected)
	{
		return expected + " (sent " + string.Join(",", peer.Ids()) + "; on " + GameClient.CurrentScreen + ": " + string.Join("|", runner.Texts) + ")";
	}

	private static ShopTab OpenShop()
	{
		TabScreen screen = GameClient.CurrentScreen as TabScreen;
		return screen == null ? null : screen.SelectedTab as ShopTab;
	}

	/// <summary>Logs in, creates a character, gets this shop, presses an item's cell twice and its menu's button; returns the buy message.</summary>
	private static TestPeer.Message Buy(TestPeer peer, sbyte shopType, int cell)
	{
		peer.Reply(-8, ShopStock, Stock(shopType, 2, RedPotion, BluePotion));
		GameRunner runner = LogIn(peer, (sbyte)0);
		Assert.True(runner.RunUntil(() => GameClient.CurrentScreen is SceneManager), Seen(peer, runner, "create-character screen"));
		runner.Type("hero");
		runner.Key(KeyCode.Return);
		Assert.True(runner.RunUntil(() => OpenShop() != null), Seen(peer, runner, "shop"));
		ShopTab shop = OpenShop();
		int x = shop.ContentLeft + TextStyle.ScreenHeight * cell + TextStyle.ScreenHeight / 2;
		int y = shop.ContentTop + TextStyle.ScreenHeight / 2;
		runner.ClickCanvas(x, y);
		runner.Frames(5);
		runner.ClickCanvas(x, y);
		runner.Frames(5);
		Assert.True(GameClient.DefaultMessageBox.IsRunning, "item menu");
		((Unit)GameClient.DefaultMessageBox.Items.LookupAt(0)).Engage();
		Assert.True(runner.RunUntil(() => peer.First(-18) != null), "buy message");
		return peer.First(-18);
	}

	[Fact]
	public void ShopStockMessageThroughTheDispatchOpensTheShopWithItsItems()
	{
		using (new TestPeer())
		{
			StartAtTitle();
			Receive(ShopStock, Stock(14, 2, RedPotion, BluePotion));
		}
		ShopTab shop = OpenShop();
		Assert.NotNull(shop);
		Assert.Equal(14, shop.ShopId);
		Assert.Equal("Potion shop", shop.Title);
		Assert.Equal(2, shop.ShopItems.CountNullSafe());
		Assert.Equal("Red potion", ((GameItem)shop.ShopItems.LookupAt(0)).ItemName);
		Assert.Equal(12, ((GameItem)shop.ShopItems.LookupAt(1)).ItemId2);
	}

	[Fact]
	public void BuyingAnItemSendsTheBuyMessageWithItsFieldsInOrder()
	{
		using (TestPeer peer = new TestPeer())
		{
			TestPeer.Message buy = Buy(peer, 14, 1);
			Assert.Equal(14, buy.Byte());
			Assert.Equal(12, buy.Short());
			Assert.Equal(1, buy.Short());
			Assert.True(buy.AtEnd);
		}
	}

	[Fact]
	public void EmptyCharacterListOpensCreateCharacterAndCreateSendsTheTypedName()
	{
		using (TestPeer peer = new TestPeer())
		{
			GameRunner runner = LogIn(peer, (sbyte)0);
			Assert.True(runner.RunUntil(() => runner.Shows(Strings.NewCharacter)), Seen(peer, runner, "create-character screen"));
			runner.Type("hero");
			runner.ClickCanvas(SceneManager.CachedInstance.CreateButton.X, SceneManager.CachedInstance.CreateButton.Y);
			Assert.True(runner.RunUntil(() => peer.First(-8) != null), "create message");
			TestPeer.Message sent = peer.First(-8);
			Assert.Equal("hero", sent.Utf());
			Assert.Equal(0, sent.Byte());
			Assert.Equal(SceneManager.StartHeads[0][0], sent.Short());
			Assert.Equal(SceneManager.StartBodies[0][0], sent.Short());
			Assert.True(sent.AtEnd);
		}
	}

	[Fact]
	public void BuyingInShopType116AlsoSendsTheItemIndex()
	{
		using (TestPeer peer = new TestPeer())
		{
			TestPeer.Message buy = Buy(peer, 116, 0);
			Assert.Equal(116, buy.Byte() & 255);
			Assert.Equal(11, buy.Short());
			Assert.Equal(1, buy.Short());
			Assert.Equal(0, buy.Byte());
			Assert.True(buy.AtEnd);
		}
	}

	[Fact]
	public void ShopStockCutShortOpensNoShop()
	{
		using (new TestPeer())
		{
			StartAtTitle();
			Receive(ShopStock, Stock(14, 2, RedPotion));
			Assert.Same(GameClient.StartScreen, GameClient.CurrentScreen);
		}
	}

	[Fact]
	public void CreateWithABlankNameSendsNothing()
	{
		using (TestPeer peer = new TestPeer())
		{
			GameRunner runner = LogIn(peer, (sbyte)0);
			Assert.True(runner.RunUntil(() => GameClient.CurrentScreen is SceneManager), Seen(peer, runner, "create-character screen"));
			runner.Type("  ");
			runner.Key(KeyCode.Return);
			runner.Frames(20);
			Assert.Null(peer.First(-8));
			Assert.Same(SceneManager.CachedInstance, GameClient.CurrentScreen);
		}
	}

	[Fact]
	public void CharacterListWithACharacterOpensCharacterSelectNotCreate()
	{
		using (TestPeer peer = new TestPeer())
		{
			GameRunner runner = LogIn(peer, (sbyte)1, (short)5, "sailor", (sbyte)0, (short)3, (short)0, (short)6, (short)-1, (sbyte)0, (sbyte)0);
			Assert.True(runner.RunUntil(() => GameClient.CurrentScreen is CharacterSelectScreen), Seen(peer, runner, "character select"));
			Assert.Equal(1, CharacterSelectScreen.characters.CountNullSafe());
			Assert.Null(peer.First(-8));
		}
	}
	[Fact]
	public void TradeRequestIsListedAcceptingItSendsTheAcceptAndThePartnersMoneyShows()
	{
		using (TestPeer peer = new TestPeer())
		{
			GameRunner runner = LogIn(peer, (sbyte)0);
			Assert.True(runner.RunUntil(() => GameClient.CurrentScreen is SceneManager), Seen(peer, runner, "logged in"));
			GameScreen.Player = new Actor { Name = "Me" };
			// The touch layout places picture buttons; the tests have no pictures.
			GameClient.IsTouchMode = false;
			Actor.EventList2.DropAll();
			// -49 [b 6][b side][short id][UTF name]: a player asks to trade; the request list gets a row.
			Receive(-49, new object[] { (sbyte)6, (sbyte)0, (short)44, "Bob" });
			ItemSlot request = (ItemSlot)Actor.EventList2.LookupAt(0);
			Assert.Equal("Bob", request.Target);
			Assert.Equal(4, request.Channel);
			// Tapping its notice picks it (ListMenu.ActiveEntry); its menu's Confirm (20) sends -49 [b 6][short id][b 0][int 1].
			ListMenu.ActiveEntry = request;
			GameClient.PartyMenu.OnItemChanged(20, 0);
			Assert.True(runner.RunUntil(() => peer.First(-49) != null), Seen(peer, runner, "accept"));
			TestPeer.Message accept = peer.First(-49);
			Assert.Equal(6, accept.Byte());
			Assert.Equal(44, accept.Short());
			// The partner's money offer (-49 [b 1][b 1][b 2][int]) is the amount the trade window draws.
			Receive(-49, new object[] { (sbyte)0, (sbyte)0, "Bob" });
			Receive(-49, new object[] { (sbyte)1, (sbyte)1, (sbyte)2, 300 });
			Assert.Equal(300, SelectionScreen.Current.RightPanel.Diamonds);
			// The partner's chat line (-49 [b 2][b 1][UTF]) becomes the bubble over the partner's side.
			Receive(-49, new object[] { (sbyte)2, (sbyte)1, "hi" });
			runner.Frames(2);
			Assert.NotNull(SelectionScreen.Current.RightPanel.ChatBubble);
		}
	}

	[Fact]
	public void PageListMovedDownByKeysKeepsTheSelectedPageInView()
	{
		using (new TestPeer())
		{
			GameRunner runner = StartAtTitle();
			// -83 [b 8][b n]: a list of n pages, five a row, in a window 140 high that scrolls.
			Receive(-83, (sbyte)8, (sbyte)60);
			runner.Frames(2);
			float top = PageLabelY("1");
			for (int i = 0; i < 5; i++)
			{
				runner.Key(KeyCode.DownArrow);
			}
			runner.Frames(40);
			// Page 26 (row 5) is selected; the list scrolls so that it stays inside the window.
			float y = PageLabelY("26");
			Assert.InRange(y, top, top + 140 * CustomGuiRenderer.Scale);
		}
	}

	private static float PageLabelY(string page) => System.Linq.Enumerable.First(GUI.Labels, l => l.text == page).y;

	[Fact]
	public void BuyingTickWithNoMerchantQuestLeavesTheTradeAsItIs()
	{
		GameRunner runner = new GameRunner();
		runner.Frames(5);
		GameScreen.ActorList.DropAll();
		Actor player = GameScreen.Player;
		GameScreen.Player = new Actor { HitPoints = 100 };
		AutoTradeController.IsSellingPhase = false;
		// No merchant is on the map, so no quest is found for the tick.
		new AutoTradeController().ProcessCurrentClient();
		Assert.False(AutoTradeController.IsSellingPhase);
		GameScreen.Player = player;
	}
}
