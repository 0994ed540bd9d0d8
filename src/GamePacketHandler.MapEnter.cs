using System;
public partial class GamePacketHandler : FrameRenderer {
  /// <summary>
  /// Reads an action byte and a short into CurrentMessageId, then each branch keeps reading from
  /// the same stream, so the read order must match the message layout. Any exception is swallowed,
  /// so a short or malformed message just stops processing at that point.
  /// </summary>
  public void HandleSceneMessage(CipherContext message) {
    try {
      sbyte action = message.GetScheduleAlt().ReadRawSByte();
      CurrentMessageId = message.GetScheduleAlt().ReadInt16Value();
      switch (action) {
        case 0:
            // Case 0 rebuilds the shared DungeonTexture list from scratch. The highlight is reset
            // and the list is emptied before the title and the signed entry count are read, so a
            // count above 127 reads as negative and the loop adds nothing.
            DungeonListPanel.UseHighlight = false;
            DungeonListPanel.DungeonTexture.DropAll();
            string title = message.GetScheduleAlt().ReadString();
            sbyte entryCount = message.GetScheduleAlt().ReadRawSByte();
            for (int i = 0; i < entryCount; i++) {
              ItemSlot entry = new ItemSlot(message.GetScheduleAlt().ReadInt16Value());
              // C# evaluates arguments left to right, so the string is read from the stream before
              // the short.
              entry.SetTextAlt(message.GetScheduleAlt().ReadString(),message.GetScheduleAlt().ReadInt16Value(),0,0);
              // Only the first entry gets Lifetime 1, and only it can turn the highlight on. For
              // example, if the first entry's id is 12 and the player's ItemId2 is 12,
              // UseHighlight becomes true.
              if (i == 0) {
                entry.Lifetime = 1;
                if (entry.MessageId == GameScreen.Player.ItemId2) {
                  DungeonListPanel.UseHighlight = true;
                }
              }
              DungeonListPanel.DungeonTexture.PushBack(entry);
            }
            // The new panel is built over the same shared list that was just filled, and then
            // shown on top of the main game screen.
            DungeonListPanel.Instance = new DungeonListPanel(-4,DungeonListPanel.DungeonTexture,title);
            DungeonListPanel.Instance.EnterIdleFromState(GameClient.MainGameScreen);
            break;
        case 1:
          {
            short entryId = message.GetScheduleAlt().ReadInt16Value();
            // Case 1 sets Lifetime 1 on the first slot whose MessageId matches the id. The break
            // leaves only the for loop, and if no slot matches, nothing changes.
            if (DungeonListPanel.DungeonTexture!=null)
            {
            for (int i = 0; i < (DungeonListPanel.DungeonTexture.CountNullSafe()); i++) {
              ItemSlot slot = (ItemSlot) DungeonListPanel.DungeonTexture.LookupAt(i);
              if (slot.MessageId == entryId) {
                slot.Lifetime = 1;
                break;
              }
            }
            }
            break;
          }
        case 2:
            // Case 2 reads the text first, empties the dungeon list, returns to the main game
            // screen if another screen is showing, and then shows the text.
            string text = message.GetScheduleAlt().ReadString();
            DungeonListPanel.DungeonTexture.DropAll();
            if (GameClient.CurrentScreen!=GameClient.MainGameScreen)
            {
            GameClient.MainGameScreen.StartIdle();
            }
            GameClient.ShowMessage(text);
            break;
        case 3:
          {
            short targetId = message.GetScheduleAlt().ReadInt16Value();
            // Case 3 matches in the same way as case 1 but sets Lifetime 2 on the first matching
            // slot.
            if (DungeonListPanel.DungeonTexture!=null)
            {
            for (int i = 0; i < (DungeonListPanel.DungeonTexture.CountNullSafe()); i++) {
              ItemSlot target = (ItemSlot) DungeonListPanel.DungeonTexture.LookupAt(i);
              if (target.MessageId == targetId) {
                target.Lifetime = 2;
                break;
              }
            }
            }
            break;
          }
        default:
            break;
      }
   }catch(Exception){}
  }
  public void RequestLogout(CipherContext message) {
    // The message is not read; the main menu tabs are set to context value 1 and opened from
    // whichever screen is current.
    GameClient.MainMenuTabs.SetContextValue(1);
    GameClient.MainMenuTabs.EnterIdleFromState(GameClient.CurrentScreen);
  }
  public void HandleEntityList(CipherContext message) {
    try {
      // The list type picks the layout of the rest of the message. Types 0 and 3 build an
      // ItemListWindow here. Types 1, 4 and 5 hand the message to OpenBattleScreen, with the
      // stream already past the type byte.
      sbyte listType = message.GetScheduleAlt().ReadRawSByte();
      ObjectList entries = new ObjectList();
      switch (listType) {
        case 0:
          // The unit count is a short. Each unit snapshot is followed by one Lifetime byte.
          short unitCount = message.GetScheduleAlt().ReadInt16Value();
          for (int i = 0; i < unitCount; i++) {
            ItemSlot unit = null;
            unit = ReadUnitSnapshot(message);
            unit.Lifetime = message.GetScheduleAlt().ReadRawSByte();
            if (unit!=null)
            {
            entries.PushBack(unit);
            }
          }
          // A new window replaces ItemListWindow.Current on every message, and ShowsIcon is
          // cleared only after the window is shown.
          ItemListWindow.Current = new ItemListWindow(listType,entries);
          ItemListWindow.Current.EnterIdleFromState(GameClient.MainGameScreen);
          ItemListWindow.Current.ShowsIcon = false;
          break;
        case 3:
          {
            // In type 3, each snapshot is followed by a caption string, a tier byte and a group
            // byte.
            short detailCount = message.GetScheduleAlt().ReadInt16Value();
            for (int i = 0; i < detailCount; i++) {
              ItemSlot detail = null;
              detail = ReadUnitSnapshot(message);
              detail.Caption = message.GetScheduleAlt().ReadString();
              detail.Tier = message.GetScheduleAlt().ReadRawSByte();
              detail.Group = message.GetScheduleAlt().ReadRawSByte();
              if (detail!=null)
              {
              entries.PushBack(detail);
              }
            }
            ItemListWindow.Current = new ItemListWindow(listType,entries);
            ItemListWindow.Current.EnterIdleFromState(GameClient.MainGameScreen);
            ItemListWindow.Current.ShowsIcon = false;
            break;
          }
        case 1:
        case 4:
        case 5:
          OpenBattleScreen(message,listType);
          break;
        default:
            break;
        
      }
    }catch(Exception){}
  }
  public void HandleItemIds(CipherContext message) {
    try {
      sbyte count = message.GetScheduleAlt().ReadRawSByte();
      // A negative count makes the array allocation throw before the assignment, and the exception
      // is swallowed, so PendingInventory keeps its old array.
      Actor.PendingInventory = new short[count];
      for (int i = 0; i < count; i++) {
        Actor.PendingInventory[i] = message.GetScheduleAlt().ReadInt16Value();
      }
    }catch(Exception){}
  }
  public void HandleMapEnter(CipherContext message, short mapId) {
    // Parses a map-entry message in a fixed field order. Unlike the other handlers, a failure here
    // calls SendSlotItem instead of being silently ignored.
    try {
      GameClient.ServerSelectScreen.StartIdle();
      GameScreen.ResetActorFlags();
      PointMapLoader loader = new PointMapLoader();
      GameClient.Map.CurrentMapId = mapId;
      // The title is cleared early, so if parsing fails before the title is read, the panel title
      // stays empty.
      GameScreen3.PanelTitle = "";
      GameClient.ServerSelectScreen.LastStateCode = message.GetScheduleAlt().ReadRawSByte();
      sbyte phase = message.GetScheduleAlt().ReadRawSByte();
      GameScreen.Player.MoveTarget = null;
      GameScreen.Player.PositionX = message.GetScheduleAlt().ReadInt16BigEndian();
      GameScreen.Player.PositionY = message.GetScheduleAlt().ReadInt16BigEndian();
      // The last position is set equal to the new position, so both start at the entry point.
      GameScreen.Player.LastX = GameScreen.Player.PositionX;
      GameScreen.Player.LastY = GameScreen.Player.PositionY;
      GameScreen.Player.MaxHp = message.GetScheduleAlt().ReadInt32BigEndian();
      GameScreen.Player.HitPoints = message.GetScheduleAlt().ReadInt32BigEndian();
      GameScreen.Player.MaxMp = message.GetScheduleAlt().ReadInt32BigEndian();
      GameScreen.Player.Mp = message.GetScheduleAlt().ReadInt32BigEndian();
      sbyte hasMapData = message.GetScheduleAlt().ReadRawSByte();
      if (TileMap.MapType == 3) {
        GameScreen.Player.RouteRequested = false;
      }else if (TileMap.MapType == 4) {
        GameClient.Session.ApplyInventoryData(ClientSession.LastBlob);
      }
      TileMap.MapType = message.GetScheduleAlt().ReadRawSByte();
      if (TileMap.MapType == 1 && IsSpecialOpcode()) {
        // 0x3c is 60. It is set only when the new map type is 1 and IsSpecialOpcode returns true.
        GameScreen.FocusTimer = 0x3c;
      }
      sbyte overlayType;
      sbyte overlayVariant;
      if (hasMapData == 1) {
        TileMap.IsLoaded = true;
        // The header and payload are each prefixed by a big-endian int length. A length of zero or
        // less leaves the buffer null, and the null is still passed on to the loader and the map.
        int headerLength = message.GetScheduleAlt().ReadInt32BigEndian();
        sbyte[] header = null;
        if (headerLength > 0) {
          header = new sbyte[headerLength];
          message.GetScheduleAlt().FillBuffer(ref header);
        }
        loader.StoreSecondaryData09(header);
        GameClient.Map.LoadMapHeader(header);
        int payloadLength =  message.GetScheduleAlt().ReadInt32BigEndian();
        sbyte[] payload = null;
        if (payloadLength > 0) {
          payload = new sbyte[payloadLength];
          message.GetScheduleAlt().FillBuffer(ref payload);
        }
        loader.StorePrimaryData08(payload);
        GameClient.ServerSelectScreen.PendingPayload = payload;
        TileMap.VecPointChangeName.DropAll();
        sbyte spriteCount = message.GetScheduleAlt().ReadRawSByte();
        // Every sprite is pushed to loader.PointStore before it is classified. Sprites skipped by
        // the continue therefore stay in PointStore but are not added to VecPointChangeName.
        loader.PointStore.DropAll();
        for (int i = 0; i < spriteCount; i++) {
          SpriteObject sprite = new SpriteObject();
          sprite.Label = message.GetScheduleAlt().ReadString();
          sprite.X = message.GetScheduleAlt().ReadInt16Value();
          sprite.Y = message.GetScheduleAlt().ReadInt16Value();
          loader.PointStore.PushBack(sprite);
          // The branches are tried in order, and the first match sets the sprite's side, offset
          // and drift direction. For example, on map 158 with CellRows 20 and TileSize 24, the
          // limit is 480 - 115 = 365. A sprite at Y 300 passes that test, so Y becomes 290,
          // Rotation becomes 300 and VelocityY becomes -1.
          int margin = 115;
          if ((GameClient.Map.CurrentMapId == 158 || GameClient.Map.CurrentMapId == 160 || GameClient.Map.CurrentMapId == 162 || GameClient.Map.CurrentMapId == 164 || GameClient.Map.CurrentMapId == 166) && sprite.Y < GameClient.Map.CellRows * TileMap.TileSize - margin) {
            sprite.Y -= 10;
            sprite.Size = 2;
            sprite.Age = 2;
            sprite.Scale = sprite.X;
            sprite.Rotation = sprite.Y + 10;
            sprite.VelocityY = -1;
          } else if (GameClient.Map.CurrentMapId == 157 || GameClient.Map.CurrentMapId == 159 || GameClient.Map.CurrentMapId == 161 || GameClient.Map.CurrentMapId == 163 || GameClient.Map.CurrentMapId == 165 || ((GameClient.Map.CurrentMapId >= 167 && GameClient.Map.CurrentMapId <= 176) || GameClient.Map.CurrentMapId == 190) && sprite.Y <= 72) {
            continue;
          } else if (sprite.X < margin) {
            sprite.Size = 0;
            sprite.Scale = sprite.X - 8;
            sprite.Rotation = sprite.Y - 18;
            sprite.Age = 0;
            sprite.VelocityX = -1;
          } else if (sprite.X > GameClient.Map.CellColumns * TileMap.TileSize - margin) {
            sprite.Size = 1;
            sprite.Age = 1;
            sprite.Scale = sprite.X + 8;
            sprite.Rotation = sprite.Y - 18;
            sprite.VelocityX = 1;
          } else if (sprite.Y > GameClient.Map.CellRows * TileMap.TileSize - margin || GameClient.Map.CurrentMapId == 191) {
            sprite.Size = 3;
            sprite.Age = 2;
            sprite.Scale = sprite.X;
            sprite.Rotation = sprite.Y - 20;
            sprite.VelocityY = 1;
          } else {
            sprite.Y -= 10;
            sprite.Size = 2;
            sprite.Age = 2;
            sprite.Scale = sprite.X;
            sprite.Rotation = sprite.Y + 10;
            sprite.VelocityY = -1;
          }
          TileMap.VecPointChangeName.PushBack(sprite);
        }
      }
      // Without map data, the new map type picks a setup: type 5 calls SetupStage(false), type 8
      // calls SkyGame.Create, and type 12 calls ArenaReconnect.Initialize.
      if (hasMapData == 0) {
        TileMap.IsLoaded = false;
        if (TileMap.MapType == 5) {
          SetupStage(false);
        }else if (TileMap.MapType == 8) {
          SkyGame.Create();
        }else if (TileMap.MapType == 12) {
          ArenaReconnect.Initialize();
        }
      }
      // The auto-play slot and index are read whether or not map data was sent, are copied into
      // the loader, and auto mode is switched on at every map entry.
      AutoPlayBot.SelectedSlot = message.GetScheduleAlt().ReadRawSByte();
      AutoPlayBot.SelectedIndex = message.GetScheduleAlt().ReadInt16Value();
      loader.ModeFlag = AutoPlayBot.SelectedSlot;
      loader.ChunkIndex = AutoPlayBot.SelectedIndex;
      AutoPlayBot.IsAutoModeActive = true;
      if (hasMapData == 1) {
        GameClient.MainGameScreen.ApplyStage(phase);
      }
      overlayType = message.GetScheduleAlt().ReadRawSByte();
      overlayVariant = message.GetScheduleAlt().ReadRawSByte();
      AutoPlayBot.AutoMode = message.GetScheduleAlt().ReadRawSByte();
      // The variant byte is always read, even when the overlay is dropped because the type is
      // negative or low graphics is set, so the stream stays aligned.
      if (overlayType < 0 || GameClient.IsLowGraphics) {
        GameScreen.OverlayHook = null;
      } else {
        GameScreen.OverlayHook = new SpriteWorld(overlayType, overlayVariant);
      }
      // Only type 3 maps carry this block: a send, an attempts reset, a table of team rows with
      // two bytes each, and a player name. The title read afterwards depends on these bytes being
      // consumed first.
      if (TileMap.MapType == 3) {
        GameActionSender.GetInstance().SendSbyteH(0);
        Actor.Attempts = Actor.AttackStateOn;
        sbyte teamCount = message.GetScheduleAlt().ReadRawSByte();
        Actor3.TeamSlots = RuntimeUtils.CreateJaggedInt(teamCount,2);
        for (int team = 0; team < teamCount; team++) {
          for (int column = 0; column < 2; column++) {
            Actor3.TeamSlots[team][column] = message.GetScheduleAlt().ReadRawSByte();
          }
        }
        Actor.PlayerName = message.GetScheduleAlt().ReadString();
      }
      GameScreen3.PanelTitle = message.GetScheduleAlt().ReadString();
      loader.Label = GameScreen3.PanelTitle;
      // The loader is stored under the map id as a string, for example "158".
      PointMapLoader.DefaultContext.SetValue(mapId.ToString(),loader);
      // Type 4 gives the player a boat wake renderer, a move mode and a background world unless
      // low graphics is set. Other loaded maps, except types 5 and 8, drop the renderer and
      // background. Unloaded maps keep what they had.
      if (TileMap.MapType == 4) {
        GameScreen.Player.Renderer = new BoatWakeEffect(GameScreen.Player.ItemId2,GameScreen.Player.PositionX,GameScreen.Player.PositionY,0, GameScreen.Player.Direction);
        GameScreen.Player.SetAnimation(4,3);
        GameScreen.Player.MoveMode = 4;
        if (!GameClient.IsLowGraphics) {
          GameScreen.BackgroundHook = new SpriteWorld(4, 0);
        }
      } else if (TileMap.IsLoaded && TileMap.MapType != 5 && TileMap.MapType != 8) {
        GameScreen.Player.Renderer = null;
        GameScreen.Player.SetAnimation(7,7);
        GameScreen.BackgroundHook = null;
      }
    }catch (Exception) {
      GameActionSender.GetInstance().SendSlotItem();
    }
  }
  public void HandleStatChange(CipherContext message) {
    try {
      // All fields are read before the lookup, so the whole message is consumed even when no actor
      // matches.
      short actorId =  message.GetScheduleAlt().ReadInt16Value();
      sbyte actorType =  message.GetScheduleAlt().ReadRawSByte();
      int hp = message.GetScheduleAlt().ReadInt32BigEndian();
      int maxHp =  message.GetScheduleAlt().ReadInt32BigEndian();
      short effectId =  message.GetScheduleAlt().ReadInt16Value();
      short effectLevel =  message.GetScheduleAlt().ReadInt16Value();
      Actor3 actor = Actor3.Find(actorId,actorType);
      if (actor!=null && !actor.IsRemoved) {
        actor.MaxHp = maxHp;
        // The delta text comes from the old HitPoints. For example, going from 80 to 100 shows
        // "+20", going to 50 shows "-30", and no change shows nothing.
        string deltaText = (hp - actor.HitPoints).ToString();
        if (hp > actor.HitPoints) {
          deltaText = "+" + (hp - actor.HitPoints).ToString();
        }
        if (hp - actor.HitPoints != 0) {
          // The integer division runs first: a Height of 50 gives 12 * 3 = 36 above PositionY.
          GameScreen.SendTextMessage(deltaText,actor.PositionX,actor.PositionY - (actor.Height / 4) * 3,3);
        }
        actor.HitPoints = hp;
        // An effect id of -1 plays no effect.
        if (effectId != -1) {
          actor.PlayEffect(effectId,effectLevel);
        }
        if (actor == GameScreen.Player) {
          // After any stat change to the player, the player's position is sent back as two shorts.
          GameActionSender.GetInstance().SendTwoShorts((short) actor.PositionX,(short) actor.PositionY);
        }
      }
    }catch(Exception){}
  }
  public void HandleSystemCommand(CipherContext message) {
    try {
      sbyte command = message.GetScheduleAlt().ReadRawSByte();
      // The body is a length-prefixed blob read through its own AssetReader, so the command
      // parsers cannot read past it. Unknown commands consume the blob and do nothing.
      sbyte[] data = new sbyte[message.GetScheduleAlt().ReadInt32BigEndian()];
      message.GetScheduleAlt().FillBuffer(ref data);
      AssetReader reader=new AssetReader(new BytePayload(data));
      switch (command) {
        case 4:
          PotionItem.ReadTemplateEntries(reader,4);
          PotionItem.MergeInfoTemplates();
          break;
        case 1:
          MenuEntry.ReadPlainEntry(reader);
          break;
        case 98:
          GameClient.Map.ReadObjectTemplate(reader);
          CurrentMapId = 30;
          TileMap.NewObjectCounter--;
          break;
        case 97:
          Behavior.Load(reader);
          break;
        case 96:
          sbyte textId = reader.ReadRawSByte();
          string text = reader.ReadString();
          // The text id byte is used as the string key, so id 5 is stored under "5".
          GameItem.TextCache.SetValue(textId.ToString(),text);
          BattleMoveAnimation.ProcessUpScreens();
          break;
      }
    }catch(Exception){}
  }
  public void HandleIdleCheck2(CipherContext message) {
    try {
      // The message content is unused. SendEmptyF goes out only when Attempts is zero or less and
      // the player's ActionState is 0.
      if (Actor.Attempts <= 0 && GameScreen.Player.ActionState == 0) {
        GameActionSender.GetInstance().SendEmptyF();
      }
    }catch(Exception){}
  }
  public void HandleUiUpdate(CipherContext message) {
    try {
      sbyte action =  message.GetScheduleAlt().ReadRawSByte();
      switch (action)
      {
        case 2:
          // Integer math centres the tabs and is clamped at 0. For example, ViewportWidth 240 and
          // MenuWidth 200 give 240 - 330 / 2 = 75.
          int left = InputRouter.ViewportWidth - (TextStyle.MenuWidth + 130) / 2;
          if (left < 0) {
            left = 0;
          }
          GameClient.SecondaryTabs = new TabScreen(left, 0);
          ObjectList tabs = new ObjectList();
          ItemListPanel tab0 = new ItemListPanel(Strings.TabTitle0,null,GameClient.SecondaryTabs,0);
          tabs.PushBack(tab0);
          // The list is bound after holding only the first tab. The later tabs are pushed onto
          // that same list object, ending in the order 0, 1, 2, 5, 6, 3 and then the combat menu.
          GameClient.SecondaryTabs.BindTabListFirstAlt(tabs);
          ItemListPanel tab1 = new ItemListPanel(Strings.TabTitle1,null,GameClient.SecondaryTabs,1);
          tabs.PushBack(tab1);
          ItemListPanel tab2 = new ItemListPanel(Strings.TabTitle2,null,GameClient.SecondaryTabs,2);
          tabs.PushBack(tab2);
          ItemListPanel tab5 = new ItemListPanel(Strings.TabTitle5,null,GameClient.SecondaryTabs,5);
          tabs.PushBack(tab5);
          ItemListPanel tab6 = new ItemListPanel(Strings.TabTitle6,null,GameClient.SecondaryTabs,6);
          tabs.PushBack(tab6);
          ItemListPanel tab3 = new ItemListPanel(Strings.TabTitle3,null,GameClient.SecondaryTabs,3);
          tabs.PushBack(tab3);
          GameClient.SecondaryCombatMenu = new CombatScreen(Strings.CombatTabTitle,Actor.EventList,5,left);
          GameClient.SecondaryCombatMenu.CreateControls();
          tabs.PushBack(GameClient.SecondaryCombatMenu);
          // The first tab is selected before the tabs are shown and the tab at that index is
          // activated.
          GameClient.SecondaryTabs.SelectedIndex=0;
          GameClient.SecondaryTabs.EnterIdleFromState(GameClient.MainGameScreen);
          GameClient.SecondaryTabs.SelectTabAtCurrentIndex();
          GameClient.SecondaryTabs.CanHoldOnInput(1);
          break;
        case 3:
          // If no secondary tabs exist, the rest of the message is left unread. Otherwise each
          // item carries a price, a selected value and a stage after its item data.
          if (GameClient.SecondaryTabs!=null)
          {
          sbyte tabId = message.GetScheduleAlt().ReadRawSByte();
          short itemCount = message.GetScheduleAlt().ReadInt16Value();
          ObjectList items = new ObjectList();
          for (int i = 0; i < itemCount; i++) {
            GameItem item = ReadItemData(message,false);
            item.Price = message.GetScheduleAlt().ReadInt32BigEndian();
            item.SetSelectedValue(message.GetScheduleAlt().ReadInt32BigEndian());
            item.Stage = message.GetScheduleAlt().ReadRawSByte();
            items.PushBack(item);
          }
          GameClient.SecondaryTabs.ApplyToTabIdAll(tabId,items);
          }
          break;
        case 8:
          sbyte pageCount = message.GetScheduleAlt().ReadRawSByte();
          // Builds pageCount entries, each set to 0, and shows the menu as an overlay dialog.
          sbyte[] pages = new sbyte[pageCount];
          for (int i = 0; i < pageCount; i++) {
            pages[i] = 0;
          }
          ItemListMenu menu = new ItemListMenu();
          menu.ConfigureUntitledPage2(pages,1);
          GameClient.SetOverlayDialog(menu);
          break;
        case 9:
          if (GameClient.SecondaryTabs!=null)
          {
          sbyte targetTabId = message.GetScheduleAlt().ReadRawSByte();
          short entryCount = message.GetScheduleAlt().ReadInt16Value();
          ObjectList entries = new ObjectList();
          for (int i = 0; i < entryCount; i++) {
            sbyte entryType = message.GetScheduleAlt().ReadRawSByte();
            GameItem entry = null;
            // An entry type of 3 is read as item data, and any other type is read as a spawned
            // entity of that type. Both are followed by the same price, selected-value and stage
            // fields.
            entry = entryType!=3 ? ReadSpawnedEntity(message,entryType) : ReadItemData(message,false);
            entry.Price = message.GetScheduleAlt().ReadInt32BigEndian();
            int selectedValue = message.GetScheduleAlt().ReadInt32BigEndian();
            entry.SetSelectedValue(selectedValue);
            entry.Stage = message.GetScheduleAlt().ReadRawSByte();
            entries.PushBack(entry);
          }
          GameClient.SecondaryTabs.ApplyToTabIdAll(targetTabId,entries);
          }
          break;
        default:
            break;
      }
    }catch(Exception){}
    }
}
