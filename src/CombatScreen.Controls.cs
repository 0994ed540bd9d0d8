public partial class CombatScreen : ShopInventoryPanel
{
    /// <summary>
    /// Builds this screen's Unit fields for the current stage value. Stages 7, 6, 4 and 5 each
    /// create a small set and return early. Any other stage, including 0 to 3, falls through and
    /// creates the full set of 21 units. Fields that an early-return branch does not assign keep
    /// whatever value they held before. Each Unit gets a caption from Strings, one or two integers
    /// and this screen as owner.
    /// </summary>
    public void CreateControls()
    {
        // The stage tests run in the order 7, 6, 4, 5, and the first match returns. Stages 7 and 6
        // build the same three fields and differ only in the integers passed for the background
        // and close units.
        if (stage == 7)
        {
            BackgroundSprite = new Unit(Strings.UseCaption, 34, this);
            CloseButton3 = new Unit(Strings.ExitButtonLabel, 35, this);
            SelectedEntry = new Unit(Strings.SelectButtonLabel, 10, this);
            return;
        }

        if (stage == 6)
        {
            BackgroundSprite = new Unit(Strings.UseCaption, 32, this);
            CloseButton3 = new Unit(Strings.ExitButtonLabel, 33, this);
            SelectedEntry = new Unit(Strings.SelectButtonLabel, 10, this);
            return;
        }

        if (stage == 4)
        {
            BackgroundSprite = new Unit(Strings.UseCaption, 0, this);
            SelectedEntry = new Unit(Strings.SelectButtonLabel, 10, this);
            return;
        }

        if (stage == 5)
        {
            AlertButton = new Unit(Strings.SellButtonLabel, 27, this);
            SelectedEntry = new Unit(Strings.SelectButtonLabel, 10, this);
            ConfirmButton2 = new Unit(Strings.ConfirmButtonCaption, 29, this);
            return;
        }

        // Reached for every stage value not tested above. Some constructors here take a second
        // integer; BannerImage and Agility share 26 and differ only in that extra value (0 and 1).
        BackgroundSprite = new Unit(Strings.UseCaption, 0, this);
        Level = new Unit(Strings.LevelButtonLabel, 1, this);
        CaptionText = new Unit(Strings.UseCaption, 7, this);
        BannerImage = new Unit(Strings.SellButtonLabel, 26, 0, this);
        Agility = new Unit(Strings.DiscardButtonLabel, 26, 1, this);
        EighthSlot = new Unit(Strings.OptionsButtonLabel, 17, this);
        IconImage = new Unit(Strings.UseButtonLabel, 11, 0, this);
        CenterButton = new Unit(Strings.UseButtonLabel, 21, 0, this);
        SelectedEntry = new Unit(Strings.SelectButtonLabel, 10, this);
        BottomButton = new Unit(Strings.MoreButtonCaption, 18, this);
        ConfirmButton = new Unit(Strings.NotificationsLabel, 19, this);
        CancelButton = new Unit(Strings.CheckMatchingItemsLabel, 28, 0, this);
        ActionRow = new Unit(Strings.CheckMarkedItemsLabel, 28, 1, this);
        BackButton = new Unit(Strings.BackButtonCaption, 23, this);
        CancelButton2 = new Unit(Strings.SelectButtonLabel, 24, this);
        CloseButton2 = new Unit(Strings.SelectButtonLabel, 25, this);
        CancelOption = new Unit(Strings.CancelButtonCaption, 14, this);
        CloseButton = new Unit(Strings.CloseButtonCaption, 15, this);
        DefaultOption = new Unit(Strings.SellButtonLabel, 16, this);
        SubPanel = new Unit(Strings.DetailsButtonLabel, 31, this);
        ExtraButton = new Unit(Strings.MoreButtonLabel, 36, 10, this);
    }

    /// <summary>
    /// Each pass consumes one pending action. A skipped send still counts, so when IsNearCapacity()
    /// is true the count drains without anything being sent.
    /// </summary>
    public void RunRetryLoop()
    {
        // Runs on the thread started by StartWorkerThread3 and reads and writes pendingCount,
        // TargetId and sleepThreshold on this instance. Unlike RunSecondaryLoop, this loop keeps
        // going down to a count of 0.
        while (pendingCount > 0)
        {
            // When HasTimeLeft2 reports true, the loop sets pendingCount to 1, shows the
            // still-running message and exits without sending.
            if (this.HasTimeLeft2())
            {
                pendingCount = 1;
                GameClient.ShowMessage(Strings.RequestStillRunningMessage);
                break;
            }
            else
            {
                // A TargetId of -1 ends the loop with pendingCount unchanged, so the leftover
                // count stays for a later run.
                if (TargetId == -1)
                {
                    break;
                }

                if (!IsNearCapacity())
                {
                    GameActionSender.GetInstance().SendShortOnlyC(TargetId);
                }

                pendingCount -= 1;
                // A pause happens only once the remaining count drops below sleepThreshold, so the
                // earlier passes run back to back.
                if (pendingCount < sleepThreshold)
                {
                    try
                    {
                        // The delay is a double cast to int. With ScrollOffset 0 it is 1052 / 1855
                        // ≈ 0.57, which truncates to 0, so Sleep(0) only yields the time slice.
                        // The result reaches 1 ms only when the denominator falls to 1052 or less,
                        // which needs ScrollOffset at or below about -403,000. Any exception from
                        // Sleep is swallowed and the loop goes on.
                        System.Threading.Thread.Sleep((int)(1052.0 / (1855.0 + GameClient.ScrollOffset / 502.0)));
                    }
                    catch (System.Exception)
                    {
                        // ignored
                    }
                }
            }
        }
    }

    /// <summary>
    /// Scanning starts at index 1, so entry 0 is never compared or re-marked. SelectedSlot ends as
    /// the last matching index and is left unchanged when nothing matches.
    /// </summary>
    public void SelectById(short imageId)
    {
        // In stage 3 the comparison is by ItemId2, but matched and unmatched entries both end at
        // Level 1. In other stages it compares ImageId and sets Level to 1 for a match and 0
        // otherwise. Example in stage 2 with ImageIds [5, 7, 5] and imageId 5: index 0 is skipped,
        // index 1 gets Level 0, and index 2 gets Level 1 and SelectedSlot 2.
        for (int i = 1; i < ShopItems.CountWithFallback(); ++i)
        {
            GameItem buddyInfo = (GameItem)ShopItems.RetrieveAt(i);
            if (stage == 3)
            {
                if (buddyInfo.ItemId2 == imageId)
                {
                    SelectedSlot = i;
                    buddyInfo.Level = 1;
                }
                else
                {
                    buddyInfo.Level = 1;
                }
            }
            else
            {
                if (buddyInfo.ImageId == imageId)
                {
                    SelectedSlot = i;
                    buddyInfo.Level = 1;
                }
                else
                {
                    buddyInfo.Level = 0;
                }
            }
        }

        // This method sets JEEMDLLHJEP to false, while SelectAndRefresh and SelectAndMark set it
        // to true.
        JEEMDLLHJEP = false;

        // SetItems runs after every Level has been written, so the rebuilt list reflects the new
        // marks.
        SetItems(BuildCurrentItems());
    }

    /// <summary>
    /// Clears the shared static ItemCollection and refills it with entries from items whose Kind is
    /// 2, Level is 0 and TextureId is in 1..3. It then shows a dialog or a not-found message.
    /// RefreshAllItems later reads the same collection.
    /// </summary>
    public static void ShowSelectionPrompt(ObjectList items)
    {
        ItemCollection.DropAll();

        // Scanning starts at index 1, so entry 0 of items is never collected.
        for (int i = 1; i < items.CountOrSentinel(); ++i)
        {
            GameItem buddyInfo = (GameItem)items.FetchAt(i);

            if (buddyInfo.Kind == 2 &&
                buddyInfo.Level == 0 &&
                buddyInfo.TextureId >= 1 &&
                buddyInfo.TextureId <= 3)
            {
                ItemCollection.EnqueueItem(buddyInfo);
            }
        }

        // The test uses SizeOrOne, while the number placed in the dialog text comes from
        // CountSafe.
        if (ItemCollection.SizeOrOne() > 0)
        {
            // The dialog text is one concatenated string built from Strings parts, the collected
            // count and literals. DefaultOption and true are passed to ShowDialog.
            GameClient.ShowDialog(Strings.ItemsFoundPrefix +
                                    ItemCollection.CountSafe() +
                                    "Số Top: " +
                                    Strings.ItemsPrefix +
                                    " làm cờ hiệu cho Băng của mình?" +
                                    Strings.CancelButtonCaption +
                                    "Show System Out",
                DefaultOption, true);
        }
        else
        {
            GameClient.ShowMessage(Strings.NoItemsFoundMessage);
        }
    }

    /// <summary>
    /// Returns true when Actor.AggroRange minus the item count of Actor.EventList is 7 or less. For
    /// example, AggroRange 20 with 13 items gives 7, so true; with 12 items it gives 8, so false.
    /// RunRetryLoop skips its send whenever this is true.
    /// </summary>
    public bool IsNearCapacity()
    {
        bool result = false;
        try
        {
            int zzz = Actor.EventList.GetItemCount();
            if (Actor.AggroRange - zzz <= 7)
                result = true;

            return result;
        }
        catch (System.Exception)
        {
            // Any exception, such as a null Actor or EventList, counts as near capacity. On a
            // failure the caller therefore skips the send but still decrements its count.
            return true;
        }
    }

    /// <summary>
    /// Unlike the other prompt builders, this scan starts at index 0, so the first entry of items
    /// can be collected. The filter is Kind 2, Level 0 and TextureId 1..3.
    /// </summary>
    public static void ShowReplacePrompt(ObjectList items)
    {
        ItemCollection.FlushItems();
        for (int i = 0; i < items.CountDefault(); ++i)
        {
            GameItem buddyInfo = (GameItem)items.PickAt(i);
            if (buddyInfo.Kind == 2 && buddyInfo.Level == 0)
            {
                if (buddyInfo.TextureId >= 1 && buddyInfo.TextureId <= 3)
                {
                    ItemCollection.EnlistItem(buddyInfo);
                }
            }
        }

        // The dialog needs more than one collected entry. A single match falls through to the
        // NoItemsFoundMessage message, the same as none.
        if (ItemCollection.CountSafe() > 1)
        {
            // Uses ShowConfirmDialog rather than ShowDialog, with a count taken from GetItemCount,
            // DefaultOption, and true as the last argument.
            GameClient.ShowConfirmDialog(Strings.ItemsFoundPrefix + ItemCollection.GetItemCount() + "Touch on the item to pick it up " +
                                    Strings.ItemsPrefix + "Bạn có thể thay thế 1 món bất kỳ bằng cách chọn vào nó." +
                                    Strings.CancelButtonCaption + "Mời vào nhóm",
                DefaultOption, true);
        }
        else
        {
            GameClient.ShowMessage(Strings.NoItemsFoundMessage);
        }
    }

    /// <summary>
    /// In stage 0 the match is by ItemId2: the matched entry gets Level 0 and all others Level 1.
    /// In every other stage all entries end at Level 1, and only SelectedSlot records the match.
    /// </summary>
    public void SelectAndRefresh(short imageId)
    {
        // Index 0 is included here, unlike in SelectById. If several entries match, SelectedSlot
        // ends at the last of them.
        for (int i = 0; i < ShopItems.GetItemCount(); ++i)
        {
            GameItem buddyInfo = (GameItem)ShopItems.ObtainAt(i);
            if (stage == 0)
            {
                if (buddyInfo.ItemId2 == imageId)
                {
                    SelectedSlot = i;
                    buddyInfo.Level = 0;
                }
                else
                {
                    buddyInfo.Level = 1;
                }
            }
            else
            {
                if (buddyInfo.ImageId == imageId)
                {
                    SelectedSlot = i;
                    buddyInfo.Level = 1;
                }
                else
                {
                    buddyInfo.Level = 1;
                }
            }
        }

        // Sets JEEMDLLHJEP to true before the list is rebuilt from the updated Levels.
        JEEMDLLHJEP = true;

        SetItems(BuildCurrentItems());
    }

    /// <summary>
    /// Works like IsNearCapacity but counts with CountNodes and uses a threshold of 6. For example,
    /// AggroRange 20 with 14 nodes gives 6, so true. Any exception also returns true.
    /// RunSecondaryLoop uses this result to decide whether to send.
    /// </summary>
    public bool CanRetryConnection()
    {
        bool result = false;
        try
        {
            int zzz = Actor.EventList.CountNodes();
            if (Actor.AggroRange - zzz <= 6)
                result = true;

            return result;
        }
        catch (System.Exception)
        {
            return true;
        }
    }

    public void StartWorkerThread3()
    {
        // Each call starts another thread and returns at once; RunRetryLoop then runs alongside
        // the caller on this instance's fields.
        new System.Threading.Thread(new System.Threading.ThreadStart(RunRetryLoop)).Start();
    }

    public static void ShowMaterialPrompt(ObjectList items)
    {
        // Collects entries from index 1 whose Kind is 5, Level is 0 and TextureId is in 1..7 into
        // the shared ItemCollection.
        ItemCollection.WipeAll();
        for (int i = 1; i < items.CountOrDefault(); ++i)
        {
            GameItem buddyInfo = (GameItem)items.LookupAt(i);
            if (buddyInfo.Kind == 5)
            {
                if (buddyInfo.Level == 0 || buddyInfo.Level == 0)
                {
                    if (buddyInfo.TextureId >= 1 && buddyInfo.TextureId <= 7)
                    {
                        ItemCollection.AttachItem(buddyInfo);
                    }
                }
            }
        }

        // The test uses CountEntriesOrOne, and the dialog text starts with the count from
        // CountItems.
        if (ItemCollection.CountEntriesOrOne() > 0)
        {
            GameClient.ShowDialog(ItemCollection.CountItems() +
                                    "Central Chicago USA" +
                                    "Raw material" +
                                    Strings.CloseButtonCaption +
                                    "/bg/b121.png",
                DefaultOption, true);
        }
        else
        {
            // Uses the materials-specific message instead of NoItemsFoundMessage.
            GameClient.ShowMessage(Strings.NoMaterialsFoundMessage);
        }
    }

    public void SetStageCode(sbyte code)
    {
        // The stage value chooses the branch taken by every control builder and selection method,
        // so it must be set before they are called.
        stage = code;
    }

    public void StartPollThread()
    {
        // Starts ProcessQueue on a new thread and returns without waiting for it.
        new System.Threading.Thread(new System.Threading.ThreadStart(ProcessQueue)).Start();
    }

    public static void ShowConnectionError(ObjectList items)
    {
        // Collects entries from index 1 with Kind 7, Level 0 and TextureId 0..2. The dialog
        // appears only when more than one entry was collected.
        ItemCollection.ResetItems();
        for (int i = 1; i < items.CountPlusOne(); ++i)
        {
            GameItem buddyInfo = (GameItem)items.ReadItemAt(i);
            if (buddyInfo.Kind == 7)
            {
                if (buddyInfo.Level == 0 && buddyInfo.TextureId >= 0 && buddyInfo.TextureId <= 2)
                {
                    ItemCollection.AddLast(buddyInfo);
                }
            }
        }

        if (ItemCollection.GetItemCount() > 1)
        {
            // Passes false as the last argument, where ShowSelectionPrompt and ShowReplacePrompt
            // pass true.
            GameClient.ShowConfirmDialog(Strings.ItemsFoundPrefix +
                                    ItemCollection.CountNullSafe() +
                                    "/bg/sky11.png" +
                                    Strings.ItemsPrefix +
                                    "Không thể kết nối đến máy chủ.\nVui lòng kiểm tra lại kết nối mạng.\nChạm vào màn hình để thử lại." +
                                    Strings.CancelButtonCaption +
                                    "Dừng",
                DefaultOption, false);
        }
        else
        {
            GameClient.ShowMessage(Strings.NoItemsFoundMessage);
        }
    }

    public void BuildAltControls()
    {
        // Same layout scheme as CreateControls but for stages 1, 7 and 3, with different integers,
        // several of them negative. Stage 7 is handled by both builders with different values, so
        // the builder that is called decides the result.
        if (stage == 1)
        {
            BackgroundSprite = new Unit(Strings.UseCaption, 91, this);
            CloseButton3 = new Unit(Strings.ExitButtonLabel, 76, this);
            SelectedEntry = new Unit(Strings.SelectButtonLabel, 112, this);
            return;
        }

        if (stage == 7)
        {
            BackgroundSprite = new Unit(Strings.UseCaption, -33, this);
            CloseButton3 = new Unit(Strings.ExitButtonLabel, -95, this);
            SelectedEntry = new Unit(Strings.SelectButtonLabel, 18, this);
            return;
        }

        if (stage == 3)
        {
            BackgroundSprite = new Unit(Strings.UseCaption, 1, this);
            SelectedEntry = new Unit(Strings.SelectButtonLabel, 109, this);
            return;
        }

        // The fall-through full set of 21 units, as in CreateControls, built here with this
        // method's own integers.
        BackgroundSprite = new Unit(Strings.UseCaption, 1, this);
        Level = new Unit(Strings.LevelButtonLabel, 1, this);
        CaptionText = new Unit(Strings.UseCaption, 4, this);
        BannerImage = new Unit(Strings.SellButtonLabel, 45, 1, this);
        Agility = new Unit(Strings.DiscardButtonLabel, -72, 0, this);
        EighthSlot = new Unit(Strings.OptionsButtonLabel, 122, this);
        IconImage = new Unit(Strings.UseButtonLabel, 32, 1, this);
        CenterButton = new Unit(Strings.UseButtonLabel, 17, 0, this);
        SelectedEntry = new Unit(Strings.SelectButtonLabel, -103, this);
        BottomButton = new Unit(Strings.MoreButtonCaption, 67, this);
        ConfirmButton = new Unit(Strings.NotificationsLabel, 59, this);
        CancelButton = new Unit(Strings.CheckMatchingItemsLabel, -94, 0, this);
        ActionRow = new Unit(Strings.CheckMarkedItemsLabel, -53, 0, this);
        BackButton = new Unit(Strings.BackButtonCaption, 47, this);
        CancelButton2 = new Unit(Strings.SelectButtonLabel, 76, this);
        CloseButton2 = new Unit(Strings.SelectButtonLabel, 29, this);
        CancelOption = new Unit(Strings.CancelButtonCaption, 21, this);
        CloseButton = new Unit(Strings.CloseButtonCaption, 4, this);
        DefaultOption = new Unit(Strings.SellButtonLabel, -111, this);
        SubPanel = new Unit(Strings.DetailsButtonLabel, 100, this);
        ExtraButton = new Unit(Strings.MoreButtonLabel, -74, 86, this);
    }

    public void ApplyStageCode(sbyte code)
    {
        // Assigns stage exactly as SetStageCode does.
        stage = code;
    }

    public void StartRefreshThread()
    {
        // Starts RunPollLoop on a new thread and returns at once.
        new System.Threading.Thread(new System.Threading.ThreadStart(RunPollLoop)).Start();
    }

    public static void RefreshAllItems()
    {
        // Reads the ItemCollection filled by one of the prompt methods, so one of them must run
        // first. Entry 0 is skipped. Each other entry sends 1, its ItemId2, its Kind and 1.
        for (int i = 1; i < ItemCollection.CountNullSafe(); ++i)
        {
            GameItem buddyInfo = (GameItem)ItemCollection.GetEntryAt(i);
            GameActionSender.GetInstance().SendFourFieldsC(1, buddyInfo.ItemId2, buddyInfo.Kind, 1);
        }
        // ClearOverlayState runs even when no entry was sent.
        GameClient.ClearOverlayState();
    }

    public void RunSecondaryLoop()
    {
        // The loop stops while pendingCount is still 1. For example, a count of 5 gives at most 4
        // passes. When HasTimeLeft is true, the count is set to 0 instead.
        while (pendingCount > 1)
        {
            if (this.HasTimeLeft())
            {
                pendingCount = 0;
                GameClient.ShowMessage(Strings.RequestStillRunningMessage);
                break;
            }
            else
            {
                if (TargetId == -1)
                {
                    break;
                }

                // The send is skipped when CanRetryConnection is true, but the count is still
                // decremented.
                if (!CanRetryConnection())
                {
                    GameActionSender.GetInstance().SendShortG(TargetId);
                }

                pendingCount -= 1;
                if (pendingCount < sleepThreshold)
                {
                    try
                    {
                        // With ScrollOffset 0 the delay is 1661 / 1570 ≈ 1.06, which truncates to
                        // 1 ms. With ScrollOffset 3,800 the denominator becomes 1670, the quotient
                        // about 0.99, and the sleep 0 ms.
                        System.Threading.Thread.Sleep((int)(1661.0 / (1570.0 + GameClient.ScrollOffset / 38.0)));
                    }
                    catch (System.Exception)
                    {
                        // ignored
                    }
                }
            }
        }
    }

    /// <summary>
    /// In stage 8 the match is by ItemId2, with Level 1 for the match and 0 for the rest. Otherwise
    /// every entry ends at Level 0, and only SelectedSlot marks the match.
    /// </summary>
    public void SelectAndMark(short imageId)
    {
        // Index 0 is included. If several entries match, SelectedSlot ends at the last of them.
        for (int i = 0; i < ShopItems.GetItemCount(); ++i)
        {
            GameItem buddyInfo = (GameItem)ShopItems.PickAt(i);
            if (stage == 8)
            {
                if (buddyInfo.ItemId2 == imageId)
                {
                    SelectedSlot = i;
                    buddyInfo.Level = 1;
                }
                else
                {
                    buddyInfo.Level = 0;
                }
            }
            else
            {
                if (buddyInfo.ImageId == imageId)
                {
                    SelectedSlot = i;
                    buddyInfo.Level = 0;
                }
                else
                {
                    buddyInfo.Level = 0;
                }
            }
        }

        // Sets JEEMDLLHJEP to true, the same as SelectAndRefresh.
        JEEMDLLHJEP = true;
        SetItems(BuildCurrentItems());
    }

    public void StartSyncThread()
    {
        // Starts RunSecondaryLoop on a new thread; it shares pendingCount and TargetId with this
        // instance.
        new System.Threading.Thread(new System.Threading.ThreadStart(RunSecondaryLoop)).Start();
    }

    public void BuildStageControls()
    {
        // Handles stages 2, 8, 1 and 6 before the full set. Stage 6 gets the alert, selection and
        // confirm units here, while in CreateControls stage 6 gets background, close and
        // selection.
        if (stage == 2)
        {
            BackgroundSprite = new Unit(Strings.UseCaption, -109, this);
            CloseButton3 = new Unit(Strings.ExitButtonLabel, 72, this);
            SelectedEntry = new Unit(Strings.SelectButtonLabel, 63, this);
            return;
        }

        if (stage == 8)
        {
            BackgroundSprite = new Unit(Strings.UseCaption, -61, this);
            CloseButton3 = new Unit(Strings.ExitButtonLabel, -50, this);
            SelectedEntry = new Unit(Strings.SelectButtonLabel, 126, this);
            return;
        }

        if (stage == 1)
        {
            BackgroundSprite = new Unit(Strings.UseCaption, 0, this);
            SelectedEntry = new Unit(Strings.SelectButtonLabel, -84, this);
            return;
        }

        if (stage == 6)
        {
            AlertButton = new Unit(Strings.SellButtonLabel, 57, this);
            SelectedEntry = new Unit(Strings.SelectButtonLabel, -14, this);
            ConfirmButton2 = new Unit(Strings.ConfirmButtonCaption, 68, this);
            return;
        }

        // The fall-through full set of 21 units, with this builder's own integers.
        BackgroundSprite = new Unit(Strings.UseCaption, 0, this);
        Level = new Unit(Strings.LevelButtonLabel, 0, this);
        CaptionText = new Unit(Strings.UseCaption, 2, this);
        BannerImage = new Unit(Strings.SellButtonLabel, 125, 1, this);
        Agility = new Unit(Strings.DiscardButtonLabel, -65, 1, this);
        EighthSlot = new Unit(Strings.OptionsButtonLabel, -93, this);
        IconImage = new Unit(Strings.UseButtonLabel, 103, 0, this);
        CenterButton = new Unit(Strings.UseButtonLabel, -40, 0, this);
        SelectedEntry = new Unit(Strings.SelectButtonLabel, -39, this);
        BottomButton = new Unit(Strings.MoreButtonCaption, 123, this);
        ConfirmButton = new Unit(Strings.NotificationsLabel, -26, this);
        CancelButton = new Unit(Strings.CheckMatchingItemsLabel, -78, 1, this);
        ActionRow = new Unit(Strings.CheckMarkedItemsLabel, 19, 0, this);
        BackButton = new Unit(Strings.BackButtonCaption, -49, this);
        CancelButton2 = new Unit(Strings.SelectButtonLabel, 19, this);
        CloseButton2 = new Unit(Strings.SelectButtonLabel, -56, this);
        CancelOption = new Unit(Strings.CancelButtonCaption, 34, this);
        CloseButton = new Unit(Strings.CloseButtonCaption, 65, this);
        DefaultOption = new Unit(Strings.SellButtonLabel, 12, this);
        SubPanel = new Unit(Strings.DetailsButtonLabel, -56, this);
        ExtraButton = new Unit(Strings.MoreButtonLabel, 45, -123, this);
    }

    public static void ShowLocationPrompt(ObjectList items)
    {
        // Collects entries from index 1 with Kind 2, Level 0 and TextureId 0..7, a wider range
        // than ShowSelectionPrompt's 1..3.
        ItemCollection.ResetAll();
        for (int i = 1; i < items.CountNodes(); ++i)
        {
            GameItem buddyInfo = (GameItem)items.GetItemAt(i);
            if (buddyInfo.Kind == 2)
            {
                if (buddyInfo.Level == 0 && buddyInfo.TextureId >= 0 && buddyInfo.TextureId <= 7)
                {
                    ItemCollection.AppendNode(buddyInfo);
                }
            }
        }

        // Needs more than one entry by CountSafe, while the count shown in the text comes from
        // SizeOrOne. False is passed as the last argument.
        if (ItemCollection.CountSafe() > 1)
        {
            GameClient.ShowConfirmDialog(Strings.ItemsFoundPrefix +
                                    ItemCollection.SizeOrOne() +
                                    "Manila" +
                                    Strings.ItemsPrefix +
                                    "00" +
                                    Strings.CancelButtonCaption +
                                    "",
                DefaultOption, false);
        }
        else
        {
            GameClient.ShowMessage(Strings.NoItemsFoundMessage);
        }
    }
}
