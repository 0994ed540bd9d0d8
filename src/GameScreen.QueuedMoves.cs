/*
 * Builds and reuses the screen's runtime lists. It fills ParticleList with particles, flags
 * matching Coins entries, resets the screen on idle, marks non-player actors as removed, and
 * decodes queued server move commands into actor paths. ReadCommandsReverse takes commands from
 * CommandQueue, and each command it reaches is deleted. OnEnter replaces the hoverHandler panel
 * that the menu cases also use.
 */
using System;

public partial class GameScreen : GameState {
    public static void InitializeSimulation() {
        // One particle per 10 scaled pixels of height, so 640 gives 64. Zero or negative heights
        // give none.
        int particleCount = InputRouter.ScaledHeight / 10;
        BattleMode = 1;
        // The list is emptied first, so repeated calls replace the particles instead of adding
        // more.
        ParticleList.DropAll();
        for (int i = 0; i < particleCount; i++) {
            SpriteObject particle = new SpriteObject();
            RandomizeParticle2(particle);
            ParticleList.PushBack(particle);
        }
    }

    public static void MarkTriggersFired(short itemId, sbyte category) {
        for (int i = 0; i < Coins.CountNullSafe(); i++) {
            ItemRecord item = (ItemRecord)Coins.LookupAt(i);
            // Both the id and the category must match. Every matching entry is flagged, not just
            // the first.
            if (itemId == item.ItemId && item.Category == category) {
                item.IsEquipped = true;
            }
        }
    }

    public override void StartIdle() {
        GameClient.MainGameScreen.LeftOrnament = null;
        GameClient.MainGameScreen.RightOrnament = null;
        GameClient.MainGameScreen.BottomOrnament = null;
        GameScreen3.PopupTimer = 0;
        base.StartIdle();
        GameClient.ActivePopup = null;
        ApplyStage(MapState);
        BulletList.DropAll();
        // A PhaseLevel of 3 runs both notifications, 1 runs only the first and 2 runs only the
        // second.
        if (GameClient.Map.IsMapListed()) {
            if (Actor.PhaseLevel == 1 || Actor.PhaseLevel == 3) {
                Actor.NotifyMatchingItems(7);
            }
            if (Actor.PhaseLevel == 2 || Actor.PhaseLevel == 3) {
                Actor.NotifyMarkedItems();
            }
        }
        ArrowButton = null;
        CountBroadcasts();
        ListMenu.Changed = false;
        CheckAchievement();
    }

    public static void ClearEnemies() {
        for (int i = 0; i < ActorList.TotalCount(); i++) {
            Actor3 actor = (Actor3)ActorList.FetchAt(i);
            if (actor != Player) {
                // A non-player actor survives only if its State is -29 and its OwnerId is the
                // player's.
                if (actor.State != -29 || actor.OwnerId != Player.Identifier) {
                    actor.IsRemoved = true;
                }
            }
        }
        Boats.ResetAll();
        GameClient.MainGameScreen.ResetPlayerStats();
    }

    public void ReadCommandsReverse() {
        try {
            for (int i = 0; i < CommandQueue.CountNullSafe(); i++) {
                CipherContext command = (CipherContext)CommandQueue.LookupAt(i);
                try {
                    // When auto mode is off, the loop stops before the deletion below, so this
                    // command and all later ones stay queued.
                    if (!AutoPlayBot.IsAutoModeActive) {
                        break;
                    }
                    // Fields are read in order: actor id and type, server X and Y, move id, step
                    // count, then the steps.
                    short actorId = command.GetScheduleAlt().ReadInt16BigEndian();
                    sbyte actorType = command.GetScheduleAlt().ReadSByte();
                    Actor3 actor = Actor3.Find(actorId, actorType);
                    // The actor is dropped if it is unknown. In low-graphics mode a non-player
                    // actor 240 or more units away is also dropped. The decrement offsets the loop
                    // increment so the same index is read again.
                    if (actor == null || GameClient.IsLowGraphics && Player != actor && Actor3.Distance(Player.PositionX, Player.PositionY, actor.PositionX, actor.PositionY) >= 240) {
                        CommandQueue.DeleteSlot(i);
                        i--;
                        continue;
                    }
                    // FadeTimer is set only when SyncTimer has run out, before SyncTimer is
                    // refilled.
                    if (actor.SyncTimer <= 0) {
                        actor.FadeTimer = 20;
                    }
                    actor.SyncTimer = FullCharge;
                    actor.ServerX = command.GetScheduleAlt().ReadInt32BigEndian();
                    actor.ServerY = command.GetScheduleAlt().ReadInt32BigEndian();
                    short moveId = command.GetScheduleAlt().ReadInt16BigEndian();
                    sbyte stepCount = command.GetScheduleAlt().ReadSByte();
                    if (stepCount <= 0) {
                        CommandQueue.DeleteSlot(i);
                        i--;
                        continue;
                    }
                    ObjectList path = new ObjectList();
                    SpawnInfo spawn;
                    for (int j = 0; j < stepCount; j++) {
                        short pointId = command.GetScheduleAlt().ReadInt16BigEndian();
                        sbyte pointType = command.GetScheduleAlt().ReadSByte();
                        Point3D point = new Point3D(pointId, pointType);
                        int x = command.GetScheduleAlt().ReadInt32BigEndian();
                        int z = 0;
                        // The z coordinate is present in the stream only when Flags is 0.
                        // Otherwise z stays 0.
                        if (command.Flags == 0) {
                            z = command.GetScheduleAlt().ReadInt32BigEndian();
                        }
                        int y = command.GetScheduleAlt().ReadInt32BigEndian();
                        sbyte sampleCount = command.GetScheduleAlt().ReadSByte();
                        point.Samples = new int[sampleCount];
                        point.Weights = new int[sampleCount];
                        point.Offsets = new int[sampleCount];
                        // Each sample is three big-endian shorts, read in the order sample,
                        // weight, offset.
                        for (int k = 0; k < sampleCount; k++) {
                            point.Samples[k] = command.GetScheduleAlt().ReadInt16BigEndian();
                            point.Weights[k] = command.GetScheduleAlt().ReadInt16BigEndian();
                            point.Offsets[k] = command.GetScheduleAlt().ReadInt16BigEndian();
                        }
                        point.CopyPosition(x, y, z);
                        path.PushBack(point);
                    }
                    spawn = new SpawnInfo(-1, moveId);
                    actor.ApplyMove(spawn, path);
                } catch (Exception) {
                }
                CommandQueue.DeleteSlot(i);
                i--;
            }
        } catch (Exception) {
        }
    }

    public void OnEnter() {
        // In region 1, only the message is shown and no dialog opens.
        if (GameClient.ServerRegion == 1) {
            GameClient.ShowMessage(Strings.RegionUnavailable);
            return;
        }
        hoverHandler = GameClient.CreateListItemAlt(Strings.SelectMessage, Slot30, false, Strings.SelectTitle);
        GameClient.SetOverlayDialog(hoverHandler);
    }
}
