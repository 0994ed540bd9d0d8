public partial class BattleStage: ActorBase2{  //Boss

    /// <summary>
    /// Runs one tick of the cannon attack: it fires shells on ticks 12 and 22, then from tick 2
    /// onward moves each shell and resolves it once it arrives. It calls OnReset only after
    /// StepLimit is reached and no shell is left in Bullets.
    /// </summary>
    public void ProcessAttacks(){

        // Each firing moves Y down 5 before the aim is computed, so the second shell starts 10
        // below the Y the stage had before tick 12.
        if(Ticks == 12 || Ticks == 22){  //Cannon fire - 1
            Y += 5;

            int offsetY = 0;
            // Because offsetY is 0, the shell is aimed straight at (ClipLeft, ClipTop) from the
            // stage's current (X, Y).
            int deltaX = ClipLeft - X;
            int deltaY = ClipTop - offsetY - Y;

            SteeringAgent shell = new SteeringAgent();
            // ComputeFractionK's return value replaces the shell, so the object pushed below is
            // whatever that call returns.
            shell = ComputeFractionK(deltaX, deltaY, shell);

            if(Ticks == 22){
                // Phase 1 marks the tick-22 shell, and its impact is handled by the Phase 1 branch
                // further down.
                shell.Phase = 1;
            }

            Bullets.PushBack(shell);

            if(SoundEnabled){
            	AudioManager.PlayEffectSlotShifted(18,AudioManager.MusicVolume);
            }
        }

        if(Priority == 222 || Priority == 312){
        	// Each tick the effect's Age goes up by one, and the effect is dropped once Age/2
        	// reaches Overlay.Columns. With 4 columns that is Age 8.
        	for(int i = 0; i < Effects.CountNullSafe(); i++){
            	SpriteObject effect = (SpriteObject)Effects.LookupAt(i);

            	effect.Age = effect.Age + 1;

            	if(effect.Age / 2 >= Overlay.Columns){
                	Effects.DeleteSlot(i);
	                // After a deletion the index steps back, so the item that now sits in slot i
	                // is still visited.
	                i--;
	            }
            }
        }

        // Ticks 0 and 1 neither move nor resolve shells.
        if(Ticks > 1){  //1 - wait to start
            for(int i = 0; i < Bullets.CountNullSafe(); i++){
                SteeringAgent bullet = (SteeringAgent)Bullets.LookupAt(i);

                if(Priority == 222 || Priority == 312){
                    
                    //Stars effect
                    if(!GameClient.IsLowGraphics){
                        // For priorities 222 and 312, each shell leaves a star at its current
                        // position every tick. The aging loop above has already run this tick, so
                        // a new star first ages on the next tick.
                        SpriteObject star = new SpriteObject(bullet.PosX, bullet.PosY);
                        Effects.PushBack(star);
                    }
                }
                
                bullet.CountAndAdvanceThird();
                    
                
                // Impact needs StepCount to be strictly greater than Stage. The net bullets in
                // UpdateEnemyWaves use >= instead.
                if(bullet.StepCount > bullet.Stage){
                    if(SoundEnabled){
                        AudioManager.PlayEffectSlotShifted(19,AudioManager.MusicVolume);
                    }
                    this.ApplyTargetState(1,this.Target2);

                    // hitLevel is 1 by default, 2 for priority 190 and 3 for priorities 222 or
                    // 312. It is passed as the level of the type-6 shot below.
                    sbyte hitLevel = 1;
                    if(Priority == 190){
                    	hitLevel = 2;
                    }
                    else if(Priority == 222 || Priority == 312){
                    	hitLevel = 3;
                    }

                    if(SoundEnabled){
                    	AudioManager.PlayEffectSlotShifted(17,AudioManager.MusicVolume);
                    }
                    this.SetRandomFlag(5,5,10,true);

                    // For the tick-22 shell, flagLevel is 2. Priorities 190, 222 and 312 raise it
                    // to 8 and add a type-108 level-3 shot.
                    if(bullet.Phase == 1){
                        int flagLevel = 2;

                        if(Priority == 190 || Priority == 222 || Priority == 312){
                            flagLevel = 8;
                            GameScreen.FireAimedShot(108, 3, this.ClipLeft, this.ClipTop, Mode, Leader);
                        }
                        
                        GameScreen.FireAimedShot(54, flagLevel, this.ClipLeft, this.ClipTop, Mode, Leader);
                    
                    }
                    else if(!GameClient.IsLowGraphics){
                        // For the first shell these extra shots need full graphics. Priority 312
                        // aims at Target2's position rather than at the clip point.
                        if(Priority == 222){
                            GameScreen.FireAimedShot(139, 0, this.ClipLeft, this.ClipTop, Mode, Leader);
                        }
                        if(Priority == 312){
                            GameScreen.FireAimedShot(139, 1, this.Target2.PositionX, this.Target2.PositionY, Mode, Leader);
                        }
                    }

                    // These three shots fire on every impact, whatever the shell's phase.
                    GameScreen.FireAimedShot(42, 0, this.ClipLeft, this.ClipTop, Mode, Leader);
                                    
                    GameScreen.FireAimedShot(6, hitLevel, this.ClipLeft, this.ClipTop, Mode, Leader);
                    
                    GameScreen.FireAimedShot(108, 8, this.ClipLeft, this.ClipTop, Mode, Leader);
                    Bullets.UnlinkItem(bullet);
                    i--;
                }
            }
        }
    
    
        // Only Bullets is checked here, so a shell still in flight holds back the reset even after
        // StepLimit.
        if(Ticks >= StepLimit && Bullets.CountNullSafe() == 0){
            OnReset();
        }
    } //TICK
    
    private void InitBossFight(){  //Init cannon
        
        this.Sprite = new TileSheet(310,73,59); //cannon
        this.Shadow = new TileSheet(311,149,179);  //submarine1,2

        // The two shots are placed 10 to each side of X, at the target's vertical middle
        // (PositionY minus half of Size).
        GameScreen.FireAimedShot(30, 0, this.X + 10, this.Target.PositionY-this.Target.Size/2, 400, this.Mode,Leader);
        GameScreen.FireAimedShot(30, 0, this.X - 10, this.Target.PositionY-this.Target.Size/2, 400, this.Mode,Leader);

        // StepLimit is the earliest tick at which the tick methods in this class may call OnReset.
        // It is 70 when the target is the player's own actor and 50 otherwise.
        StepLimit = 50;
        if(Target == GameScreen.Player){ //player's ship
            StepLimit = 70;
        }
        if(SoundEnabled){
                this.HandleMenuChoice();
        }
    }

    /// <summary>
    /// Fills the given sprite in place and returns the same object. Score multiplies both
    /// horizontal terms, so its sign decides which side of X the sprite appears on and which way it
    /// drifts.
    /// </summary>
    public SpriteObject ConfigureSpawnedEnemy(SpriteObject sprite){  //Constr. of bullet for submarine
            sprite.X = X + Score * (5+TrigLookup.RandomPositiveNonZeroB(20));
            // The sprite starts 10 above Y, with a random vertical offset added.
            sprite.Y = (Y-10)+TrigLookup.RandomPositiveNonZeroB(25);
        sprite.VelocityX = Score*TrigLookup.RandomWithSign(7,18);
        sprite.MaxAge = TrigLookup.RandomWithSign(2,5);
        // The starting frame is drawn from a range bounded by the width of the stage's own Sprite
        // sheet.
        sprite.Phase = TrigLookup.RandomWithSign(Sprite.Columns);
        sprite.Size = Mode;
        
        return sprite;
    }

    /// <summary>
    /// Runs one tick of the net attack. It moves and expires the effects, steers each net and
    /// spawns bubbles, launches a net on tick 24, and resolves nets after they land. It calls
    /// OnReset only when Bullets and Effects are both empty after StepLimit.
    /// </summary>
    private void UpdateEnemyWaves(){  //Tick of boss battle
        
        
        //Net boss animations
        for(int i = 0; i < Effects.CountNullSafe(); i++){
            SpriteObject effect = (SpriteObject)Effects.LookupAt(i);
            
            effect.MoveByVelocity();
            
            // Effects leave the list once Age reaches their MaxAge.
            if(effect.Age >= effect.MaxAge){
                Effects.UnlinkItem(effect);
                i--;
            }
        }
        
        //Net bullets
        for(int i=0; i<Bullets.CountNullSafe(); i++){
            SteeringAgent net = (SteeringAgent)Bullets.LookupAt(i);
            net.CountAndAdvanceThird();
            
            
            // The trail is added only for priority 232, only on even ticks and only with full
            // graphics.
            if(Priority == 232 && Ticks%2 == 0 && !GameClient.IsLowGraphics){
                
                SpriteObject trail = new SpriteObject();
                trail.X = net.PosX;
                trail.Y = net.PosY;
                trail.MaxAge = 7;
                trail.Phase = 1;
                Effects.PushBack(trail);
            }


            // A rising bubble is spawned under every net on every tick, even in low-graphics mode.
            SpriteObject bubble = new SpriteObject();
            bubble.X = net.PosX + TrigLookup.RandomPositiveNonZeroB(5);
            bubble.Y = net.PosY;
            bubble.VelocityX = 0;
            bubble.VelocityY = -TrigLookup.RandomWithSign(1,4);
            bubble.MaxAge = TrigLookup.RandomWithSign(4,7);
            Effects.PushBack(bubble);
            
            
            // Phase is the net's frame counter and goes up by one each tick.
            net.Phase++;
            
            // Once the net has arrived, its velocity is zeroed and its position is set exactly to
            // the target, so it stays put while its frames play out.
            if(net.StepCount >= net.Stage){
                net.VelocityX = 0;
                net.VelocityY = 0;
                net.PosX = net.TargetX;
                net.PosY = net.TargetY;
                
                
            }
            else if(net.Phase/2 > Shadow.Columns-1){
                net.Phase = (Shadow.Columns-1)*2;
            }

            // After landing, Phase keeps rising. A net capped at 6 with 4 columns is removed on
            // its landing tick, because 7 ≥ 4. A net that lands with Phase 1 waits until Phase
            // reaches 4.
            if(net.StepCount >= net.Stage && net.Phase >= Shadow.Columns){
                
                //Submarine dive backwards without net
                if(!this.IsDead(2)){  //Submarine
                	// ApplyTargetState only runs while actor 2 is alive.
                	ApplyTargetState(2, Target2);
                }

                
                PlaySound(15);

                GameScreen.FireAimedShot(18, 0, net.PosX, net.PosY, Mode,Leader);
                GameScreen.FireAimedShot(108, 4, net.PosX, net.PosY, Mode,Leader);

                // This shot is placed at the aim point, while the two above are at the net's final
                // position.
                GameScreen.FireAimedShot(54, 3, this.ClipLeft, this.ClipTop, Mode,Leader);
                
                if(Priority == 232){
                	GameScreen.FireAimedShot(146, 0, this.ClipLeft, this.ClipTop, Mode,Leader);
                }

                Bullets.UnlinkItem(net);
                i--;
            }
        }

        //Submarine EFT
        if(Ticks <= 10 || (Ticks > 20 && Ticks < 26)){
            if(TrigLookup.RandomWithSign(4) == 0){
                SpriteObject bubble = new SpriteObject();
                bubble.X = X + TrigLookup.RandomPositiveNonZeroB(15);
                bubble.Y = Y + TrigLookup.RandomWithSign(20);
                bubble.VelocityX = TrigLookup.RandomPositiveNonZeroB(3);
                bubble.VelocityY = -TrigLookup.RandomWithSign(3,7);
                bubble.MaxAge = TrigLookup.RandomWithSign(6,10);
                Effects.PushBack(bubble);
            }
        }
        else{
            if(Ticks <= 20 && TrigLookup.RandomWithSign(2) == 0){
                SpriteObject bubble = new SpriteObject();
                bubble.X = X + TrigLookup.RandomPositiveNonZeroB(15) - Score*10;
                bubble.Y = Y + TrigLookup.RandomWithSign(20);
                bubble.VelocityX = TrigLookup.RandomPositiveNonZeroB(4);
                bubble.VelocityY = -TrigLookup.RandomWithSign(4,8);
                bubble.MaxAge = TrigLookup.RandomWithSign(8,14);
                Effects.PushBack(bubble);
            }
        }        
        
        
        
        // On tick 24 the aim point is moved to the middle of the submarine if actor 2 is alive.
        // Otherwise the previous ClipLeft/ClipTop is kept.
        if(Ticks == 24){  //Submarine FLEE
            
            PlaySound(32);
                        
            if(!this.IsDead(2)){  //Submarine
                ClipLeft = Target2.PositionX;
                ClipTop = Target2.PositionY - Target2.Size/2;
            }

            SteeringAgent newNet = new SteeringAgent();
            int deltaX = ClipLeft - X;
            int deltaY = ClipTop - Y;

            // ComputeFractionF gets both the deltas and the two endpoints, and its return value
            // replaces newNet.
            newNet = ComputeFractionF(deltaX, deltaY, newNet,X,Y,ClipLeft,ClipTop);

            Bullets.PushBack(newNet);
            this.SetRandomFlag(5,6,12,true);
        }

        // Bubbles count too, so any bubble that is still alive holds back the reset.
        if(Ticks >= StepLimit && Bullets.CountNullSafe() == 0 && Effects.CountNullSafe() == 0){
            OnReset();
        }
        
        
        
        
    } //TICK
	
	
	
	/// <summary>
	/// Sets up the bomb attack. It stores the start X, fires a shot ahead, pulls X back, then
	/// checks the target's skills to choose Friction, Shadow and Path.
	/// </summary>
	private void SetUpStageLayout(){ //Init TSAR BOMBA
        
        this.Sprite = new TileSheet(274,23,74,3); //bombs
        // Friction is used as a level here. It stays 0 when no matching skill is found, and later
        // it picks Path and becomes the level of the indicator shot.
        this.Friction = 0;
        this.DeltaX = Score*12;
        
        this.anchorX = X; //boss start x
        GameScreen.FireAimedShot(30, 0, X + Score*20, Target.PositionY-Target.Size/2, 400, Mode,Leader);
        
        // For example, with Score 1 and anchorX 100, the shot above lands at 120 while X moves
        // back to 76.
        X = anchorX - Score*24; // hide behind
        
        StepLimit = 20;
        if(SoundEnabled){
            AudioManager.PlayEffectSlotShifted(42,AudioManager.MusicVolume);
            HandleMenuChoice();
        }
        
        if(this.Target.Skills != null){  //check leapfrog trait
            // Skills may be null. The loop stops at the first matching skill, so the order of the
            // list decides which result wins when skill 2061 is listed together with 2040 or 2064.
            for(int i = 0; i < Target.Skills.CountNullSafe(); i++){
                SkillEffect skill = (SkillEffect)Target.Skills.LookupAt(i);
              if(skill.SkillId == 2040 || skill.SkillId == 2064){ //Leapfrog - 2040/Extra bombs - 2064
                    Shadow = new TileSheet(273,24,24,4); //cannon
            Friction = 1; // flare level
            break;
            }
            else if(skill.SkillId == 2061){
            	Shadow = new TileSheet(273,24,24,4); //cannon
            	Friction = 3;
            	break;
            }
          }
          }
          // Both paths share their first eight entries. Without a matching skill the path has 23
          // entries; with one it has 20.
          if(this.Friction == 0){ //if not found trait 'Leapfrog'
              Path = new int[]{1,0,1,0,1,0,0,1, 1,2,2,2,2,2,2,2,2,2,2,2,2,2,2}; // graphic comes in 8-th tick
                                       } 
          else{Path = new int[]{1,0,1,0,1,0,0,1, 2,2,3,3,4,4,4,4,4,4,4,4};} // graphic comes in 8-th tick
          
          if(Priority == 242){
          // X has already been pulled back, so the indicator sits 96·Score past anchorX.
          GameScreen.FireAimedShot(147, Friction, X + Score*120, Target.PositionY-Target.Size/2, 400, Mode,Leader);//indicator 
         }
    }
    
    /// <summary>
    /// Runs one tick of the bomb attack. Smoke puffs are stored in Bullets, not in Effects, and
    /// they move and expire here. Fixed ticks add a message shot, hero effects and sounds.
    /// </summary>
    private void UpdateShotsAndTargets(){  //Tick() for TSAR BOMBA

            // With StepLimit 20, smoke is added on even ticks up to 16.
            if(Ticks%2 == 0 && Ticks <= StepLimit - 3){
                SpriteObject smoke = new SpriteObject(X + TrigLookup.RandomPositiveNonZeroB(10),Y + 10 + TrigLookup.RandomPositiveNonZeroB(10));
                smoke.VelocityX = TrigLookup.RandomPositiveNonZeroB(3);
                smoke.VelocityY = -TrigLookup.RandomWithSign(3,5);
                smoke.MaxAge = TrigLookup.RandomWithSign(10,14);
                Bullets.PushBack(smoke);
            }

            // This check runs before the loop below removes expired smoke, so a list that empties
            // on this tick triggers the reset on the next tick.
            if(Ticks >= StepLimit && Bullets.CountNullSafe() == 0){
                OnReset();
            }

            for(int i = 0; i < Bullets.CountNullSafe(); i++){
                SpriteObject bomb = (SpriteObject)Bullets.LookupAt(i);
                
                bomb.MoveByVelocity();
                
                if(bomb.Age >= bomb.MaxAge){
                    Bullets.UnlinkItem(bomb);
                    i--;
                }
            }

      if(Ticks == 13){ //ship message
          if(!IsDead(1)){
              sbyte messageLevel = 1;
              // messageLevel is 11 only for priority 236 with full graphics; every other case uses
              // 1.
              if(Priority == 236){
            	  if(!GameClient.IsLowGraphics){
            		  messageLevel = 11;
            	  }
              }
              GameScreen.FireAimedShot(54, messageLevel, Target.PositionX,Target.PositionY-Target.Size/2,Mode,Leader);
          }
      }
      
      if(Ticks == 15){ //hero effect
          // Null entries are skipped, and so are entries for which Actor3.Find returns null. The
          // Target2 shot is repeated once for each hero that is found.
          for(int i = 0; i < this.LastCollision.CountNullSafe(); i++){
            Point3D point = (Point3D)this.LastCollision.LookupAt(i);
            if(point != null){
                Actor3 hero = Actor3.Find(point.Identifier, point.Level);
                if(hero != null){
                    GameScreen.FireAimedShot(63, 0, Target2.PositionX,Target2.PositionY,Mode,Leader);
                    GameScreen.FireAimedShot(99, 0, hero.PositionX, hero.PositionY,Mode,Leader);
                    GameScreen.FireAimedShot(59, 0, hero.PositionX, hero.PositionY,Mode,Leader);
                    this.ApplyTargetState(1,hero);
                }
            }
          }
      }
      
          if(SoundEnabled){
             // The sound plays only on ticks 14, 17 and 20, and only when sound is enabled.
             if(Ticks == 14 || Ticks == 17 || Ticks == 20){
                AudioManager.PlayEffectSlotShifted(5,AudioManager.MusicVolume);
             }
          }
    }
    
    /// <summary>
    /// Runs one tick of the target's jump. The target is hidden on ticks 4–11, moved and turned
    /// around on tick 7, and pushed along on ticks 12–17 while it leaves trails and splashes. Shots
    /// fire on ticks 3, 20 and 22.
    /// </summary>
    public void UpdateFrame4(){ //Tick() + new graphics

    //go back 
    if(Ticks >= StepLimit && Effects.CountNullSafe() == 0 || IsDead(1)){
            OnReset();
            if(Target != null){
                Target.IsHidden = false;
            }
            if(Target == GameScreen.Player){ //player support
                GameScreen.SetInputLocked(true);
                Actor.CanMove = true;
            }
            return;
        }

        // On ticks 4–11 the target is hidden and, for the player, CanMove is cleared. CanMove is
        // set back on tick 18 and later, or in the reset branch.
        if(Ticks >= 4 && Ticks <= 11){
            Target.IsHidden = true;
            if(Target == GameScreen.Player){ //player support
                Actor.CanMove = false;
            }
        }
        else{
            Target.IsHidden = false;
        }
        
        if(Ticks == 7){  //Metamorphosis of main hero - update direction
            
        	int shift = 120;
            // The move goes against the current Mode (Mode 0 moves −120), and then Mode flips. Any
            // nonzero Mode becomes 0. For example, Mode 0 with PositionX 300 gives 180 and Mode 2.
            if(Mode == 0){
                shift = -120;
            }
            Target.PositionX += shift;
            
            X = Target.PositionX;
            
            Mode = (sbyte)(Mode == 0 ? 2 : 0);
            Target.Mode = Mode;

        }
        
        if(Ticks == 3){
            this.SetAnimTimerB(-10,this.Target2);
            
        	// This runs on tick 3, before the flip, so the offset follows the original Mode.
        	int offsetX = 20;
            if(Mode == 0){
                offsetX = -20;
            }
            
            GameScreen.FireAimedShot(0, 1, Target.PositionX + offsetX, Target.PositionY - Target.Size/2 + 2, Mode,Leader);
            if(SoundEnabled){
                AudioManager.PlayEffectSlotShifted(3,AudioManager.MusicVolume);
            }
        }
        
        if(Ticks == 20){
            this.SetRandomFlag(5,5,10,true);
            this.ApplyTargetState(2,this.Target2);

            // On tick 20, Mode has already flipped on tick 7, so these offsets point the other way
            // from the ones on tick 3.
            int offsetX = 20;
            if(Mode == 0){
                offsetX = -20;
            }
            
            if(!this.IsDead(2)){  //Submarine
                GameScreen.FireAimedShot(8, 0, Target2.PositionX,Target2.PositionY - Target2.Size/2,Mode,Leader);
                
                int effectLevel = 3;
                
                GameScreen.FireAimedShot(108, effectLevel, Target2.PositionX, Target2.PositionY - Target2.Size/2, Mode,Leader);
            }

            if(!this.IsDead(1)){
                GameScreen.FireAimedShot(0, 1, Target.PositionX + offsetX, Target.PositionY - Target.Size/2 + 2, Mode,Leader);

                offsetX = 10;
                if(Mode == 0){
                    offsetX = -10;
                }
                
                int effectLevel = 4;
                
                GameScreen.FireAimedShot(119, effectLevel, Target.PositionX + offsetX, Target.PositionY - Target.Size/2 + 2, Mode,Leader);
            }
            
            if(SoundEnabled){
                AudioManager.PlayEffectSlotShifted(3,AudioManager.MusicVolume);
            }
        }
        
        
        if(Ticks == 22){  //flag BIG on HERO
            
        	int offsetX = 10;
            if(Mode == 0){
                offsetX = -10;
            }
            
            GameScreen.FireAimedShot(173, 1, Target.PositionX + offsetX, Target.PositionY - Target.Size/2 + 2, Mode,Leader);
        }

        // Up to tick 11 the method returns here, so no movement happens and trails and splashes do
        // not age yet.
        if(Ticks <= 11){
            return;
        }
        
        // On ticks 12–17, DeltaX is set to 4×Tolerance in the direction of Mode, negative for Mode
        // 0.
        if(Ticks < 18){  //HERO is moving
            
            if(Mode == 0){
                Target.DeltaX = -Target.Tolerance*4;
            }
            else{
                Target.DeltaX = Target.Tolerance*4;
            }

            // Trails are added every other tick, or every tick for priority 35. Each one is placed
            // half a DeltaX behind the target.
            if(Ticks%2 == 0 || Priority == 35){ 

                SpriteObject trail = new SpriteObject(Target.PositionX - Target.DeltaX/2, Target.PositionY);
               
                Bullets.PushBack(trail);
                
            }
            
            if(!this.IsDead(1)){
                GameScreen.FireAimedShot(109, 0, Target.PositionX, Target.PositionY+5,Mode,Leader);
            }
            
            
            SpriteObject splash = new SpriteObject(Target.PositionX, Target.PositionY + 2);
            // The splash frame is (Ticks−12)/2, clamped to the last Overlay column. Tick 12 gives
            // 0 and tick 17 gives 2.
            splash.Phase = (Ticks-12)/2;
            if(splash.Phase >= Overlay.Columns){ 
                splash.Phase = Overlay.Columns-1;
            }
            Effects.PushBack(splash);    
        }
        else{ //HERO is back
            // From tick 18 the player may move again and the target's DeltaX is cleared.
            if(Target == GameScreen.Player){ //player support
                Actor.CanMove = true;
            }
            Target.DeltaX = 0;
        }
        
        for(int i = 0; i < Bullets.CountNullSafe(); i++){
            SpriteObject trail = (SpriteObject)Bullets.LookupAt(i);
            
            trail.Age = trail.Age + 1;
            
            // A trail is removed once its Age reaches 6 (6/2 = 3).
            if(trail.Age / 2 >= 3){
                Bullets.UnlinkItem(trail);
                i--;
            }
        }

        
        
        for(int i = 0; i < Effects.CountNullSafe(); i++){
            SpriteObject effect = (SpriteObject)Effects.LookupAt(i);
            
            effect.Age = effect.Age + 1;
            
            // A splash is removed at Age 5. The reset at the top of the method waits for this list
            // to be empty.
            if(effect.Age >= 5){
                Effects.DeleteSlot(i);
                i--;
            }
        }
    } 
    
}
