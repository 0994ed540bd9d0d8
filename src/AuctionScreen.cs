/*
 * Handles pointer clicks on a grid of name cells, where Mode decides whether a click toggles one
 * of the cell's two flags or changes its score and saves every score. After any hit it recounts
 * both flags into the static totals and heading texts, then updates children and the base state.
 */
using System;

public partial class AuctionScreen : GameState {
	Unit setTopButton;
	Unit offButton;
	Unit fightButton;
	Unit lastTimeButton;
	Unit widgetSlot5;
	Unit widgetSlot6;
	Unit autoTop6Button;
	Unit offTableButton;
	int[][] itemFlags;
	string[] selectedNames;
	public static int[] SlotOrder;
	public static int[] Scores;
	string[] shuffledNames;
	public static int PlayerCount;
	public static int TopCount;
	public void UpdateSlots() {
		bool landed = false;
		for (int i = 0; i < AllNames.Length; i++) {
			// Cells fill columns of ten, each 50 by 20; index 13 sits in column 1, row 3, at (62,
			// 74).
			if (GameClient.IsPointerClicked && GameClient.IsMouseInArea(i / 10 * 60 + 2, i % 10 * 24 + 2, 50, 20)) {
				if (Mode == 1) {
					// In mode 1 the second flag is cleared, and in mode 0 the first is set, so
					// these modes never leave the second flag on without the first.
					if (itemFlags[i][1] == 1) {
						itemFlags[i][1] = 0;
					}
					if (itemFlags[i][0] == 1) {
						itemFlags[i][0] = 0;
					} else {
						itemFlags[i][0] = 1;
					}
				} else if (Mode == 0) {
					if (itemFlags[i][0] == 0) {
						itemFlags[i][0] = 1;
					}
					if (itemFlags[i][1] == 1) {
						itemFlags[i][1] = 0;
					} else {
						itemFlags[i][1] = 1;
					}
				} else {
					if (Mode == 2) {
						Scores[i]++;
					} else if (Mode == 3) {
						Scores[i]--;
					}
					DataHolder data = new DataHolder();
					SyncedValueWriter writer = new SyncedValueWriter(data);
					try {
						for (int j = 0; j < Scores.Length; j++) {
							// The cast keeps only the low byte, so a score of 128 is saved as
							// -128.
							writer.SetSByteDirect((sbyte)Scores[j]);
						}
						TrigLookup.WriteFileSafeG("SUB_BILAK_TOP", data.GetData());
						writer.ClearPending();
					} catch (Exception e) {
					}
				}
				// Clearing the click stops later cells in this loop from acting on the same press.
				GameClient.IsPointerClicked = false;
				landed = true;
			}
		}
		if (landed) {
			// Totals are rebuilt from scratch, and only when a cell was hit.
			PlayerCount = 0;
			TopCount = 0;
			for (int i = 0; i < AllNames.Length; i++) {
				if (itemFlags[i][0] == 1) {
					PlayerCount++;
				}
				if (itemFlags[i][1] == 1) {
					TopCount++;
				}
			}
			TitleText = "Số người chơi: " + PlayerCount;
			footerText = "Số Top: " + TopCount;
		}
		for (int i = 0; i < children.CountNullSafe(); i++) {
			((Unit)children.LookupAt(i)).UpdateSlots();
		}
		base.UpdateSlots();
	}
}
