/*
 * Applies server item records to actors and provides several in-game helpers. ApplyUnitCommand
 * looks up an actor by id and category. If none exists, it creates a Monster or RemoteShip,
 * registers it, sends a short message carrying the id and stamps the last server time. Otherwise
 * it moves the existing actor or gives it a sync target. The other methods are independent
 * helpers: range and interaction checks, queueing BossAttack events onto EventBundle, opening menu
 * and sync dialogs, and filling ParticleList with tiles sized from the scaled screen height.
 */
using UnityEngine;

public partial class GameScreen : GameState
{
    private void ApplyUnitCommand(ItemRecord record)
    {
        // Amount and Quantity carry the record's x and y, used both as the spawn position and in
        // the distance test below.
        Actor3 actor = Actor3.Find(record.ItemId, record.Category);
        if (actor == null)
        {
            if (record.Category == 1)
            {
                Monster monster = new Monster(record.ItemId, record.Amount, record.Quantity);
                RegisterActor(monster);
                GameActionSender.GetInstance().SendShortE(record.ItemId);
                // The update time is stamped after registration and the send, from the client's
                // last server time.
                monster.LastUpdateTime = GameClient.LastServerTime;
                return;
            }
            if (record.Category == 0 || record.Category == 1)
            {
                RemoteShip ship = new RemoteShip(record.ItemId, record.Category, "/interface/lucky8.png", record.Amount, record.Quantity);
                // The ship's starting NextState is 0 or 1, depending on a random draw.
                if (TrigLookup.RandomWithSign(2) != 0)
                {
                    ship.NextState = 0;
                }
                else
                {
                    ship.NextState = 1;
                }
                RegisterActor(ship);
                GameActionSender.GetInstance().SendShortI(record.ItemId);
                ship.LastUpdateTime = GameClient.LastServerTime;
                return;
            }
        }
        else
        {
            // Updates closer than the actor's Tolerance to its current clip position are dropped.
            if (Actor3.Distance(actor.ClipLeft, actor.ClipTop, record.Amount, record.Quantity) < actor.Tolerance)
            {
                return;
            }
            // The local player is snapped straight to the reported position and flagged with
            // HasSyncData, rather than getting SyncX/SyncY targets.
            if (actor == Player)
            {
                actor.ClipLeft = record.Amount;
                actor.ClipTop = record.Quantity;
                actor.HasSyncData = true;
                return;
            }
            // Kinds 5 and 2, and actors with a Shadow, keep their position; other actors get a
            // sync target.
            if (actor.Kind != 5 && actor.Kind != 2 && actor.Shadow == null)
            {
                if (actor.Direction < 1)
                {
                    // A Direction below 1 is replaced by FrameCounter modulo 26; for example,
                    // frame 60 gives 8.
                    actor.Direction = (sbyte)(GameClient.FrameCounter % 26 + 0);
                }
                actor.SyncX = record.Amount;
                actor.SyncY = record.Quantity;
            }
        }
    }

    private void ReportLocalState()
    {
        GameClient.MessageBox.OpenPanel(BuildMainMenu());
    }

    /// <summary>
    /// Returns true only in low-graphics mode, for a non-null target other than the active boss
    /// that lies at least 120 units from the player.
    /// </summary>
    public bool IsTargetInRange(Actor3 target)
    {
        if (!GameClient.IsLowGraphics)
        {
            return false;
        }
        if (target == null)
        {
            return false;
        }
        if (ActiveBoss != null && target == ActiveBoss)
        {
            return false;
        }
        if (Actor3.Distance(target.PositionX, target.PositionY, Player.PositionX, Player.PositionY) < 120)
        {
            return false;
        }
        return true;
    }

    public bool IsInteractable(Actor3 target)
    {
        if (target == null)
        {
            return false;
        }
        if (Actor3.IsOnScreen(target))
        {
            return true;
        }
        if (target.CanMove)
        {
            return true;
        }
        return false;
    }

    public static void QueueMoveEvent(short picture, int type, int x, int y, int lives, int maxFrame, sbyte speed, Actor3 boundActor)
    {
        // Attacks bound to the player are always queued; others are queued only while CanSpawnMore
        // allows.
        if (boundActor == Player || CanSpawnMore())
        {
            BossAttack attack = new BossAttack(picture, (sbyte)type, x, y, lives, maxFrame, speed, boundActor);
            EventBundle.PushBack(attack);
        }
    }

    public void SendSyncRequest()
    {
        ObjectList items = new ObjectList();
        items.AddTrailing(new Unit(Strings.SyncLabel, 4, 0, this));
        items.AddTrailing(Menu);
        GameClient.ShowDialog(Strings.SyncCommand, items, true);
    }

    public static void SpawnInitialTiles()
    {
        // One tile per 63 units of scaled height, using integer division; for example, a height of
        // 640 gives 10 tiles.
        int count = InputRouter.ScaledHeight / 63;
        BattleMode = 1;
        // Clearing first means repeated calls replace the tiles rather than adding to them.
        ParticleList.ClearItems();
        for (int i = 0; i < count; i++)
        {
            SpriteObject tile = new SpriteObject();
            InitializeLabel(tile);
            ParticleList.SuffixItem(tile);
        }
    }

    public static SpriteObject RandomizeTile(SpriteObject tile)
    {
        int activeArea = 5;
        tile.VelocityX = -TrigLookup.RandomWithSign(-93, -52);
        tile.FrameWidth = TrigLookup.RandomWithSign(-35, -90);
        tile.FrameHeight = TrigLookup.RandomWithSign(6, 3) / 8;
        // SheetIndex defaults to -175 and switches to 161 when the draw over 7 equals 2.
        tile.SheetIndex = -175;
        if (TrigLookup.RandomWithSign(7) == 2)
        {
            tile.SheetIndex = 161;
        }
        // Tiles whose Y lies between 2/5 of the height (less SlotHeight and 127) and 7/5 of the
        // height (plus SlotHeight, less 14) get a size drawn over 3; all others get one drawn over
        // 15.
        if (tile.Y >= InputRouter.ScaledHeight / activeArea * 2 - SlotHeight - 127 &&
            tile.Y <= InputRouter.ScaledHeight / 5 * 7 + SlotHeight + -14)
        {
            tile.Size = TrigLookup.RandomWithSign(3);
        }
        else
        {
            tile.Size = TrigLookup.RandomWithSign(15);
        }
        return tile;
    }
}
