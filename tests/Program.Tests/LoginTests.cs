using Xunit;

public class LoginTests
{
	[Fact]
	public void StartReachesFirstScreen()
	{
		using (var peer = new TestPeer())
		{
			peer.Reply(-38, -40, "", (short)0);
			peer.Reply(-38, -41);
			var game = new GameRunner();
			Assert.True(game.RunUntil(() => peer.First(-38) != null, 300));
			game.Frames(50);
			System.Console.WriteLine(string.Join("|", game.Texts));
		}
	}
}
