/*
 * Handles menu commands for this screen. Some commands set the shared static Mode, and one draws
 * random two-player teams and four-player matches from the player list. Others show the last draw,
 * flag top players or clear the shuffled names. The draw reads PlayerCount and TopCount, fills the
 * static SlotOrder and the name arrays, and then builds outputText, which the show command reads
 * later.
 */
using System;
using UnityEngine;

public partial class AuctionScreen : GameState
{
	public void OnItemChanged(int command, int value)
	{
		switch (command)
		{
		case 0:
			AuctionScreen.Mode = 0;
			break;
		case 1:
			AuctionScreen.Mode = 1;
			break;
		case 2:
			this.selectedNames = new string[AuctionScreen.PlayerCount];
			// An odd count cannot be split into pairs, so the draw stops with a status message and
			// SlotOrder is left as it was.
			if (this.selectedNames.Length % 2 == 1)
			{
				RuntimeUtils.LogEntry("Danh sach nguoi choi le: " + this.selectedNames.Length.ToString());
				this.statusText = "Danh sach nguoi choi le: " + this.selectedNames.Length.ToString();
			}
			else
			{
				this.statusText = "";
				this.CollectPairedNames();
				// Each top player needs its own team, so TopCount must stay below the number of
				// pairs; for example, 8 players allow at most 3.
				if (AuctionScreen.TopCount >= this.selectedNames.Length / 2)
				{
					RuntimeUtils.LogEntry(string.Concat(new string[]
					{
						"Top đang quá nữa danh sách",
						AuctionScreen.TopCount.ToString(),
						"/",
						this.selectedNames.Length.ToString()
					}));
					this.statusText = string.Concat(new string[]
					{
						"Top đang quá nữa danh sách",
						AuctionScreen.TopCount.ToString(),
						"/",
						this.selectedNames.Length.ToString()
					});
				}
				else
				{
					AuctionScreen.SlotOrder = new int[this.selectedNames.Length];
					for (int i = 0; i < AuctionScreen.SlotOrder.Length; i++)
					{
						// Once every top player holds an even slot, each may move to the odd slot
						// of its pair. The even values are distinct, so the top players still fall
						// in distinct pairs (slots 2k and 2k+1) and no two of them share a team.
						if (i == AuctionScreen.TopCount)
						{
							for (int j = 0; j < AuctionScreen.TopCount; j++)
							{
								if (TrigLookup.RandomWithSign(2) == 0)
								{
									AuctionScreen.SlotOrder[j]++;
								}
							}
						}
						if (i < AuctionScreen.TopCount)
						{
							// Top players draw an even slot and redraw until it differs from every
							// earlier slot.
							AuctionScreen.SlotOrder[i] = TrigLookup.RandomWithSign(this.selectedNames.Length / 2) * 2;
							if (i > 0)
							{
								bool flag = false;
								bool flag2 = false;
								while (!flag2)
								{
									flag = false;
									for (int k = 0; k < i; k++)
									{
										if (AuctionScreen.SlotOrder[i] == AuctionScreen.SlotOrder[k])
										{
											flag = true;
										}
									}
									if (!flag)
									{
										flag2 = true;
									}
									else
									{
										AuctionScreen.SlotOrder[i] = TrigLookup.RandomWithSign(this.selectedNames.Length / 2) * 2;
									}
								}
							}
						}
						else
						{
							bool flag3 = false;
							bool flag4 = false;
							// Other players draw any slot and redraw until it is unused; with 8
							// players and top slots 4 and 1, they fill the remaining six.
							AuctionScreen.SlotOrder[i] = TrigLookup.RandomWithSign(this.selectedNames.Length);
							while (!flag4)
							{
								flag3 = false;
								for (int l = 0; l < i; l++)
								{
									if (AuctionScreen.SlotOrder[i] == AuctionScreen.SlotOrder[l])
									{
										flag3 = true;
									}
								}
								if (!flag3)
								{
									flag4 = true;
								}
								else
								{
									AuctionScreen.SlotOrder[i] = TrigLookup.RandomWithSign(this.selectedNames.Length);
								}
							}
						}
					}
					this.shuffledNames = new string[this.selectedNames.Length];
					// Inverts SlotOrder, so the name assigned slot m ends up at position m.
					for (int m = 0; m < this.shuffledNames.Length; m++)
					{
						for (int n = 0; n < AuctionScreen.SlotOrder.Length; n++)
						{
							if (AuctionScreen.SlotOrder[n] == m)
							{
								this.shuffledNames[m] = this.selectedNames[n];
							}
						}
					}
					this.outputText = "";
					RuntimeUtils.LogEntry("===--- Chia Doi ---===");
					// Each run of four consecutive slots forms one match of two pairs.
					for (int num2 = 0; num2 < AuctionScreen.SlotOrder.Length / 4; num2++)
					{
						string text = string.Concat(new string[]
						{
							this.shuffledNames[num2 * 4],
							"-",
							this.shuffledNames[num2 * 4 + 1],
							" VS ",
							this.shuffledNames[num2 * 4 + 2],
							"-",
							this.shuffledNames[num2 * 4 + 3]
						});
						RuntimeUtils.LogEntry(text);
						this.outputText = this.outputText + text + "\n";
					}
					// With an odd number of pairs, such as 10 players giving 5 pairs, the two
					// matches use slots 0 to 7 and the last two names form the leftover team.
					if (AuctionScreen.SlotOrder.Length / 2 % 2 == 1)
					{
						string text2 = string.Concat(new string[]
						{
							"Doi le ",
							this.shuffledNames[this.shuffledNames.Length - 1],
							"-",
							this.shuffledNames[this.shuffledNames.Length - 2]
						});
						RuntimeUtils.LogEntry(text2);
						this.outputText += text2;
					}
					DataHolder dataHolder = new DataHolder();
					SyncedValueWriter writer = new SyncedValueWriter(dataHolder);
					// Any failure while saving is caught and ignored; outputText is already set
					// either way.
					try
					{
						writer.SetText(this.outputText);
						TrigLookup.WriteFileSafeG("SUB_BILAK", dataHolder.GetData());
						writer.ClearPending();
					}
					catch (Exception)
					{
					}
				}
			}
			break;
		case 3:
		{
			string text3 = "Không có dữ liệu";
			// Falls back to a fixed message when no draw has produced output.
			if (this.outputText.Length > 0)
			{
				text3 = this.outputText;
			}
			GameClient.ShowMessage(text3);
			break;
		}
		case 4:
			AuctionScreen.Mode = 2;
			break;
		case 5:
			AuctionScreen.Mode = 3;
			break;
		case 6:
			this.AssignTopHalfFlags();
			break;
		case 7:
			this.shuffledNames = null;
			break;
		}
	}
}
