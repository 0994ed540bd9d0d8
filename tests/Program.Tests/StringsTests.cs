using System.IO;
using UnityEngine;
using Xunit;

public class StringsTests
{
	// The title screen builds its buttons from the text table, so the table must be loaded at start.
	[Fact]
	public void StartLoadsTheTableAndTheTitleShowsIt()
	{
		using (var peer = new TestPeer())
		{
			peer.Reply(-38, -40, "", (short)0);
			peer.Reply(-38, -41);
			Strings.PrimaryCaption = null;
			Strings.ActionCaption = null;
			var game = new GameRunner();
			Assert.True(game.RunUntil(() => Strings.PrimaryCaption != null && game.Shows(Strings.PrimaryCaption), 400));
			Assert.True(game.Shows(Strings.ActionCaption));
			Assert.True(game.Shows(Strings.DetailCaption));
		}
	}

	// A stored region of 1 takes the region loader, which must fill the same table.
	[Fact]
	public void RegionOneStartLoadsTheTable()
	{
		using (var peer = new TestPeer())
		{
			peer.Reply(-38, -40, "", (short)0);
			peer.Reply(-38, -41);
			Strings.ConnectionLost = null;
			var game = new GameRunner();
			File.WriteAllBytes(Path.Combine(Application.persistentDataPath, "rms_Main_IPWORLD"), new byte[] { 1 });
			try
			{
				Assert.True(game.RunUntil(() => Strings.ConnectionLost != null, 100));
				Assert.Equal(1, (int)GameClient.ServerRegion);
				Assert.True(game.RunUntil(() => peer.First(-38) != null, 300));
			}
			finally
			{
				GameClient.ServerRegion = 0;
			}
		}
	}

	// Each quest talk line starts with its speaker code, which the dialog drops before showing the
	// line; the level check's line must carry one too, or the giver's sentence loses its first letter.
	[Fact]
	public void QuestLevelCheckIsSpokenByTheGiverInFull()
	{
		using (var peer = new TestPeer())
		{
			peer.Reply(-38, -40, "", (short)0);
			peer.Reply(-38, -41);
			GameClient.LoginScreen = null;
			var game = new GameRunner();
			Assert.True(game.RunUntil(() => GameClient.LoginScreen != null, 2000));
			GameScreen.ActorList.DropAll();
			GameScreen.ActiveBoss = null;
			GameScreen.Player = new Actor { PositionX = 200, PositionY = 200, HitPoints = 100, MaxHp = 100, Level = 5 };
			TileMap.VisibleMapIds = new short[0];
			TileMap.IsLoaded = true;
			GameClient.MainGameScreen.StartIdle();
			GameScreen.ActorList.PushBack(new Actor3 { Identifier = 60, Kind = 2, Name = Strings.MerchantLabel, CharacterType = 2, PositionX = 200, PositionY = 200 });
			// A level-50 quest of the giver (kind 0), opened by its talk (3) at level 5.
			new QuestNode(12) { Kind = 0, TargetId = 60, Level = 50, Description = "1Ahoy" }.OnItemChanged(3, 0);
			Assert.False(char.IsLetter(Strings.RequireLevel[0]));
			Assert.True(game.RunUntil(() => game.Shows(Strings.RequireLevel.Substring(1) + "50."), 100));
		}
	}

	// Callers index these tables directly; each must reach the highest index its caller can use.
	[Fact]
	public void TablesCoverTheIndexesTheirCallersUse()
	{
		Strings.LoadDefaultTexts();
		Assert.True(Strings.EnhancementLines.Length >= 98);   // Enhancement up to 126, line Enhancement - 29
		Assert.True(Strings.EnhancementBonusLines.Length >= 11);        // Enhancement up to 39, line Enhancement - 29
		Assert.True(Strings.TutorialTexts.Length >= 45);      // StoryStep reads entries up to 44
		Assert.True(Strings.StatusInfoLabels.Length >= 8);         // StatusPanel reads entry 7
		Assert.True(Strings.ClanStatLabels.Length >= 6);      // clan rows 1 to 5
		Assert.True(Strings.MainMenuEntryNames.Length >= 16);        // main menu ids 0 to 15
		Assert.True(Strings.RewardNames.Length >= 7);         // reward rows up to 6
		Assert.True(Strings.QuickChatPhrases.Length >= 7);    // CycleIndex % 6 + 1
		Assert.True(Strings.AttackPowerNames.Length >= 6);    // CycleIndex % 5 + 1
		Assert.True(Strings.BlockReasons.Length >= 9);        // chat block reasons 0 to 8
		Assert.True(Strings.AttackModeTooltips.Length >= 5);         // 3 + a 0/1 state
		Assert.True(Strings.SkillLevelPhrases.Length >= Strings.LevelNames.Length);  // chosen from the LevelNames menu
		Assert.True(Strings.ChatPhrases.Length >= Strings.SlotNames.Length);   // chosen from the SlotNames menu
		Assert.Equal(new[] { 4, 4, 2 }, System.Array.ConvertAll(Strings.OptionTooltips, r => r.Length));
	}

	// Templates go through string.Format with the arguments their callers pass; a placeholder past
	// them would turn the dialog into the fixed error text.
	[Fact]
	public void TemplatesFormatWithTheirCallersArguments()
	{
		Strings.LoadDefaultTexts();
		Assert.Contains("3", GameLauncher.FormatTemplate(Strings.SellConfirmFormat, new[] { "3", "Sword", "30", Strings.CurrencyName }));
		Assert.Contains("Sword", GameLauncher.FormatTemplate(Strings.DiscardConfirmFormat, new[] { "3", "Sword" }));
		Assert.Contains("Sword", GameLauncher.FormatTemplate(Strings.ConfirmUseTemplate, new[] { "Gem", "Sword" }));
		Assert.Contains("Sword", GameLauncher.FormatTemplate(Strings.ItemInfoTemplate, new[] { "5", "Sword" }));
		Assert.Contains("Bob", GameLauncher.FormatTemplate(Strings.CrewItemTemplate, new[] { "Bob", "2" }));
		Assert.Contains("Bob", GameLauncher.FormatTemplate(Strings.CrewItemTemplateAlt, new[] { "Bob", "2" }));
		Assert.Contains("east", GameLauncher.FormatTemplate(Strings.QuestNoteTemplate, "east"));
	}

	// A text split at its separator gives back the parts after the first in order, each without the separator.
	[Fact]
	public void SplitSkippingTheFirstPartGivesBackTheOthersWhole()
	{
		Assert.Equal(new[] { null, "c", "d" }, ResourceHelpers.SplitTokensSkipFirst("ab,c,d", ","));
	}

	// The same text split from its first part, by each of these splits, gives back every part whole;
	// the indexed split must end too. A split that never ends fails.
	[Fact]
	public void SplitFromTheFirstPartGivesBackEveryPartWhole()
	{
		string[] parts = null;
		foreach (System.Func<string, string, string[]> split in new System.Func<string, string, string[]>[] { ResourceHelpers.SplitTokensFromOne, ResourceHelpers.SplitTokensStep, ResourceHelpers.SplitTokensReverse })
		{
			Assert.True(System.Threading.Tasks.Task.Run(() => parts = split("ab,c,d", ",")).Wait(5000));
			Assert.Equal(new[] { "ab", "c", "d" }, parts);
		}
		Assert.True(System.Threading.Tasks.Task.Run(() => ResourceHelpers.SplitTokensIndexed("ab,c,d", ",")).Wait(5000));
	}
}
