/*
 * Turns numbered panel actions into item dialogs, quantity prompts and server requests, and builds
 * the option entries and filtered item lists behind them. Menu entries are created as Unit objects
 * that carry an action id and an index, and those ids match the cases in OnItemChanged, so one
 * flow runs through several calls: case 26 opens a quantity prompt whose button carries id 8, case
 * 8 shows a confirmation whose button carries id 9, and case 9 sends the request. SelectedItem,
 * Tooltip (the open input dialog whose text a later case parses) and DefaultIndex (the quantity
 * carried from case 8 to case 9) are shared between those calls. BuildOptionMenus must run for the
 * current stage before the cases that push its Unit fields into menus. The static filters refill
 * the shared ItemCollection before showing their result message.
 */
using System;
using System.Threading;
using UnityEngine;

public partial class CombatScreen : ShopInventoryPanel
{
    /// <summary>
    /// Dispatches on actionId; index is the choice within the menu or dialog that raised the
    /// action. Several cases read fields set by earlier cases, so the order in which dialogs fire
    /// matters.
    /// </summary>
    public override void OnItemChanged(int actionId, int index)
    {
        switch (actionId)
        {
            case 0:
                // Only kinds 4 and 8 react to a plain select; every other kind does nothing here.
                if (this.SelectedItem != null && (this.SelectedItem.Kind == 4 || this.SelectedItem.Kind == 8))
                {
                    this.SelectedItem.OnUse();
                }
                break;
            case 1:
                this.BuildStageControls();
                break;
            case 2:
                // Only kind 4 gets a pickup sprite at slot index, and it also sets the shared
                // cooldown to 100.
                if (this.SelectedItem != null && this.SelectedItem.Kind == 4)
                {
                    Actor.SetPickupSprite(index, null, this.SelectedItem);
                    GameScreen3.CooldownTimer = 100;
                }
                break;
            case 7:
                if (this.SelectedItem != null)
                {
                    // The item is identified to the server by ItemId2 together with Kind; later
                    // cases use the same pair.
                    GameActionSender.GetInstance().SendShortSbyteF(this.SelectedItem.ItemId2, this.SelectedItem.Kind);
                }
                break;
            case 8:
                if (this.SelectedItem != null)
                {
                    // The quantity resets to 1 first, so kind 3 and a missing Tooltip always
                    // confirm a single unit.
                    this.DefaultIndex = 1;
                    if (this.SelectedItem.Kind != 3)
                    {
                        if (this.Tooltip != null)
                        {
                            try
                            {
                                // The parsed int is cast to short before the sign check, so a
                                // large entry wraps: 40000 becomes -25536 and then falls back to
                                // 1. Zero is not negative and passes through.
                                this.DefaultIndex = (short)int.Parse(this.Tooltip.InputField.GetTextValue());
                                bool isNegative = this.DefaultIndex < 0;
                                if (isNegative)
                                {
                                    this.DefaultIndex = 1;
                                }
                            }
                            catch (Exception)
                            {
                                this.DefaultIndex = 1;
                            }
                            // The count is capped at Stars, the stack size: typing 50 for a stack
                            // of 12 confirms 12.
                            bool exceedsStars = this.DefaultIndex > this.SelectedItem.Stars;
                            if (exceedsStars)
                            {
                                this.DefaultIndex = this.SelectedItem.Stars;
                            }
                        }
                    }
                    // Index 0 is the sell path with a price; any other index is the discard path.
                    // Both confirm buttons carry action 9 and pass this index on, so case 9 learns
                    // which one was chosen.
                    bool isFirstChoice = index == 0;
                    if (isFirstChoice)
                    {
                        int price = 0;
                        bool isEquipment = this.SelectedItem.Kind == 3;
                        if (isEquipment)
                        {
                            // The equipment price uses integer division on Refinement. With Level
                            // 5, Refinement 25 and PageSize 10 it is 30 + (10 + 2 + 1) * 10 = 160,
                            // then capped at Tier.
                            price = 30 + (this.SelectedItem.Level * 2 + this.SelectedItem.Refinement / 10 + 1) * PageSize;
                            bool exceedsTier = price > Tier;
                            if (exceedsTier)
                            {
                                price = Tier;
                            }
                        }
                        else
                        {
                            // Stackable items are priced per unit: 12 units at a Rank of 5 shows
                            // 60.
                            price = this.DefaultIndex * Rank;
                        }
                        GameClient.ShowConfirmDialog(GameLauncher.FormatTemplate(Strings.SellConfirmFormat, new string[]
                        {
                            this.DefaultIndex.ToString(),
                            this.SelectedItem.ItemName,
                            price.ToString(),
                            Strings.CurrencyName
                        }), new Unit(Strings.OkLabel, 9, 0, this), true);
                    }
                    else
                    {
                        GameClient.ShowConfirmDialog(GameLauncher.FormatTemplate(Strings.DiscardConfirmFormat, new string[]
                        {
                            this.DefaultIndex.ToString(),
                            this.SelectedItem.ItemName
                        }), new Unit(Strings.DiscardLabel, 9, 1, this), true);
                    }
                }
                break;
            case 9:
                if (this.SelectedItem != null)
                {
                    // Sends the sell or discard choice with DefaultIndex, so it relies on case 8
                    // having set that quantity in this same flow.
                    GameActionSender.GetInstance().SendFourFieldsC((sbyte)index, this.SelectedItem.ItemId2, this.SelectedItem.Kind, this.DefaultIndex);
                    GameClient.ClearOverlayState();
                }
                break;
            case 10:
            {
                // BuildCurrentItems may return null, and the menu only opens when it does not.
                ObjectList currentItems = this.BuildCurrentItems();
                bool hasCurrentItems = currentItems != null;
                if (hasCurrentItems)
                {
                    GameClient.DefaultMessageBox.OpenStandardMenu(currentItems, 2, Strings.MenuTitle);
                }
                break;
            }
            case 11:
                if (this.SelectedItem != null)
                {
                    GameActionSender.GetInstance().SendChestList(1, this.SelectedItem.ItemId2, this.SelectedItem.Kind, 1);
                }
                break;
            case 12:
                // The overlay is cleared before either branch, so the quantity prompt opened below
                // replaces any dialog that was showing.
                GameClient.ClearOverlayState();
                if (this.SelectedItem != null)
                {
                    // A single-unit stack needs no quantity and is sent at once with a count of 1;
                    // larger stacks get a prompt whose button leads to case 13.
                    bool singleStar = this.SelectedItem.Stars == 1;
                    if (singleStar)
                    {
                        GameActionSender.GetInstance().SendChestList(1, this.SelectedItem.ItemId2, this.SelectedItem.Kind, 1);
                    }
                    else
                    {
                        this.Tooltip = GameClient.CreateListItemAlt(Strings.EnterQuantity, new Unit(Strings.ConfirmLabel, 13, 0, this), true, this.SelectedItem.Description);
                    }
                    GameClient.PendingDialog = this.Tooltip;
                }
                break;
            case 13:
            {
                bool hasSelection = this.SelectedItem != null;
                if (hasSelection)
                {
                    int count = 1;
                    try
                    {
                        // An unparseable or negative entry falls back to 1. Zero is kept and sent
                        // as zero.
                        count = int.Parse(this.Tooltip.InputField.GetTextValue());
                        bool isNegativeCount = count < 0;
                        if (isNegativeCount)
                        {
                            count = 1;
                        }
                    }
                    catch (Exception)
                    {
                        count = 1;
                    }
                    // The cap comes from the matching owned item in Actor.EventList, not from
                    // SelectedItem. If none matches, nothing is sent and the overlay stays open.
                    GameItem ownedItem = GameItem.FindItemByKindE(this.SelectedItem.Kind, this.SelectedItem.ItemId2, Actor.EventList);
                    bool hasOwnedItem = ownedItem != null;
                    if (hasOwnedItem)
                    {
                        // Entering 9 while owning 4 sends 4.
                        bool exceedsOwned = count > ownedItem.Stars;
                        if (exceedsOwned)
                        {
                            count = ownedItem.Stars;
                        }
                        GameClient.ClearOverlayState();
                        GameActionSender.GetInstance().SendChestList(1, this.SelectedItem.ItemId2, this.SelectedItem.Kind, count);
                    }
                }
                break;
            }
            case 14:
                // Cases 14 to 16 forward to shared panel helpers without reading SelectedItem.
                ShowPendingEntriesPrompt(this.ShopItems);
                break;
            case 15:
                PromptSelectionCount(this.ShopItems);
                break;
            case 16:
                PersistItems();
                break;
            case 17:
            {
                // CancelOption and CloseButton are only built in the default branch of
                // BuildOptionMenus.
                ObjectList optionMenu = new ObjectList();
                optionMenu.PushBack(CancelOption);
                optionMenu.PushBack(CloseButton);
                GameClient.DefaultMessageBox.OpenStandardMenu(optionMenu, 2, Strings.OptionsTitle);
                break;
            }
            case 18:
                if (this.SelectedItem != null)
                {
                    // The item is identified by ItemId2 alone here, with fixed values 1 and 0
                    // around it.
                    GameActionSender.GetInstance().SendItemLevelUp(1, this.SelectedItem.ItemId2, 0);
                }
                break;
            case 19:
            {
                ObjectList notifyMenu = new ObjectList();
                // The four entries all carry action 20; indexes 1 to 4 become the notification
                // mode chosen in case 20.
                Unit matchingEntry = new Unit(Strings.NotifyMatchingOption, 20, 1, this);
                notifyMenu.PushBack(matchingEntry);
                Unit markedEntry = new Unit(Strings.NotifyMarkedOption, 20, 2, this);
                notifyMenu.PushBack(markedEntry);
                Unit bothEntry = new Unit(Strings.NotifyBothOption, 20, 3, this);
                notifyMenu.PushBack(bothEntry);
                Unit offEntry = new Unit(Strings.NotifyOffOption, 20, 4, this);
                notifyMenu.PushBack(offEntry);
                GameClient.ShowConfirmDialog(Strings.NotifyPrompt, notifyMenu, false);
                break;
            }
            case 20:
                // Index 4 switches notifications off and is stored as 0. Indexes 1 to 3 are stored
                // as they are: 1 for matching items, 2 for marked items, 3 for both.
                bool turnOff = index == 4;
                if (turnOff)
                {
                    Actor.PhaseLevel = 0;
                    // The session is saved in both branches before the overlay closes, so the
                    // choice persists.
                    GameClient.Session.Save();
                    GameClient.ClearOverlayState();
                }
                else
                {
                    Actor.PhaseLevel = (sbyte)index;
                    GameClient.Session.Save();
                    bool notifyMatching = Actor.PhaseLevel == 1 || Actor.PhaseLevel == 3;
                    if (notifyMatching)
                    {
                        // Mode 3 satisfies both tests, so it runs both notifications in turn.
                        Actor.NotifyMatchingItems(7);
                    }
                    bool notifyMarked = Actor.PhaseLevel == 2 || Actor.PhaseLevel == 3;
                    if (notifyMarked)
                    {
                        Actor.NotifyMarkedItems();
                    }
                    GameClient.ClearOverlayState();
                }
                break;
            case 21:
            {
                bool hasItem = this.SelectedItem != null;
                if (hasItem)
                {
                    // A single-unit stack is used directly; otherwise a menu offers "use all"
                    // (case 22) or "use some", which reuses the quantity prompt of case 12.
                    bool hasSingleStar = this.SelectedItem.Stars == 1;
                    if (hasSingleStar)
                    {
                        GameActionSender.GetInstance().SendChestList(1, this.SelectedItem.ItemId2, this.SelectedItem.Kind, 1);
                    }
                    else
                    {
                        ObjectList useMenu = new ObjectList();
                        Unit useAllEntry = new Unit(Strings.UseAllLabel, 22, 0, this);
                        useMenu.PushBack(useAllEntry);
                        Unit useSomeEntry = new Unit(Strings.UseSomeLabel, 12, 0, this);
                        useMenu.PushBack(useSomeEntry);
                        GameClient.ShowDialogWithLink(Strings.UsePrompt + this.SelectedItem.Description, useMenu, true, this.SelectedItem.ItemName);
                    }
                }
                break;
            }
            case 22:
                if (this.SelectedItem != null)
                {
                    // Only index 0 sends the whole stack of Stars; any other index just closes the
                    // overlay.
                    bool useAll = index == 0;
                    if (useAll)
                    {
                        GameActionSender.GetInstance().SendChestList(1, this.SelectedItem.ItemId2, this.SelectedItem.Kind, this.SelectedItem.Stars);
                    }
                    GameClient.ClearOverlayState();
                }
                break;
            case 23:
            {
                ObjectList buttonMenu = new ObjectList();
                // These three Units are built only in the default branch of BuildOptionMenus.
                buttonMenu.PushBack(this.CancelButton);
                buttonMenu.PushBack(this.ActionRow);
                buttonMenu.PushBack(this.ConfirmButton);
                GameClient.DefaultMessageBox.OpenStandardMenu(buttonMenu, 2, Strings.MenuTitle);
                break;
            }
            case 24:
            {
                ObjectList agilityMenu = new ObjectList();
                // Agility and BannerImage, used in this case and the next, also come only from the
                // default branch of BuildOptionMenus.
                agilityMenu.PushBack(this.Agility);
                GameClient.DefaultMessageBox.OpenStandardMenu(agilityMenu, 2, Strings.MenuTitle);
                break;
            }
            case 25:
            {
                ObjectList bannerMenu = new ObjectList();
                bannerMenu.PushBack(this.BannerImage);
                GameClient.DefaultMessageBox.OpenStandardMenu(bannerMenu, 2, Strings.MenuTitle);
                break;
            }
            case 26:
                // Equipment skips the quantity prompt and runs case 8 with the same index, where
                // DefaultIndex stays 1.
                if (this.SelectedItem.Kind == 3)
                {
                    this.OnItemChanged(8, index);
                }
                else
                {
                    // Both prompts return to case 8; index 0 on the OK button leads to the sell
                    // path there and index 1 on the Discard button to the discard path.
                    bool sellChoice = index == 0;
                    if (sellChoice)
                    {
                        this.Tooltip = GameClient.CreateListItemAlt(Strings.EnterQuantity, new Unit(Strings.OkLabel, 8, 0, this), true, this.SelectedItem.Description);
                    }
                    else
                    {
                        this.Tooltip = GameClient.CreateListItemAlt(Strings.EnterQuantity, new Unit(Strings.DiscardLabel, 8, 1, this), true, this.SelectedItem.Description);
                    }
                    GameClient.PendingDialog = this.Tooltip;
                }
                break;
            case 27:
                if (this.SelectedItem != null)
                {
                    // Equipment is sent with a fixed quantity of 1; other kinds get a quantity
                    // prompt that leads to case 30 with index 1.
                    bool isEquipmentKind = this.SelectedItem.Kind == 3;
                    if (isEquipmentKind)
                    {
                        GameActionSender.GetInstance().SendFiveFields(10, this.ShopId, this.SelectedItem.ItemId2, this.SelectedItem.Kind, 1);
                    }
                    else
                    {
                        this.Tooltip = GameClient.CreateListItemAlt(Strings.EnterQuantity, new Unit(Strings.OkLabel, 30, 1, this), true, this.SelectedItem.Description);
                        GameClient.PendingDialog = this.Tooltip;
                    }
                }
                break;
            case 28:
                // The two tests are separate, so each index triggers at most one notification and
                // indexes other than 0 and 1 trigger none.
                bool matchingOnly = index == 0;
                if (matchingOnly)
                {
                    Actor.NotifyMatchingItems(7);
                }
                bool markedOnly = index == 1;
                if (markedOnly)
                {
                    Actor.NotifyMarkedItems();
                }
                break;
            case 29:
                // The currency prompt leads to case 30 with index 0, which case 30 treats as a
                // currency amount.
                this.Tooltip = GameClient.CreateListItemAlt(Strings.EnterAmount, new Unit(Strings.OkLabel, 30, 0, this), true, Strings.CurrencyName);
                GameClient.PendingDialog = this.Tooltip;
                break;
            case 30:
            {
                // Same fallback as the other prompts: unparseable or negative input becomes 1.
                int amount = 1;
                try
                {
                    amount = int.Parse(this.Tooltip.InputField.GetTextValue());
                    bool isNegativeAmount = amount < 0;
                    if (isNegativeAmount)
                    {
                        amount = 1;
                    }
                }
                catch (Exception)
                {
                    amount = 1;
                }
                bool isCurrency = index == 0;
                if (isCurrency)
                {
                    // Currency is sent as item id 0 with kind 4. The amount is cast to short, so
                    // values outside that range wrap.
                    GameActionSender.GetInstance().SendFiveFields(10, this.ShopId, 0, 4, (short)amount);
                }
                else
                {
                    bool hasTarget = this.SelectedItem != null;
                    if (hasTarget)
                    {
                        GameActionSender.GetInstance().SendFiveFields(10, this.ShopId, this.SelectedItem.ItemId2, this.SelectedItem.Kind, (short)amount);
                    }
                }
                break;
            }
            case 31:
            {
                // The notice shows only while NoticeShown is 0. The flag is set to 1 even when the
                // file write fails, so it is not repeated within the session.
                bool noticePending = GameClient.NoticeShown == 0;
                if (noticePending)
                {
                    GameClient.ShowMessage(Strings.FirstTimeNotice);
                    try
                    {
                        TrigLookup.WriteFileSafeG("SUB_SSITEM", new sbyte[]
                        {
                            1
                        });
                    }
                    catch (Exception)
                    {
                    }
                    GameClient.NoticeShown = 1;
                }
                bool hasEnhanceTarget = this.SelectedItem != null;
                if (hasEnhanceTarget)
                {
                    // The equipped item is looked up by the selected item's TextureId as a string
                    // key and serves as the comparison template.
                    GameItem template = (GameItem)GameScreen.Player.EquippedItems.GetValue(this.SelectedItem.TextureId.ToString());
                    switch (index)
                    {
                        // Index 0 builds the info lines with the template's Enhancement and labels
                        // SubPanel with the selected item's value. Index 1 builds them without a
                        // count and labels with the template's value. Each branch stores the other
                        // index in SubPanel.Index, so repeated choices alternate the two views.
                        case 0:
                            HoverCount = template.Enhancement;
                            this.InfoItems = GameItem.BuildInfoLines(this.SelectedItem, HoverCount);
                            this.SubPanel.Name = "  +" + this.SelectedItem.Enhancement.ToString();
                            this.SubPanel.Index = 1;
                            break;
                        case 1:
                            HoverCount = 0;
                            this.InfoItems = GameItem.BuildInfoLines(this.SelectedItem);
                            this.SubPanel.Name = "  +" + template.Enhancement.ToString();
                            this.SubPanel.Index = 0;
                            break;
                    }
                }
                break;
            }
            case 32:
            {
                // Cases 32 to 35 take the item from ShopItems at SelectedIndex rather than using
                // SelectedItem.
                GameItem medalItem = (GameItem)this.ShopItems.LookupAt(this.SelectedIndex);
                // Cases 32 and 33 send the ImageId with mode 2; cases 34 and 35 send the ItemId2
                // with mode 4. The second argument is 1 in the first case of each pair and 0 in
                // the second.
                GameActionSender.GetInstance().SpinMedal(2, 1, medalItem.ImageId);
                break;
            }
            case 33:
            {
                GameItem medalItem2 = (GameItem)this.ShopItems.LookupAt(this.SelectedIndex);
                GameActionSender.GetInstance().SpinMedal(2, 0, medalItem2.ImageId);
                break;
            }
            case 34:
            {
                GameItem toggleItem = (GameItem)this.ShopItems.LookupAt(this.SelectedIndex);
                GameActionSender.GetInstance().SpinMedal(4, 1, toggleItem.ItemId2);
                break;
            }
            case 35:
            {
                GameItem toggleItem2 = (GameItem)this.ShopItems.LookupAt(this.SelectedIndex);
                GameActionSender.GetInstance().SpinMedal(4, 0, toggleItem2.ItemId2);
                break;
            }
            case 36:
                // The Start button leads to case 37, which validates the entry and may reopen this
                // same prompt.
                this.Tooltip = GameClient.CreateListItemAlt(Strings.EnterQuantity, new Unit(Strings.StartLabel, 37, 1, this), true, this.SelectedItem.Description);
                GameClient.PendingDialog = this.Tooltip;
                break;
            case 37:
                GameClient.ClearOverlayState();
                // The text is parsed only after IsInteger accepts it; anything else becomes -1 so
                // that the check below rejects it.
                bool isNumber = TrigLookup.IsInteger(this.Tooltip.InputField.GetTextValue());
                if (isNumber)
                {
                    this.sleepThreshold = (short)int.Parse(this.Tooltip.InputField.GetTextValue());
                }
                else
                {
                    this.sleepThreshold = -1;
                }
                // The value is capped at the stack size: with 6 units, entering 10 gives 6.
                bool exceedsAvailable = this.sleepThreshold > this.SelectedItem.Stars;
                if (exceedsAvailable)
                {
                    this.sleepThreshold = this.SelectedItem.Stars;
                }
                bool isInvalid = this.sleepThreshold < 0;
                // A negative value shows an error and reopens the prompt, so the flow repeats
                // until a usable number is entered.
                if (isInvalid)
                {
                    GameClient.ShowMessage(Strings.InvalidNumber);
                    this.Tooltip = GameClient.CreateListItemAlt(Strings.EnterQuantity, new Unit(Strings.StartLabel, 37, 1, this), true, this.SelectedItem.Description);
                    GameClient.PendingDialog = this.Tooltip;
                }
                else
                {
                    // pendingCount and TargetId are set before the thread starts, so the thread
                    // sees them.
                    this.pendingCount = this.sleepThreshold;
                    this.TargetId = this.SelectedItem.ItemId2;
                    this.StartKnockThread();
                }
                break;
        }
    }
    /// <summary>
    /// SetCategory, AssignCategory and ChangeCategory all just set stage, which BuildOptionMenus
    /// reads to decide which entries to build.
    /// </summary>
    public void SetCategory(sbyte category)
    {
        this.stage = category;
    }
    
    /// <summary>
    /// Starts at index 1, so the entry at index 0 is never requested. The bound comes from
    /// CountPlusOne, unlike RefreshBagItems, which uses CountSize.
    /// </summary>
    public static void RefreshInventoryItems()
    {
        int index = 1;
        while (index < CombatScreen.ItemCollection.CountPlusOne())
        {
            GameItem item = (GameItem)CombatScreen.ItemCollection.FetchAt(index);
            // Sends one request per item, keyed by ItemId2 and Kind, with a trailing 0.
            GameActionSender.GetInstance().SendSbyteShortK(1, item.ItemId2, item.Kind, 0);
            index++;
        }
        // Closes the dialogs with ClearDialogs; RefreshBagItems closes the overlay with
        // ClearOverlayState instead.
        GameClient.ClearDialogs();
    }
    
    /// <summary>
    /// Same per-item request as RefreshInventoryItems, but reads the collection through CountSize
    /// and ReadItemAt.
    /// </summary>
    public static void RefreshBagItems()
    {
        int index = 1;
        while (index < CombatScreen.ItemCollection.CountSize())
        {
            GameItem item = (GameItem)CombatScreen.ItemCollection.ReadItemAt(index);
            GameActionSender.GetInstance().SendSbyteShortK(1, item.ItemId2, item.Kind, 0);
            index++;
        }
        GameClient.ClearOverlayState();
    }

    /// <summary>
    /// Stages 7 and 3 assign only BackgroundSprite, CloseButton3 and SelectedEntry; the other
    /// fields keep whatever they held before. Every other stage builds the full set, including the
    /// static CancelOption, CloseButton and DefaultOption that OnItemChanged and the static filters
    /// use.
    /// </summary>
    public void BuildOptionMenus()
    {
        // The same three fields get different action ids per stage: for example CloseButton3
        // carries 31 in stage 7 and 127 in stage 3.
        if (this.stage == 7)
        {
            this.BackgroundSprite = new Unit(Strings.CaptionLabel, 18, this);
            this.CloseButton3 = new Unit(Strings.CloseLabel, 31, this);
            this.SelectedEntry = new Unit(Strings.CancelLabel, 99, this);
        }
        else if (this.stage == 3)
        {
            this.BackgroundSprite = new Unit(Strings.CaptionLabel, 40, this);
            this.CloseButton3 = new Unit(Strings.CloseLabel, 127, this);
            this.SelectedEntry = new Unit(Strings.CancelLabel, 49, this);
        }
        else
        {
            this.BackgroundSprite = new Unit(Strings.CaptionLabel, 1, this);
            this.Level = new Unit(Strings.LevelLabel, 1, this);
            this.CaptionText = new Unit(Strings.CaptionLabel, 2, this);
            // BannerImage carries action 17 and IconImage carries 10, so choosing them opens the
            // options menu or the current-items menu in OnItemChanged.
            this.BannerImage = new Unit(Strings.OkLabel, 17, 0, this);
            this.Agility = new Unit(Strings.DiscardLabel, -104, 0, this);
            this.EighthSlot = new Unit(Strings.OptionsTitle, -99, this);
            this.IconImage = new Unit(Strings.ConfirmLabel, 10, 0, this);
            this.CenterButton = new Unit(Strings.ConfirmLabel, -77, 1, this);
            this.SelectedEntry = new Unit(Strings.CancelLabel, 113, this);
            this.BottomButton = new Unit(Strings.BottomLabel, -17, this);
            this.ConfirmButton = new Unit(Strings.ConfirmButtonLabel, -5, this);
            this.CancelButton = new Unit(Strings.CancelButtonLabel, 123, 1, this);
            this.ActionRow = new Unit(Strings.ActionRowLabel, 53, 0, this);
            this.BackButton = new Unit(Strings.BackLabel, 91, this);
            this.CancelButton2 = new Unit(Strings.CancelLabel, -96, this);
            this.CloseButton2 = new Unit(Strings.CancelLabel, 122, this);
            CancelOption = new Unit(Strings.CancelOptionLabel, 34, this);
            CloseButton = new Unit(Strings.CloseButtonLabel, -22, this);
            // DefaultOption is static, so a later call with a different stage does not replace it,
            // and the static filters use whichever instance was built last.
            CombatScreen.DefaultOption = new Unit(Strings.OkLabel, 33, this);
            this.SubPanel = new Unit(Strings.EnhanceLabel, 9, this);
            this.ExtraButton = new Unit(Strings.ExtraLabel, 32, 111, this);
        }
    }

    /// <summary>
    /// Empties the shared ItemCollection and refills it with kind 0, level 0 items whose TextureId
    /// lies in 0 to 5, scanning from index 0.
    /// </summary>
    public static void FilterEquippableItems(ObjectList items)
    {
        CombatScreen.ItemCollection.EmptyCollection();
        int index = 0;
        while (index < items.CountNodes())
        {
            GameItem item = (GameItem)items.RetrieveAt(index);
            bool isMatchingKind = item.Kind == 0;
            if (isMatchingKind)
            {
                bool isMatchingLevel = item.Level == 0 || item.Level == 0;
                if (isMatchingLevel)
                {
                    bool isMatchingTexture = item.TextureId >= 0 && item.TextureId <= 5;
                    if (isMatchingTexture)
                    {
                        CombatScreen.ItemCollection.AppendItem(item);
                    }
                }
            }
            index++;
        }
        // Shows the result with DefaultOption as the callback, so it needs BuildOptionMenus to
        // have run a default-stage build.
        bool hasItems = CombatScreen.ItemCollection.CountWithFallback() > 0;
        if (hasItems)
        {
            // string.Concat joins the slots in index order and treats the unset slots 2 and 3 as
            // empty.
            string[] parts = new string[7];
            parts[1] = Strings.ItemsFoundText;
            parts[0] = "Compare the item index to currently equipped item at same level.";
            parts[5] = "/interface/lol11.png";
            parts[4] = Strings.CloseButtonLabel;
            parts[6] = "Bonus Gift";
            GameClient.ShowMessageWithCallback(string.Concat(parts), CombatScreen.DefaultOption, false);
        }
        else
        {
            GameClient.ShowMessage(Strings.NoItemsFound);
        }
    }
    
    private void ShowRewardEntries()
    {
        ObjectList entries = new ObjectList();
        // Runs for index 2 to 6, five entries. The label style and action id depend on the flags:
        // 0 for simple labels, 1 when characters are accepted, otherwise 5.
        int index = 2;
        while (index < 7)
        {
            Unit entry;
            bool useSimpleLabels = GameClient.UseSimpleLabels;
            if (useSimpleLabels)
            {
                // At index 2 the simple label ends in 3, because index + 1 is shown.
                entry = new Unit(Strings.RewardPrefix + " " + (index + 1).ToString(), 0, index, this);
            }
            else
            {
                bool acceptCharacters = TextInputField.AcceptCharacters;
                if (acceptCharacters)
                {
                    entry = new Unit(Strings.RewardPrefix + "Reset times: " + Strings.RewardNames[index], 1, index, this);
                }
                else
                {
                    // At index 2 the number shown is 16, from 2 * 8 + 0.
                    entry = new Unit(Strings.RewardPrefix + "No data" + (index * 8 + 0).ToString(), 5, index, this);
                }
            }
            entries.PushItem(entry);
            index++;
        }
        GameClient.DefaultMessageBox.OpenStandardMenu(entries, 5, Strings.LevelLabel);
    }
    
    /// <summary>
    /// Unlike FilterEquippableItems, this filter starts at input index 1 and keeps kind 4 items of
    /// level 0 or 1 with TextureId 0 to 2.
    /// </summary>
    public static void FilterSellableItems(ObjectList items)
    {
        CombatScreen.ItemCollection.EmptyAll();
        for (int i = 1; i < items.GetItemCount(); i++)
        {
            GameItem item = (GameItem)items.PickAt(i);
            bool isMatchingKind = item.Kind == 4;
            if (isMatchingKind)
            {
                bool isMatchingLevel = item.Level == 0 || item.Level == 1;
                if (isMatchingLevel)
                {
                    bool isMatchingTexture = item.TextureId >= 0 && item.TextureId <= 2;
                    if (isMatchingTexture)
                    {
                        CombatScreen.ItemCollection.AppendNode(item);
                    }
                }
            }
        }
        // The test is CountSize() > 1, not > 0, while slot 0 of the message shows CountDefault.
        bool hasItems = CombatScreen.ItemCollection.CountSize() > 1;
        if (hasItems)
        {
            string[] parts = new string[9];
            parts[0] = CombatScreen.ItemCollection.CountDefault().ToString();
            parts[1] = "00:00";
            parts[8] = Strings.CloseButtonLabel;
            parts[4] = "/bg/sea4.png";
            GameClient.ShowConfirmDialog(string.Concat(parts), CombatScreen.DefaultOption, false);
        }
        else
        {
            GameClient.ShowMessage(Strings.NoItemsFound);
        }
    }
    
    public void StartWorkerThread()
    {
        // The thread is not stored, and each call starts another thread running RunRetryLoop2.
        new Thread(new ThreadStart(this.RunRetryLoop2)).Start();
    }
    
    public void AssignCategory(sbyte category)
    {
        this.stage = category;
    }
    
    public void ChangeCategory(sbyte category)
    {
        this.stage = category;
    }
}
