/*
 * Models a map item or dropped item that can be drawn, sent flying in a straight line, and picked
 * up. SteerToView, SteerToEdge and ComputeSlideStep use the same step math: take the delta to a
 * target, divide Distance by Speed to get a step count, then split the delta into per-step
 * velocities. The two Steer methods write the velocity to the item, reset the flight counters and
 * turn on homing. OnLaunch either sends a pickup request straight away or shows a confirmation
 * dialog first.
 */
using UnityEngine;
public class Actor2 : Actor3
{
    /// <summary>
    /// Set by OnLaunch to the item whose pickup request was just sent, when that item has a
    /// non-empty OwnerName.
    /// </summary>
    public static Actor2 ActiveInstance;
    private long spawnTime;
    private int stepCounter;
    private int flightFrames;
    private int stepLimit;
    private int pickupTimer;
    public sbyte FacingSide;
    public sbyte Tier;
    public int Lives;
    private bool isHoming;
    private bool useScreenDraw;
    public static SeriesAverager PrimaryTarget;
    public static SeriesAverager NoTarget;
    public TileSheet Trail;
    public bool IsAligned;
    /// <summary>
    /// Values 0 to 3 for FacingSide.
    /// </summary>
    public const sbyte FacingNorth = 0;
    public const sbyte FacingEast = 1;
    public const sbyte FacingSouth = 2;
    public const sbyte FacingWest = 3;
    public short ImageId;
    /// <summary>An item or option on the map: id, type, name, position, image and tier.</summary>
    public Actor2(short id, int itemType, string name, int x, int y, int imageId, int tier)
    {
        Identifier = id;
        ItemType = (sbyte)itemType;
        Name = name;
        PositionX = x;
        PositionY = y;
        // The target starts at the spawn point, so a plain map item has no distance to travel
        // until the other constructor or a Steer method changes it.
        TargetOffsetX = x;
        TargetOffsetY = y;
        ImageId = (short)imageId;
        Tier = (sbyte)tier;
    }
    /// <summary>A dropped item that starts at (x, y) and flies to (targetX, targetY).</summary>
    public Actor2(short id, int itemType, string name, int x, int y, int imageId, int tier, int targetX, int targetY)
        : this(id, itemType, name, x, y, imageId, tier)
    {
        TargetOffsetX = targetX;
        TargetOffsetY = targetY;
    }
    public void DrawPrimaryPath(
            CustomGuiRenderer canvas,
            int PositionX,
            int PositionY)
    {
        SeriesAverager target =
            null;
        // Nothing is drawn when there is no target or the target has no Series.
        target = FindRangedTarget();
        if (target == null ||
                target.Series == null)
        {
            return;
        }
        // SetupTrail is called on every draw until IsAligned becomes true.
        if (!IsAligned)
        {
            SetupTrail(target);
        }
        if (Trail != null)
        {
            // The frame advances once every 3 ticks and wraps over the sheet's columns. For
            // example, FrameCounter 10 with 4 columns gives 10 / 3 = 3, and 3 % 4 = 3.
            int frame = GameClient.FrameCounter /
                3 % Trail.Columns;
            Trail.DrawTop(frame <=
                    (Trail.Columns - 1) ?
                    frame : 0,
                    PositionX, PositionY, 0,
                    3, canvas);
            return;
        }
        // The height is measured from the picture on first use and then cached, because it is only
        // computed while it is still 0.
        if (Height == 0)
        {
            Height = LoadedImage.MeasureHeightInCells2(
                    target.Series.Picture);
        }
        canvas.DrawSpriteScaled(
                target.Series,
                PositionX, PositionY, 3);
    }
    /// <summary>
    /// Shows a dialog with the name, the pickup prompt and ConfirmText, then marks the item
    /// finished so OnLaunch ignores it from then on.
    /// </summary>
    public void QueueStrikeLeft()
    {
        OptionDialog dialog =
            new OptionDialog();
        dialog.SetContent(1, Name, Strings.PickUpPrompt,
                ConfirmText, -1);
        GameClient.SetOverlayDialog(dialog);
        IsFinished = true;
    }
    public void SteerToView()
    {
        // Aims at the view's position, raised by half the view's height.
        TargetOffsetX = AimView.PositionX;
        TargetOffsetY = AimView.PositionY
                    - (AimView.Height / 2);
        int deltaX = TargetOffsetX - PositionX;
        int deltaY = TargetOffsetY - PositionY;
        // A zero delta on either axis is bumped to 1, so no axis ends up with zero movement.
        if (deltaY == 0)
        {
            deltaY = 1;
        }
        if (deltaX == 0)
        {
            deltaX = 1;
        }
        // Worked example: delta (30, 40), with Distance returning 50 and Speed 10, gives 5 steps
        // and a velocity of (6, 8).
        int steps = Actor3.Distance(
                deltaX, deltaY);
        steps = steps / Speed;
        // When the distance is shorter than Speed, the item covers the whole delta in a single
        // step.
        if (steps == 0)
        {
            steps = 1;
        }
        VelocityX = deltaX / steps;
        VelocityY = deltaY / steps;
        if (TrigLookup.AbsoluteValueC(VelocityX) >
                TrigLookup.AbsoluteValueC(deltaX))
        {
            VelocityX = deltaX;
        }
        if (TrigLookup.AbsoluteValueC(VelocityY) >
                TrigLookup.AbsoluteValueC(deltaY))
        {
            VelocityY = deltaY;
        }
        // Resets the flight counters and allows one step more than the computed count.
        stepCounter = 0;
        stepLimit = steps
                        + 1;
        flightFrames = 0;
        isHoming = true;
    }
    public void SteerToEdge()
    {
        // Direction 0 targets a point 40 pixels inside the viewport's right edge; any other
        // direction targets 100 pixels beyond it. Y is fixed at 60.
        if (PlayerState.Direction == 0)
        {
            TargetOffsetX = InputRouter.ViewportWidth - 40;
        }
        else
        {
            TargetOffsetX = InputRouter.ViewportWidth + 100;
        }
        TargetOffsetY = 60;
        // Converts the world X to screen X by subtracting the scroll origin, so it matches the
        // screen-space target; useScreenDraw is set to match below.
        PositionX -= GameState.ScrollOrigin.OffsetX;
        int deltaX = TargetOffsetX - PositionX;
        int deltaY = TargetOffsetY - PositionY;
        if (deltaY == 0)
        {
            deltaY = 1;
        }
        if (deltaX == 0)
        {
            deltaX = 1;
        }
        int steps = Actor3.Distance(
                deltaX, deltaY);
        steps = steps / Speed;
        if (steps == 0)
        {
            steps = 1;
        }
        VelocityX = deltaX / steps;
        VelocityY = deltaY / steps;
        if (TrigLookup.AbsoluteValueC(VelocityX) >
                TrigLookup.AbsoluteValueC(deltaX))
        {
            VelocityX = deltaX;
        }
        if (TrigLookup.AbsoluteValueC(VelocityY) >
                TrigLookup.AbsoluteValueC(deltaY))
        {
            VelocityY = deltaY;
        }
        stepCounter = 0;
        stepLimit = steps
                        + 1;
        flightFrames = 0;
        isHoming = true;
        useScreenDraw = true;
    }
    /// <summary>
    /// Runs the same step math for any delta. With an agent, it fills the agent's position, step,
    /// target and stage and returns that agent. With null, it writes flightFrames and the velocity
    /// on this item and returns null.
    /// </summary>
    public SteeringAgent ComputeSlideStep(int deltaX,
            int deltaY,
            SteeringAgent agent)
    {
        if (deltaY == 0)
        {
            deltaY = 1;
        }
        if (deltaX == 0)
        {
            deltaX = 1;
        }
        int stepX = 0, stepY = 0;
        int steps = Actor3.Distance(
                deltaX, deltaY);
        steps = steps / Speed;
        if (steps == 0)
        {
            steps = 1;
        }
        stepX = deltaX / steps;
        stepY = deltaY / steps;
        if (TrigLookup.AbsoluteValueC(stepX) >
                TrigLookup.AbsoluteValueC(deltaX))
        {
            stepX = deltaX;
        }
        if (TrigLookup.AbsoluteValueC(stepY) >
                TrigLookup.AbsoluteValueC(deltaY))
        {
            stepY = deltaY;
        }
        if (agent != null)
        {
            agent.PosX = PositionX;
            agent.PosY = PositionY;
            agent.VelocityX = stepX;
            agent.VelocityY = stepY;
            agent.TargetX = TargetOffsetX;
            agent.TargetY = TargetOffsetY;
            agent.Stage = steps;
        }
        else
        {
            flightFrames = steps;
            VelocityX = stepX;
            VelocityY = stepY;
        }
        return agent;
    }
    /// <summary>
    /// Does nothing once the item is finished. An owned item is sent at once and skips any
    /// confirmation. Otherwise a non-null ConfirmText opens the dialog instead of sending a
    /// request.
    /// </summary>
    public override void OnLaunch(int remainingTime)
    {
        if (!IsFinished)
        {
            if (OwnerName != "")
            {
                ActiveInstance = this;
                GameActionSender.GetInstance().SendShortSbyteB(
                        Identifier,
                        ItemType);
                IsPickingUp = true;
                return;
            }
            if (ConfirmText != null)
            {

                QueueStrikeLeft();
                return;
            }
            GameActionSender.GetInstance().SendShortSbyteB(
                    Identifier,
                    ItemType);
            IsPickingUp = true;
        }
    }
    public void OHPLPGDFBLJPlaceholder_Unused_Never() { }
}
