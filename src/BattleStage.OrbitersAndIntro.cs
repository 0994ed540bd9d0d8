/*
 * Runs several timed battle sequences for one stage actor, most of them stepped once per frame and
 * keyed on the Ticks counter against StepLimit or PatternPeriod. The sequences share the Bullets
 * and Effects lists as scratch storage for projectiles, trails and afterimages, and Draw3 renders
 * from those same lists. Targets come from LastCollision entries, each resolved to a live actor
 * through Actor3.Find and skipped when null. SpawnIndex works as a cursor into LastCollision or
 * into the Offsets table. OnReset ends a sequence by clearing both lists and setting Ticks back to
 * -1.
 */
using UnityEngine;

public partial class BattleStage : ActorBase2 {

	/// <summary>
	/// Raises Target, spawns afterimages beside it, and from tick 18 fires spears on every third
	/// tick, first at each LastCollision target, then as random volleys. It ends early if
	/// IsDead(1), or once StepLimit is reached with no Bullets left.
	/// </summary>
	public void AdvanceFrame2(){
		// The return keeps a reset frame from also running the spawn and aging code below.
		if((Ticks >= StepLimit && Bullets.CountNullSafe() == 0)||IsDead(1)){
			OnReset();
			return;
		}

		// Lift phase: with Ticks starting at 0, Height grows by 20, 17, 14 and 11 while Target is
		// pushed sideways in proportion to Score.
		if(Ticks < 4){
			Target.VelocityX = -(Score*7);
			Target.Height += (20-Ticks*3);
		}
		else if(Ticks < StepLimit-3){
			Target.Height = 60;
			Target.VelocityX = 0;
		}
		else{
            if (Target.Height <= 10)
                Target.Height = 0;
			if(Target.Height != 0)
				Target.Height /= 3;
		}
		
		// The first afterimage sits 40 px ahead of Target, mirrored when Mode is 2, at the lifted
		// height.
		if(Ticks == 5){
			int offset = 40;
			if(Mode == 2)
				offset = -40;
			SpriteObject obj = new SpriteObject(Target.PositionX+offset,Target.PositionY-Target.Height);
			Effects.PushBack(obj);
		}

        // Priority 273 gets two symmetric pairs, at ±45 px and then ±90 px vertically. Any other
        // priority gets one image above at tick 10 and one below at tick 15.
        if (Priority == 273)
        {
            if (Ticks == 10)
            {

                int offset = 15;
                if (Mode == 2)
                    offset = -15;
                SpriteObject top = new SpriteObject(Target.PositionX + offset, Target.PositionY - Target.Height - 45);
                Effects.PushBack(top);

                SpriteObject bottom = new SpriteObject(Target.PositionX + offset, Target.PositionY - Target.Height + 45);
                Effects.PushBack(bottom);
            }
            if (Ticks == 15)
            {

                int offset = 40;
                if (Mode == 2)
                    offset = -40;
                SpriteObject top = new SpriteObject(Target.PositionX + offset, Target.PositionY - Target.Height - 90);
                Effects.PushBack(top);

                SpriteObject bottom = new SpriteObject(Target.PositionX + offset, Target.PositionY - Target.Height + 90);
                Effects.PushBack(bottom);
            }
        }
        else
        {
            if (Ticks == 10)
            {
                int offset = 15;
                if (Mode == 2)
                    offset = -15;
                SpriteObject top = new SpriteObject(Target.PositionX + offset, Target.PositionY - Target.Height - 45);
                Effects.PushBack(top);
            }
            if (Ticks == 15)
            {
                int offset = 15;
                if (Mode == 2)
                    offset = -15;
                SpriteObject bottom = new SpriteObject(Target.PositionX + offset, Target.PositionY - Target.Height + 45);
                Effects.PushBack(bottom);
            }
        }

		if(Ticks == 22 || Ticks == 25){
			if(SoundEnabled)
				AudioManager.PlayEffectSlotShifted(4, AudioManager.MusicVolume);
		}

        // From tick 18, one LastCollision entry is consumed every third tick, so entries go out at
        // ticks 18, 21, 24 and so on. Null or unresolved entries still advance SpawnIndex and use
        // up their tick.
        if (Ticks >= 18)
        {
            if (Ticks % 3 == 0)
            {
                if (SpawnIndex < LastCollision.CountNullSafe())
                {
                    Point3D info = (Point3D)LastCollision.LookupAt(SpawnIndex);
                    SpawnIndex++;
                    if (info != null)
                    {
                        var obj = Actor3.Find(info.Identifier, info.Level);
                        if (obj != null)
                        {
                            sbyte heading = 0;
                            // heading 2 marks a target to the right of Target, otherwise it stays
                            // 0.
                            if (Target.PositionX < obj.PositionX)
                                heading = 2;

                            int spearOffset = 12;
                            if (Mode == 0)
                                spearOffset = -12;

                            int type = 4;
                            if (Priority == 273)
                                type = 5;

                            GameScreen.FireSkillShot(13, type, Target.PositionX + spearOffset, Target.PositionY - Target.Height - (Target.Size / 3) * 2 + 10, obj.Identifier, obj.TeamIndex, heading, Leader);
					    
                            // Each afterimage in Effects fires its own copy of the spear at the
                            // same target, shifted by hitOffset.
                            for (int j = 0; j < Effects.CountNullSafe(); j++)
                            {
                                var effect = (SpriteObject)Effects.LookupAt(j);
                                int hitOffset = -20;
                                if (Mode == 2)
                                    hitOffset = 20;
                                GameScreen.FireSkillShot(13, type, effect.X + spearOffset + hitOffset, effect.Y - Target.Size / 2, obj.Identifier, obj.TeamIndex, heading, Leader);
                            }
                        }
                    }
                }
                else if (!GameClient.IsLowGraphics)
                {
                    int spearOffset = 12;
                    if (Mode == 0)
                        spearOffset = -12;
                    int type = 4;
                    if (Priority == 273)
                        type = 5;

                    if (TrigLookup.RandomWithSign(3) == 0)
                    {
                        int bx = Target.PositionX + spearOffset + Score * 120 + TrigLookup.RandomPositiveNonZeroB(20);
                        int by = Target.PositionY - Target.Height - (Target.Size / 3) * 2 + 10 - Target.Size / 2 + TrigLookup.RandomPositiveNonZeroB(80);
                        GameScreen.QueueMoveEvent(13, (sbyte)type, Target.PositionX + spearOffset, Target.PositionY - Target.Height - (Target.Size / 3) * 2 + 10, bx, by, Mode, Leader);
                    }

                    for (int j = 0; j < Effects.CountNullSafe(); j++)
                    {
                        var effect = (SpriteObject)Effects.LookupAt(j);
						if (TrigLookup.RandomWithSign(3) == 0)
						{
							int hitOffset = -20;
							if (Mode == 2)
								hitOffset = 20;

							int posX = effect.X + spearOffset + hitOffset + Score * 120 + TrigLookup.RandomPositiveNonZeroB(20);
							int posY = effect.Y - Target.Size / 2 + TrigLookup.RandomPositiveNonZeroB(80);
							GameScreen.QueueMoveEvent(13, (sbyte)type, effect.X + spearOffset + hitOffset, effect.Y - Target.Size / 2, posX, posY, Mode, Leader);
						}
                    }
                }
            }
            SetRandomFlag(15, 5, 10, true);
        }

		// Afterimages age but are never removed here; they are cleared only by OnReset.
		for(int i = 0; i < Effects.CountNullSafe();i++){
			((SpriteObject)Effects.LookupAt(i)).Age++;
		}
		// Bullets removed after three frames; i is stepped back so the item that moves into the
		// freed slot is not skipped.
		for(int i = 0; i < Bullets.CountNullSafe();i++){
			SpriteObject obj = (SpriteObject)Bullets.LookupAt(i);
			obj.Age++;
			if(obj.Age >= 3){
				Bullets.UnlinkItem(obj);
				i--;
			}
		}
	}
	/// <summary>
	/// Moves the orbiters in Bullets, keeping every orbiter's index in step with its spawn, and
	/// spawns up to five orbiters at tick 11. Spawning uses the same LastCollision targets as
	/// above.
	/// </summary>
	void UpdateOrbiters(){
		for(int i = 0; i < Bullets.CountNullSafe();i++){
			SteeringAgent orbiter = (SteeringAgent)Bullets.LookupAt(i);
			orbiter.CountAndAdvanceThird();
			// After its flight stage, an orbiter with a target stays pinned to the middle of that
			// target's body.
			if(orbiter.StepCount > orbiter.Stage && orbiter.Behavior != null){
				orbiter.PosX = orbiter.Behavior.PositionX;
				orbiter.PosY = orbiter.Behavior.PositionY-orbiter.Behavior.Size/2;
			}
			// Five frames past its stage, an orbiter bursts, applies state 2 to its target and is
			// deleted. The index steps back because DeleteSlot shifts later items down.
			if(orbiter.StepCount > orbiter.Stage+5){
				GameScreen.FireAimedShot(123, 0,orbiter.PosX,orbiter.PosY, Mode, Leader);
				ApplyTargetState(2,orbiter.Behavior);
				Bullets.DeleteSlot(i);
				i--;
			}else if(orbiter.StepCount == orbiter.Stage){
				if(orbiter.Behavior == null){
					GameScreen.FireAimedShot(123, 0, orbiter.PosX, orbiter.PosY, Mode, Leader);
					Bullets.DeleteSlot(i);
					i--;
				}
				else{
					orbiter.VelocityX = 0;
					orbiter.VelocityY = 0;
					orbiter.PosX = orbiter.Behavior.PositionX;
					orbiter.PosY = orbiter.Behavior.PositionY-orbiter.Behavior.Size/2;
				}
			}
		}
		if(Ticks == 11 && !IsDead(1)){
			// SpawnIndex counts every LastCollision entry, null ones included, so the fill loop
			// below tops the total up to five.
			for(int i = 0; i < LastCollision.CountNullSafe();i++){
				Point3D info = (Point3D)LastCollision.LookupAt(i);
				if(info != null){
					var obj = Actor3.Find(info.Identifier, info.Level);
					if(obj != null){
						SteeringAgent orbiter = new SteeringAgent();
						orbiter.PosX = Target.PositionX + Score * 30;
						orbiter.PosY = Target.PositionY - Target.Size/2- 10;
						
						int dx = obj.PositionX - orbiter.PosX;
						int dy = obj.PositionY - obj.Size/2 - orbiter.PosY;
						orbiter = ComputeFractionK(dx,dy,orbiter);
						orbiter.Behavior = obj;
						orbiter.Phase = 1;
						Bullets.PushBack(orbiter);
					}
				}
				SpawnIndex++;
			}
			// Filler orbiters fly to random offsets and get a flight stage of at least 3 frames.
			// For example, two collision entries leave three random orbiters when SpawnIndex
			// started at 0.
			for(int i = SpawnIndex;i < 5;i++){
				SteeringAgent orbiter = new SteeringAgent();
				orbiter.PosX = Target.PositionX + Score * 30;
				orbiter.PosY = Target.PositionY - Target.Size/2- 10;
				int dx = TrigLookup.RandomSignedInRangeC(60, 140);
				int dy = TrigLookup.RandomPositiveNonZeroB(60);
				orbiter = ComputeFractionK(dx,dy,orbiter);
				orbiter.Behavior = null;
				orbiter.Phase = 0;
				if(orbiter.Stage < 3)
					orbiter.Stage = 3;
				Bullets.PushBack(orbiter);
			}
		}
		
		if(Ticks >= StepLimit && Bullets.CountNullSafe() == 0){
			OnReset();
		}
	}
	/// <summary>
	/// Ends the current sequence, clearing Bullets and Effects and leaving the actor active with
	/// Ticks at -1.
	/// </summary>
	public override void OnReset(){
		if(Target == GameScreen.Player && GameScreen.BattleMode == 1)
			GameScreen.ResetState();
		// When not flipped, LastCollision is drawn before the lists are dropped.
		if(!IsFlipped)
			DrawObjects(LastCollision);
		Bullets.DropAll();
		Effects.DropAll();
		IsActive = true;

		Ticks = -1;
	}

	/// <summary>
	/// Sets an 8-tick limit and a new sheet, then moves the actor 25 px back (forward when Mode is
	/// 2) and 10 px down. The inner block only scopes offset.
	/// </summary>
	public void EnterStage3(){
		StepLimit = 8;
		Sprite = new TileSheet(120, 50, 25);
		{
			int offset = -25;
			if(Mode == 2)
				offset = 25;
			X += offset;
			Y += 10;
		}
	}

	public void Draw3(CustomGuiRenderer canvas){
		if(Target != null){
		    // Frame 2 of Sprite is drawn beside Target during ticks 2 to 3 and 17 to 21, at its
		    // current lift height.
		    if( Ticks >= 2 && Ticks <= 3 || Ticks > 16 && Ticks < 22) {
                int offset = 16;
                if (Mode == 0)
                    offset = -16;
                Sprite.DrawTop(2, Target.PositionX + offset, Target.PositionY - Target.Size / 2 + 2 - Target.Height, Mode, 3, canvas);
            }
		}

		if(Ticks >= 3 && Ticks <= 6){
			Shadow.DrawTop((Ticks-12)/2,X,Y,Mode,3,canvas);
		}
		if(Ticks >= 8 && Ticks <= 11){
			Icon.DrawTop((Ticks-17)/2,X,Y,Mode,3,canvas);
		}

		// Each bullet is drawn with a Shadow frame that advances every two ticks of its Age.
		for(int i = 0; i < Bullets.CountNullSafe();i++){
			SpriteObject bullet = (SpriteObject)Bullets.LookupAt(i);
			Shadow.DrawTop(bullet.Age/2, bullet.X, bullet.Y, Mode, 33, canvas);
		}
		
		// Afterimage overlays are drawn only for priorities 213 and 272.
		if(Priority == 213 || Priority == 272){
			for(int i = 0; i < Effects.CountNullSafe();i++){
				SpriteObject effect = (SpriteObject)Effects.LookupAt(i);
				Overlay.DrawTop(effect.Phase, effect.X, effect.Y, Mode, 33, canvas);
			}
		}
	}
	public bool IsDone(){
		return IsUnlocked();
	}

	/// <summary>
	/// Fires a charge toward the clip point, advances two side wings, then releases a mirrored
	/// barrage in four steps.
	/// </summary>
	public void RunBossPattern(){
		if(Ticks == 1){
			// Each Offsets row holds an X offset, a Y offset and a random shot variant; rows are
			// used in order through SpawnIndex.
			Offsets = new int[][]{
				new int[]{40,-60,TrigLookup.RandomWithSign(2, 4)},
				new int[]{80,-25,TrigLookup.RandomWithSign(1, 3)},
				new int[]{120,-60,TrigLookup.RandomWithSign(2, 4)},
				new int[]{160,-25,TrigLookup.RandomWithSign(2, 4)}};
		}
		// At tick 10 the facing frame is set from the angle to a point 50 px above the clip point.
		// StepLimit grows by 10, and the wings aim 80 px to either side of the clip point.
		if(Ticks == 10 && !IsDead(3)){
			int dx = ClipLeft-X;
			int dy = ClipTop-Target2.Size-Y-50;
			ComputeFractionK(dx,dy,null);
			int angle = TrigLookup.ArcTangentQuadrant10(dx,dy);
			Friction = LookupSpriteIndexB(angle);
			StepLimit += 10;
			Tolerance = 14;
			RightWing = ComputeFractionK(ClipLeft+80-X,dy,new SteeringAgent());
			LeftWing = ComputeFractionK(ClipLeft-80-X,dy,new SteeringAgent());
			angle = TrigLookup.ArcTangentQuadrant10(ClipLeft+80-X,dy);
			RightWingAngle = LookupSpriteIndexB(angle);
			angle = TrigLookup.ArcTangentQuadrant10(ClipLeft-80-X,dy);
			LeftWingAngle = LookupSpriteIndexB(angle);
		}
		if(Ticks > 10 && Ticks < StepLimit){
			RightWing.CountAndAdvanceThird();
			LeftWing.CountAndAdvanceThird();
		}
		// At StepLimit a burst fires on the actor and a jittered hit on each resolved target.
		// SpawnIndex is zeroed so the barrage starts at Offsets row 0.
		if(Ticks == StepLimit){
			SetRandomFlag(5, 5, 10, true);
			GameScreen.FireAimedShot(168, 1, X, Y, Mode, Leader);
			for(int i = 0; i < LastCollision.CountNullSafe();i++){
				Point3D info = (Point3D)LastCollision.LookupAt(i);
				if(info != null){
					var obj = Actor3.Find(info.Identifier, info.Level);
					if(obj != null){
						GameScreen.FireAimedShot(93, 2, obj.PositionX+TrigLookup.RandomPositiveNonZeroB(10), obj.PositionY - obj.Size + TrigLookup.RandomPositiveNonZeroB(10), Mode, Leader);
					}
				}
			}
			SpawnIndex = 0;
			DeltaX = 0;
			DeltaY = 0;

		}
		// On each odd tick after StepLimit, one row fires a pair mirrored around X. Row 0, for
		// example, fires at X+40 and X-40, both at Y-60. After all four rows, OnReset runs.
		if(Ticks > StepLimit && Ticks % 2 == 1){
			if(!GameClient.IsLowGraphics){
				for(int i = 0; i < 2; i++){
					GameScreen.FireAimedShot(168, Offsets[SpawnIndex][2], X + Offsets[SpawnIndex][0] * (i==0?1:-1), Y + Offsets[SpawnIndex][1], Mode, Leader);
				}
			}
			SpawnIndex++;
			if(SpawnIndex >= Offsets.Length)
				OnReset();
		}
	}

	/// <summary>
	/// Fires shots toward the clip point at ticks 12 and 22, draws a trail behind each shot, and
	/// resolves impacts on Target2. The tick-22 shot is marked with Phase 1 for a heavier impact.
	/// </summary>
	public void UpdateShots5(){
		if(Ticks == 12 || Ticks == 22){
			Y+=5;
			int offset = 0;
			int bx = ClipLeft-X;
			int by = ClipTop-offset-Y;
			SteeringAgent shot = new SteeringAgent();
			shot = ComputeFractionK(bx,by,shot);
			if(Ticks == 22)
				shot.Phase = 1;
			Bullets.PushBack(shot);
			if(SoundEnabled)
				AudioManager.PlayEffectSlotShifted(18, AudioManager.MusicVolume);
		}
		for(int i = 0; i < Effects.CountNullSafe();i++){
			SpriteObject effect = (SpriteObject)Effects.LookupAt(i);
			effect.Age++;
			// A trail is removed once Age/2 reaches Overlay.Columns, so each overlay column stays
			// on screen for two frames.
			if(effect.Age/2 >= Overlay.Columns){
				Effects.DeleteSlot(i);
				i--;
			}
		}

		if(Ticks > 1){
			for(int j = 0; j < Bullets.CountNullSafe();j++){
				SteeringAgent shot = (SteeringAgent)Bullets.LookupAt(j);
				if(!GameClient.IsLowGraphics){
					SpriteObject trail = new SpriteObject(shot.PosX,shot.PosY);
					Effects.PushBack(trail);
				}
				shot.CountAndAdvanceThird();
				// A shot that passes its flight stage hits, applying state 1 to Target2. It is
				// then unlinked and j is stepped back so the next shot is still updated.
				if(shot.StepCount > shot.Stage){
					if(SoundEnabled)
						AudioManager.PlayEffectSlotShifted(19, AudioManager.MusicVolume);
					ApplyTargetState(1,Target2);
					sbyte ystl = 3;
					if(SoundEnabled)
						AudioManager.PlayEffectSlotShifted(17, AudioManager.MusicVolume);
					SetRandomFlag(5, 5, 10, true);
					if(shot.Phase == 1){
						int vbod = 8;
						GameScreen.FireAimedShot(108, 3,ClipLeft,ClipTop, Mode, Leader);
						GameScreen.FireAimedShot(54, vbod,ClipLeft,ClipTop, Mode, Leader);
					}
					else if(!GameClient.IsLowGraphics)
						GameScreen.FireAimedShot(184, 0,Target2.PositionX,Target2.PositionY, Mode, Leader);
					GameScreen.FireAimedShot(42, 0,ClipLeft,ClipTop, Mode, Leader);
					GameScreen.FireAimedShot(6, ystl,ClipLeft,ClipTop, Mode, Leader);
					GameScreen.FireAimedShot(108, 8,ClipLeft,ClipTop, Mode, Leader);
					Bullets.UnlinkItem(shot);
					j--;
				}
			}
		}
		if(Ticks >= StepLimit && Bullets.CountNullSafe() == 0){
			OnReset();
		}
	}

	/// <summary>
	/// Holds Target, steers staggered agents toward the clip point and then lunges at Target2, with
	/// a final hit at StepLimit-16. When StepLimit is reached, the hold is released before reset.
	/// </summary>
	void RunIntro(){
		if(Ticks >= StepLimit){
			if(Target!=null)
				Target.IsHeld = false;
			OnReset();
			return;
		}
		if(Ticks == 1 || Ticks == 10)
			GameScreen.FireAimedShot(5, 0, X, Y, Mode, Leader);
		if(Ticks == 2)
			Target.IsHeld = true;
		else if(Ticks == PatternPeriod)
			Target.IsHeld = false;
		if(Bullets.CountNullSafe() > 0 && Ticks < PatternPeriod){
			for(int i = 0; i < Bullets.CountNullSafe();i++){
				SteeringAgent agent = (SteeringAgent)Bullets.LookupAt(i);
				// Agent i starts PatternPeriod*i/3 ticks late. With a PatternPeriod of 9, agents
				// start at ticks 0, 3 and 6, and each one bursts at the clip point when its
				// elapsed time equals its Stage.
				int elapsed = Ticks - PatternPeriod*i/3;
				if(elapsed > 0 && elapsed < agent.Stage)
					agent.SteerSquareTrue();
				int length = 12;
				if(elapsed == agent.Stage){
					GameScreen.FireAimedShot(1, 0, ClipLeft+TrigLookup.RandomPositiveNonZeroB(length), ClipTop+TrigLookup.RandomPositiveNonZeroB(length), Mode, Leader);
					GameScreen.FireAimedShot(4, 2, ClipLeft+TrigLookup.RandomPositiveNonZeroB(length), ClipTop+TrigLookup.RandomPositiveNonZeroB(length), Mode, Leader);
					GameScreen.FireAimedShot(93, 2, ClipLeft+TrigLookup.RandomPositiveNonZeroB(length), ClipTop+TrigLookup.RandomPositiveNonZeroB(length), Mode, Leader);
				}
			}
		}
		// The lunge aims at the middle of Target2 from 30 px beside Target. DeltaX is ±12 and
		// DeltaY is ±2, each signed toward the clip point.
		if(Ticks == 8+PatternPeriod){
			if(SoundEnabled)
				AudioManager.PlayEffectSlotShifted(23, AudioManager.MusicVolume);
			ClipLeft = Target2.PositionX;
			ClipTop = Target2.PositionY-Target2.Size/2;
			Y = Target.PositionY-Target.Size/2;
			if(Mode == 0)
				X = Target.PositionX-30;
			else
				X = Target.PositionX+30;
			if(ClipLeft > X)
				DeltaX = 12;
			else
				DeltaX = -12;
			if(ClipTop > Y)
				DeltaY = 2;
			else
				DeltaY = -2;
			SetSideStateRight();
			GameScreen.FireAimedShot(57, 0, X, Y, Mode, Leader);
			SetRandomFlag(5, 5, 10, true);
		}
		if(Ticks > 8+PatternPeriod && Ticks < StepLimit){
			if(!GameClient.IsLowGraphics){
				GameScreen.FireAimedShot(167, 0, X, Y + 40, Mode, Leader);
			}
		}
		// Applies state 2 to Target2, and only adds the hit effects when IsDead(2) is false.
		if(Ticks == StepLimit-16){
			ApplyTargetState(2,Target2);
			if(!IsDead(2)){
				int length = 12;
				GameScreen.FireAimedShot(4, 2, Target2.PositionX+TrigLookup.RandomPositiveNonZeroB(length), Target2.PositionY-Target2.Size/2+TrigLookup.RandomPositiveNonZeroB(length), Mode, Leader);
				GameScreen.FireAimedShot(108, 7, Target2.PositionX,Target2.PositionY-Target2.Size/2, Mode, Leader);
			}
		}
	}
}
