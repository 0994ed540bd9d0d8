/*
 * Reads incoming server messages and applies them to shared client state. Each handler takes a
 * CipherContext, reads its fields in a fixed order through the context's schedule accessors, and
 * writes the values into static state such as GameScreen, GameClient, Actor, TileMap and
 * LobbyPanel. Every packet handler wraps its work in a catch-all, so a failed read or a null
 * reference ends it silently and keeps any changes it had already made. HandleMessageBatch decodes
 * a typed list of sale entries, gives each one a price or status line, and builds a tab screen
 * around the resulting tab. ApplyLevelStats copies per-level costs from a table held on the class
 * into the learned moves.
 */
using System;
public partial class GamePacketHandler : FrameRenderer
{
    /// <summary>
    /// Reads one entry: an id, a name, seven appearance values, three bounds values and a lifetime.
    /// It updates the slot that has that name, or adds a new one to the player's clan members, then
    /// refreshes the list menu if it is open.
    /// </summary>
    private void HandleCharacterUpdate3(CipherContext context)
    {
        try
        {
            // The id is used only to build a new slot; an existing slot found by name is not given
            // this id here.
            short num = context.GetKeySchedule().ReadInt16BigEndian();
            string text = context.GetKeySchedule().ReadString();
            // The name is the lookup key, so it decides whether this message updates an entry or
            // adds one.
            ItemSlot itemSlot = ListMenu.FindEntryByNameFirst(text);
            bool flag = false;
            // An unknown name gets a new slot keyed by the id just read. Only a slot that was
            // not already listed is passed to StackItem below.
            if (itemSlot == null)
            {
                itemSlot = new ItemSlot(num);
                flag = true;
            }
            // C# evaluates arguments left to right, so the order of these seven reads is the order
            // of the fields on the wire; reordering the arguments would move values into the wrong
            // parameters.
            itemSlot.SetAppearanceAlt(text, context.GetScheduleStaged().ReadInt16BigEndian(), context.GetScheduleBase().ReadSByte(), context.GetScheduleMirror().ReadInt16BigEndian(), context.GetScheduleSecondary().ReadInt16BigEndian(), context.GetScheduleMirror().ReadInt16BigEndian(), context.GetScheduleSpare().ReadInt32BigEndian());
            // The same rule holds here: three 16-bit values, read in argument order.
            itemSlot.SetBounds(context.GetScheduleView().ReadInt16BigEndian(), context.GetScheduleAlt().ReadInt16BigEndian(), context.GetScheduleAlt().ReadInt16BigEndian());
            itemSlot.Lifetime = context.GetActiveSchedule().ReadByte();
            if (flag)
            {
                // Adding only new slots keeps a name from being listed twice in the members
                // collection.
                GameScreen.Player.Clan.Members.StackItem(itemSlot);
            }
            // string.CompareTo returns 0 for equal names under the current culture; when the entry
            // is the local player's own, its Mode becomes the global Actor.TradeLimit.
            if (text.CompareTo(GameScreen.Player.Name) == 0)
            {
                Actor.TradeLimit = itemSlot.Mode;
            }
            // The tree pane is refreshed only while the list menu screen exists; otherwise the
            // updated data waits until the screen is built.
            if (GameClient.ListMenuScreen != null)
            {
                GameClient.ListMenuScreen.TreePane.Refresh();
            }
        }
        catch (Exception)
        {
        }
    }
    /// <summary>
    /// Builds a list of QueryState entries from the message and hands it to GameClient as a pending
    /// text-box dialog.
    /// </summary>
    public void HandleItemListUpdate(CipherContext context)
    {
        try
        {
            ObjectList list = new ObjectList();
            // The count is a signed byte, so a negative value reads no entries and sets no dialog.
            sbyte b = context.GetScheduleAlt().ReadSByte();
            for (int i = 0; i < b; i++)
            {
                QueryState queryState = new QueryState();
                queryState.Count = context.GetScheduleAlt().ReadSByte();
                // Count works as a layout selector. Values 0 and 2 carry two strings and value 1
                // carries four. Any other value reads no strings and leaves Items unassigned, and
                // the next byte is read as the selected index.
                if (queryState.Count == 0 || queryState.Count == 2)
                {
                    queryState.Items = new string[2];
                    queryState.Items[0] = context.GetScheduleAlt().ReadString();
                    queryState.Items[1] = context.GetScheduleAlt().ReadString();
                }
                else if (queryState.Count == 1)
                {
                    queryState.Items = new string[4];
                    queryState.Items[0] = context.GetScheduleAlt().ReadString();
                    queryState.Items[1] = context.GetScheduleAlt().ReadString();
                    queryState.Items[2] = context.GetScheduleAlt().ReadString();
                    queryState.Items[3] = context.GetScheduleAlt().ReadString();
                }
                queryState.SelectedIndex = context.GetScheduleAlt().ReadSByte();
                list.PushBack(queryState);
                // The dialog is created again after each entry, so the last call sees the complete
                // list; for example, three entries create it three times and the final dialog
                // shows all three.
                GameClient.SetPendingDialog(GameClient.CreateTextBox(list));
            }
        }
        catch (Exception)
        {
        }
    }
    /// <summary>
    /// One signed byte sets GameScreen3's mode.
    /// </summary>
    public void HandleRemoveEntry(CipherContext context)
    {
        try
        {
            GameScreen3.SetMode(context.GetScheduleView().ReadSByte());
        }
        catch (Exception)
        {
        }
    }
    public void HandleSetCoordinates(CipherContext context)
    {
        try
        {
            // X is read before Y, each as a big-endian 32-bit integer.
            TileMap.CoordX = context.GetScheduleAlt().ReadInt32BigEndian();
            TileMap.CoordY = context.GetScheduleAlt().ReadInt32BigEndian();
        }
        catch (Exception)
        {
        }
    }
    /// <summary>
    /// The first byte picks a sub-action. 0 opens a fresh GameScreen2, 1 and 2 load its players and
    /// start the result animation, and 3 replaces its item list. Other values are ignored.
    /// </summary>
    public void HandleActionResult2(CipherContext context)
    {
        try
        {
            sbyte b = context.GetScheduleAlt().ReadSByte();
            switch (b)
            {
                case 0:
                    {
                        // Cases 1, 2 and 3 use GameScreen2.Instance and ItemList, so they depend
                        // on a case 0 message having created them earlier; without it, the null
                        // access is absorbed by the catch.
                        GameScreen2.Instance = new GameScreen2();
                        GameScreen2.Instance.EnterIdleFromState(GameClient.CurrentScreen);
                        GameScreen2.Instance.ReturnScreen = null;
                        // The new screen reports back to the server right away with a signed byte
                        // of 3.
                        GameActionSender.GetInstance().SendSbyteEnd(3);
                        GameScreen2.ItemList = new ObjectList();
                        break;
                    }
                case 1:
                case 2:
                    {
                        sbyte b2 = context.GetScheduleAlt().ReadSByte();
                        GameScreen2.Instance.ResultFlag = 0;
                        // A player count of exactly 9 marks the result with ResultFlag 1 and plays
                        // sound 50; any other count plays sound 48 and leaves the flag at 0.
                        if (b2 == 9)
                        {
                            GameScreen2.Instance.ResultFlag = 1;
                            AudioManager.PlayEffectSlotShifted(50, AudioManager.MusicVolume);
                        }
                        else
                        {
                            AudioManager.PlayEffectSlotShifted(48, AudioManager.MusicVolume);
                        }
                        GameScreen2.Instance.spinState = 1;
                        GameScreen2.Instance.tickCount = 0;
                        // A negative count makes this allocation throw. The catch absorbs it after
                        // the flag, the sound, spinState and tickCount have already changed.
                        Actor2[] array = new Actor2[b2];
                        // Records are stored from the last slot down. With a count of 3, the first
                        // record read goes to index 2 and the last to index 0, and each Actor2
                        // gets its own index as its id.
                        for (int num = b2 - 1; num >= 0; num--)
                        {
                            sbyte b3 = context.GetScheduleAlt().ReadSByte();
                            string text = context.GetScheduleAlt().ReadString();
                            short itemId = context.GetScheduleAlt().ReadInt16BigEndian();
                            int lives = context.GetScheduleAlt().ReadInt32BigEndian();
                            sbyte b4 = context.GetScheduleAlt().ReadSByte();
                            array[num] = new Actor2((short)num, b3, text, 0, 0, itemId, b4);
                            array[num].Lives = lives;
                        }
                        GameScreen2.Instance.SetPlayers(array);
                        break;
                    }
                case 3:
                    {
                        // Existing items are dropped first, so the message replaces the list
                        // instead of adding to it. Each item's position in the message becomes its
                        // index.
                        GameScreen2.ItemList.DropAll();
                        sbyte b5 = context.GetScheduleAlt().ReadSByte();
                        for (short num2 = 0; num2 < b5; num2 = (short)(num2 + 1))
                        {
                            sbyte kind = context.GetScheduleAlt().ReadSByte();
                            short itemId2 = context.GetScheduleAlt().ReadInt16BigEndian();
                            GameItem obj = new GameItem(kind, itemId2, num2);
                            GameScreen2.ItemList.PushBack(obj);
                        }
                        GameScreen2.Instance.RefreshItems();
                        break;
                    }
            }
        }
        catch (Exception)
        {
        }
    }
    /// <summary>
    /// Reads nothing from the message. It switches the lobby to its loading state and uses the
    /// queued image count as the progress maximum.
    /// </summary>
    public void HandleSessionReset(CipherContext context)
    {
        try
        {
            LobbyPanel.SetStatusScene(Strings.Loading);
            LobbyPanel.CurrentState = 3;
            // CountNullSafe lets the progress maximum be taken even if the image queue does not
            // exist.
            LobbyPanel.MaxProgress = ImageQueueDrainer.AndroidImageQueue.CountNullSafe();
            // The drain is scheduled after MaxProgress is set, so progress is measured against the
            // queue size at this moment.
            GameClient.ImageDrainer.ScheduleImageDrain02();
        }
        catch (Exception)
        {
        }
    }
    /// <summary>
    /// The header holds a tab type byte, a title, an entry-kind byte that selects the decoder
    /// below, and an entry count. Entries are decoded into one list, each gets a price line or an
    /// in-use/available line, and the list is placed in a new tab screen whose layout depends on
    /// the tab type.
    /// </summary>
    public void HandleMessageBatch(CipherContext context)
    {
        try
        {
            sbyte b = context.GetScheduleView().ReadByte();
            string text = context.GetScheduleAux().ReadString();
            sbyte b2 = context.GetActiveSchedule().ReadSByteValue();
            short num = context.GetSchedulePrimary().ReadInt16BigEndian();
            ObjectList list = new ObjectList();
            switch (b2)
            {
                case 2:
                case 6:
                    // This loop starts at 1, so it reads one entry fewer than num; a count of 3
                    // decodes two entries.
                    for (int i = 1; i < num; i++)
                    {
                        PotionItem potion = CreateItem(context, true, b2);
                        if (potion != null)
                        {
                            // A gold price above 0 wins over the gem price. A gem price is shown
                            // only when it is above 1, and an entry with neither gets no price
                            // line.
                            if (potion.GoldPrice > 0)
                            {
                                potion.QueueTextLine(Strings.PriceLabel + "Chiêu Ác Quỷ" + potion.GoldPrice + "Hải Tặc Black" + Strings.GoldUnit, 6);
                            }
                            else if (potion.GemPrice > 1)
                            {
                                potion.QueueTextLine(Strings.PriceLabel + "/server/skill/" + potion.GemPrice + "vestsub size   = " + Strings.GemUnit, 4);
                            }
                            list.EnqueueItem(potion);
                        }
                    }
                    break;
                case 1:
                    {
                        for (int j = 1; j < num; j++)
                        {
                            BattleMoveAnimation animation = ReadItemData(context, true);
                            // The currency flag and price are read whether or not the entry was
                            // created. Flag 0 labels the price in gold and any other value labels
                            // it in gems.
                            sbyte b3 = context.GetScheduleMirror().ReadByte();
                            int price = context.GetScheduleSpare().ReadInt32BigEndian();
                            if (animation != null)
                            {
                                animation.GoldPrice = price;
                                animation.ShowMessage(Strings.PriceLabel + "Ghép đá khảm" + animation.GoldPrice + "Tiếp tục nhiệm vụ lặp" + ((b3 == 0) ? Strings.GoldUnit : Strings.GemUnit), 2);
                                list.EnlistItem(animation);
                            }
                        }
                        break;
                    }
                case 5:
                    for (int k = 0; k < num; k++)
                    {
                        SkillEntry skillEntry = ReadSkillEntry(context, true);
                        if (skillEntry != null)
                        {
                            // Any entry without a positive gold price gets a gem line, even when
                            // its gem price is 0.
                            if (skillEntry.GoldPrice > 0)
                            {
                                skillEntry.ShowMessage(Strings.PriceLabel + "/bg/login1.png" + skillEntry.GoldPrice + "Xu hành trình" + Strings.GoldUnit, 4);
                            }
                            else
                            {
                                skillEntry.InsertTextLine(Strings.PriceLabel + "Position " + skillEntry.GemPrice + "Gold" + Strings.GemUnit, 8);
                            }
                            list.AppendNode(skillEntry);
                        }
                    }
                    break;
                case 64:
                    {
                        for (int l = 1; l < num; l++)
                        {
                            ObjectSprite sprite = ReadPlayerSummary(context);
                            // Gold and gem prices are read right after each summary, before the
                            // null check.
                            sprite.GoldPrice = context.GetScheduleReserve().ReadInt32BigEndian();
                            sprite.GemPrice = context.GetSchedulePrimary().ReadInt16BigEndian();
                            if (sprite != null)
                            {
                                if (sprite.GoldPrice > 1)
                                {
                                    sprite.ShowQueuedMessage(Strings.PriceLabel + "" + sprite.GoldPrice + "/interface/roomw" + Strings.GoldUnit, 6);
                                }
                                else if (sprite.GemPrice > 1)
                                {
                                    sprite.ShowMessage(Strings.PriceLabel + "Switch to virtual keys Mode" + sprite.GemPrice + "/interface/4_giay_tren_phai.png" + Strings.GemUnit, 1);
                                }
                                else
                                {
                                    bool flag = false;
                                    // A free entry counts as in use when the player's EquippedIds
                                    // holds its TemplateId at the position given by ItemId2. Level
                                    // becomes 0 for an equipped entry and 1 for an available one.
                                    if (GameScreen.Player.EquippedIds != null)
                                    {
                                        for (int m = 0; m < GameScreen.Player.EquippedIds.Length; m++)
                                        {
                                            if (m == sprite.ItemId2 && sprite.TemplateId == GameScreen.Player.EquippedIds[m])
                                            {
                                                sprite.ShowMessage(Strings.InUse, 4);
                                                sprite.Level = 0;
                                                flag = true;
                                            }
                                        }
                                    }
                                    if (!flag)
                                    {
                                        sprite.ShowNotice(Strings.Available, 1);
                                        sprite.Level = 1;
                                    }
                                }
                                list.AddEntry(sprite);
                            }
                        }
                        // One empty request goes to the server after all entries, even when none
                        // were read.
                        GameActionSender.GetInstance().SendEmptyC();
                        break;
                    }
                case 65:
                case 70:
                    for (int n = 0; n < num; n++)
                    {
                        // The player's Top value is what an entry's ImageId is compared with to
                        // tell whether it is in use.
                        int num2 = GameScreen.Player.Top;
                        if (b2 == 63)
                            num2 = GameScreen.Player.Left;
                        TerrainTile tile = ReadChatMessage(context, b2);
                        // Only the first description whose MessageId matches the entry's ItemId2
                        // is appended, then the search stops.
                        if (Actor3.Descriptions != null)
                        {
                            for (int num3 = 0; num3 < Actor3.Descriptions.Length; num3++)
                            {
                                if (tile.ItemId2 == Actor3.Descriptions[num3].MessageId)
                                {
                                    tile.AddLines(Actor3.Descriptions[num3].Body);
                                    break;
                                }
                            }
                        }
                        tile.GoldPrice = context.GetScheduleSpare().ReadInt32BigEndian();
                        tile.GemPrice = context.GetScheduleBase().ReadInt16BigEndian();
                        if (tile != null)
                        {
                            // Checks run in order: a gold price above 1, then a gem price above 0,
                            // then an ImageId match for in use (Level 4), and otherwise available
                            // (Level 0).
                            if (tile.GoldPrice > 1)
                            {
                                tile.ShowQueuedMessage(Strings.PriceLabel + "MAIN_SOUND" + tile.GoldPrice + "Gợi ý tân thủ đến Thị trấn vỏ sò\n Phụ bản săn trùm\n Vận hàng\n Nhiệm vụ hằng ngày\n Khóa bảo vệ\n Chi tiết hãy đến bảng hướng dẫn(làng này hoặc các làng trước)" + Strings.GoldUnit, 3);
                            }
                            else if (tile.GemPrice > 0)
                            {
                                tile.ShowMessage(Strings.PriceLabel + "/interface/lvdevilskill.png" + tile.GemPrice + " " + Strings.GemUnit, 7);
                            }
                            else if (tile.ImageId == num2)
                            {
                                tile.ShowMessage(Strings.InUse, 4);
                                tile.Level = 4;
                            }
                            else
                            {
                                tile.QueueTextLine(Strings.Available, 1);
                                tile.Level = 0;
                            }
                            list.EnlistItem(tile);
                        }
                    }
                    break;
                case 67:
                    for (int num4 = 0; num4 < num; num4++)
                    {
                        DamageFloater floater = ReadSpawnedCharacter(context);
                        floater.GoldPrice = context.GetScheduleAlt().ReadInt32BigEndian();
                        floater.GemPrice = context.GetScheduleSpare().ReadInt16BigEndian();
                        floater.Enhancement = context.GetKeySchedule().ReadSByteValue();
                        if (floater != null)
                        {
                            // Checks run in order, so an earlier match hides the later ones. A
                            // gold price of -1 marks the entry not for sale with Level 0. An entry
                            // whose ItemId2 equals Actor.HoverIndex is in use (Level 6) unless the
                            // tab type is 70, and all others are available (Level 1).
                            if (floater.GoldPrice > 1)
                            {
                                floater.QueueTextLine(Strings.PriceLabel + "" + floater.GoldPrice + " " + Strings.GoldUnit, 6);
                            }
                            else if (floater.GemPrice > 0)
                            {
                                floater.ShowMessage(Strings.PriceLabel + "Increase Power Boost Points" + floater.GemPrice + "/interface/bordernoti2.png" + Strings.GemUnit, 2);
                            }
                            else if (floater.GoldPrice == 53)
                            {
                                floater.ShowNotice(Strings.LimitedOffer, 6);
                            }
                            else if (floater.GoldPrice == -1)
                            {
                                floater.ShowNotice(Strings.NotForSale, 5);
                                floater.Level = 0;
                            }
                            else if (floater.ItemId2 == Actor.HoverIndex && b != 70)
                            {
                                floater.InsertTextLine(Strings.InUse, 0);
                                floater.Level = 6;
                            }
                            else
                            {
                                floater.ShowQueuedMessage(Strings.Available, 1);
                                floater.Level = 1;
                            }
                            list.AppendValue(floater);
                        }
                    }
                    break;
                case 69:
                    for (int num5 = 0; num5 < num; num5++)
                    {
                        // Each entry carries five plain fields, id, price, name, description and
                        // icon, and is built directly from them without a helper reader.
                        short id = context.GetScheduleSpare().ReadInt16BigEndian();
                        short price2 = context.GetScheduleAlt().ReadInt16BigEndian();
                        string name = context.GetScheduleMirror().ReadString();
                        string description = context.GetScheduleReserve().ReadString();
                        short icon = context.GetSchedulePrimary().ReadInt16BigEndian();
                        PotionItem potion2 = new PotionItem(id, price2, name, description, icon);
                        if (potion2 != null)
                        {
                            if (potion2.GoldPrice > 1)
                            {
                                potion2.ShowNotice(Strings.PriceLabel + "/combo.png" + potion2.GoldPrice + "  - Reduce Enemy Evasion 7%" + Strings.GoldUnit, 5);
                            }
                            else if (potion2.GemPrice > 1)
                            {
                                potion2.ShowMessage(Strings.PriceLabel + "Anh em" + potion2.GemPrice + "Support: " + Strings.GemUnit, 6);
                            }
                            list.AddTrailing(potion2);
                        }
                    }
                    break;
                case 9:
                    for (int num6 = 0; num6 < num; num6++)
                    {
                        // Each entry is read field by field. The trailing string is added as the
                        // item's text lines after Wrapped is cleared.
                        GameItem item = new GameItem();
                        item.ItemId2 = context.GetScheduleTail().ReadInt16BigEndian();
                        item.Kind = context.GetScheduleBase().ReadByte();
                        item.Title = context.GetSchedulePrimary().ReadString();
                        item.ImageId = context.GetScheduleSecondary().ReadInt16BigEndian();
                        string downloadFileName = context.GetScheduleTail().ReadString();
                        item.Wrapped = false;
                        item.AddLines(downloadFileName);
                        list.AppendItem(item);
                    }
                    break;
            }
            // Entry kinds with no case above read nothing, but the tab screen below is still
            // built, holding an empty list.
            ShopTab shopTab = null;
            GameClient.SecondaryTabs = new TabScreen(TextStyle.PanelLeft, 0);
            ObjectList tabList = new ObjectList();
            // Tab type 69 puts a clan storage menu first and focuses the tab screen. Otherwise the
            // combat menu leads, unless the entry kind is 103, which leaves the screen unfocused
            // and adds no leading tab.
            if (b == 69)
            {
                GameClient.SecondaryTabs.IsFocused = true;
                GameClient.TertiaryCombatMenu = new CombatScreen(Strings.ClanStorage, Actor.ClanInventoryList, 5, TextStyle.PanelLeft);
                GameClient.TertiaryCombatMenu.BuildStageThreeItems();
                tabList.PushBack(GameClient.TertiaryCombatMenu);
            }
            else if (b2 != 103)
            {
                tabList.AppendItem(GameClient.CombatMenu);
            }
            else
            {
                GameClient.SecondaryTabs.IsFocused = false;
            }
            // Tab type 97 shows the chest skill view instead of the decoded list, so the entries
            // read above are not shown. Every other type wraps them in a ShopTab titled with the
            // header text.
            if (b == 97)
            {
                GameClient.CombatMenu.ChangeCategory(6);
                SkillBehavior skillBehavior = new SkillBehavior(text, Actor.ChestList, TextStyle.PanelLeft);
                skillBehavior.ApplyLoadout32();
                tabList.EnlistItem(skillBehavior);
            }
            else
            {
                GameClient.CombatMenu.SetStage(0);
                shopTab = new ShopTab(text, list, b, TextStyle.PanelLeft);
                tabList.PutItem(shopTab);
            }
            GameClient.SecondaryTabs.BindTabListFirstAlt(tabList);
            if (b2 != -63)
            {
                GameClient.SecondaryTabs.SelectedIndex = 1;
            }
            else
            {
                GameClient.SecondaryTabs.SelectedIndex = 1;
            }
            // The tab screen is entered from whichever screen is current, after all its tabs are
            // bound.
            GameClient.SecondaryTabs.EnterAttackFromState(GameClient.CurrentScreen);
            // ActiveState is 1 only for tab type -91 and 0 otherwise.
            if (b == -91)
            {
                GameClient.SecondaryTabs.ActiveState = 1;
            }
            else
            {
                GameClient.SecondaryTabs.ActiveState = 0;
            }
            GameClient.SecondaryTabs.SelectTabAtCurrentIndex();
            // The selection reset applies only to tab type -21, and only when a ShopTab was built,
            // that is, when the type was not 97.
            if (b == -21 && shopTab != null)
            {
                shopTab.ResetSelection();
            }
        }
        catch (Exception)
        {
        }
    }
    /// <summary>
    /// Copies the costs stored for the given level into the learned moves, stopping after index 4,
    /// so at most five moves change. There is no catch here, so a level outside the table throws to
    /// the caller.
    /// </summary>
    private void ApplyLevelStats(int level)
    {
        for (int i = 0; i < Actor.LearnedMoves.CountOrSentinel(); i++)
        {
            ((SkillInfo)Actor.LearnedMoves.ObtainAt(i)).Cost = groupIdsThird[level][i];
            if (i == 4)
            {
                break;
            }
        }
    }
    /// <summary>
    /// Fires skill shot 56 toward the received target, using the caster's facing, only when the
    /// caster is found and not dead.
    /// </summary>
    public void HandleSkillUse(CipherContext context)
    {
        try
        {
            short actorId = context.GetScheduleAlt().ReadInt16BigEndian();
            sbyte b = context.GetScheduleAlt().ReadSByte();
            short targetX = context.GetScheduleAlt().ReadInt16BigEndian();
            short targetY = context.GetScheduleAlt().ReadInt16BigEndian();
            // The actor is looked up by id together with the kind byte, so the same id with
            // another kind finds a different actor or none.
            Actor3 actor = Actor3.Find(actorId, b);
            if (actor != null && !actor.IsDead)
            {
                GameScreen.FireSkillShot(56, 0, targetX, targetY, actorId, b, actor.Direction, actor);
            }
        }
        catch (Exception)
        {
        }
    }
    /// <summary>
    /// Updates the trade fields of a kind-6 actor and asks the map for a path from that actor's
    /// position to the two received coordinates.
    /// </summary>
    public void HandleTradeUpdate(CipherContext context)
    {
        try
        {
            // If no actor matches, the first field assignment throws, and the catch leaves the
            // trade fields and the path unchanged.
            Actor3 actor = Actor3.Find(context.GetActiveSchedule().ReadInt16BigEndian(), 6);
            actor.TradeId = context.GetScheduleHandle().ReadInt16BigEndian();
            actor.TradeName = context.GetScheduleView().ReadString();
            sbyte b = context.GetScheduleAux().ReadSByte();
            sbyte b2 = context.GetScheduleReserve().ReadSByte();
            // The two signed bytes are the path's end point, and the actor's current position is
            // its start.
            GameClient.Map.FindPath(actor.PositionX, actor.PositionY, b, b2);
        }
        catch (Exception)
        {
        }
    }
    public void HandleSetSeason(CipherContext context)
    {
        try
        {
            // The season is one big-endian 32-bit integer stored on the player.
            GameScreen.Player.Season = context.GetScheduleAlt().ReadInt32BigEndian();
        }
        catch (Exception)
        {
        }
    }
}
