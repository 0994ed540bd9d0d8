public partial class GamePacketHandler : FrameRenderer
{
    /// <summary>
    /// Spawns a monster from a spawn message, but only while auto mode is active; otherwise the
    /// message is ignored and none of its fields are read. Any exception during parsing or setup is
    /// swallowed, so a malformed message can leave nothing spawned without any error shown.
    /// </summary>
    public void HandleSpawnEntity(CipherContext message)
    {
        try
        {
            if (!AutoPlayBot.IsAutoModeActive)
            {
                return;
            }
            short templateId = message.GetScheduleTail().ReadInt16Value();
            short monsterId = message.GetScheduleHandle().ReadInt16BigEndian();
            // Any actor of type 1 whose identifier equals the template id is marked removed and
            // unlinked from the actor list first, so a repeated spawn replaces the old actor
            // instead of adding a duplicate.
            Actor3 existing = Actor3.Find(templateId, 1);
            if (existing != null)
            {
                existing.IsRemoved = true;
                GameScreen.ActorList.UnlinkItem(existing);
            }
            short posX = message.GetKeySchedule().ReadInt16BigEndian();
            short posY = message.GetKeySchedule().ReadInt16Value();
            // The factory may return null, in which case the remaining fields are left unread and
            // nothing is registered.
            Monster monster = Monster.CreateMonsterByKind(templateId, posX, posY, monsterId);
            if (monster == null)
            {
                return;
            }
            monster.Level = message.GetScheduleView().ReadInt16BigEndian();
            monster.HitPoints = message.GetScheduleTail().ReadInt32BigEndian();
            monster.MaxHp = message.GetScheduleSecondary().ReadInt32BigEndian();
            // Only the second SpawnInfo value comes from the message; the first is always -1 here.
            short spawnValue = message.GetScheduleSpare().ReadInt16Value();
            SpawnInfo spawnInfo = new SpawnInfo(-1, spawnValue);
            monster.Spawn = spawnInfo;
            monster.Variant = (sbyte)message.GetScheduleAlt().ReadInt16BigEndian();
            monster.Tier = message.GetScheduleAlt().ReadRawSByte();
            monster.IsReady = true;
            // The rank byte is optional and is read only when more than one byte remains in that
            // part of the message.
            if (message.GetScheduleMirror().RemainingLength() > 1)
            {
                monster.Rank = message.GetScheduleMirror().ReadSByte();
                // Ranks 0 and 1 keep the plain name; for example, rank 3 appends the separator and
                // "3" to the name before it is redrawn.
                if (monster.Rank > 1)
                {
                    monster.Name = monster.Name + Strings.NameSeparator + monster.Rank;
                    monster.RefreshName();
                }
            }
            // The monster id is assigned again after construction, before registration, so the
            // registered actor carries the id read from the message.
            monster.MonsterId = monsterId;
            GameScreen.RegisterActor(monster);
            // Monsters with a positive aura level get an extra skill shot at their position as
            // soon as they are registered.
            if (monster.AuraLevel > 0)
            {
                GameScreen.FireSkillShot(-113, 1, monster.PositionX, monster.PositionY, monster.Identifier, monster.Kind, monster.Direction, null);
            }
            // A boss that arrives with one or fewer hit points has its timer cleared (inactive,
            // end time 0).
            if (monster.IsBoss() && monster.HitPoints <= 1)
            {
                monster.IsTimerActive = false;
                monster.TimerEnd = 0L;
            }
        }
        catch (System.Exception)
        {
        }
    }

    /// <summary>
    /// Builds a character animation from a character info message and returns it. If parsing fails
    /// before construction, null is returned; if it fails after construction, the partly configured
    /// animation is returned. The wrapped argument is not used here.
    /// </summary>
    public BattleMoveAnimation ReadCharacterInfo(CipherContext message, bool wrapped)
    {
        BattleMoveAnimation animation = null;
        try
        {
            short characterId = message.GetScheduleAlt().ReadInt16Value();
            string characterName = message.GetScheduleMirror().ReadString();
            sbyte genderFlag = message.GetScheduleBase().ReadSByte();
            sbyte classFlag = message.GetSchedulePrimary().ReadRawSByte();
            short headPart = message.GetScheduleReserve().ReadInt16Value();
            short mpBase = message.GetSchedulePrimary().ReadInt16BigEndian();
            sbyte statusA = message.GetScheduleSecondary().ReadSByte();
            sbyte statusB = message.GetSchedulePrimary().ReadRawSByte();
            sbyte avatarFlag = message.GetScheduleAlt().ReadSByte();
            sbyte activeFlag = message.GetScheduleSpare().ReadRawSByte();
            sbyte classType = message.GetScheduleReserve().ReadRawSByte();
            int experience = message.GetScheduleReserve().ReadInt32BigEndian();
            short extraValue = message.GetScheduleAlt().ReadInt16BigEndian();
            sbyte extraFlagA = message.GetSchedulePrimary().ReadRawSByte();
            sbyte extraFlagB = message.GetScheduleAlt().ReadRawSByte();
            sbyte baseCount = message.GetScheduleStaged().ReadRawSByte();
            ConfigEntry[] commands = null;
            // A negative count makes the array allocation throw, which the catch turns into a null
            // result.
            ConfigEntry[] baseEntries = new ConfigEntry[baseCount];
            for (int i = 0; i < baseCount; i++)
            {
                sbyte category = message.GetScheduleStaged().ReadRawSByte();
                short id = message.GetScheduleHandle().ReadInt16BigEndian();
                baseEntries[i] = new ConfigEntry(category, id);
                // Every base entry gets the same slot index, ItemDescriptor.HundredCode,
                // regardless of its category.
                baseEntries[i].SlotIndex = ItemDescriptor.HundredCode;
            }
            sbyte extraCount = message.GetScheduleReserve().ReadSByte();
            // Base entries fill the front of the combined array and extra entries follow, so index
            // i of the extras lands at i + baseCount; for example, 2 base and 3 extra entries give
            // slots 0–1 and 2–4.
            commands = new ConfigEntry[baseCount + extraCount];
            for (int i = 0; i < baseCount; i++)
            {
                commands[i] = new ConfigEntry(baseEntries[i].Category, baseEntries[i].Id, baseEntries[i].SlotIndex);
            }
            for (int i = 0; i < extraCount; i++)
            {
                sbyte category = message.GetScheduleAux().ReadSByte();
                short id = message.GetScheduleAlt().ReadInt16Value();
                commands[i + baseCount] = new ConfigEntry(category, id);
                // An extra entry takes its slot index from the item table quality for its
                // category, with 7 used when that quality is 0. A category outside the table
                // throws and ends parsing.
                if (GameItem.ItemTable[category].Quality != 0)
                {
                    commands[i + baseCount].SlotIndex = GameItem.ItemTable[category].Quality;
                }
                else
                {
                    commands[i + baseCount].SlotIndex = 7;
                }
            }
            sbyte skillFlag = message.GetKeySchedule().ReadSByte();
            sbyte skillCount = message.GetScheduleAlt().ReadSByte();
            short[] skillIds = new short[skillCount];
            for (int i = 0; i < skillCount; i++)
            {
                skillIds[i] = message.GetScheduleAux().ReadInt16Value();
            }
            // The animation is created only after every field has been read, so an early read
            // failure returns null rather than a half-built object.
            animation = new BattleMoveAnimation(7, characterId, headPart, characterName, avatarFlag);
            animation.ConfigureMp(mpBase, genderFlag, statusB, experience, classFlag, statusA, skillFlag, skillIds, extraValue, extraFlagA, extraFlagB);
            animation.ItemId2 = characterId;
            animation.ActiveFlag = activeFlag;
            // An active flag of 0 switches the animation to display mode 1; other values keep the
            // default mode.
            if (animation.ActiveFlag == 0)
            {
                animation.DisplayMode = 1;
            }
            animation.ClassType = classType;
            // baseCount is passed so the summary can tell the base entries at the front of the
            // array from the extra ones after them.
            animation.BuildSummary(commands, baseCount);
            return animation;
        }
        catch (System.Exception)
        {
            return animation;
        }
    }

    /// <summary>
    /// Handles a scene load reply: a status byte of 0 means failure, so the error text is read, the
    /// login screen is reset to its first frame and tab, and the text is shown. Any other status
    /// does nothing here.
    /// </summary>
    public void HandleLoadScene(CipherContext message)
    {
        try
        {
            if (message.GetActiveSchedule().ReadRawSByte() == 0)
            {
                string text = message.GetScheduleBase().ReadString();
                GameClient.LoginScreen.ActiveFrame = 0;
                GameClient.LoginScreen.SelectTabByMode();
                GameClient.ShowMessage(text);
            }
        }
        catch (System.Exception)
        {
        }
    }

    /// <summary>
    /// Applies a skill effect to a list of targets. The lookup type for every target comes from one
    /// shared target type byte, and all reads use the same accessor in a fixed order.
    /// </summary>
    public void HandleUpdateEntities(CipherContext message)
    {
        try
        {
            sbyte mode = message.GetScheduleAlt().ReadRawSByte();
            short effectId = message.GetScheduleAlt().ReadInt16Value();
            short sourceId = message.GetScheduleAlt().ReadInt16Value();
            sbyte sourceType = message.GetScheduleAlt().ReadRawSByte();
            short grade = message.GetScheduleAlt().ReadInt16Value();
            short hitEffect = message.GetScheduleAlt().ReadInt16Value();
            int lifeSpan = message.GetScheduleAlt().ReadInt32BigEndian();
            sbyte targetType = message.GetScheduleAlt().ReadRawSByte();
            sbyte targetCount = message.GetScheduleAlt().ReadRawSByte();
            SkillEffect effect;
            ObjectList targets;
            // In mode 1 the source actor plays a hit effect, unless it is the local player or
            // cannot be found.
            if (mode == 1)
            {
                Actor3 source = Actor3.Find(sourceId, sourceType);
                if (source != null && source != GameScreen.Player)
                {
                    source.SpawnHitEffect(1, hitEffect, 0);
                }
            }
            effect = new SkillEffect(effectId);
            effect.RefreshLifeSpan(lifeSpan);
            effect.SetGrade(grade);
            targets = new ObjectList();
            for (int i = 0; i < targetCount; i++)
            {
                // Each target id is read even if no actor matches it; unmatched targets are
                // skipped without reading any per-target data.
                Actor3 target = Actor3.Find(message.GetScheduleAlt().ReadInt16BigEndian(), targetType);
                if (target != null)
                {
                    targets.PushBack(target);
                    // Only the local player's entry carries a buff list in the message, so buff
                    // bytes are read only for that target. These buffs are added to the shared
                    // effect, not to the target.
                    if (target == GameScreen.Player)
                    {
                        sbyte buffCount = message.GetScheduleAlt().ReadRawSByte();
                        for (int j = 0; j < buffCount; j++)
                        {
                            ConfigEntry buff = new ConfigEntry(message.GetScheduleAlt().ReadRawSByte(), message.GetScheduleAlt().ReadInt16Value());
                            effect.AttributeBuffs.PushBack(buff);
                        }
                    }
                    // The effect sends its status to the target and is then attached to the
                    // target's track, in that order.
                    effect.SendStatus(target);
                    target.AttachToTrack(effect);
                }
            }
            // A trailing marker of 3 means anchor coordinates follow; with any other marker the
            // method returns, and the targets' effects are not refreshed.
            if (message.GetScheduleAlt().ReadRawSByte() != 3)
            {
                return;
            }
            short anchorX = message.GetScheduleAlt().ReadInt16Value();
            short anchorY = message.GetScheduleAlt().ReadInt16Value();
            short anchorZ = message.GetScheduleAlt().ReadInt16Value();
            effect.SetAnchorOn(anchorX, anchorY, anchorZ);
            // Refreshing happens only after the anchor is set, so each target's displayed effects
            // reflect the anchored position.
            for (int i = 0; i < targets.CountNullSafe(); i++)
            {
                ((Actor3)targets.LookupAt(i)).RefreshEffects();
            }
        }
        catch (System.Exception)
        {
        }
    }

    /// <summary>
    /// Updates an actor's HP, and for non-type-1 actors its MP, showing floating change labels.
    /// Dead or unknown actors are ignored and the rest of the message is not read.
    /// </summary>
    public void HandleEntityAction(CipherContext message)
    {
        try
        {
            short entityId = message.GetScheduleTail().ReadInt16BigEndian();
            sbyte entityType = message.GetSchedulePrimary().ReadSByte();
            Actor3 actor = Actor3.Find(entityId, entityType);
            if (actor == null || actor.IsDead)
            {
                return;
            }
            sbyte displayMode = message.GetScheduleStaged().ReadSByte();
            actor.MaxHp = message.GetSchedulePrimary().ReadInt32BigEndian();
            int hp = message.GetScheduleMirror().ReadInt32BigEndian();
            int hpChange = message.GetScheduleReserve().ReadInt32BigEndian();
            // HP is written to the actor only when the change is nonzero; a zero change leaves the
            // stored hit points as they were.
            if (hpChange != 0)
            {
                string hpText = hpChange.ToString() ?? "zoomLevel: ";
                if (hpChange > 1)
                {
                    hpText = "How many you want to put " + hpChange;
                }
                actor.HitPoints = hp;
                // Display mode 1 shows the numeric change as a label above the actor's head; any
                // other mode shows the text form instead.
                if (displayMode == 1)
                {
                    GameScreen.EnqueueLabelAt(hpChange, 1, actor.PositionX, actor.PositionY - actor.Height, -32);
                }
                else
                {
                    GameScreen.AddFloatingText(hpText, actor.PositionX - 109, actor.PositionY - actor.Height / 5 * 0 - scrollOffset, 2);
                }
            }
            // An actor in state 4 that still has positive HP after the update is reset out of that
            // state.
            if (actor.State == 4 && actor.HitPoints > 0)
            {
                actor.ResetState();
            }
            // The first slot whose message id matches the entity gets the new HP, max HP and
            // level, but only for entity type 0.
            for (int i = 0; i < Actor.ActiveObjects.CountEntriesOrOne(); i++)
            {
                ItemSlot slot = (ItemSlot)Actor.ActiveObjects.LookupAt(i);
                if (slot.MessageId == entityId && entityType == 0)
                {
                    slot.SetCoordinatesAlt2(hp, actor.MaxHp, actor.Level);
                    break;
                }
            }
            // Type 1 entities carry no MP block, so the three MP values are read only for other
            // types.
            if (entityType != 1)
            {
                actor.MaxMp = message.GetScheduleAlt().ReadInt32BigEndian();
                int mp = message.GetSchedulePrimary().ReadInt32BigEndian();
                int mpChange = message.GetKeySchedule().ReadInt32BigEndian();
                if (mpChange != 0)
                {
                    string mpText = mpChange.ToString() ?? "pwgem2500";
                    if (mpChange > 0)
                    {
                        mpText = "/x" + mpChange;
                    }
                    actor.Mp = mp;
                    GameScreen.EnqueueLabelDeferred(mpText, actor.PositionX - 94, actor.PositionY - actor.Height / 3 * 2 - scrollOffset, 2);
                }
            }
            // The label offset steps by 107 on each update and wraps back to 1 once it goes below
            // -21; starting from 1, it becomes -106, which is below -21, so it returns to 1.
            scrollOffset -= 107;
            if (scrollOffset < -21)
            {
                scrollOffset = 1;
            }
        }
        catch (System.Exception)
        {
        }
    }

    /// <summary>
    /// Reads a titled list of region names and stores the resulting start list dialog as the
    /// pending dialog. A negative count throws, and no dialog is set.
    /// </summary>
    public void HandleRegionList(CipherContext message)
    {
        try
        {
            short dialogId = message.GetScheduleTail().ReadInt16Value();
            string title = message.GetScheduleAlt().ReadString();
            string[] regions = new string[message.GetScheduleMirror().ReadSByte()];
            for (int i = 0; i < regions.Length; i++)
            {
                regions[i] = message.GetScheduleView().ReadString();
            }
            GameClient.PendingDialog = GameClient.CreateStartList(regions, title, dialogId);
        }
        catch (System.Exception)
        {
        }
    }

    /// <summary>
    /// Action 0 builds a string table dialog from a list of label entries; action 1 changes the
    /// kind of one entry already in the menu data. Other actions are ignored.
    /// </summary>
    public void HandleRecordUpdate(CipherContext message)
    {
        try
        {
            sbyte action = message.GetScheduleAux().ReadSByte();
            switch (action)
            {
                case 0:
                    {
                        string title = message.GetScheduleSecondary().ReadString();
                        sbyte count = message.GetScheduleAux().ReadRawSByte();
                        ObjectList entries = new ObjectList();
                        for (int i = 0; i < count; i++)
                        {
                            // The six constructor arguments are read from left to right in
                            // argument order, which fixes the layout of each entry in the message.
                            LabelEntry entry = new LabelEntry(message.GetSchedulePrimary().ReadString(), message.GetSchedulePrimary().ReadString(), message.GetScheduleReserve().ReadInt32BigEndian(), message.GetScheduleReserve().ReadInt32BigEndian(), message.GetScheduleStaged().ReadInt16Value(), message.GetScheduleHandle().ReadSByte());
                            entries.IncludeItem(entry);
                        }
                        GameClient.SetPendingDialog(GameClient.CreateStringTable(title, entries));
                        break;
                    }
                case 1:
                    {
                        sbyte index = message.GetScheduleSecondary().ReadSByte();
                        // The index is bounds-checked against the current menu data, so a bad
                        // index or missing menu data leaves the kind byte unread and changes
                        // nothing.
                        if (ListPanel.MenuData != null && index >= 0 && index < ListPanel.MenuData.CountFallback())
                        {
                            ((LabelEntry)ListPanel.MenuData.PickAt(index)).Kind = message.GetScheduleMirror().ReadSByte();
                        }
                        break;
                    }
            }
        }
        catch (System.Exception)
        {
        }
    }

    /// <summary>
    /// Rebuilds the character selection list from the message. The login fields are saved before
    /// parsing, and the old list is cleared before new entries are added.
    /// </summary>
    public void HandleBatchSpawn(CipherContext message)
    {
        try
        {
            GameClient.Session.SaveLogin(GameClient.LoginScreen.LeftMenuButton.GetText(), GameClient.LoginScreen.Bounds.GetText());
            CharacterSelectScreen.characters.ResetItems();
            sbyte count = message.GetScheduleAux().ReadRawSByte();
            for (int i = 0; i < count; i++)
            {
                short characterId = message.GetScheduleView().ReadInt16BigEndian();
                string name = message.GetActiveSchedule().ReadString();
                RemoteShip ship = new RemoteShip(characterId, 1, name, 0, 1);
                ship.Gender = message.GetKeySchedule().ReadSByte();
                ship.Level = message.GetActiveSchedule().ReadInt16BigEndian();
                ship.SetHead(message.GetScheduleSpare().ReadInt16BigEndian());
                ship.SetBody(message.GetScheduleView().ReadInt16BigEndian());
                short clanItemId = message.GetScheduleView().ReadInt16BigEndian();
                // A negative clan item id means the character has no clan, so no clan profile is
                // created.
                if (clanItemId >= 0)
                {
                    ship.Clan = new ClanProfile();
                    ship.Clan.ItemId = clanItemId;
                    ship.Clan.Stock = 97;
                }
                sbyte equipCount = message.GetScheduleView().ReadSByte();
                // Equipment slots default to -1; a slot gets an id only when its flag byte is 1,
                // so empty slots stay at -1.
                short[] equipment = new short[equipCount];
                for (int j = 0; j < equipment.Length; j++)
                {
                    equipment[j] = -1;
                }
                for (int j = 0; j < equipCount; j++)
                {
                    if (message.GetScheduleMirror().ReadSByte() == 1)
                    {
                        equipment[j] = message.GetScheduleTail().ReadInt16Value();
                    }
                }
                ship.SetEquipment(equipment);
                ship.TimerFlag = message.GetScheduleMirror().ReadSByte();
                // The timer end value is present in the message only when the timer flag is
                // nonzero.
                if (ship.TimerFlag != 0)
                {
                    ship.TimerEnd = message.GetKeySchedule().ReadInt32BigEndian();
                }
                CharacterSelectScreen.characters.AppendValue(ship);
            }
            // With no characters the client goes back to the login screen; otherwise the character
            // select screen starts moving.
            if (count == 0)
            {
                SceneManager.GetInstance().EnterCrouchFromState(GameClient.LoginScreen);
            }
            else
            {
                CharacterSelectScreen.GetPending().StartMoving();
            }
        }
        catch (System.Exception)
        {
        }
    }

    /// <summary>
    /// Copies costs from the given row of groupIdsFourth into the learned moves. The break limits
    /// this to the first three moves, indices 0 to 2.
    /// </summary>
    private void ApplyStatsFromTable(int groupIndex)
    {
        for (int i = 0; i < Actor.LearnedMoves.CountNullSafe(); i++)
        {
            ((SkillInfo)Actor.LearnedMoves.LookupAt(i)).Cost = groupIdsFourth[groupIndex][i];
            if (i == 2)
            {
                break;
            }
        }
    }

    /// <summary>
    /// Reads the whole rest of the message as raw bytes, parses potion entries from it, then saves
    /// the same bytes under an empty name.
    /// </summary>
    private void HandleByteArrayMessage(CipherContext message)
    {
        try
        {
            sbyte[] data = new sbyte[message.GetScheduleBase().RemainingLength()];
            message.GetSchedulePrimary().FillBuffer(ref data);
            QuestNode.ReadPotionEntries(new AssetReader(new BytePayload(data)), true);
            ClientSession.SaveClanLevelImage(data, "");
        }
        catch (System.Exception)
        {
        }
    }

    /// <summary>
    /// Finished objects are removed before parsing, even if the message later fails to parse.
    /// </summary>
    public void HandleItemList2(CipherContext message)
    {
        GameScreen.RemoveFinishedObjects();
        try
        {
            sbyte count = message.GetScheduleAlt().ReadRawSByte();
            // The sent flag ensures the empty request goes out at most once per message, even if
            // several creatures have faction 98.
            bool sent = false;
            for (int i = 0; i < count; i++)
            {
                short id = message.GetScheduleAlt().ReadInt16Value();
                string name = message.GetScheduleAlt().ReadString();
                string displayName = message.GetScheduleAlt().ReadString();
                string title = message.GetScheduleAlt().ReadString();
                short posX = message.GetScheduleAlt().ReadInt16Value();
                short posY = message.GetScheduleAlt().ReadInt16Value();
                sbyte faction = message.GetScheduleAlt().ReadRawSByte();
                sbyte grade = message.GetScheduleAlt().ReadRawSByte();
                sbyte styleA = message.GetScheduleAlt().ReadRawSByte();
                sbyte styleB = message.GetScheduleAlt().ReadRawSByte();
                sbyte appearanceMode = message.GetScheduleAlt().ReadRawSByte();
                Creature creature = new Creature(name, displayName, id, posX, posY, styleA, styleB, appearanceMode);
                creature.Faction = faction;
                creature.Title = title;
                creature.Grade = grade;
                // Appearance mode 0 uses two compact part bytes; any other mode reads head and
                // body ids, a fixed 52×26 size, and a flagged part list.
                if (appearanceMode == 0)
                {
                    sbyte partA = message.GetScheduleAlt().ReadRawSByte();
                    sbyte partB = message.GetScheduleAlt().ReadRawSByte();
                    creature.SetAppearance(partA, partB);
                }
                else
                {
                    creature.SetHeadPart(message.GetScheduleAlt().ReadInt16Value());
                    creature.SetBodyPart(message.GetScheduleAlt().ReadInt16Value());
                    creature.Height = 52;
                    creature.Width = 26;
                    // On map type 4 the width is widened from 26 to 100.
                    if (TileMap.MapType == 4)
                    {
                        creature.Width = 100;
                    }
                    sbyte partCount = message.GetScheduleAlt().ReadRawSByte();
                    short[] parts = new short[partCount];
                    // Parts default to -1, and a part id is read only when its flag byte is 1, as
                    // in the equipment list of the character select handler.
                    for (int j = 0; j < parts.Length; j++)
                    {
                        parts[j] = -1;
                    }
                    for (int j = 0; j < partCount; j++)
                    {
                        if (message.GetScheduleAlt().ReadRawSByte() == 1)
                        {
                            parts[j] = message.GetScheduleAlt().ReadInt16Value();
                        }
                    }
                    creature.SetParts(parts);
                    // For these three ids, an entry keyed by the creature's resource id is fetched
                    // or created in the static data tables.
                    if (id == -170 || id == -879 || id == -880)
                    {
                        StaticDataTables.GetOrCreateEntry12(creature.ResourceId);
                    }
                }
                creature.IsRemoved = false;
                creature.IsReady = true;
                // The creature is registered before it is initialized, so initialization runs on
                // an actor that is already in the screen's list.
                GameScreen.RegisterActor(creature);
                creature.Initialize();
                if (faction == 98 && !sent)
                {
                    GameActionSender.GetInstance().SendEmptyK();
                    sent = true;
                }
            }
        }
        catch (System.Exception)
        {
        }
    }

    /// <summary>
    /// Reads a length-prefixed block, loads the item table from it, and saves the same bytes as
    /// "dataAttri". A negative length throws and is swallowed, leaving the table unchanged.
    /// </summary>
    private void HandleDataAttributes(CipherContext message)
    {
        try
        {
            sbyte[] data = new sbyte[message.GetScheduleAlt().ReadInt32BigEndian()];
            message.GetScheduleAlt().FillBuffer(ref data);
            GameItem.LoadItemTable(new AssetReader(new BytePayload(data)), true);
            ClientSession.SaveMainFile(data, "dataAttri");
        }
        catch (System.Exception)
        {
        }
    }

    public void HandleSetItemSlot(CipherContext message)
    {
        try
        {
            // Only messages whose first byte is 1 are processed; any other value returns without
            // reading the rest.
            if (message.GetScheduleAlt().ReadRawSByte() != 1)
            {
                return;
            }
            short entityId = message.GetScheduleAlt().ReadInt16Value();
            sbyte entityType = message.GetScheduleAlt().ReadRawSByte();
            int value = message.GetScheduleAlt().ReadInt32BigEndian();
            Actor3 actor = Actor3.Find(entityId, entityType);
            if (actor != null)
            {
                // The first status update that targets the player moves Actor.Attempts from 0 to
                // 1; later updates leave it unchanged.
                if (actor == GameScreen.Player && Actor.Attempts == 0)
                {
                    Actor.Attempts = 1;
                }
                actor.StatusValue = value;
                // The status value is stamped with the last server time, so its age can be
                // measured from when it arrived.
                actor.StatusTime = GameClient.LastServerTime;
            }
        }
        catch (System.Exception)
        {
        }
    }

    public void HandleSetItemStats(CipherContext message)
    {
        try
        {
            // Only actors of type 1 are looked up; if none matches, the three stat fields are not
            // read.
            Actor3 actor = Actor3.Find(message.GetScheduleTail().ReadInt16BigEndian(), 1);
            if (actor != null)
            {
                actor.StatType = message.GetScheduleSecondary().ReadSByte();
                actor.StatLevel = message.GetScheduleTail().ReadInt16BigEndian();
                actor.StatAmount = message.GetSchedulePrimary().ReadInt16Value();
            }
        }
        catch (System.Exception)
        {
        }
    }

    /// <summary>
    /// Builds a text animation and dispatches it. Kind 0 takes its theme from ToElementType and
    /// kind 1 from ToTile; other kinds pass a null theme.
    /// </summary>
    public void HandleAddEffect(CipherContext message)
    {
        try
        {
            sbyte kind = message.GetScheduleAlt().ReadRawSByte();
            string text = GameLauncher.PassThrough(message.GetScheduleAlt().ReadString());
            sbyte themeId = message.GetScheduleAlt().ReadRawSByte();
            TextAnimator animator = new TextAnimator(text, kind);
            TextTheme theme = null;
            if (kind == 0)
            {
                theme = FrameRenderer.ToElementType(themeId);
            }
            if (kind == 1)
            {
                theme = FrameRenderer.ToTile(themeId);
            }
            animator.ResolveKindL(theme);
            // The trailing level is optional: if reading it fails, the inner catch keeps the
            // default level and the animation is still dispatched.
            try
            {
                short level = message.GetScheduleAlt().ReadInt16Value();
                animator.Level = level;
            }
            catch (System.Exception)
            {
            }
            GameScreen3.HandleMessage(animator);
        }
        catch (System.Exception)
        {
        }
    }

    /// <summary>
    /// Rebuilds six display labels from row 1 of SkillLevelTable, using the format mode passed with
    /// each value, except label 2, which is computed directly.
    /// </summary>
    public void RefreshDisplayValues()
    {
        Actor.SlotLabels[0] = GameItem.FormatValue(Actor.SkillLevelTable[1][0], 0);
        Actor.SlotLabels[1] = GameItem.FormatValue(Actor.SkillLevelTable[1][1], 1);
        // Label 2 is the base value raised by a per-thousand bonus with integer division; for
        // example, base 200 with bonus 150 gives 200 + 30000/1000 = 230.
        Actor.SlotLabels[2] = (Actor.SkillLevelTable[1][2] + Actor.SkillLevelTable[1][2] * Actor.SkillLevelTable[1][3] / 1000).ToString();
        Actor.SlotLabels[3] = GameItem.FormatValue(Actor.SkillLevelTable[1][4], 1);
        Actor.SlotLabels[4] = GameItem.FormatValue(Actor.SkillLevelTable[1][5], 1);
        Actor.SlotLabels[5] = GameItem.FormatValue(Actor.SkillLevelTable[1][6], 1);
    }
}
