/*
 * Sets up the auction screen's starting state. It sizes a flag pair per name and a zeroed score
 * per name from AllNames, then places eight buttons in three columns right of the viewport. It
 * then loads saved text and per-name scores from two stored files, keeping the defaults when a
 * file is absent or a read throws. Top flags are assigned only after scores load, and the footer
 * is built last from TopCount.
 */
using System;

public partial class AuctionScreen : GameState {
	private ObjectList children = new ObjectList();

	private string TitleText = "Số người chơi: ";

	private string footerText = "Số Top: ";

	private string statusText = "";

	private string outputText = "";
	public AuctionScreen()
	{
		itemFlags = RuntimeUtils.CreateJaggedInt(AllNames.Length,2);
		Scores = new int[AllNames.Length];
		
		for (int i = 0; i < Scores.Length; i++){
			Scores[i] = 0;
		}
		
		// Each row is replaced with a fresh pair {1, 0}, whatever CreateJaggedInt produced.
		for (int i = 0; i < itemFlags.Length; i++) 
		{
			itemFlags[i] = new int[2];
			itemFlags[i][0] = 1;
			itemFlags[i][1] = 0;
		}
		
		setTopButton = new Unit("Set Top", 0, this);
		setTopButton.Place(InputRouter.ViewportWidth, 15, null, setTopButton.Name);
		setTopButton.IsHovered = true;
		offButton = new Unit("Off", 1, this);
		offButton.Place(InputRouter.ViewportWidth, 45, null, offButton.Name);
		fightButton = new Unit("Fight", 2, this);
		fightButton.Place(InputRouter.ViewportWidth, 75, null, fightButton.Name);
		lastTimeButton = new Unit("Lần Trước", 3, this);
		// Columns sit at ViewportWidth, plus DefaultWidth+5, plus 2*DefaultWidth+10. Rows are at y
		// 15, 45 and 75.
		lastTimeButton.Place(InputRouter.ViewportWidth + Unit.DefaultWidth + 5, 15, null, lastTimeButton.Name);
		widgetSlot5 = new Unit("+ Win", 4, this);
		widgetSlot5.Place(InputRouter.ViewportWidth + Unit.DefaultWidth + 5, 45, null, widgetSlot5.Name);
		widgetSlot6 = new Unit("- Win", 5, this);
		widgetSlot6.Place(InputRouter.ViewportWidth + Unit.DefaultWidth + 5, 75, null, widgetSlot6.Name);
		autoTop6Button = new Unit("Auto Top 6", 6, this);
		autoTop6Button.Place(InputRouter.ViewportWidth + Unit.DefaultWidth * 2 + 10, 15, null, autoTop6Button.Name);
		offTableButton = new Unit("Off Table", 7, this);
		offTableButton.Place(InputRouter.ViewportWidth + Unit.DefaultWidth * 2 + 10, 45, null, offTableButton.Name);
		children.PushBack(setTopButton);
		children.PushBack(offButton);
		children.PushBack(fightButton);
		children.PushBack(lastTimeButton);
		children.PushBack(widgetSlot5);
		children.PushBack(widgetSlot6);
		children.PushBack(autoTop6Button);
		children.PushBack(offTableButton);
		PlayerCount = AllNames.Length;
		TitleText = "Số người chơi: " + PlayerCount.ToString();

		sbyte[] array = TrigLookup.ReadFileBytesC("SUB_BILAK");
		// Any exception leaves outputText unchanged.
		try
		{
			if (array != null){
				AssetReader reader = new AssetReader(new BytePayload(array));
				outputText = reader.ReadString();
				reader.Close();
			}
		}
		catch (Exception)
		{
		}
		
		sbyte[] array2 = TrigLookup.ReadFileBytesC("SUB_BILAK_TOP");
		try
		{
			if (array2 != null){
				AssetReader reader = new AssetReader(new BytePayload(array2));
				// Each score is one signed byte (-128..127), in AllNames order. If a read throws
				// partway, earlier entries keep their values and the rest stay 0.
				for (int i = 0; i < Scores.Length; i++){
					Scores[i] = reader.ReadRawSByte();
				}
				reader.Close();
			}
		}
		catch (Exception)
		{
		}
		AssignTopHalfFlags();
		footerText = "Số Top: " + TopCount.ToString();
	}
}
