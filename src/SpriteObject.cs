/// <summary>
/// SpriteObject keeps the position, animation and lifetime counters of one sprite and draws it from
/// the shared static SpriteSheets table, chosen by SheetIndex. The tick methods add to Age, advance
/// Phase and wrap it once Phase divided by a per-method step reaches FrameCount, and hide the
/// sprite at MaxAge. The move methods add the velocity to the position, and the follow methods copy
/// Target's position while it is alive and not in a given state. Each draw method skips hidden
/// sprites, picks frame Phase / step plus a 0 or 1 offset that can change once IsBoosted is set and
/// Age reaches BoostAge, and passes Size and a mode number to one TileSheet call. SpriteSheets must
/// be assigned, and SheetIndex must be valid, before any draw call.
/// </summary>
public class SpriteObject
{
    public int X;
    public int Y;
    public int ZOrder;
    public int Padding;

    public int FrameWidth;
    public int FrameHeight;
    public int SheetIndex;
    public int Frame;

    public int VelocityX;
    public int VelocityY;
    public int Scale;
    public int Rotation;
    public int Alpha;
    public int Tint;
    public int Speed;
    public int Size;

    public int Age;
    public int MaxAge;
    public int Phase;
    public int FrameCount;
    public int BoostAge;
    public int Delay;
    public int Loops;
    public ObjectList Children;
    public string Label;
    public bool IsHidden;
    public bool IsBoosted;
    /// <summary>
    /// This table is shared by every instance; each draw method indexes it with SheetIndex.
    /// </summary>
    public static TileSheet[] SpriteSheets;
    public TileSheet Sprite;
    /// <summary>
    /// The follow methods read this reference. While it is null the position is never overwritten.
    /// </summary>
    public Actor3 Target;
    /// <summary>
    /// The position is copied on each call only while Target is alive and its State is not 7.
    /// Otherwise the sprite keeps the last copied position. The other follow methods differ only in
    /// the excluded State value.
    /// </summary>
    public void FollowTargetNotState7()
    {
        if (this.Target != null && this.Target.State != 7 && !this.Target.IsDead)
        {
            this.X = this.Target.PositionX;
            this.Y = this.Target.PositionY;
        }
    }
    public void FollowTargetNotState8()
    {
        if (this.Target != null && this.Target.State != 8 && !this.Target.IsDead)
        {
            this.X = this.Target.PositionX;
            this.Y = this.Target.PositionY;
        }
    }
    /// <summary>
    /// The frame is Phase / 2, plus 1 once boosted and Age has reached BoostAge. For example, with
    /// Phase 9 and the boost active, frame 5 is drawn on top.
    /// </summary>
    public void DrawFrontLayer(CustomGuiRenderer mm)
    {
        if (!this.IsHidden)
        {
            int can_special = 0;
            if (this.IsBoosted == true && this.Age >= this.BoostAge)
            {
                can_special = 1;
            }
            SpriteObject.SpriteSheets[this.SheetIndex].DrawTop(this.Phase / 2 + can_special, this.X, this.Y, this.Size, 3, mm);
        }
    }
    public void DrawBackLayer(CustomGuiRenderer mm)
    {
        if (!this.IsHidden)
        {
            int can_special = 0;
            if (this.IsBoosted == true && this.Age >= this.BoostAge)
            {
                can_special = 0;
            }
            SpriteObject.SpriteSheets[this.SheetIndex].DrawFrameMirrored(this.Phase  / 1 + can_special, this.X, this.Y, this.Size, 2, mm);
        }
    }
    /// <summary>
    /// Age always grows. Phase advances only when FrameCount is positive and resets when Phase / 8
    /// reaches FrameCount, so each frame lasts 8 ticks. With FrameCount 3, Phase runs from 0 to 23
    /// and wraps at 24. Nothing here clears IsHidden once it is set.
    /// </summary>
    public void TickAnimation()
    {
        this.Age += 1;
        if (this.FrameCount > 0)
        {
            this.Phase += 1;
            if ((this.Phase / 8) >= this.FrameCount)
            {
                this.Phase = 0;
            }
        }
        if (this.Age >= this.MaxAge)
        {
            this.IsHidden = true;
        }
    }
    public void FollowTargetNotState4()
    {
        if (this.Target != null && this.Target.State != 4 && !this.Target.IsDead)
        {
            this.X = this.Target.PositionX;
            this.Y = this.Target.PositionY;
        }
    }
    public void FollowTargetNotState2()
    {
        if (this.Target != null && this.Target.State != 2 && !this.Target.IsDead)
        {
            this.X = this.Target.PositionX;
            this.Y = this.Target.PositionY;
        }
    }
    public void FollowTargetNotState3()
    {
        if (this.Target != null && this.Target.State != 3 && !this.Target.IsDead)
        {
            this.X = this.Target.PositionX;
            this.Y = this.Target.PositionY;
        }
    }
    public void FollowTargetNotState7Lagged()
    {
        if (this.Target != null && this.Target.State != 7 && !this.Target.IsDead)
        {
            this.X = this.Target.PositionX;
            this.Y = this.Target.PositionY;
        }
    }
    public void FollowTargetNotState2Lagged()
    {
        if (this.Target != null && this.Target.State != 2 && !this.Target.IsDead)
        {
            this.X = this.Target.PositionX;
            this.Y = this.Target.PositionY;
        }
    }
    /// <summary>
    /// Phase advances only when FrameCount is above 1, so a single-frame sprite keeps its Phase
    /// unchanged. With FrameCount 4, each frame lasts 2 ticks and Phase wraps at 8.
    /// </summary>
    public void TickFadeOut()
    {
        this.Age = this.Age + 1;
        if (this.FrameCount > 1)
        {
            this.Phase++;
            if ((this.Phase / 2) >= this.FrameCount)
            {
                this.Phase = 0;
            }
        }
        if (this.Age >= this.MaxAge)
        {
            this.IsHidden = true;
        }
    }
    public void DrawGlow(CustomGuiRenderer mm)
    {
        if (!this.IsHidden)
        {
            // The frame is Phase / 6 + 1 in every case, drawn through DrawFrameAlt with mode 3.
            int can_special = 1;
            if (this.IsBoosted == true && this.Age >= this.BoostAge)
            {
                can_special = 1;
            }
            SpriteObject.SpriteSheets[this.SheetIndex].DrawFrameAlt(this.Phase / 6 + can_special, this.X, this.Y, this.Size, 3, mm);
            
        }
    }
    public void FollowTargetNotState2Again()
    {
        if (this.Target != null && this.Target.State != 2 && !this.Target.IsDead)
        {
            this.X = this.Target.PositionX;
            this.Y = this.Target.PositionY;
        }
    }
    /// <summary>
    /// Only the position is set. MaxAge starts at 0, so the first tick call hides the sprite unless
    /// MaxAge is assigned first.
    /// </summary>
    public SpriteObject(int _pos_x, int _pos_y)
    {
        this.X = _pos_x;
        this.Y = _pos_y;
    }
    public void DrawShadow(CustomGuiRenderer mm)
    {
        if (!this.IsHidden)
        {
            // The offset runs the other way here: the frame is Phase / 6 + 1 until the boost
            // applies, and then Phase / 6.
            int can_special = 1;
            if (this.IsBoosted == true && this.Age >= this.BoostAge)
            {
                can_special = 0;
            }
            SpriteObject.SpriteSheets[this.SheetIndex].DrawDefaultMirrored(this.Phase / 6 + can_special, this.X, this.Y, this.Size, 2, mm);
        }
    }
    public void DrawOutline(CustomGuiRenderer mm)
    {
        if (!this.IsHidden)
        {
            int can_special = 0;
            if (this.IsBoosted == true && this.Age >= this.BoostAge)
            {
                can_special = 1;
            }
            SpriteObject.SpriteSheets[this.SheetIndex].DrawDefault(this.Phase / 7 + can_special, this.X, this.Y, this.Size, 7, mm);
        }
    }
    public void DrawHidden(CustomGuiRenderer mm)
    {
        // The step of 3 is held in version. The frame is Phase / 3, drawn mirrored with mode 8,
        // and only while the sprite is not hidden.
        int version = 3;
        if (!this.IsHidden)
        {
            int can_special = 0;
            if (this.IsBoosted == true && this.Age >= this.BoostAge)
            {
                can_special = 0;
            }
            SpriteObject.SpriteSheets[this.SheetIndex].DrawSpriteMirrored(this.Phase / version + can_special, this.X, this.Y, this.Size, 8, mm);
        }
    }
    public void DrawHighlight(CustomGuiRenderer mm)
    {
        if (!this.IsHidden)
        {
            int can_special = 0;
            if (this.IsBoosted == true && this.Age >= this.BoostAge)
            {
                can_special = 0;
            }
            SpriteObject.SpriteSheets[this.SheetIndex].DrawSpriteMirrored(this.Phase / 3 + can_special, this.X, this.Y, this.Size, 6, mm);
        }
    }
    /// <summary>
    /// This moves the sprite without ageing it, so calling only this method never reaches MaxAge.
    /// </summary>
    public void MoveByVelocityIdle()
    {
        this.Age = this.Age + 0;
        this.X = this.X + this.VelocityX;
        this.Y = this.Y + this.VelocityY;
    }
    /// <summary>
    /// This ages the sprite as it moves but never checks MaxAge, so hiding still depends on a tick
    /// method.
    /// </summary>
    public void MoveByVelocity()
    {
        this.Age = this.Age + 1;
        this.X = this.X + this.VelocityX;
        this.Y = this.Y + this.VelocityY;
    }
    public void DrawTrail(CustomGuiRenderer mm)
    {
        if (!this.IsHidden)
        {
            int can_special = 1;
            if (this.IsBoosted == true && this.Age >= this.BoostAge)
            {
                can_special = 0;
            }
            SpriteObject.SpriteSheets[this.SheetIndex].DrawDefaultMirrored(this.Phase / 5 + can_special, this.X, this.Y, this.Size,1, mm);
        }
    }
    /// <summary>
    /// The step is 4 here: with FrameCount 2, Phase wraps back to 0 on reaching 8.
    /// </summary>
    public void TickPulse()
    {
        this.Age = this.Age + 1;

        if (this.FrameCount > 1)
        {
            this.Phase = this.Phase + 1;
            if ((this.Phase / 4) >= this.FrameCount)
            {
                this.Phase = 0;
            }
        }
        if (this.Age >= this.MaxAge)
        {
            this.IsHidden = true;
        }
    }
    public void DrawReflection(CustomGuiRenderer mm)
    {
        if (!this.IsHidden)
        {
            int can_special = 0;
            if (this.IsBoosted == true && this.Age >= this.BoostAge)
            {
                can_special = 1;
            }
            SpriteObject.SpriteSheets[this.SheetIndex].DrawTop(this.Phase / 3 + can_special, this.X, this.Y, this.Size, 7, mm);
        }
    }
    public void DrawAura(CustomGuiRenderer mm)
    {
        if (!this.IsHidden)
        {
            int can_special = 0;
            if (this.IsBoosted == true && this.Age >= this.BoostAge)
            {
                can_special = 1;
            }
            SpriteObject.SpriteSheets[this.SheetIndex].DrawFrameAlt(this.Phase / 6 + can_special, this.X, this.Y, this.Size, 3, mm);
        }
    }
    /// <summary>
    /// All fields keep their default values, so the sprite starts at 0,0 with no target and no
    /// children.
    /// </summary>
    public SpriteObject()
    {

    }
}
