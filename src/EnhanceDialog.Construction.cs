public partial class EnhanceDialog : MessageWindow
{
	public static sbyte MinimumLevel = 0;
	public static sbyte ExpandedMode = 4;
	private ObjectList flowController = new ObjectList();

	public EnhanceDialog()
	{
	}

	public override void Initialize()
	{
		base.Initialize();
		// Spawning runs only once isComplete is set, and then on every sixth frame counter value,
		// such as 0, 6 and 12.
		if (isComplete && GameClient.FrameCounter % 6 == 0)
		{
			for (int i = TrigLookup.RandomWithSign(5), j = 0; j < i; j++)
			{
				// Positions keep a 50-unit margin inside the box that starts at Value3, Value4 and
				// spans Value1 by Value2.
				int x = TrigLookup.RandomWithSign(Value3 + 50, Value3 + Value1 - 50);
				int y = TrigLookup.RandomWithSign(Value4 + 50, Value4 + Value2 - 50);
				flowController.PushBack(new BossAttack(169, 0, x, y, 0));
			}
		}
		for (int k = 0; k < flowController.CountNullSafe(); k++)
		{
			BossAttack x = (BossAttack)flowController.LookupAt(k);
			x.AdvanceTicks();
			if (x.IsActive)
			{
				flowController.UnlinkItem(x);
				// Step back after unlinking so the next pass checks slot k again.
				k--;
			}
		}
	}
}
