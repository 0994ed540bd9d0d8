/*
 * Drives the client from its start through the title and login screens against a loopback
 * TestPeer, checking the screens reached and the bytes of the messages the client sends. Peer
 * scripts the first-run download (-38) so the client gets past it. StartAtTitle runs frames until
 * a new start screen is current. TypeLogin clicks through the login fields. Each test opens its
 * peer in a using block and scripts replies by request id before running frames.
 * GameClient.StartScreen, MainMenuScreen.IsConnected and the stored bytes are statics shared by
 * every test, so each helper resets or compares them before relying on them.
 */
using System;
using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;

// The start, the login screen and the login exchange, through Main run frame by frame and the
// client's own GameSession talking to a loopback TestPeer.
public class LoginTests
{
	/// <summary>
	/// Ten shorts of 1, the reply body to the data-version request (-6); the version test sends ten
	/// entries in the same reply.
	/// </summary>
	private static readonly object[] TenVersions = Enumerable.Repeat((object)(short)1, 10).ToArray();

	/// <summary>A peer that answers a fresh data folder's first-run download (-38) with no files.</summary>
	private static TestPeer Peer()
	{
		var peer = new TestPeer();
		// A -40 with an empty status text and a file count of 0, then -41 to end the download, so
		// no file frames are expected.
		peer.Reply(-38, -40, "", (short)0);
		peer.Reply(-38, -41);
		return peer;
	}

	private static GameRunner StartAtTitle(System.Action seedStorage = null)
	{
		// Kept so the wait below cannot be met by a start screen left over from an earlier test.
		ChoiceMenuScreen previous = GameClient.StartScreen;
		var game = new GameRunner();
		// Runs before RunUntil starts the frames, so the seeded bytes are in storage when the
		// client first reads them.
		seedStorage?.Invoke();
		Assert.True(game.RunUntil(() => GameClient.StartScreen != previous && GameClient.CurrentScreen == GameClient.StartScreen));
		game.Frames(1);
		// Static, as in the game: a fresh process starts unconnected.
		MainMenuScreen.IsConnected = false;
		return game;
	}

	/// <summary>From the title screen: open the login screen, type both fields, press the login button.</summary>
	private static void TypeLogin(GameRunner game, string user, string password)
	{
		// Callers that have already opened the login screen skip this click, and the Assert.Same
		// check still holds.
		if (GameClient.CurrentScreen == GameClient.StartScreen)
		{
			game.ClickCanvas(GameClient.StartScreen.ActionButton.X, GameClient.StartScreen.ActionButton.Y);
		}
		MainMenuScreen login = GameClient.LoginScreen;
		Assert.Same(login, GameClient.CurrentScreen);
		// The account name goes to whatever field takes focus from a click 10 px inside the left
		// edge, at mid-height.
		game.ClickCanvas(login.LeftMenuButton.Left + 10, login.LeftMenuButton.Top + login.LeftMenuButton.Height / 2);
		game.Type(user);
		game.ClickCanvas(login.Bounds.Left + 10, login.Bounds.Top + login.Bounds.Height / 2);
		game.Type(password);
		game.ClickCanvas(login.BottomOrnament.X, login.BottomOrnament.Y);
	}

	[Fact]
	public void StartRunsMainToItsTenthTickAndDrawsTheTitleScreen()
	{
		using (var peer = Peer())
		{
			var game = new GameRunner();
			// After nine frames nothing has been drawn; the captions appear only once Main reaches
			// its tenth tick.
			game.Frames(9);
			Assert.Empty(game.Texts);
			Assert.True(game.RunUntil(() => game.Shows(Strings.DetailCaption)));
			Assert.True(game.Shows(Strings.ActionCaption));
			Assert.True(game.Shows(Strings.PrimaryCaption));
			Assert.NotNull(peer.First(-38));
		}
	}

	[Fact]
	public void TypedLoginSendsTheLoginMessageWithItsFieldsInOrder()
	{
		using (var peer = Peer())
		{
			peer.Reply(-6, -6, TenVersions);
			var game = StartAtTitle();
			game.ClickCanvas(GameClient.StartScreen.ActionButton.X, GameClient.StartScreen.ActionButton.Y);
			Assert.True(game.Shows(Strings.AccountHint));
			Assert.True(game.Shows(Strings.PasswordHint));
			TypeLogin(game, "alice", "secret1");
			Assert.True(game.RunUntil(() => peer.First(-2) != null));
			TestPeer.Message login = peer.First(-2);
			// Expected order: byte 0, name, password, one unchecked byte, client version, channel,
			// -1, an empty string, one unchecked string, then the end. The quick-play login sends
			// 1 in the first byte instead.
			Assert.Equal(0, login.Byte());
			Assert.Equal("alice", login.Utf());
			Assert.Equal("secret1", login.Utf());
			login.Byte();
			Assert.Equal(GameClient.ClientVersion, login.Utf());
			Assert.Equal(GameLauncher.DefaultChannel, (byte)login.Byte());
			Assert.Equal(-1, login.Byte());
			Assert.Equal("", login.Utf());
			login.Utf();
			Assert.True(login.AtEnd);
			// The data versions (-6) are asked for and answered before the login goes out.
			Assert.True(peer.Ids().IndexOf(-6) < peer.Ids().IndexOf(-2));
		}
	}

	[Fact]
	public void QuickPlayAfterRestartLogsInWithTheStoredName()
	{
		using (var peer = Peer())
		{
			peer.Reply(-6, -6, TenVersions);
			peer.Reply(-2, -57, "guest77");
			var game = StartAtTitle();
			game.ClickCanvas(GameClient.StartScreen.PrimaryButton.X, GameClient.StartScreen.PrimaryButton.Y);
			// The -57 reply to the first login carries "guest77"; the wait ends once the client
			// has stored something under this key.
			Assert.True(game.RunUntil(() => DialogService.LoadBytes("MAIN_frist_login") != null));
			sbyte[] stored = DialogService.LoadBytes("MAIN_frist_login");
			// A second runner seeded with those bytes stands for a restart, so its login is the
			// peer's second -2 message, at index 1.
			game = StartAtTitle(() => DialogService.SaveBytes("MAIN_frist_login", stored));
			game.ClickCanvas(GameClient.StartScreen.PrimaryButton.X, GameClient.StartScreen.PrimaryButton.Y);
			Assert.True(game.RunUntil(() => peer.All(-2).Count == 2));
			TestPeer.Message login = peer.All(-2)[1];
			Assert.Equal(1, login.Byte());
			Assert.Equal("guest77", login.Utf());
		}
	}

	[Fact]
	public void WebPageFillsTheLoginFieldsThroughTheReceiverAndTheLoginSendsThem()
	{
		using (var peer = Peer())
		{
			peer.Reply(-6, -6, TenVersions);
			var game = StartAtTitle();
			game.ClickCanvas(GameClient.StartScreen.ActionButton.X, GameClient.StartScreen.ActionButton.Y);
			// The receiver takes each field as Base64 of its UTF-8 bytes, not as plain text.
			var receiver = GameObject.Find(nameof(HaiTacWebInputReceiver)).GetComponent<HaiTacWebInputReceiver>();
			receiver.OnWebLoginUser(Convert.ToBase64String(Encoding.UTF8.GetBytes("alice")));
			receiver.OnWebLoginPass(Convert.ToBase64String(Encoding.UTF8.GetBytes("secret1")));
			game.ClickCanvas(GameClient.LoginScreen.BottomOrnament.X, GameClient.LoginScreen.BottomOrnament.Y);
			Assert.True(game.RunUntil(() => peer.First(-2) != null));
			TestPeer.Message login = peer.First(-2);
			login.Byte();
			Assert.Equal("alice", login.Utf());
			Assert.Equal("secret1", login.Utf());
		}
	}

	[Fact]
	public void ScriptedCharacterListReachesItsHandler()
	{
		using (var peer = Peer())
		{
			peer.Reply(-6, -6, TenVersions);
			// A character list of one entry (id 7, name "Bob"); the test checks only the count and
			// the name.
			peer.Reply(-2, -2, (sbyte)1, (short)7, "Bob", (sbyte)0, (short)12, (short)1, (short)2, (short)-1, (sbyte)0, (sbyte)0);
			var game = StartAtTitle();
			TypeLogin(game, "alice", "secret");
			Assert.True(game.RunUntil(() => GameClient.CurrentScreen is CharacterSelectScreen));
			Assert.Equal(1, CharacterSelectScreen.characters.CountNullSafe());
			Assert.Equal("Bob", ((RemoteShip)CharacterSelectScreen.characters.LookupAt(0)).Name);
		}
	}

	[Fact]
	public void FailedLoginShowsTheServersMessage()
	{
		using (var peer = Peer())
		{
			peer.Reply(-6, -6, TenVersions);
			peer.Reply(-2, -23, (sbyte)0, "Wrong account name or password.");
			var game = StartAtTitle();
			TypeLogin(game, "alice", "wrong");
			Assert.True(game.RunUntil(() => game.Shows("Wrong account name or password.")));
			// A -23 refusal leaves the client on the login screen with the server's text drawn.
			Assert.Same(GameClient.LoginScreen, GameClient.CurrentScreen);
		}
	}

	[Fact]
	public void OnlyDataVersionsThatDifferFromTheStoredOnesAskForTheirTables()
	{
		using (var peer = Peer())
		{
			// A monster table of version 5 is stored (empty); the other tables are not.
			var game = StartAtTitle(() =>
			{
				DialogService.SaveBytes("MAIN_VerdataMon", new sbyte[] { 0, 5 });
				DialogService.SaveBytes("MAIN_dataMon", new sbyte[] { 0, 0 });
			});
			// Seven entries are 5 and three are 0; with the monster table stored at version 5, six
			// table requests (-7) are expected.
			peer.Reply(-6, -6, (short)5, (short)5, (short)5, (short)0, (short)5, (short)5, (short)0, (short)0, (short)5, (short)5);
			TypeLogin(game, "alice", "secret");
			Assert.True(game.RunUntil(() => peer.First(-2) != null));
			var ids = peer.Ids();
			// Only the last six -7 messages are checked; each one's first byte is the id of the
			// table asked for.
			var asked = peer.All(-7).Skip(peer.All(-7).Count - 6).Select(m => m.Byte()).ToArray();
			Assert.Equal(new sbyte[] { 28, 2, 6, 7, 12, 29 }, asked);
			// All six requests come after the versions reply and before the login.
			Assert.True(ids.IndexOf(-6) < ids.LastIndexOf(-7) - 5);
			Assert.True(ids.LastIndexOf(-7) < ids.IndexOf(-2));
		}
	}

	[Fact]
	public void FirstRunDownloadReadsFourByteLengthsAndStoresTheFiles()
	{
		using (var peer = new TestPeer())
		{
			// -39 goes out with a 4-byte length; the frames after it only decode if the client reads it so.
			peer.Reply(-38, -40, "", (short)1);
			// The -39 body is the name, an int length of 3 and the three bytes, stored under
			// "Main_Image_" plus the name.
			peer.Reply(-38, -39, "x.png", 3, new byte[] { 1, 2, 3 });
			peer.Reply(-38, -41);
			StartAtTitle();
			Assert.Equal(new sbyte[] { 1, 2, 3 }, DialogService.LoadBytes("Main_Image_x.png"));
		}
	}

	[Fact]
	public void RefusedConnectLeavesTheSessionClosedSoTheNextConnectReachesTheServer()
	{
		// Nothing listens on port 9, so the start's connect is refused.
		Environment.SetEnvironmentVariable("GAME_SERVER_HOST", "127.0.0.1");
		Environment.SetEnvironmentVariable("GAME_SERVER_PORT", "9");
		// The old thread is kept so the wait can tell that the start's own connect attempt has run
		// and ended.
		System.Threading.Thread before = GameSession.ConnectThread;
		var game = new GameRunner();
		Assert.True(game.RunUntil(() => GameSession.ConnectThread != before && !GameSession.ConnectThread.IsAlive));
		Assert.False(GameSession.GetSessionInstance().IsConnectedNow());
		using (var peer = Peer())
		{
			// With the peer now listening, this connect must succeed within 300 frames, which
			// shows the refused session was left closed.
			GameClient.ConnectToServer();
			Assert.True(game.RunUntil(() => peer.Connections == 1 && GameSession.GetSessionInstance().IsConnectedNow(), 300));
		}
	}
}
