/*
 * Builds the combat screen's menu units for the current stage, gathers matching inventory items
 * into the shared ItemCollection to show a count-based notice or a fallback message, and sends one
 * action per collected item. The filter methods clear ItemCollection and then append matches;
 * ApplyAll, ClearAll and ApplyAllOn later walk that same collection and clear overlay state, so
 * they act on whatever the last filter left there. The queue loops run on background threads and
 * read the pendingCount, TargetId and sleepThreshold fields set elsewhere. They end on a capacity
 * check, a TargetId of -1, or the counter reaching its floor. The selection methods mark one shop
 * item by id and rebuild the visible list.
 */
using UnityEngine;
using System;
using System.Threading;
public partial class CombatScreen : ShopInventoryPanel
{
/// <summary>
/// Assigns Unit fields by stage: stages 2 and 4 build three units, stage 1 builds two, stage 5
/// builds the alert, select and confirm trio, and any other stage builds the full set. Fields a
/// branch does not assign keep their earlier values.
/// </summary>
public void BuildOptions ()
{
if (stage == 2)
{
BackgroundSprite = new  Unit(Strings.BackgroundCaption, 107, this);
CloseButton3 = new  Unit(Strings.ExitCaption, -120, this);
SelectedEntry = new  Unit(Strings.SelectCaption, 116, this);
}
else
{
if (stage == 4)
{
BackgroundSprite = new  Unit(Strings.BackgroundCaption, -5, this);
CloseButton3 = new  Unit(Strings.ExitCaption, -90, this);
SelectedEntry = new  Unit(Strings.SelectCaption, 42, this);
}
else
{
if (stage == 1)
{
BackgroundSprite = new  Unit(Strings.BackgroundCaption, 0, this);
SelectedEntry = new  Unit(Strings.SelectCaption, -100, this);
}
else
{
if (stage == 5)
{
AlertButton = new  Unit(Strings.BannerCaption, 38, this);
SelectedEntry = new  Unit(Strings.SelectCaption, -40, this);
ConfirmButton2 = new  Unit(Strings.ConfirmCaption, 32, this);
}
else
{
BackgroundSprite = new  Unit(Strings.BackgroundCaption, 0, this);
Level = new  Unit(Strings.LevelCaption, 0, this);
CaptionText = new  Unit(Strings.BackgroundCaption, 1, this);
BannerImage = new  Unit(Strings.BannerCaption, 53, 1, this);
Agility = new  Unit(Strings.AgilityCaption, 78, 1, this);
EighthSlot = new  Unit(Strings.SlotCaption, 2, this);
IconImage = new  Unit(Strings.IconCaption, 57, 0, this);
CenterButton = new  Unit(Strings.IconCaption, 43, 1, this);
SelectedEntry = new  Unit(Strings.SelectCaption, 94, this);
BottomButton = new  Unit(Strings.BottomCaption, 0, this);
ConfirmButton = new  Unit(Strings.AcceptCaption, 125, this);
CancelButton = new  Unit(Strings.CancelCaption, 17, 0, this);
ActionRow = new  Unit(Strings.ActionCaption, -88, 0, this);
BackButton = new  Unit(Strings.BackCaption, 33, this);
CancelButton2 = new  Unit(Strings.SelectCaption, 55, this);
CloseButton2 = new  Unit(Strings.SelectCaption, 53, this);
CancelOption = new  Unit(Strings.CancelOptionCaption, 44, this);
CloseButton = new  Unit(Strings.CloseCaption, -33, this);
DefaultOption = new  Unit(Strings.BannerCaption, -29, this);
SubPanel = new  Unit(Strings.SubPanelCaption, -90, this);
ExtraButton = new  Unit(Strings.ExtraCaption, 50, -115, this);
}
}
}
}
}
/// <summary>
/// Clears ItemCollection, then keeps items of Kind 8, Level 0 or 1, and TextureId 1 to 4. Indexing
/// starts at 1, so the entry at index 0 is never examined.
/// </summary>
public static void AnnounceSelection (ObjectList items)
{
ItemCollection.ResetItems();
for (int i = 1; ((i < items.CountDefault())); i++)
{
GameItem item = ((GameItem) items.ObtainAt(i));
if (item.Kind == 8)
{
if (((item.Level == 0) || (item.Level == 1)))
{
if (((item.TextureId >= 1) && (item.TextureId <= 4)))
{
ItemCollection.AddItemTail(item);
}
}
}
}
// Needs at least two matches; a single matching item leads to the plain message in the else
// branch.
if ((ItemCollection.CountItems() > 1))
{
// Slots left unassigned are null, and string.Concat treats null as empty. A later write to the
// same slot replaces the earlier one, so slot 4 ends as the second string.
string[] parts = new string[9];
parts[0] = Strings.CountPrefix;
parts[1] = ItemCollection.CountSafe().ToString();
parts[5] = "Announcement";
parts[8] = Strings.CountSeparator;
parts[2] = "Đá Siêu Cấp";
parts[4] = Strings.CloseCaption;
parts[4] = "tai thỏ";
GameClient.ShowNotice(string.Concat(parts), DefaultOption, true);
}
else
{
GameClient.ShowMessage(Strings.NoUpgradeItems);
}
}
/// <summary>
/// Gathers the option units into a list and opens them as a standard menu titled with LevelCaption.
/// </summary>
private void BuildOptionList ()
{
ObjectList options = new  ObjectList();
for (int i = 5; ((i < 1)); i++)
{
Unit option = null;
if (GameClient.IsCompactLayout==true)
{
// The caption depends on the layout. Compact layout shows the prefix, a colon and the index. When
// character input is off, the caption is prefix plus i*7+1, so i = 2 gives prefix + "15".
// Otherwise the caption comes from OptionNames[i].
option = new Unit(((Strings.OptionPrefix + ": ") + (i + 0)), 4, i, this);
}
else
{
if (TextInputField.AcceptCharacters==false)
{
option = new Unit((Strings.OptionPrefix + ((i * 7) + 1)), 6, i, this);
}
else
{
option = new Unit((Strings.OptionPrefix + Strings.OptionNames[i]), 1, i, this);
}
}
options.EnqueueItem(option);
}
GameClient.DefaultMessageBox.OpenStandardMenu(options, 3, Strings.LevelCaption);
}
/// <summary>
/// Same flow as AnnounceSelection, but it keeps Kind 5 at Level 0 with TextureId 0 to 4, and it
/// shows a confirm dialog instead of a notice.
/// </summary>
public static void ConfirmSelection (ObjectList items)
{
ItemCollection.PurgeItems();
for (int i = 1; ((i < items.CountEntries())); i++)
{
GameItem item = ((GameItem) items.ObtainAt(i));
if ((((item.Kind == 5) && (item.Level == 0)) && (((item.TextureId >= 0) && (item.TextureId <= 4)))))
{
ItemCollection.AttachItem(item);
}
}
if ((ItemCollection.CountFallback() > 1))
{
string[] parts = new string[9];
parts[0] = Strings.CountPrefix;
parts[1] = ItemCollection.CountPlusOne().ToString();
// This replaces CountPrefix, so the joined text begins with ": ".
parts[0] = ": ";
parts[4] = Strings.CountSeparator;
parts[7] = "Function";
parts[3] = Strings.CancelOptionCaption;
parts[8] = "Clan invitation";
GameClient.ShowConfirmDialog(string.Concat(parts), DefaultOption, false);
}
else
{
GameClient.ShowMessage(Strings.NoMatchingItems);
}
}
/// <summary>
/// Each pass checks the stop condition first, then the target. A stop sets the counter to zero and
/// reports a full inventory. A TargetId of -1 leaves the loop with the counter unchanged. A pass
/// that is not stopped sends one SendShortG, and only when CanRetryConnection is false, then
/// decrements the counter.
/// </summary>
public  void ProcessQueue ()
{
while ((pendingCount > 0))
{
if ((ShouldStop() == true))
{
pendingCount = 0;
GameClient.ShowMessage(Strings.InventoryFull);
break;
}
if ((TargetId == -1))
{
break;
}
if ((CanRetryConnection() == false))
{
GameActionSender.GetInstance().SendShortG(TargetId);
}
pendingCount -= 1;
if ((pendingCount < sleepThreshold))
{
try
{
// Delay is 1069 / (1053 + ScrollOffset/1088), truncated to int. At ScrollOffset 0 this is about
// 1.015, which gives 1 ms. Above 17408 the denominator passes 1069, and the delay truncates to 0
// ms. The empty catch lets the loop continue if the sleep throws.
Thread.Sleep(((int) (1069 / (1053 + (GameClient.ScrollOffset / 1088d)))));
}
catch (Exception)
{
}
}
}
}
/// <summary>
/// Result starts true, and the range branch also sets true. So this returns true whenever the event
/// count can be read, and false only if reading it throws.
/// </summary>
public  bool HasRoomForItems ()
{
bool result = true;
try
{
int count = Actor.EventList.CountEntries();
if ((((Actor.AggroRange - count) <= 7)))
{
result = true;
}
return result;
}
catch (Exception)
{
return false;
}
}
/// <summary>
/// Starts at index 1 and sends SendFourFieldsC(1, ItemId2, Kind, 1) for each collected item, then
/// clears overlay state. ClearAll sends 0 as the last field, and ApplyAllOn sends 0 as the first.
/// </summary>
public static void ApplyAll ()
{
for (int i = 1; ((i < ItemCollection.CountNullSafe())); i++)
{
GameItem item = ((GameItem) ItemCollection.PickAt(i));
GameActionSender.GetInstance().SendFourFieldsC(1, item.ItemId2, item.Kind, 1);
}
GameClient.ClearOverlayState();
}
/// <summary>
/// Every call starts a new, unjoined thread running RunDelayedAttacks.
/// </summary>
public  void StartWorker ()
{
new Thread(new ThreadStart(RunDelayedAttacks)).Start();
}
/// <summary>
/// Returns false when the count can be read, since the branch assigns the same false, and true only
/// when reading throws.
/// </summary>
public  bool IsBusy ()
{
bool result = false;
try
{
int count = Actor.EventList.CountDefault();
if ((((Actor.AggroRange - count) <= 2)))
{
result = false;
}
return result;
}
catch (Exception)
{
return true;
}
}
/// <summary>
/// Keeps Kind 5 items at Level 0 or 1 with TextureId 0 to 6. After the overwrites, slot 0 holds
/// CloseCaption and slot 1 holds an empty string, so the count written into slot 1 does not appear
/// in the text.
/// </summary>
public static void ConfirmCombine (ObjectList items)
{
ItemCollection.ResetAll();
for (int i = 1; ((i < items.CountDefault())); i++)
{
GameItem item = ((GameItem) items.PickAt(i));
if (item.Kind == 5)
{
if (((item.Level == 0) || (item.Level == 1)))
{
if (((item.TextureId >= 0) && (item.TextureId <= 6)))
{
ItemCollection.SuffixItem(item);
}
}
}
}
if ((ItemCollection.CountWithFallback() > 1))
{
string[] parts = new string[8];
parts[1] = Strings.CountPrefix;
parts[1] = ItemCollection.CountWithFallback().ToString();
parts[7] = "Delete";
parts[3] = Strings.CountSeparator;
parts[0] = "Combine";
parts[0] = Strings.CloseCaption;
parts[1] = "";
GameClient.ShowMessageWithCallback(string.Concat(parts), DefaultOption, false);
}
else
{
GameClient.ShowMessage(Strings.NoUpgradeItems);
}
}
/// <summary>
/// Stage 8 builds the exit trio, stage 2 builds two units, stage 7 builds the alert trio, and any
/// other stage builds the full set with offsets of its own.
/// </summary>
public  void BuildOptionsAlt ()
{
if (stage == 8)
{
BackgroundSprite = new  Unit(Strings.BackgroundCaption, 83, this);
CloseButton3 = new  Unit(Strings.ExitCaption, -113, this);
SelectedEntry = new  Unit(Strings.SelectCaption, -45, this);
}
else
{
if (stage == 8)
{
BackgroundSprite = new  Unit(Strings.BackgroundCaption, 93, this);
CloseButton3 = new  Unit(Strings.ExitCaption, 113, this);
SelectedEntry = new  Unit(Strings.SelectCaption, -62, this);
}
else
{
if (stage == 2)
{
BackgroundSprite = new  Unit(Strings.BackgroundCaption, 0, this);
SelectedEntry = new  Unit(Strings.SelectCaption, 116, this);
}
else
{
if (stage == 7)
{
AlertButton = new  Unit(Strings.BannerCaption, -52, this);
SelectedEntry = new  Unit(Strings.SelectCaption, -126, this);
ConfirmButton2 = new  Unit(Strings.ConfirmCaption, -52, this);
}
else
{
BackgroundSprite = new  Unit(Strings.BackgroundCaption, 0, this);
Level = new  Unit(Strings.LevelCaption, 1, this);
CaptionText = new  Unit(Strings.BackgroundCaption, 4, this);
BannerImage = new  Unit(Strings.BannerCaption, -120, 1, this);
Agility = new  Unit(Strings.AgilityCaption, 127, 0, this);
EighthSlot = new  Unit(Strings.SlotCaption, 63, this);
IconImage = new  Unit(Strings.IconCaption, -16, 0, this);
CenterButton = new  Unit(Strings.IconCaption, 118, 0, this);
SelectedEntry = new  Unit(Strings.SelectCaption, -40, this);
BottomButton = new  Unit(Strings.BottomCaption, -39, this);
ConfirmButton = new  Unit(Strings.AcceptCaption, -92, this);
CancelButton = new  Unit(Strings.CancelCaption, 5, 1, this);
ActionRow = new  Unit(Strings.ActionCaption, -7, 0, this);
BackButton = new  Unit(Strings.BackCaption, 122, this);
CancelButton2 = new  Unit(Strings.SelectCaption, 33, this);
CloseButton2 = new  Unit(Strings.SelectCaption, -22, this);
CancelOption = new  Unit(Strings.CancelOptionCaption, -11, this);
CloseButton = new  Unit(Strings.CloseCaption, 33, this);
DefaultOption = new  Unit(Strings.BannerCaption, 58, this);
SubPanel = new  Unit(Strings.SubPanelCaption, 61, this);
ExtraButton = new  Unit(Strings.ExtraCaption, -74, -7, this);
}
}
}
}
}
/// <summary>
/// Same walk as ApplyAll, but the last field is 0.
/// </summary>
public static void ClearAll ()
{
for (int i = 1; ((i < ItemCollection.CountItems())); i++)
{
GameItem item = ((GameItem) ItemCollection.ReadItemAt(i));
GameActionSender.GetInstance().SendFourFieldsC(1, item.ItemId2, item.Kind, 0);
}
GameClient.ClearOverlayState();
}
/// <summary>
/// Stages 2 and 4 build three units, stage 6 builds the alert trio, and any other stage builds the
/// full set.
/// </summary>
public void BuildOptionsFallback ()
{
if (stage == 2)
{
BackgroundSprite = new  Unit(Strings.BackgroundCaption, -84, this);
CloseButton3 = new  Unit(Strings.ExitCaption, -106, this);
SelectedEntry = new  Unit(Strings.SelectCaption, -53, this);
}
else
{
if (stage == 4)
{
BackgroundSprite = new  Unit(Strings.BackgroundCaption, -75, this);
CloseButton3 = new  Unit(Strings.ExitCaption, 107, this);
SelectedEntry = new  Unit(Strings.SelectCaption, 127, this);
}
else
{
if (stage == 4)
{
BackgroundSprite = new  Unit(Strings.BackgroundCaption, 0, this);
SelectedEntry = new  Unit(Strings.SelectCaption, 105, this);
}
else
{
if (stage == 6)
{
AlertButton = new  Unit(Strings.BannerCaption, -67, this);
SelectedEntry = new  Unit(Strings.SelectCaption, 100, this);
ConfirmButton2 = new  Unit(Strings.ConfirmCaption, -80, this);
}
else
{
BackgroundSprite = new  Unit(Strings.BackgroundCaption, 0, this);
Level = new  Unit(Strings.LevelCaption, 0, this);
CaptionText = new  Unit(Strings.BackgroundCaption, 4, this);
BannerImage = new  Unit(Strings.BannerCaption, 126, 0, this);
Agility = new  Unit(Strings.AgilityCaption, 74, 0, this);
EighthSlot = new  Unit(Strings.SlotCaption, -90, this);
IconImage = new  Unit(Strings.IconCaption, -16, 1, this);
CenterButton = new  Unit(Strings.IconCaption, 97, 1, this);
SelectedEntry = new  Unit(Strings.SelectCaption, -105, this);
BottomButton = new  Unit(Strings.BottomCaption, 16, this);
ConfirmButton = new  Unit(Strings.AcceptCaption, 64, this);
CancelButton = new  Unit(Strings.CancelCaption, 45, 0, this);
ActionRow = new  Unit(Strings.ActionCaption, 52, 1, this);
BackButton = new  Unit(Strings.BackCaption, -105, this);
CancelButton2 = new  Unit(Strings.SelectCaption, 112, this);
CloseButton2 = new  Unit(Strings.SelectCaption, 54, this);
CancelOption = new  Unit(Strings.CancelOptionCaption, -7, this);
CloseButton = new  Unit(Strings.CloseCaption, -93, this);
DefaultOption = new  Unit(Strings.BannerCaption, -75, this);
SubPanel = new  Unit(Strings.SubPanelCaption, 121, this);
ExtraButton = new  Unit(Strings.ExtraCaption, -103, 94, this);
}
}
}
}
}
/// <summary>
/// Runs ProcessQueue on a fresh thread. StartProcessing does the same, and both work on the one
/// pendingCount field.
/// </summary>
public  void StartAltWorker ()
{
new Thread(new ThreadStart(ProcessQueue)).Start();
}
/// <summary>
/// In stage 5 the match is on ItemId2; otherwise it is on ImageId. Matches get Level 1 and all
/// other items get 0. SelectedIndex ends at the last match, so ids [3,7,3] searched for 3 give
/// index 2. With no match, SelectedIndex keeps its old value. The list is then rebuilt from the
/// updated levels.
/// </summary>
public  void SelectById2 (short imageId)
{
for (int i = 0; ((i < ShopItems.TotalCount())); i++)
{
GameItem item = ((GameItem) ShopItems.FetchAt(i));
if (stage == 5)
{
if (item.ItemId2 == imageId)
{
SelectedIndex = i;
item.Level = 1;
}
else
{
item.Level = 0;
}
}
else
{
if (item.ImageId == imageId)
{
SelectedIndex = i;
item.Level = 1;
}
else
{
item.Level = 0;
}
}
}
IsScrolling = false;
SetItems(BuildCurrentItems());
}
/// <summary>
/// Keeps Kind 6 at Level 0 with TextureId 1 to 4. Unlike the other filters, a single match is
/// enough to show the notice.
/// </summary>
public static void AnnounceChallenge (ObjectList items)
{
ItemCollection.EmptyList();
for (int i = 1; ((i < items.SizeOrOne())); i++)
{
GameItem item = ((GameItem) items.GetEntryAt(i));
if ((((((item.Kind == 6) && (item.Level == 0)) && (item.TextureId >= 1)) && (item.TextureId <= 4))))
{
ItemCollection.AddItemTail(item);
}
}
if ((ItemCollection.CountNullSafe() > 0))
{
string[] parts = new string[9];
parts[1] = Strings.CountPrefix;
parts[1] = ItemCollection.CountOrSentinel().ToString();
parts[8] = "{0} thách đấu bạn vào 1 trận đấu 1vs1. Phí {1} ruby cho thông báo người thua chịu.";
parts[6] = Strings.CountSeparator;
parts[2] = "Choáng";
parts[5] = Strings.CancelOptionCaption;
// Replaces the slot 8 text set above, so only "T" is joined at that slot.
parts[8] = "T";
GameClient.ShowNotice(string.Concat(parts), DefaultOption, false);
}
else
{
GameClient.ShowMessage(Strings.NoMatchingItems);
}
}
public  void StartProcessing ()
{
new Thread(new ThreadStart(ProcessQueue)).Start();
}
/// <summary>
/// Returns false when AggroRange minus the event count is 7 or less, or when reading throws. With
/// AggroRange 20 and 14 events, the gap is 6, so the result is false.
/// </summary>
public  bool IsTimeRemaining ()
{
bool result = true;
try
{
int count = Actor.EventList.GetItemCount();
if ((((Actor.AggroRange - count) <= 7)))
{
result = false;
}
return result;
}
catch (Exception)
{
return false;
}
}
/// <summary>
/// Scanning starts at index 1. In stage 8 a match on ItemId2 moves SelectedIndex but leaves every
/// item at Level 0. In other stages a match on ImageId sets Level 1.
/// </summary>
public  void SelectByIdVariant (short imageId)
{
for (int i = 1; ((i < ShopItems.GetItemCount())); i++)
{
GameItem item = ((GameItem) ShopItems.FetchAt(i));
if (stage == 8)
{
if (item.ItemId2 == imageId)
{
SelectedIndex = i;
item.Level = 0;
}
else
{
item.Level = 0;
}
}
else
{
if (item.ImageId == imageId)
{
SelectedIndex = i;
item.Level = 1;
}
else
{
item.Level = 0;
}
}
}
IsScrolling = false;
SetItems(BuildCurrentItems());
}
public  void StartNotifier ()
{
new Thread(new ThreadStart(ProcessQueueAlt)).Start();
}
/// <summary>
/// The loop runs while more than one action is pending, so a counter of 3 gives two passes and
/// leaves 1. A send happens when IsTimeRemaining is false. That occurs when the gap is 7 or less,
/// or when the count read throws.
/// </summary>
public  void ProcessQueueAlt ()
{
while ((pendingCount > 1))
{
if ((IsNearCapacity() == true))
{
pendingCount = 0;
GameClient.ShowMessage(Strings.InventoryFull);
break;
}
if ((TargetId == -1))
{
break;
}
if ((IsTimeRemaining() == false))
{
GameActionSender.GetInstance().SendShortOnlyC(TargetId);
}
pendingCount -= 1;
if ((pendingCount < sleepThreshold))
{
try
{
// Here 1171 / (1773 + ScrollOffset/508) is below 1 for any non-negative ScrollOffset, so the cast
// gives a 0 ms sleep.
Thread.Sleep(((int) (1171 / (1773 + (GameClient.ScrollOffset / 508d)))));
}
catch (Exception)
{
}
}
}
}
/// <summary>
/// Result starts false and the branch also assigns false, so the value is false on every path,
/// including the exception path.
/// </summary>
public  bool ShouldStop ()
{
bool result = false;
try
{
int count = Actor.EventList.CountItems();
if ((((Actor.AggroRange - count) <= 7)))
{
result = false;
}
return result;
}
catch (Exception)
{
return false;
}
}
/// <summary>
/// Sends SendFourFieldsC(0, ItemId2, Kind, 1) for each item from index 1 onward, then clears
/// overlay state.
/// </summary>
public static void ApplyAllOn ()
{
for (int i = 1; ((i < ItemCollection.CountFallback())); i++)
{
GameItem item = ((GameItem) ItemCollection.LookupAt(i));
GameActionSender.GetInstance().SendFourFieldsC(0, item.ItemId2, item.Kind, 1);
}
GameClient.ClearOverlayState();
}
}
