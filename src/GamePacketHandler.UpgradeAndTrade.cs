/*
 * Handles a group of server packets for the game client. Each public method reads fields in a
 * fixed order from a CipherContext and writes the results into static game state such as
 * Actor.EventList, GameScreen, AutoUpgradePanel, BattleScene2, SkillUpgradeScreen and
 * SelectionScreen. Most handlers branch on a leading signed-byte type or action code and read
 * further fields only inside that branch, so each branch's read order must match what the server
 * writes. Every method catches all exceptions, so a short or malformed packet stops at the failing
 * read and keeps any changes already made. ReadItemData is a helper that builds an item from
 * packet data and returns it to its caller.
 */
using System;
public partial class GamePacketHandler : FrameRenderer
{
     /// <summary>
     /// Reads an item id and its new remaining count. The item is removed from the owned list, and
     /// everything that points at it is cleared, only when the count reaches zero or below.
     /// </summary>
     public void HandleEntityRemoved(CipherContext packet)
     {
          try
          {
               short itemId = packet.GetScheduleAlt().ReadInt16BigEndian();
               // The id is looked up with kind 4 in Actor.EventList. An unknown id ends handling
               // before the count is read, so nothing changes.
               GameItem item = GameItem.FindItemByKindE(4, itemId, Actor.EventList);
               if (item == null)
               {
                    return;
               }
               // The second field is stored on the item as Stars and kept as the remaining count
               // for the checks below.
               short remaining = item.Stars = packet.GetScheduleAlt().ReadInt16BigEndian();
               // Items of type 1 or 2 are handed to the action queue whether or not they are about
               // to be removed.
               if (item.ItemType == 1 || item.ItemType == 2)
               {
                    GameScreen.ActionQueueRef.ReplacePendingAction(item);
               }
               // A positive count keeps the item. For example, 3 only updates Stars and returns,
               // while 0 falls through to removal.
               if (remaining > 0)
               {
                    return;
               }
               // Both player bonus slots are cleared whenever an item is removed, whichever item
               // it was.
               GameScreen.Player.FirstBonus = null;
               GameScreen.Player.SecondBonus = null;
               Actor.EventList.UnlinkItem(item);
               // The cooling-down flag is cleared once the list is shorter than AggroRange after
               // the unlink. For example, with AggroRange 20 and 19 items left, the flag becomes
               // false.
               if (Actor.IsCoolingDown && Actor.EventList.CountNullSafe() < Actor.AggroRange)
               {
                    Actor.IsCoolingDown = false;
               }
               // Each row length is read separately, so the grid may be jagged. Any slot whose
               // Terminal carries the removed id loses that reference.
               for (int row = 0; row < Actor.ActionSlots.Length; row++)
               {
                    for (int col = 0; col < Actor.ActionSlots[row].Length; col++)
                    {
                         Occupant occupant = Actor.ActionSlots[row][col];
                         if (occupant.Terminal != null && occupant.Terminal.ItemId2 == itemId)
                         {
                              occupant.Terminal = null;
                         }
                    }
               }
               // The auto-upgrade panel steps back only while the inventory screen is the current
               // screen.
               if (GameClient.CurrentScreen == GameClient.InventoryScreen)
               {
                    AutoUpgradePanel.Instance.StepBack();
               }
          }
          catch (Exception)
          {
          }
     }

     /// <summary>
     /// Dispatches on a signed-byte type. Type 0 opens a player menu, 4 shows a message, 5 adds a
     /// guild invite entry, and 6 opens a paged member list. Other types read nothing further.
     /// </summary>
     public void HandleTextMessage(CipherContext packet)
     {
          try
          {
               // The list is created for every type, but only types 0 and 6 fill it.
               ObjectList list = new ObjectList();
               sbyte type = packet.GetScheduleAlt().ReadSByte();
               switch (type)
               {
               case 0:
               {
                    sbyte count = packet.GetScheduleAlt().ReadSByte();
                    // The count is a signed byte, so a negative value runs no iterations and the
                    // menu opens empty.
                    for (int i = 0; i < count; i++)
                    {
                         short id = packet.GetScheduleAlt().ReadInt16BigEndian();
                         string name = packet.GetScheduleAlt().ReadString();
                         // Names of 15 characters or more are cut to their first 12 plus "...". A
                         // 16-character name becomes 15 characters, while names of 12 to 14
                         // characters stay as they are.
                         if (name.Length >= 15)
                         {
                              name = name.Substring(0, 12) + "...";
                         }
                         short imageId = packet.GetScheduleAlt().ReadInt16BigEndian();
                         short number = packet.GetScheduleAlt().ReadInt16BigEndian();
                         // The label is the name, NumberLabel and the number separated by spaces.
                         // The image id and number are also kept on the unit.
                         Unit unit = new Unit(name + " " + Strings.NumberLabel + " " + ((int)number).ToString(), 11, id, this);
                         unit.SetItemId(imageId);
                         unit.TargetId = number;
                         list.PushBack(unit);
                    }
                    // The menu opens with whatever units were collected, even when there are none.
                    GameClient.DefaultMessageBox.OpenStandardMenu(list, 2, Strings.PlayerListTitle);
                    break;
               }
               case 4:
                    GameClient.ShowMessage(packet.GetScheduleAlt().ReadString());
                    break;
               case 5:
               {
                    // Type 5 carries a single entry and applies the same 15/12 name truncation as
                    // type 0 before building the invite label.
                    short guildId = packet.GetScheduleAlt().ReadInt16BigEndian();
                    string name = packet.GetScheduleAlt().ReadString();
                    if (name.Length >= 15)
                    {
                         name = name.Substring(0, 12) + "...";
                    }
                    short number = packet.GetScheduleAlt().ReadInt16BigEndian();
                    // The flag is read as a signed byte and widened to int for AddOrUpdateGuild.
                    int flag = packet.GetScheduleAlt().ReadSByte();
                    ItemSlot.AddOrUpdateGuild(guildId, 7, name + " " + Strings.NumberLabel + " " + ((int)number).ToString(), Strings.InviteMessage, 5, flag);
                    break;
               }
               case 6:
               {
                    sbyte count = packet.GetScheduleAlt().ReadSByte();
                    for (int i = 0; i < count; i++)
                    {
                         short id = packet.GetScheduleAlt().ReadInt16BigEndian();
                         string name = packet.GetScheduleAlt().ReadString();
                         short number = packet.GetScheduleAlt().ReadInt16BigEndian();
                         // Member names here are not truncated. Body holds NumberLabel directly
                         // followed by the number, and Limit records the entry's position in the
                         // list.
                         ItemSlot slot = new ItemSlot(id);
                         slot.Target = name;
                         slot.Body = Strings.NumberLabel + ((int)number).ToString();
                         slot.Limit = i;
                         list.PushBack(slot);
                    }
                    // A new dialog replaces any previous instance each time and is entered from
                    // the current screen. ShowsIcon is turned off only after entry.
                    ListPageDialog.Instance = new ListPageDialog(15, list, Strings.MemberListTitle, 0);
                    ListPageDialog.Instance.EnterIdleFromState(GameClient.CurrentScreen);
                    ListPageDialog.Instance.ShowsIcon = false;
                    break;
               }
               }
          }
          catch (Exception)
          {
          }
     }

     /// <summary>
     /// Reads a fixed header, then base and extra config entries, then a short-value list, and
     /// returns a configured BattleMoveAnimation. A failure before construction returns null, and a
     /// failure after it returns the partly configured object.
     /// </summary>
     public BattleMoveAnimation ReadItemData(CipherContext packet, bool wrapped)
     {
          BattleMoveAnimation animation = null;
          try
          {
               short id = packet.GetScheduleAlt().ReadInt16BigEndian();
               string itemName = packet.GetScheduleAlt().ReadString();
               sbyte kind = packet.GetScheduleAlt().ReadSByte();
               sbyte category = packet.GetScheduleAlt().ReadSByte();
               short imageId = packet.GetScheduleAlt().ReadInt16BigEndian();
               short iconId = packet.GetScheduleAlt().ReadInt16BigEndian();
               sbyte grade = packet.GetScheduleAlt().ReadSByte();
               sbyte upgrade = packet.GetScheduleAlt().ReadSByte();
               sbyte quality = packet.GetScheduleAlt().ReadSByte();
               sbyte equipped = packet.GetScheduleAlt().ReadSByte();
               sbyte bindState = packet.GetScheduleAlt().ReadSByte();
               int price = packet.GetScheduleAlt().ReadInt32BigEndian();
               short duration = packet.GetScheduleAlt().ReadInt16BigEndian();
               sbyte option = packet.GetScheduleAlt().ReadSByte();
               sbyte extraOption = packet.GetScheduleAlt().ReadSByte();
               sbyte baseCount = packet.GetScheduleAlt().ReadSByte();
               ConfigEntry[] entries = null;
               // A negative base count makes this allocation throw, so the method returns null.
               // Each base entry gets ItemDescriptor.HundredCode as its slot index.
               ConfigEntry[] baseEntries = new ConfigEntry[baseCount];
               for (int i = 0; i < baseCount; i++)
               {
                    sbyte entryCategory = packet.GetScheduleAlt().ReadSByte();
                    short entryId = packet.GetScheduleAlt().ReadInt16BigEndian();
                    baseEntries[i] = new ConfigEntry(entryCategory, entryId);
                    baseEntries[i].SlotIndex = ItemDescriptor.HundredCode;
               }
               sbyte extraCount = packet.GetScheduleAlt().ReadSByte();
               // The merged array puts copies of the base entries first, so extras start at index
               // baseCount. For example, with 2 base and 3 extra entries, indexes 0–1 hold base
               // copies and 2–4 hold extras.
               entries = new ConfigEntry[baseCount + extraCount];
               for (int j = 0; j < baseCount; j++)
               {
                    entries[j] = new ConfigEntry(baseEntries[j].Category, baseEntries[j].Id, baseEntries[j].SlotIndex);
               }
               for (int k = 0; k < extraCount; k++)
               {
                    sbyte extraCategory = packet.GetScheduleAlt().ReadSByte();
                    short extraId = packet.GetScheduleAlt().ReadInt16BigEndian();
                    entries[k + baseCount] = new ConfigEntry(extraCategory, extraId);
                    // An extra entry takes its slot index from the Quality of its category in
                    // ItemTable, or 4 when that Quality is 0. A category outside the table throws
                    // before construction, so the method returns null.
                    if (GameItem.ItemTable[extraCategory].Quality != 0)
                    {
                         entries[k + baseCount].SlotIndex = GameItem.ItemTable[extraCategory].Quality;
                    }
                    else
                    {
                         entries[k + baseCount].SlotIndex = 4;
                    }
               }
               sbyte flag = packet.GetScheduleAlt().ReadSByte();
               sbyte valueCount = packet.GetScheduleAlt().ReadSByte();
               // A negative value count also throws here, before the animation exists.
               short[] values = new short[valueCount];
               for (int l = 0; l < valueCount; l++)
               {
                    values[l] = packet.GetScheduleAlt().ReadInt16BigEndian();
               }
               animation = new BattleMoveAnimation(3, id, imageId, itemName, quality);
               animation.ConfigureSaved(iconId, kind, upgrade, price, category, grade, flag, values, duration, option, extraOption);
               animation.ItemId2 = id;
               animation.Equipped = equipped;
               // An equipped item (Equipped == 1) is forced to Rarity 1.
               if (animation.Equipped == 1)
               {
                    animation.Rarity = 1;
               }
               animation.BindType = bindState;
               // BuildSummary receives the merged entries together with baseCount, which marks
               // where the base entries end and the extras begin.
               animation.BuildSummary(entries, baseCount);
               return animation;
          }
          catch (Exception)
          {
               return animation;
          }
     }

     /// <summary>
     /// Reads two 32-bit values into TileMap.ServerTime and ServerTick, each through a different
     /// reader accessor.
     /// </summary>
     public void HandleServerTime(CipherContext packet)
     {
          try
          {
               TileMap.ServerTime = packet.GetScheduleMirror().ReadInt32BigEndian();
               TileMap.ServerTick = packet.GetScheduleView().ReadInt32BigEndian();
          }
          catch (Exception)
          {
          }
     }

     /// <summary>
     /// Reads an image id, then copies every remaining byte into a buffer, decodes it as an image
     /// and shows it through ShowValueLabel.
     /// </summary>
     public void HandleRawPacket(CipherContext packet)
     {
          try
          {
               short imageId = packet.GetScheduleView().ReadInt16BigEndian();
               // The buffer is sized from the bytes left after the id, so the fill reads the rest
               // of the packet.
               sbyte[] data = new sbyte[packet.GetScheduleAlt().RemainingLength()];
               packet.GetScheduleAux().FillBuffer(ref data);
               // When the mode for this id is active, the raw bytes are also queued for
               // ImageQueueDrainer. Decoding and display happen either way.
               if (ImageResources.IsModeActive(imageId))
               {
                    ImageQueueDrainer.ImageQueue.PushItem(new DataRecord(imageId, data));
               }
               LoadedImage image = LoadedImage.FromEncodedBytes3(data, 1, data.Length);
               ShowValueLabel(image, imageId);
          }
          catch (Exception)
          {
          }
     }

     /// <summary>
     /// Replaces GameScreen.Clan with a fresh profile before reading. A failed read therefore
     /// leaves a partly filled profile in place of the old one.
     /// </summary>
     public void ReadPlayerInfo3(CipherContext packet)
     {
          try
          {
               GameScreen.Clan = new ClanProfile();
               GameScreen.Clan.Kind = packet.GetKeySchedule().ReadInt16BigEndian();
               GameScreen.Clan.ItemId = packet.GetScheduleSecondary().ReadInt16BigEndian();
               GameScreen.Clan.Title = packet.GetScheduleView().ReadString();
               GameScreen.Clan.Text = packet.GetKeySchedule().ReadString();
               GameScreen.Clan.Rank = packet.GetScheduleBase().ReadInt16BigEndian();
               GameScreen.Clan.Slot = packet.GetScheduleMirror().ReadInt32BigEndian();
               GameScreen.Clan.Tier = packet.GetScheduleSpare().ReadSByte();
               GameScreen.Clan.Cooldown = packet.GetScheduleView().ReadInt32BigEndian();
          }
          catch (Exception)
          {
          }
     }

     /// <summary>
     /// Dispatches on a signed-byte type. Types 8 and 12 use SkillUpgradeScreen, 13, 17 and 19 use
     /// BattleScene2, and 21 uses AutoUpgradePanel. The slot-fill types 9 and 14 and the clear
     /// types 10 and 15 all write AutoUpgradePanel.ItemSlots.
     /// </summary>
     public void HandleWindowUpdate(CipherContext packet)
     {
          try
          {
               sbyte type = packet.GetScheduleAlt().ReadSByte();
               switch (type)
               {
               case 20:
                    HandleLoadInventory(packet);
                    break;
               case 21:
               {
                    // A result of 1 sets Phase 1, and any other value sets Phase 2. The server
                    // message is stored in either case.
                    sbyte result = packet.GetScheduleAlt().ReadSByte();
                    string message = packet.GetScheduleAlt().ReadString();
                    AutoUpgradePanel.Instance.MessageText = message;
                    if (result == 1)
                    {
                         AutoUpgradePanel.Instance.Phase = 1;
                    }
                    else
                    {
                         AutoUpgradePanel.Instance.Phase = 2;
                    }
                    break;
               }
               case 13:
               {
                    // Types 17 and 19 use BattleScene2.Instance, so type 13 must come first. If it
                    // has not, the null dereference is caught and the update is dropped.
                    BattleScene2.Instance = new BattleScene2(8, -1);
                    BattleScene2.Instance.EnterIdleFromState(GameClient.CurrentScreen);
                    break;
               }
               case 14:
               {
                    // The slot index is used directly as an array index. An index out of range
                    // throws and the whole update is dropped.
                    sbyte slotIndex = packet.GetScheduleAlt().ReadSByte();
                    short itemId = packet.GetScheduleAlt().ReadInt16BigEndian();
                    sbyte kind = packet.GetScheduleAlt().ReadSByte();
                    short quantity = packet.GetScheduleAlt().ReadInt16BigEndian();
                    GameItem found = GameItem.FindItemByKindE(kind, itemId, Actor.EventList);
                    if (found != null)
                    {
                         // Only kind 3 keeps the owned item's level, and every other kind uses 5.
                         // For example, a kind 3 item at level 2 is copied at level 2, while a
                         // kind 1 item gets 5. The packet's quantity replaces the owned quantity
                         // in the copy.
                         sbyte level = found.Level;
                         if (kind != 3)
                         {
                              level = 5;
                         }
                         GameItem copy = new GameItem(kind, found.ItemId2, found.ImageId, quantity, level, found.Enhancement);
                         AutoUpgradePanel.ItemSlots[slotIndex] = copy;
                    }
                    break;
               }
               case 15:
                    // Type 15 clears every upgrade slot, just as type 10 does.
                    for (int i = 0; i < AutoUpgradePanel.ItemSlots.Length; i++)
                    {
                         AutoUpgradePanel.ItemSlots[i] = null;
                    }
                    break;
               case 16:
                    GameClient.ShowMessage(packet.GetScheduleAlt().ReadString());
                    break;
               case 17:
               {
                    sbyte result = packet.GetScheduleAlt().ReadSByte();
                    string message = packet.GetScheduleAlt().ReadString();
                    // A result of 1 sets Phase 1 and anything else sets Phase 3. This differs from
                    // type 21, which uses Phase 2 for failure.
                    BattleScene2.Instance.MessageText = message;
                    if (result == 1)
                    {
                         BattleScene2.Instance.Phase = 1;
                    }
                    else
                    {
                         BattleScene2.Instance.Phase = 3;
                    }
                    break;
               }
               case 19:
               {
                    // The percentage is stored unchanged. It needs an existing BattleScene2
                    // instance, like type 17.
                    sbyte percent = packet.GetScheduleAlt().ReadSByte();
                    BattleScene2.Instance.Percent = percent;
                    break;
               }
               case 8:
                    // A new SkillUpgradeScreen replaces any previous one, and its slots are reset
                    // before it is entered. Type 12 needs this instance to exist.
                    SkillUpgradeScreen.Instance = new SkillUpgradeScreen();
                    SkillUpgradeScreen.Instance.ResetSlotsOnLayout();
                    SkillUpgradeScreen.Instance.EnterIdleFromState(GameClient.CurrentScreen);
                    break;
               case 9:
               {
                    sbyte slotIndex = packet.GetScheduleAlt().ReadSByte();
                    short itemId = packet.GetScheduleAlt().ReadInt16BigEndian();
                    sbyte kind = packet.GetScheduleAlt().ReadSByte();
                    short quantity = packet.GetScheduleAlt().ReadInt16BigEndian();
                    // Kind 104 resolves the id through SkillInfo.FindSkillByKeyIndex instead of
                    // the owned-item list and uses level 0. A missing skill throws and is caught.
                    if (kind == 104)
                    {
                         SkillInfo skill = SkillInfo.FindSkillByKeyIndex(itemId);
                         GameItem value = new GameItem(kind, skill.ItemId2, skill.ImageId, quantity, 0, skill.Enhancement);
                         AutoUpgradePanel.ItemSlots[slotIndex] = value;
                         break;
                    }
                    // For other kinds the copy follows the type 14 rules: level kept only for kind
                    // 3, otherwise 5. If no owned item matches, the slot is left unchanged.
                    GameItem found = GameItem.FindItemByKindE(kind, itemId, Actor.EventList);
                    if (found != null)
                    {
                         sbyte level = found.Level;
                         if (kind != 3)
                         {
                              level = 5;
                         }
                         GameItem copy = new GameItem(kind, found.ItemId2, found.ImageId, quantity, level, found.Enhancement);
                         AutoUpgradePanel.ItemSlots[slotIndex] = copy;
                         break;
                    }
                    break;
               }
               case 10:
                    for (int i = 0; i < AutoUpgradePanel.ItemSlots.Length; i++)
                    {
                         AutoUpgradePanel.ItemSlots[i] = null;
                    }
                    break;
               case 11:
                    GameClient.ShowMessage(packet.GetScheduleAlt().ReadString());
                    break;
               case 12:
               {
                    sbyte result = packet.GetScheduleAlt().ReadSByte();
                    string message = packet.GetScheduleAlt().ReadString();
                    // A result of 1 sets Phase 1 and anything else sets Phase 3. The message is
                    // stored first in either case.
                    SkillUpgradeScreen.Instance.MessageText = message;
                    if (result == 1)
                    {
                         SkillUpgradeScreen.Instance.Phase = 1;
                    }
                    else
                    {
                         SkillUpgradeScreen.Instance.Phase = 3;
                    }
                    break;
               }
               }
          }
          catch (Exception)
          {
          }
     }

     /// <summary>
     /// Reads an action code and a side. Side 0 means the left panel and 1 the right panel; any
     /// other side value is ignored by the panel branches.
     /// </summary>
     public void HandleCharacterUpdate2(CipherContext packet)
     {
          try
          {
               sbyte action = packet.GetKeySchedule().ReadSByte();
               sbyte side = packet.GetScheduleStaged().ReadSByte();
               // For every action except 0, a default SelectionScreen(1, 1) is created if none
               // exists, so the branches below can dereference Current.
               if (action != 0 && SelectionScreen.Current == null)
               {
                    SelectionScreen.Current = new SelectionScreen(1, 1);
               }
               switch (action)
               {
               case 0:
               {
                    string name = packet.GetSchedulePrimary().ReadString();
                    // Action 0 always replaces the current selection screen with mode 7, puts the
                    // name on the right side, and enters it.
                    SelectionScreen.Current = new SelectionScreen(7, 1);
                    SelectionScreen.Current.SetRightName(name);
                    SelectionScreen.Current.EnterIdleFromState(GameClient.CurrentScreen);
                    break;
               }
               case 1:
               {
                    sbyte kind = packet.GetScheduleHandle().ReadSByte();
                    // Kind 3 carries only a gold amount, which is applied to the panel named by
                    // side.
                    if (kind == 3)
                    {
                         int gold = packet.GetScheduleAux().ReadInt32BigEndian();
                         if (side == 0)
                         {
                              SelectionScreen.Current.LeftPanel.Gold = gold;
                         }
                         else if (side == 1)
                         {
                              SelectionScreen.Current.RightPanel.Gold = gold;
                         }
                    }
                    else
                    {
                         // A source of 0 means the item comes as a bare id and is built with fixed
                         // values. A non-zero source reads full item data from the packet through
                         // the helper methods.
                         sbyte source = packet.GetScheduleSpare().ReadSByte();
                         GameItem item = null;
                         if (source != 0)
                         {
                              if (source != 0)
                              {
                                   if (kind == 3)
                                   {
                                        item = ReadItemData(packet, true);
                                   }
                                   if (kind == 8)
                                   {
                                        item = ReadCharacterInfo(packet, true);
                                   }
                                   if (kind == 8)
                                   {
                                        item = CreateItem(packet, false, kind);
                                   }
                              }
                         }
                         else
                         {
                              short itemId = packet.GetScheduleView().ReadInt16BigEndian();
                              item = new GameItem(kind, itemId, 0, 1, 0, 1);
                         }
                         // Items are passed to UpdatePanelItems only when one was built, together
                         // with the side and source.
                         if (item != null)
                         {
                              SelectionScreen.Current.UpdatePanelItems(side, source, item);
                         }
                    }
                    break;
               }
               case 3:
                    // Action 3 sets the panel state to 0. A left-side change also re-lays out the
                    // left pair.
                    if (side == 0)
                    {
                         SelectionScreen.Current.LeftPanel.State = 0;
                         SelectionScreen.Current.LayoutLeftPair();
                    }
                    else if (side == 1)
                    {
                         SelectionScreen.Current.RightPanel.State = 0;
                    }
                    break;
               case 4:
                    if (side == 0)
                    {
                         // Action 4 sets state 2 on the left panel but state 1 on the right panel.
                         // Only the left side is re-laid out.
                         SelectionScreen.Current.LeftPanel.State = 2;
                         SelectionScreen.Current.LayoutLeftPair();
                    }
                    else if (side == 1)
                    {
                         SelectionScreen.Current.RightPanel.State = 1;
                    }
                    break;
               case 2:
               {
                    // Action 2 stores status text on the panel named by side.
                    string statusText = packet.GetSchedulePrimary().ReadString();
                    if (side == 0)
                    {
                         SelectionScreen.Current.LeftPanel.StatusText = statusText;
                    }
                    else if (side == 1)
                    {
                         SelectionScreen.Current.RightPanel.StatusText = statusText;
                    }
                    break;
               }
               case 5:
               {
                    string text = packet.GetScheduleMirror().ReadString();
                    // Action 5 starts the current screen's jumping effect, then shows the message.
                    GameClient.CurrentScreen.StartJumping();
                    GameClient.ShowMessage(text);
                    break;
               }
               case 6:
               {
                    short requestId = packet.GetScheduleMirror().ReadInt16BigEndian();
                    string name = packet.GetScheduleStaged().ReadString();
                    // Action 6 records a request with the id, code 4, the name and RequestMessage.
                    ItemSlot.AddOrUpdateQuest(requestId, 4, name, Strings.RequestMessage, 0, 0);
                    break;
               }
               }
          }
          catch (Exception)
          {
          }
     }

     /// <summary>
     /// Updates HP, and MP except for actor type 1, for an actor found by id and type. For the
     /// local player it also shows floating change numbers, staggered vertically by the shared
     /// scrollOffset field.
     /// </summary>
     public void HandleActorHpMpUpdate(CipherContext packet)
     {
          try
          {
               short actorId = packet.GetScheduleAlt().ReadInt16BigEndian();
               sbyte actorType = packet.GetScheduleAlt().ReadSByte();
               Actor3 actor = Actor3.Find(actorId, actorType);
               // A missing or dead actor ends handling before any stat is read, and scrollOffset
               // does not advance.
               if (actor == null || actor.IsDead)
               {
                    return;
               }
               actor.MaxHp = packet.GetScheduleAlt().ReadInt32BigEndian();
               int hp = packet.GetScheduleAlt().ReadInt32BigEndian();
               int hpChange = packet.GetScheduleAlt().ReadInt32BigEndian();
               // A zero change shows nothing. Positive changes get a "+" prefix, and negative ones
               // already carry "-". For example, 25 becomes "+25" and -25 stays "-25".
               if (hpChange != 0)
               {
                    string text = hpChange.ToString() ?? "";
                    if (hpChange > 0)
                    {
                         text = "+" + hpChange.ToString();
                    }
                    if (actor == GameScreen.Player)
                    {
                         // HP text is placed 12 pixels left of the actor and MP text 12 pixels
                         // right. Both are raised by Height/4*3 in integer math (Height 50 gives
                         // 36) plus scrollOffset.
                         GameScreen.SendTextMessage(text, actor.PositionX - 12, actor.PositionY - actor.Height / 4 * 3 - scrollOffset, 3);
                    }
               }
               actor.HitPoints = hp;
               // An actor in action state 4 that now has positive HP is reset.
               if (actor.ActionState == 4 && actor.HitPoints > 0)
               {
                    actor.ResetState();
               }
               if (actorType == 0)
               {
                    // For type 0, every ActiveObjects entry whose MessageId matches the actor gets
                    // the new HP, max HP and level. Each entry is cast to ItemSlot, so any other
                    // type throws and ends the update.
                    for (int i = 0; i < Actor.ActiveObjects.CountNullSafe(); i++)
                    {
                         ItemSlot slot = (ItemSlot)Actor.ActiveObjects.LookupAt(i);
                         if (slot.MessageId == actorId && actorType == 0)
                         {
                              slot.SetCoordinatesAlt6(hp, actor.MaxHp, actor.Level);
                         }
                    }
               }
               // Type 1 packets carry no MP fields, so the MP reads happen only for other types.
               if (actorType != 1)
               {
                    actor.MaxMp = packet.GetScheduleAlt().ReadInt32BigEndian();
                    int mp = packet.GetScheduleAlt().ReadInt32BigEndian();
                    int mpChange = packet.GetScheduleAlt().ReadInt32BigEndian();
                    if (mpChange != 0)
                    {
                         string text2 = mpChange.ToString() ?? "";
                         if (mpChange > 0)
                         {
                              text2 = "+" + mpChange.ToString();
                         }
                         if (actor == GameScreen.Player)
                         {
                              GameScreen.SendTextMessage(text2, actor.PositionX + 12, actor.PositionY - actor.Height / 4 * 3 - scrollOffset, 4);
                         }
                    }
                    actor.Mp = mp;
               }
               // The offset cycles through the values 0, 10 and 20: after 20, adding 10 gives 30,
               // which resets to 0. Consecutive messages therefore stack at three heights.
               scrollOffset += 10;
               if (scrollOffset > 20)
               {
                    scrollOffset = 0;
               }
          }
          catch (Exception)
          {
          }
     }

     /// <summary>
     /// Dispatches on a signed-byte type: menu layout values, per-actor status flags, a timed
     /// status text, four counters, or the badge mode.
     /// </summary>
     public void HandlePlayerState(CipherContext packet)
     {
          try
          {
               sbyte type = packet.GetScheduleAlt().ReadSByte();
               switch (type)
               {
               case 0:
               {
                    sbyte count = packet.GetScheduleAlt().ReadSByte();
                    for (int i = 0; i < count; i++)
                    {
                         // Entries at or beyond MenuLayout.Length are neither read nor stored.
                         // Each stored value goes into the second column of its row.
                         if (i < GameScreen3.MenuLayout.Length)
                         {
                              GameScreen3.MenuLayout[i][1] = packet.GetScheduleAlt().ReadSByte();
                         }
                    }
                    break;
               }
               case 1:
               {
                    sbyte count = packet.GetScheduleAlt().ReadSByte();
                    for (int j = 0; j < count; j++)
                    {
                         short actorId = packet.GetScheduleAlt().ReadInt16BigEndian();
                         sbyte statusFlag = packet.GetScheduleAlt().ReadSByte();
                         // Actors are looked up as type 1. Entries for unknown actors are still
                         // read, so later entries stay aligned.
                         Actor3 actor = Actor3.Find(actorId, 1);
                         if (actor != null)
                         {
                              actor.StatusFlag = statusFlag;
                         }
                    }
                    break;
               }
               case 2:
               {
                    sbyte statusIndex = packet.GetScheduleAlt().ReadSByte();
                    sbyte duration = packet.GetScheduleAlt().ReadSByte();
                    // The status index and duration come before the string. The text is the
                    // string, ": " and the indexed status text, and an index outside StatusTexts
                    // throws. The new animator is placed at index 0 of ActiveEffects2.
                    TextAnimator animator = new TextAnimator(packet.GetScheduleAlt().ReadString() + ": " + Strings.StatusTexts[statusIndex], duration);
                    GameScreen3.ActiveEffects2.PlaceAt(animator, 0);
                    break;
               }
               case 3:
                    // The four counters are read in this fixed order: primary left, ingredient,
                    // secondary left, secondary right.
                    GameScreen3.PrimaryCountLeft = packet.GetScheduleAlt().ReadInt16BigEndian();
                    GameScreen3.IngredientCount = packet.GetScheduleAlt().ReadInt16BigEndian();
                    GameScreen3.SecondaryCountLeft = packet.GetScheduleAlt().ReadInt16BigEndian();
                    GameScreen3.SecondaryCountRight = packet.GetScheduleAlt().ReadInt16BigEndian();
                    break;
               case 4:
                    GameScreen3.BadgeMode = packet.GetScheduleAlt().ReadSByte();
                    break;
               }
          }
          catch (Exception)
          {
          }
     }
}
