using System;

// The region-1 string loader (GameClient picks it when ServerRegion is 1). Only one text
// table exists, so region 1 loads the same table as the default loader.
public static class RegionOneStringLoader
{
	public static void LoadStrings()
	{
		Strings.LoadDefaultTexts();
	}
}
