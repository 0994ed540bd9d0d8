/*
 * Handlers for incoming packets on the game packet handler, plus a routine that resets session
 * state. Each handler reads fields in a fixed order from the CipherContext's readers and writes
 * them into shared static state such as Actor lists, screen instances and the skin upgrade
 * screen's item lists. Several handlers depend on each other: the skin upgrade list packet fills
 * the lists that the slot packet searches, and the screen-building packet creates the instance
 * that later sub-actions use. Each handler catches and ignores any exception, so a failed read
 * keeps whatever was assigned before it.
 */
using System;

using UnityEngine;

public partial class GamePacketHandler : FrameRenderer {

    /// <summary>
    /// Saves the login screen's two text fields first, before anything is cleared. It then empties
    /// lists and caches, resets counters, timers and flags to fixed starting values, posts a kick
    /// message tab, and sends ten requests through GameActionSender in the order written.
    /// </summary>
    public static void ResetGameState2() {
        GameClient.Session.SaveLogin(GameClient.LoginScreen.LeftMenuButton.GetText(), GameClient.LoginScreen.Bounds.GetText());
        GameScreen.ActorList.AddItemTail(GameScreen.Player);
        GameClient.ChatTabs.Tabs.EmptyAll();
        Actor.ActiveObjects.ResetItems();
        // An empty array, not null, so code that reads AllowedKinds.Length gets zero.
        Actor.AllowedKinds = new short[0];
        GameClient.MainMenuTabs.SelectedIndex = 0;
        GameClient.MainMenuTabs.ClearTabPreviewSlot();
        GameClient.MainMenuTabs.SelectedTab.ResetSelection();
        GameScreen3.EventList.PurgeItems();
        GameScreen3.ActiveEffects.ClearNodes();
        GameScreen3.HeadNotice = null;
        GameScreen3.CurrentNotice = null;
        GameScreen3.ClaimedEffect = null;
        GameScreen3.ItemEntries = null;
        SlotPickerScreen.Instance = null;
        TileMap.ObjectTemplateTable.ClearAll();
        TileMap.NewObjectCounter = 1;
        Actor.EventList2.WipeAll();
        Actor.ChestList.FlushItems();
        Actor.EventList.FlushItems();
        Actor.ClanInventoryList.WipeAll();
        Actor.TileCodes = null;
        Actor.PhaseLevel = 0;
        Actor.IsFrozen = true;
        Actor.ElapsedTicks2 = 0L;
        TextStyle.TimerA.ResetTimerA(1);
        TextStyle.TimerB.ResetTimerA(0);
        TextStyle.TimerC.ResetTimerA(1);
        TextStyle.TimerD.ResetTimerA(1);
        TileMap.LoadCounter = 1;
        GameScreen.LastSelectedIndex = -1;
        GameScreen.hudElements = null;
        // Added after the chat tabs were emptied above, so SelectTab(0) on the next line picks the
        // first tab added since that clear.
        GameClient.ChatTabs.AddTabMessageDefault(Strings.KickTitle, "Kick", Strings.KickMessage, 0, false);
        GameClient.ChatTabs.SelectTab(0);
        GameClient.ChatTabs.Refresh();
        GameScreen.TickCounter = 1;
        ItemSelectorMenu.IsInitialized = true;
        Actor.AllowAutoSkill = true;
        Actor.AllowAutoPath = false;
        Actor.AttackStateOn = 0;
        Actor.Attempts = 0;
        Actor.NoneState = -1;
        // Clears each entry but keeps the array, so ShopStock.Length stays the same.
        for ( int index = 0; index < Actor.ShopStock.Length; index++ ) {
            Actor.ShopStock[ index ] = null;
        }
        GameScreen.Player.FocusTarget = null;
        GameClient.PendingDialog = null;
        PageMenuScreen.ItemRows = null;
        SkillUpgradeScreen.Instance = null;
        Actor.SetAttackState(false);
        // Ten sends with fixed argument pairs and null payloads; both the values and their order
        // are kept exactly as written.
        GameActionSender.GetInstance().SendSbyteArrayC(1, 0, null);
        GameActionSender.GetInstance().SendByteArrayItems(1, 0, null);
        GameActionSender.GetInstance().SendSbyteArrayB(0, 8, null);
        GameActionSender.GetInstance().SendByteArrayItems(1, 3, null);
        GameActionSender.GetInstance().SendSbyteArrayC(0, 2, null);
        GameActionSender.GetInstance().SendByteArrayItems(0, 4, null);
        GameActionSender.GetInstance().SendByteArrayItems(0, 1, null);
        GameActionSender.GetInstance().SendByteArrayItems(0, 4, null);
        GameActionSender.GetInstance().SendSbyteArrayC(0, -100, null);
        GameActionSender.GetInstance().SendSbyteArrayC(0, -10, null);
        // The disconnected notice is shown only when LastRoutine is 0.
        if ( Actor.LastRoutine == 0 ) {
            GameScreen3.ShowMessage(Strings.DisconnectedNotice, TextTheme.Preset15);
        }
    }

    /// <summary>
    /// Reads a short id, then a name, both from the Alt reader. It stores the name in PotionLock
    /// under the id's decimal text, so id 12 becomes key "12". It then renames every item with that
    /// id through RenameItemsById.
    /// </summary>
    public void HandleChatMessage( CipherContext context ) {
        try {
            short itemId = context.GetScheduleAlt ().ReadInt16BigEndian();
            string itemName = context.GetScheduleAlt ().ReadString();
            PotionItem.PotionLock.SetValue( itemId.ToString() ?? "", itemName );
            PotionItem.RenameItemsById( itemId, itemName );
        } catch ( System.Exception ex) {
        }
    }
    /// <summary>
    /// Looks up the kind-6 item with this id in Actor.EventList. If none is found it returns before
    /// reading the star byte from the Primary reader.
    /// </summary>
    public void HandleEntityUpdate( CipherContext context ) {
        try {
            short itemId = context.GetScheduleReserve ().ReadInt16BigEndian();
            GameItem item = GameItem.FindItemByKind( 6, itemId, Actor.EventList );
            if ( item == null ) {
                return;
            }
            short stars = item.Stars = context.GetSchedulePrimary ().ReadUnsignedByteFromSByte();
            // Only slot types 0 and 7 replace the pending action in the action queue. This happens
            // whatever the star count turns out to be.
            if ( item.SlotType == 0 || item.SlotType == 7 ) {
                GameScreen.ActionQueueRef.ReplacePendingAction( item );
            }
            // A star value above 1 keeps the item. For example, 3 returns here, while 1 or 0 falls
            // through to the removal below.
            if ( stars > 1 ) {
                return;
            }
            // Removal clears both player bonuses and deletes the item from EventList.
            GameScreen.Player.FirstBonus = null;
            GameScreen.Player.SecondBonus = null;
            Actor.EventList.DeleteValue( item );
            // Cooldown is lifted only once the list is smaller than AggroRange. For example, with
            // AggroRange 10 and 9 entries left, IsCoolingDown becomes false.
            if ( Actor.IsCoolingDown && Actor.EventList.CountSize() < Actor.AggroRange ) {
                Actor.IsCoolingDown = false;
            }
            // Walks every row of the jagged ActionSlots array, whose rows may differ in length.
            // Any Terminal whose ItemId2 matches the removed id is cleared, so no action slot
            // keeps the deleted item.
            for ( int row = 0; row < Actor.ActionSlots.Length; row++ ) {
                for ( int col = 0; col < Actor.ActionSlots[ row ].Length; col++ ) {
                    Occupant occupant = Actor.ActionSlots[ row ][ col ];
                    if ( occupant.Terminal != null && occupant.Terminal.ItemId2 == itemId ) {
                        occupant.Terminal = null;
                    }
                }
            }
            // The main menu tab is refreshed only while it is the current screen.
            if ( GameClient.CurrentScreen == GameClient.MainMenuTabs ) {
                GameClient.MainMenuTabs.RefreshCurrentTab();
            }
        } catch ( System.Exception ex) {
        }
    }

    /// <summary>
    /// Builds an ItemSlot from five fields read in order: the constructor byte, the name (passed
    /// through PassThroughText), the body, the level and the limit short. If the first read throws,
    /// it returns null. If a later read throws, it returns the slot filled up to that point.
    /// </summary>
    public ItemSlot ReadPlayerInfo2( CipherContext context ) {
        ItemSlot slot = null;
        try {
            slot = new ItemSlot ( context.GetScheduleSecondary ().ReadUnsignedByteFromSByte());
            string name = context.GetScheduleAlt ().ReadString();
            name = GameLauncher.PassThroughText( name );
            slot.Target = name;
            slot.Body = context.GetScheduleAux ().ReadString();
            slot.Level = context.GetScheduleReserve ().ReadUnsignedByteFromSByte();
            slot.Limit = context.GetScheduleHandle ().ReadInt16BigEndian();
        } catch ( System.Exception ex) {
        }
        return slot;
    }

    public void HandleStatusCode(CipherContext context ) {
        // Delegates to HandleActionUpdate, passing Actor.ChestList and the constant -46.
        HandleActionUpdate( context, Actor.ChestList, -46 );
    }

    /// <summary>
    /// Both fields are read even when the skill screen is not showing. Entries are updated only
    /// while it is the current screen, with each entry cast to TextStyle.
    /// </summary>
    public void HandleSkillUpdate2( CipherContext context ) {
        try {
            short skillId = context.GetScheduleAlt ().ReadInt16BigEndian();
            sbyte state = context.GetScheduleAlt ().ReadByte();
            if ( GameClient.CurrentScreen == GameClient.SkillScreen ) {
                for ( int index = 0; index < GameClient.SkillScreen.Entries.CountNullSafe(); index++ ) {
                    (( TextStyle )GameClient.SkillScreen.Entries.LookupAt( index )).ResetItemState( skillId, state );
                }
            }
        } catch ( System.Exception ex) {
	    }
    }

    /// <summary>
    /// Dispatches on a leading action byte to cases 0, 1, 3, 4, 5 and 6. Any other value reads only
    /// that byte and does nothing.
    /// </summary>
    public void HandleWorldUpdate2( CipherContext context ) {
        try {
            sbyte action = context.GetScheduleAlt ().ReadByte();
            switch ( action ) {
            // Reads an offer list and a reward list, then builds a new SkinUpgradeScreen from
            // them. The kind byte read here is overwritten by each reward's own kind before it is
            // used.
            case 0:
                sbyte kind = context.GetScheduleAlt ().ReadByte();
                sbyte count = context.GetScheduleAlt ().ReadByte();
                ObjectList offers = new ObjectList ();
                ObjectList rewards;
                for ( int i = 0; i < count; i++ ) {
                    short offerId = context.GetScheduleAlt ().ReadInt16BigEndian();
                    string offerName = context.GetScheduleAlt ().ReadString();
                    string offerText = context.GetScheduleAlt ().ReadString();
                    short offerValue = context.GetScheduleAlt ().ReadInt16BigEndian();
                    sbyte offerEnhancement = context.GetScheduleAlt ().ReadByte();
                    DamageFloater offer = new DamageFloater ( offerId, offerValue, offerName, offerText, null );
                    offer.Wrapped = false;
                    offer.Enhancement = offerEnhancement;
                    offer.AddLines( offer.Text );
                    // The offer whose id equals Actor.HoverIndex gets SelectedLabel at level 4;
                    // every other offer gets AvailableLabel at level 1.
                    if ( offer.ItemId2 == Actor.HoverIndex ) {
                        offer.QueueTextLine( Strings.SelectedLabel, 4);
                        offer.Level = 4;
                    } else {
                        offer.QueueTextLine( Strings.AvailableLabel, 1);
                        offer.Level = 1;
                    }
                    offers.PushBack( offer );
                }
                // The sbyte count is reused for the reward list. A zero or negative count runs the
                // loop zero times.
                count = context.GetScheduleAlt ().ReadByte();
                RuntimeUtils.LogEntry( "size da kham " + count.ToString() );
                rewards = new ObjectList ();
                for ( int j = 0; j < count; j++ ) {
                    kind = context.GetScheduleAlt ().ReadByte();
                    short rewardId = context.GetScheduleAlt ().ReadInt16BigEndian();
                    short rewardAmount = context.GetScheduleAlt ().ReadInt16BigEndian();
                    string rewardName = context.GetScheduleAlt ().ReadString();
                    short rewardIcon = context.GetScheduleAlt ().ReadInt16BigEndian();
                    RuntimeUtils.LogEntry( kind.ToString() + " " + rewardId.ToString() + " " + rewardAmount.ToString() + " " + rewardName + " " + rewardIcon.ToString() );
                    PotionItem potion;
                    // Kind 4 becomes a PotionItem whose Stars holds the amount. Kind 7 leaves the
                    // switch and goes on to the skill code below. Any other kind is dropped, but
                    // its fields have already been read, so the next reward still starts at the
                    // right place.
                    switch ( kind ) {
                    case 4:
                        potion = new PotionItem ( kind, rewardId, rewardIcon, rewardName, 0);
                        potion.Stars = rewardAmount;
                        rewards.PushBack( potion );
                        continue;
                    case 7:
                        break;
                    default:
                        continue;
                    }
                    // Copies the cached template's fields into a new kind-7 SkillEntry, replacing
                    // the amount with rewardAmount. The id and image are cast to sbyte, so a value
                    // above 127 wraps; for example, 200 becomes -56.
                    SkillEntry template = ( SkillEntry )GameItem.SkillCache.GetValue( rewardId.ToString() ?? "" );
                    SkillEntry skill = new SkillEntry (7, ( sbyte ) rewardId, template.ItemName, template.Description, ( sbyte ) template.ImageId, rewardAmount, template.Category, template.Quality, template.Rarity );
                    rewards.PushBack( skill );
                }
                // Replaces Instance. Cases 1, 3 and 6 use Instance directly, so they need this
                // case to have run first.
                SkinUpgradeScreen.Instance = new SkinUpgradeScreen (22, -1, offers, rewards );
                SkinUpgradeScreen.Instance.EnterIdleFromState (GameClient.MainGameScreen);
                break;
            case 1:
                // Reads kind, item id, position, slot index and a flag. A flag of 0 clears the
                // slot. Otherwise kind 105 is searched in primaryItems and every other kind in
                // secondaryItems; both lists are set by case 5.
                sbyte itemKind = context.GetScheduleAlt ().ReadByte();
                short slotItemId = context.GetScheduleAlt ().ReadInt16BigEndian();
                sbyte position = context.GetScheduleAlt ().ReadByte();
                sbyte slotIndex = context.GetScheduleAlt ().ReadByte();
                if ( context.GetScheduleAlt ().ReadByte() == 0 ) {
                    AutoUpgradePanel.ItemSlots[slotIndex] = null;
                } else {
                    GameItem found = null;
                    found = itemKind != 105 ? GameItem.FindItemByKindE( itemKind, slotItemId, SkinUpgradeScreen.secondaryItems ) : GameItem.FindItemByKindE( itemKind, slotItemId, SkinUpgradeScreen.primaryItems );
                    if ( found != null ) {
                        // Stores a new GameItem built from the found item's id, image, level and
                        // enhancement, with 1 as the fourth argument. When nothing is found, the
                        // slot keeps its previous value.
                        GameItem copy = new GameItem ( itemKind, found.ItemId2, found.ImageId, 1, found.Level, found.Enhancement );
                        copy.Position = position;
                        AutoUpgradePanel.ItemSlots[slotIndex] = copy;
                    }
                }
                // These three fields are read whatever the flag was, so the layout stays fixed.
                // The three screen calls that follow run in the order written.
                int tileValue = context.GetScheduleAlt ().ReadInt32BigEndian();
                short tileId = context.GetScheduleAlt ().ReadInt16BigEndian();
                int tileExtra = context.GetScheduleAlt ().ReadInt32BigEndian();
                SkinUpgradeScreen.Instance.ShowTileValueMessage( tileValue, tileId, tileExtra );
                SkinUpgradeScreen.Instance.SelectPiece();
                SkinUpgradeScreen.Instance.SubmitFourSlotCombo();
                break;
            // Stores ActiveEventId and shows a dialog. Confirm is sent with 15 to the skin upgrade
            // screen, and Cancel with 1 to this handler.
            case 4:
                string message = context.GetScheduleAlt ().ReadString();
                ActiveEventId = context.GetScheduleAlt ().ReadInt16BigEndian();
                ObjectList options = new ObjectList ();
                Unit confirmUnit = new Unit ( Strings.ConfirmLabel, 15, 0, SkinUpgradeScreen.Instance);
                options.PushBack( confirmUnit );
                Unit cancelUnit = new Unit ( Strings.CancelLabel, 1, 0, this);
                options.PushBack( cancelUnit );
                GameClient.ShowDialog( message, options, false );
                break;
            case 3:
                sbyte result = context.GetScheduleAlt ().ReadByte();
                // The short and the byte are read and discarded so the reader reaches the result
                // text.
                context.GetScheduleAlt ().ReadInt16BigEndian();
                context.GetScheduleAlt ().ReadByte();
                string resultText = context.GetScheduleAlt ().ReadString();
                SkinUpgradeScreen.Instance.MessageText = resultText;
                // A result of 0 sets Phase 1 and, when effects are enabled, resets to six empty
                // slots. Any other value sets Phase 2, and FastForward is turned on only if the
                // text contains SuccessMarker and effects are enabled.
                if ( result == 0 ) {
                    SkinUpgradeScreen.Instance.Phase = 1;
                    if ( AutoUpgradePanel.EffectsEnabled ) {
                        SkinUpgradeScreen.ResetToSixSlotsEmpty();
                    }
                } else {
                    SkinUpgradeScreen.Instance.Phase = 2;
                    if ( resultText.IndexOf( Strings.SuccessMarker ) > -1 && AutoUpgradePanel.EffectsEnabled ) {
                        AutoUpgradePanel.FastForward = true;
                    }
                }
                break;
            // Uses the same field layout as case 0, but stores both lists in SkinUpgradeScreen's
            // static fields instead of creating a screen. Case 1 later searches these lists.
            case 5:
                itemKind = context.GetScheduleAlt ().ReadByte();
                sbyte listCount = context.GetScheduleAlt ().ReadByte();
                ObjectList primaryList = new ObjectList ();
                ObjectList secondaryList;
                for ( int i = 0; i < listCount; i++ ) {
                    short offerId = context.GetScheduleAlt ().ReadInt16BigEndian();
                    string offerName = context.GetScheduleAlt ().ReadString();
                    string offerText = context.GetScheduleAlt ().ReadString();
                    short offerValue = context.GetScheduleAlt ().ReadInt16BigEndian();
                    sbyte offerEnhancement = context.GetScheduleAlt ().ReadByte();
                    DamageFloater offer = new DamageFloater ( offerId, offerValue, offerName, offerText, null );
                    offer.Wrapped = false;
                    offer.Enhancement = offerEnhancement;
                    offer.AddLines( offer.Text );
                    if ( offer.ItemId2 == Actor.HoverIndex ) {
                        offer.QueueTextLine( Strings.SelectedLabel, 4);
                        offer.Level = 4;
                    } else {
                        offer.QueueTextLine( Strings.AvailableLabel, 1);
                        offer.Level = 1;
                    }
                    primaryList.PushBack( offer );
                }
                listCount = context.GetScheduleAlt ().ReadByte();
                secondaryList = new ObjectList ();
                for ( int j = 0; j < listCount; j++ ) {
                    itemKind = context.GetScheduleAlt ().ReadByte();
                    short rewardId = context.GetScheduleAlt ().ReadInt16BigEndian();
                    short rewardAmount = context.GetScheduleAlt ().ReadInt16BigEndian();
                    string rewardName = context.GetScheduleAlt ().ReadString();
                    short rewardIcon = context.GetScheduleAlt ().ReadInt16BigEndian();
                    PotionItem potion;
                    switch ( itemKind ) {
                    case 4:
                        potion = new PotionItem ( itemKind, rewardId, rewardIcon, rewardName, 0);
                        potion.Stars = rewardAmount;
                        secondaryList.PushBack( potion );
                        continue;
                    case 7:
                        break;
                    default:
                        continue;
                    }
                    SkillEntry template = ( SkillEntry )GameItem.SkillCache.GetValue( rewardId.ToString() ?? "" );
                    SkillEntry skill = new SkillEntry (7, ( sbyte ) rewardId, template.ItemName, template.Description, ( sbyte ) template.ImageId, rewardAmount, template.Category, template.Quality, template.Rarity );
                    secondaryList.PushBack( skill );
                }
                SkinUpgradeScreen.primaryItems = primaryList;
                SkinUpgradeScreen.secondaryItems = secondaryList;
                break;
            case 6:
                // Stores the byte as the screen's vertical offset.
                SkinUpgradeScreen.Instance.ExtraOffsetY = context.GetScheduleAlt ().ReadByte();
                break;
            }
        } catch ( System.Exception ex) {
	    }
    }

    /// <summary>
    /// Builds the whole new profile list before swapping it in. A read failure partway through
    /// leaves ClanDamList unchanged. The old list is reset before the new one replaces it.
    /// </summary>
    public void HandleListUpdate2( CipherContext context ) {
        try {
            ObjectList profiles = new ObjectList ();
            sbyte count = context.GetScheduleAux ().ReadSByte();
            for ( int index = 0; index < count; index++ ) {
                ClanProfile profile = new ClanProfile ();
                profile.Title = context.GetScheduleSecondary ().ReadString();
                profile.ItemId = context.GetScheduleReserve ().ReadUnsignedByteFromSByte();
                profile.Power = context.GetScheduleView ().ReadInt32BigEndian();
                profiles.AddItemTail( profile );
            }
            GameScreen3.ClanDamList.ResetItems();
            GameScreen3.ClanDamList = profiles;
        } catch ( System.Exception ex) {
        }
    }

    /// <summary>
    /// The region name string is read only when the actor is found and not enabled. It is split on
    /// the backspace character, and the first name is shown in a message box with a single Join
    /// option carrying the region id.
    /// </summary>
    public void HandleRegionJoin( CipherContext context ) {
        try {
            short regionId = context.GetScheduleAlt ().ReadInt16BigEndian();
            Actor3 actor = Actor3.Find( regionId, 2 );
            if ( actor != null && !actor.Enabled ) {
                Actor3.RegionNames = TextTheme.SplitStringArray( context.GetScheduleAlt ().ReadString(), "\b" );
                Actor3.RegionIndex = 0;
                ObjectList options = new ObjectList ();
                Unit joinUnit = new Unit ( Strings.JoinLabel, 3, regionId, this);
                options.PushBack( joinUnit );
                GameClient.DefaultMessageBox.Show( options, Actor3.RegionNames[ 0 ], regionId, 2, true, 2, false );
            }
        } catch ( System.Exception ex) {
	    }
    }
}
