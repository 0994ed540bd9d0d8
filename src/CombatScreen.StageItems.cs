/*
 * Fills a combat screen's fields with Unit entries chosen by the current stage. It also filters
 * incoming item lists into the shared static ItemCollection, and drives option selection,
 * scrolling and background polling. Each Show...Result method clears ItemCollection and copies in
 * the GameItems whose Kind, Level and TextureId pass its own filter. It then either opens a dialog
 * carrying the static DefaultOption or shows a no-items message. PersistItems sends one action per
 * entry in that same collection. The stage builders' catch-all branches assign DefaultOption, so
 * the dialogs pass whatever Unit the latest such build created.
 */
using System;
using System.Threading;
using UnityEngine;

public partial class CombatScreen : ShopInventoryPanel
{
    /// <summary>
    /// Only the branch for the current stage runs. The stage 2, 0 and 6 branches each assign just
    /// three fields, and every other field keeps whatever an earlier build left. Any other stage
    /// value rebuilds the full set, including the static CancelOption, CloseButton and
    /// DefaultOption shared by all CombatScreen instances. Stage 6 is the only branch here that
    /// sets AlertButton and ConfirmButton2, and it leaves BackgroundSprite untouched.
    /// </summary>
    public void BuildStageOneItems()
    {
        if (stage == 2)
        {
            BackgroundSprite = new Unit(Strings.BackgroundText, 121, this);
            CloseButton3 = new Unit(Strings.CloseText, 91, this);
            SelectedEntry = new Unit(Strings.SelectText, -49, this);
        }
        else if (stage == 0)
        {
            BackgroundSprite = new Unit(Strings.BackgroundText, 0, this);
            CloseButton3 = new Unit(Strings.CloseText, 109, this);
            SelectedEntry = new Unit(Strings.SelectText, 34, this);
        }
        else if (stage == 6)
        {
            AlertButton = new Unit(Strings.AlertText, 11, this);
            SelectedEntry = new Unit(Strings.SelectText, 22, this);
            ConfirmButton2 = new Unit(Strings.ConfirmText, 26, this);
        }
        else
        {
            BackgroundSprite = new Unit(Strings.BackgroundText, 0, this);
            Level = new Unit(Strings.LevelText, 1, this);
            CaptionText = new Unit(Strings.BackgroundText, 6, this);
            BannerImage = new Unit(Strings.AlertText, -72, 0, this);
            Agility = new Unit(Strings.AgilityText, -18, 0, this);
            EighthSlot = new Unit(Strings.SlotText, 20, this);
            IconImage = new Unit(Strings.IconText, 119, 1, this);
            CenterButton = new Unit(Strings.IconText, -22, 1, this);
            SelectedEntry = new Unit(Strings.SelectText, -5, this);
            BottomButton = new Unit(Strings.BottomText, 87, this);
            ConfirmButton = new Unit(Strings.AcceptText, 58, this);
            CancelButton = new Unit(Strings.CancelText, -68, 1, this);
            ActionRow = new Unit(Strings.ActionText, 110, 1, this);
            BackButton = new Unit(Strings.BackText, -101, this);
            CancelButton2 = new Unit(Strings.SelectText, -101, this);
            CloseButton2 = new Unit(Strings.SelectText, -36, this);
            // These three are static, so this branch replaces them for every instance, including
            // the DefaultOption that the result dialogs pass.
            CombatScreen.CancelOption = new Unit(Strings.CancelOptionText, -8, this);
            CombatScreen.CloseButton = new Unit(Strings.CloseOptionText, -6, this);
            CombatScreen.DefaultOption = new Unit(Strings.AlertText, -36, this);
            SubPanel = new Unit(Strings.SubPanelText, -78, this);
            ExtraButton = new Unit(Strings.ExtraText, 2, -19, this);
        }
    }

    public void StartWorkerThread2()
    {
        // A new Thread is a foreground thread by default. It keeps the process alive until
        // RunSecondaryLoop returns, and nothing here joins it.
        new Thread(this.RunSecondaryLoop).Start();
    }

    /// <summary>
    /// Same pattern as BuildStageOneItems, for stages 3, 7 and 0. The stage 0 branch here assigns
    /// only BackgroundSprite and SelectedEntry, so CloseButton3 keeps its previous Unit.
    /// </summary>
    public void BuildStageThreeItems()
    {
        if (stage == 3)
        {
            BackgroundSprite = new Unit(Strings.BackgroundText, -96, this);
            CloseButton3 = new Unit(Strings.CloseText, 7, this);
            SelectedEntry = new Unit(Strings.SelectText, 83, this);
        }
        else if (stage == 7)
        {
            BackgroundSprite = new Unit(Strings.BackgroundText, -103, this);
            CloseButton3 = new Unit(Strings.CloseText, -89, this);
            SelectedEntry = new Unit(Strings.SelectText, -106, this);
        }
        else if (stage == 0)
        {
            BackgroundSprite = new Unit(Strings.BackgroundText, 1, this);
            SelectedEntry = new Unit(Strings.SelectText, 54, this);
        }
        else
        {
            BackgroundSprite = new Unit(Strings.BackgroundText, 1, this);
            Level = new Unit(Strings.LevelText, 1, this);
            CaptionText = new Unit(Strings.BackgroundText, 7, this);
            BannerImage = new Unit(Strings.AlertText, -119, 0, this);
            Agility = new Unit(Strings.AgilityText, 82, 0, this);
            EighthSlot = new Unit(Strings.SlotText, 8, this);
            IconImage = new Unit(Strings.IconText, 97, 0, this);
            CenterButton = new Unit(Strings.IconText, -50, 0, this);
            SelectedEntry = new Unit(Strings.SelectText, 60, this);
            BottomButton = new Unit(Strings.BottomText, 66, this);
            ConfirmButton = new Unit(Strings.AcceptText, 2, this);
            CancelButton = new Unit(Strings.CancelText, 29, 0, this);
            ActionRow = new Unit(Strings.ActionText, 96, 0, this);
            BackButton = new Unit(Strings.BackText, 93, this);
            CancelButton2 = new Unit(Strings.SelectText, -50, this);
            CloseButton2 = new Unit(Strings.SelectText, -104, this);
            CombatScreen.CancelOption = new Unit(Strings.CancelOptionText, -123, this);
            CombatScreen.CloseButton = new Unit(Strings.CloseOptionText, -69, this);
            CombatScreen.DefaultOption = new Unit(Strings.AlertText, 123, this);
            SubPanel = new Unit(Strings.SubPanelText, 8, this);
            ExtraButton = new Unit(Strings.ExtraText, 52, 89, this);
        }
    }

    /// <summary>
    /// Discards the collection's earlier contents before refilling it from items. A later
    /// PersistItems call acts on what this leaves behind.
    /// </summary>
    public static void ShowSelectionResult(ObjectList items)
    {
        ItemCollection.EmptyCollection();
        for (int i = 0; i < items.CountFallback(); i++)
        {
            // The cast assumes every element is a GameItem; an element of another type throws
            // InvalidCastException and stops the loop.
            GameItem item = (GameItem)items.FetchAt(i);
            // The filter is Kind 0, Level 0 and TextureId 0 to 5 inclusive. For example, Kind 0,
            // Level 0, TextureId 6 is skipped.
            if (item.Kind == 0 && item.Level == 0)
            {
                if (item.TextureId >= 0 && item.TextureId <= 5)
                {
                    CombatScreen.ItemCollection.AddEndNode(item);
                }
            }
        }
        if (CombatScreen.ItemCollection.CountEntries() > 0)
        {
            // The count is read again while building the text, so it matches the entries just
            // added.
            GameClient.ShowConfirmDialog(".png" + CombatScreen.ItemCollection.CountEntries().ToString()
                + Strings.CancelOptionText + "Sư Đồ" + Strings.ItemsSuffix
                + "/interface/iconnpc.png", CombatScreen.DefaultOption, true);
        }
        else
        {
            GameClient.ShowMessage(Strings.NoItemsMessage);
        }
    }

    /// <summary>
    /// The filter is Kind 6, Level 0 or 1, and TextureId 1 to 4 inclusive. An item with TextureId 0
    /// or 5 is dropped even when Kind and Level match.
    /// </summary>
    public static void ShowCancelResult(ObjectList items)
    {
        CombatScreen.ItemCollection.PurgeItems();
        for (int i = 0; i < items.CountEntries(); i++)
        {
            GameItem item = (GameItem)items.LookupAt(i);
            if (item.Kind == 6)
            {
                if (item.Level == 0 || item.Level == 1)
                {
                    if (item.TextureId >= 1 && item.TextureId <= 4)
                    {
                        CombatScreen.ItemCollection.AddItemTail(item);
                    }
                }
            }
        }
        if (CombatScreen.ItemCollection.SizeOrOne() > 0)
        {
            // Unlike the other result methods, this uses ShowDialog and puts no count in the text.
            GameClient.ShowDialog("Gốc" + Strings.ItemsSuffix + "Hủy" + Strings.CloseOptionText, CombatScreen.DefaultOption, true);
        }
        else
        {
            GameClient.ShowMessage(Strings.NoMatchingItemsMessage);
        }
    }

    /// <summary>
    /// Always builds exactly seven entries, for indexes 0 to 6. The login-screen flag is checked
    /// first; the text-input flag matters only when that flag is false.
    /// </summary>
    private void BuildLoginMenu()
    {
        ObjectList menuItems = new ObjectList();
        for (int i = 0; i < 7; i++)
        {
           Unit entry = null;
            if (GameClient.IsLoginScreen == false)
            {
                if (TextInputField.AcceptCharacters == false)
                {
                   // The numbers are odd: i = 0 gives 1 and i = 6 gives 13.
                   entry = new Unit(Strings.MenuPrefix 
                       + "Menu" + (i * 2 + 1).ToString(), 3, i, this);
                }
                else
                {
                   // MenuNames must hold at least seven elements, or the index throws.
                   entry = new Unit(Strings.MenuPrefix 
                       + "Wear flag" + Strings.MenuNames[i], 7, i, this);
                }
            }
            else
            {
                // Here the numbering runs from 1 to 7.
                entry = new Unit(Strings.MenuPrefix + "/bg/login1.png" 
                    + (i + 1).ToString(), 0, i, this);
            }
            menuItems.EnlistItem(entry);
        }
        GameClient.DefaultMessageBox.OpenStandardMenu(menuItems, 5, Strings.LevelText);
    }

    /// <summary>
    /// Each call starts another thread, so two calls run RunRetryLoop2 at once on this same
    /// instance.
    /// </summary>
    public void StartBackgroundThread()
    {
        new Thread(this.RunRetryLoop2).Start();
    }

    public static void ShowWinLoseResult(ObjectList items)
    {
        CombatScreen.ItemCollection.ClearContents();
        // Every item from index 0 onward is checked.
        for (int i = 0; i < items.CountWithFallback(); i++)
        {
            GameItem item = (GameItem)items.ObtainAt(i);
            // The filter is Kind 8, Level 0 and TextureId 1 to 6 inclusive.
            if (item.Kind == 8)
            {
                if (item.Level == 0)
                {
                    if (item.TextureId >= 1 && item.TextureId <= 6)
                    {
                        CombatScreen.ItemCollection.AppendNode(item);
                    }
                }
            }
        }
        // The dialog needs at least one match. With none it falls through to the no-items
        // message.
        if (CombatScreen.ItemCollection.CountSafe() > 0)
        {
            // The last argument is false here, while the other confirm dialogs in this class pass
            // true.
            GameClient.ShowConfirmDialog(" " + CombatScreen.ItemCollection.CountWithFallback().ToString()
                + "Thắng/thua: " + Strings.CancelOptionText
                + Strings.ItemsSuffix, CombatScreen.DefaultOption, false);
        }
        else
        {
            GameClient.ShowMessage(Strings.NoItemsMessage);
        }
    }

    /// <summary>
    /// Opens the standard menu with an empty list and the value 0. BuildJourneyBadgeMenu does the
    /// same with 1.
    /// </summary>
    private void BuildRegisterMenu()
    {
        ObjectList menuItems = new ObjectList();
        GameClient.DefaultMessageBox.OpenStandardMenu(menuItems, 0, Strings.LevelText);
    }

    /// <summary>
    /// Shares Kind 0 with ShowSelectionResult but allows Level 0 or 1 and only TextureId 1 or 2. An
    /// item with Kind 0, Level 0 and TextureId 1 passes both filters.
    /// </summary>
    public static void ShowAreaResult(ObjectList items)
    {
        CombatScreen.ItemCollection.DropAll();
        for (int i = 0; i < items.CountEntriesOrOne(); i++)
        {
            GameItem item = (GameItem)items.PickAt(i);
            if (item.Kind == 0)
            {
                if (item.Level == 0 || item.Level == 1)
                {
                    if (item.TextureId >= 1 && item.TextureId <= 2)
                    {
                        CombatScreen.ItemCollection.AppendValue(item);
                    }
                }
            }
        }
        if (CombatScreen.ItemCollection.CountDefault() > 0)
        {
            GameClient.ShowConfirmDialog(CombatScreen.ItemCollection.CountOrSentinel().ToString()
                + ".png" + "\n " + "Phạm vi lan", CombatScreen.DefaultOption, true);
        }
        else
        {
            GameClient.ShowMessage(Strings.NoMatchingItemsMessage);
        }
    }

    private void BuildJourneyBadgeMenu()
    {
        ObjectList menuItems = new ObjectList();
        GameClient.DefaultMessageBox.OpenStandardMenu(menuItems, 1, Strings.LevelText);
    }

    /// <summary>
    /// Same pattern as the other stage builders, for stages 5, 2 and 8. Stage 2 here uses different
    /// values from stage 2 in BuildStageOneItems, so the result depends on which builder runs last.
    /// </summary>
    public void BuildStageTwoItems()
    {
        if (stage == 5)
        {
            BackgroundSprite = new Unit(Strings.BackgroundText, -40, this);
            CloseButton3 = new Unit(Strings.CloseText, 69, this);
            SelectedEntry = new Unit(Strings.SelectText, 124, this);
        }
        else if (stage == 2)
        {
            BackgroundSprite = new Unit(Strings.BackgroundText, 3, this);
            CloseButton3 = new Unit(Strings.CloseText, 102, this);
            SelectedEntry = new Unit(Strings.SelectText, 66, this);
        }
        else if (stage == 8)
        {
            BackgroundSprite = new Unit(Strings.BackgroundText, 0, this);
            SelectedEntry = new Unit(Strings.SelectText, -66, this);
        }
        else
        {
            BackgroundSprite = new Unit(Strings.BackgroundText, 0, this);
            Level = new Unit(Strings.LevelText, 1, this);
            CaptionText = new Unit(Strings.BackgroundText, 1, this);
            BannerImage = new Unit(Strings.AlertText, -22, 0, this);
            Agility = new Unit(Strings.AgilityText, 11, 1, this);
            EighthSlot = new Unit(Strings.SlotText, 91, this);
            IconImage = new Unit(Strings.IconText, 71, 1, this);
            CenterButton = new Unit(Strings.IconText, -42, 0, this);
            SelectedEntry = new Unit(Strings.SelectText, 62, this);
            BottomButton = new Unit(Strings.BottomText, 91, this);
            ConfirmButton = new Unit(Strings.AcceptText, 12, this);
            CancelButton = new Unit(Strings.CancelText, -20, 0, this);
            ActionRow = new Unit(Strings.ActionText, 22, 1, this);
            BackButton = new Unit(Strings.BackText, -109, this);
            CancelButton2 = new Unit(Strings.SelectText, -102, this);
            CloseButton2 = new Unit(Strings.SelectText, 46, this);
            CombatScreen.CancelOption = new Unit(Strings.CancelOptionText, -55, this);
            CombatScreen.CloseButton = new Unit(Strings.CloseOptionText, -119, this);
            CombatScreen.DefaultOption = new Unit(Strings.AlertText, -112, this);
            SubPanel = new Unit(Strings.SubPanelText, -16, this);
            ExtraButton = new Unit(Strings.ExtraText, 17, 67, this);
        }
    }

    /// <summary>
    /// Sets Level 1 on each item whose key equals optionId and Level 0 on every other item. Stage 7
    /// compares ItemId2, and every other stage compares ImageId. When several items match,
    /// SelectedIndex ends on the last one. With no match it keeps its previous value.
    /// </summary>
    public void SelectOption(short optionId)
    {
        for (int i = 0; i < ShopItems.CountNullSafe(); i++)
        {
            GameItem item = (GameItem)ShopItems.LookupAt(i);
            if (stage == 7)
            {
                if (item.ItemId2 == optionId)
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
                if (item.ImageId == optionId)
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
        // The flag is set before the rebuild, so anything BuildCurrentItems reads during it
        // already sees false.
        this.IsSlotMode = false;
        this.SetItems(this.BuildCurrentItems());
    }

    public override void SetPageCount(int count)
    {
        this.ItemCount = count;
        // For count of at least 1, the row count is count divided by ColumnCount, rounded up. With
        // 10 items and ColumnCount 4, 9 / 4 + 1 gives 3 rows. The scroll extent is rows times
        // ScreenHeight, less the visible ContentHeight, plus Spacing. With count 0, -1 / 4
        // truncates to 0 in C#, so one row is still counted.
        int contentHeight = ((this.ItemCount - 1) / ShopInventoryPanel.ColumnCount + 1) * TextStyle.ScreenHeight - this.ContentHeight + this.Spacing;
        // A fresh tracker replaces the old one on each call, so any earlier scroll position is
        // lost.
        this.Scroll = new LevelTracker(this.ContentLeft, this.ContentTop, this.ContentWidth, this.ContentHeight, 0, 0, contentHeight, true);
        // InfoPanel sits one Spacing to the right of the content area and half a Spacing below its
        // top, and is two Spacings shorter.
        this.InfoPanel.SetBounds(this.ContentLeft + this.ContentWidth + this.Spacing, this.ContentTop + this.Spacing / 2, this.ContentHeight - this.Spacing * 2, 8809550);
    }

    /// <summary>
    /// The base reset runs first, then the scroll levels go to zero and the info panel is re-placed
    /// from 0 against MaxLevel. This relies on Scroll already holding a tracker, such as the one
    /// SetPageCount creates.
    /// </summary>
    public override void ResetSelection()
    {
        base.ResetSelection();
        this.Scroll.ZeroLevels();
        this.InfoPanel.ApplyScaledOffsetJ(0, this.Scroll.MaxLevel);
    }

    /// <summary>
    /// Sends one action per entry, in collection order, passing the item's ItemId2 and Kind between
    /// the fixed values 0 and 1. Overlay state is cleared once after the loop. With an empty
    /// collection, only the clear runs.
    /// </summary>
    public static void PersistItems()
    {
        for (int i = 0; i < CombatScreen.ItemCollection.CountNullSafe(); i++)
        {
            GameItem item = (GameItem)CombatScreen.ItemCollection.LookupAt(i);
            GameActionSender.GetInstance().SendFourFieldsC(0, item.ItemId2, item.Kind, 1);
        }
        GameClient.ClearOverlayState();
    }

    /// <summary>
    /// Time-up zeroes pendingCount and shows a message. TargetId -1 exits without touching
    /// pendingCount, so the remaining count stays set.
    /// </summary>
    public void RunPollLoop()
    {
        while (pendingCount > 0)
        {
            if (this.IsTimeUp())
            {
                pendingCount = 0;
                GameClient.ShowMessage(Strings.TimeUpMessage);
                break;
            }
            if (TargetId == -1)
            {
                break;
            }
            // A send happens only when HasTimeLeft is false, that is, when AggroRange less the
            // event count exceeds 7. pendingCount still drops by one on every pass, whether or not
            // anything was sent.
            if (!this.HasTimeLeft())
            {
                GameActionSender.GetInstance().SendShortOnlyC(TargetId);
            }
            pendingCount--;
            // Passes pause only once the count falls below sleepThreshold, so the earlier passes
            // run back to back.
            if (pendingCount < sleepThreshold)
            {
                // Any exception from Sleep is swallowed, and the loop carries on.
                try
                {
                    // With ScrollOffset 0, the pause is 1079 / 785, about 1.37, cast to 1 ms. With
                    // ScrollOffset 185000 it is 1079 / 1785, about 0.6, cast to 0, which only
                    // yields the time slice.
                    Thread.Sleep((int)(1079d / (785d + GameClient.ScrollOffset / 185d)));
                }
                catch (Exception)
                {
                }
            }
        }
    }

    /// <summary>
    /// Mirrors SelectOption, but compares ItemId2 only in stage 1 and turns IsSlotMode on before
    /// the rebuild.
    /// </summary>
    public void SelectOptionAlt(short optionId)
    {
        // The loop starts at index 0, so every shop item is visited. In every stage the
        // matching item gets Level 1.
        for (int i = 0; i < ShopItems.CountSafe(); i++)
        {
            GameItem item = (GameItem)ShopItems.SelectAt(i);
            if (stage == 1)
            {
                if (item.ItemId2 == optionId)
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
                if (item.ImageId == optionId)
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
        this.IsSlotMode = true;
        this.SetItems(this.BuildCurrentItems());
    }

    public bool HasTimeLeft()
    {
        bool result = false;
        // On the normal path this returns true once AggroRange less the event count is 7 or
        // below. An exception while reading the event list or range returns true.
        try
        {
            int num = Actor.EventList.CountOrDefault();
            // With AggroRange 10, three events give 7 and return true, while two events give 8 and
            // return false.
            if (Actor.AggroRange - num <= 7)
            {
                result = true;
            }
            return result;
        }
        catch (Exception)
        {
            return true;
        }
    }
}
