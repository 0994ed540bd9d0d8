public partial class BossAttack: ActorBase2 {
	
    /// <summary>
    /// Picks the sheets by mode, caps the attack at 30 ticks, and pushes 30 objects scattered
    /// around X,Y, each with a random velocity, starting Age and Phase.
    /// </summary>
    void SpawnRainBullets2(){
		//set type
		if(mode == 1){
			Sprite=new TileSheet(107,50,54,38,41);
		}
		else{
			Sprite=new TileSheet(108,38,38,32,32);
		}
		Shadow=new TileSheet(110,5,5);
		Icon=new TileSheet(109,9,9);
		
		StepLimit=30;
		Direction=2;
		for(int i=0;i<30;i++){
			SpriteObject o=new SpriteObject(X+TrigLookup.RandomPositiveNonZeroB(3),Y+TrigLookup.RandomPositiveNonZeroB(3));
			o.VelocityX=TrigLookup.RandomPositiveNonZeroB(5);
			o.VelocityY=(-5+TrigLookup.RandomPositiveNonZeroB(5));
			o.Age=TrigLookup.RandomWithSign(4);
			// With Friction 1 the phase is drawn across Shadow.Columns; otherwise the range grows
			// by one for each mode step.
			if(Friction==1){
				o.Phase=TrigLookup.RandomWithSign(Shadow.Columns);
			}
			else{
				o.Phase=TrigLookup.RandomWithSign(2+mode);
			}
			bullets.PushBack(o);
		}
	}
	
	void SpawnBulletWall(){
		// DeltaX is -10, or 10 when Mode is 2; the same Mode test below mirrors each bullet's
		// stagger and each shot's start offset.
		DeltaX = -10;
		if(Mode==2){
			DeltaX=10;
		}
		//set type
		if(mode == 1){
			Sprite=new TileSheet(423,32,60);
		}
		else if(mode == 2){
			Sprite=new TileSheet(444,9);
		}
		else{
			Sprite=new TileSheet(322,32,60);
		}
		
		Direction=1;
		StepLimit = 12;
		// The branches differ only in count and spacing: mode 0 makes 3 bullets 15 apart from 15
		// above Y, while modes 1 and 2 make 4 and 5 bullets 14 apart from 21 above Y.
		if(mode == 0){
			for(int i=0;i<3;i++){
					SpriteObject o = new SpriteObject(X, (Y -15 + i*15));
					if(Mode==2){
						// Each row is staggered 6 more units along x, e.g. i=2 sits 12 left of X
						// when Mode is 2, otherwise 12 right.
						o.X -= (6*i);
					}else{
						o.X += (6*i);
					}
					o.MaxAge = 12;
					bullets.PushBack(o);
					int shotX = o.X;
						shotX = Mode != 2 ? shotX-(10) : shotX+10;
					// The shot starts 17 above the bullet and 10 units beyond it toward DeltaX,
					// then travels 12*DeltaX, which is 120 units the same way.
					GameScreen.QueueMoveEvent(62,0,shotX,(o.Y-17),(shotX+12*DeltaX),(o.Y-17),Mode,Leader);
			}
		}
		else if(mode == 1){
			for(int i=0;i<4;i++){
					SpriteObject o = new SpriteObject(X, (Y -21 + i*14));
					if(Mode==2){
						o.X -= (6*i);
					}else{
						o.X += (6*i);
					}
					o.MaxAge = 12;
					bullets.PushBack(o);
					int shotX = o.X;
						shotX = Mode != 2 ? shotX-(10) : shotX+10;
					GameScreen.QueueMoveEvent(62,0,shotX,(o.Y-17),(shotX+12*DeltaX),(o.Y-17),Mode,Leader);
			}
		}
		else if(mode == 2){
			for(int i=0;i<5;i++){
					SpriteObject o = new SpriteObject(X, (Y -21 + i*14));
					if(Mode==2){
						o.X -= (6*i);
					}else{
						o.X += (6*i);
					}
					o.MaxAge = 12;
					bullets.PushBack(o);
					int shotX = o.X;
						shotX = Mode != 2 ? shotX-(10) : shotX+10;
					GameScreen.QueueMoveEvent(62,0,shotX,(o.Y-17),(shotX+12*DeltaX),(o.Y-17),Mode,Leader);
			}
		}
	}
	
	void UpdateBullets2(){//attack phase
		// On ticks 2, 4 and 6, X is overwritten with Damage - Score*24, so that tick's DeltaX step
		// is discarded.
		X+=DeltaX;
		Y+=DeltaY;
		if(Ticks == 2 || Ticks==4 || Ticks == 6){
			X = (Damage - Score * 24);
		}
			
		// DeltaX can pass 20 by one step, e.g. Score 3 takes it from 20 to 26, then it stops
		// growing.
		if(Ticks >= 7){
			if(DeltaX <= 20)
				DeltaX+=(Score*2);
		}
			
		//manage bullets
		for(int i=0;i<bullets.CountNullSafe();i++){
			SpriteObject o = (SpriteObject)bullets.LookupAt(i);
			o.MoveByVelocity();
			if(Friction==0){
				if(o.Age==2){
					o.Phase=0;
				}
			}
			if(o.Age >= o.MaxAge){
				bullets.UnlinkItem(o);
				i--;
			}
		}
		
		//spawn bullets
		if(Ticks<StepLimit ){
			if(Friction == 1){
				// Path needs an entry for every tick below StepLimit. A value n gives n+1 bullets
				// 20 apart, centred on Y, with the middle ones living longer, e.g. n=4 gives
				// MaxAge 2,4,6,4,2.
				for(int i=0;i<=Path[Ticks];i++){
					SpriteObject b = new SpriteObject();
					b.X = X;
					b.Y = (Y-Path[Ticks]*10+i*20);
					if(Path[Ticks]<2 )
						b.MaxAge = 2;
					else if(Path[Ticks]==2 )
						b.MaxAge = (i==1 ? 4 : 2);
					else if(Path[Ticks]==3 )
						b.MaxAge = ((i>=1 && i<=2) ? 4 : 2);
					else
							b.MaxAge = (i==2 ? 6 : i==1 || i==3 ? 4 : 2);
					bullets.PushBack(b);
				}
			}
			else if(Path[Ticks]==2 ){
				SpriteObject b = new SpriteObject();
				b.X = X;
				b.Y = Y;
				b.Phase = 1;
				b.MaxAge = 4;
				bullets.PushBack(b);
			}
		}
		
		//reset
		if(Ticks >= StepLimit  && bullets.CountNullSafe()==0){
			OnReset();
		}
	}
	
	void UpdateBulletsOnArena(){
		if(Ticks == 10){
			Delay = -1;
		}
		//manage bullets
		for(int i=0;i<bullets.CountNullSafe();i++){
			SpriteObject o = (SpriteObject)bullets.LookupAt(i);
			o.MoveByVelocity();
			// Once Loops is 1, Age MaxAge-1 gives Phase 1, and out-of-range phases are forced to
			// 2.
			if(o.Loops==1){
				if(o.Age>o.MaxAge -2 ){
					o.Phase = (2-(o.MaxAge-o.Age));
				}
				if(o.Phase>2 || o.Phase<0){
					o.Phase = 2;
				}
			}
			//death
			if(o.Age<o.BoostAge){
				o.VelocityY++;
			}
			else if(o.Age==o.BoostAge){
				//stop
				o.VelocityX=0;
				o.VelocityY=0;
				//check block
				int cell=GameClient.Map.GetCellValue(o.X,o.Y);
				// Cells 0 and 2 keep the object and may turn a phase 2 or 3 object into the Loops
				// 1 sequence; any other cell sets Age 100, so it is removed this same tick.
				bool a=cell==0 || cell==2;
				if(a){
					//explode
					if(Priority!=115){
						if(TrigLookup.RandomWithSign(2)==0){
							if(o.Phase==2 || o.Phase==3){
								o.Loops = 1;
								o.Phase = 0;
							}
						}
					}
				}else{//fade
					o.Age=100;
				}
			}
			//remove
			if(o.Age>=100 || o.Age>=o.MaxAge ){
				bullets.UnlinkItem(o);
				i--;
			}
		}
		
		//reset
		if(
			(Ticks >= StepLimit  && bullets.CountNullSafe()==0) || Ticks>=80
		){
			// Tick 80 forces a reset even while bullets remain.
			OnReset();
		}
	}
	
	/// <summary>
	/// When enraged, it moves through tick 5, halts, and from tick 10 seeks target; otherwise it
	/// waits for bullets to clear, then resets and fires an aimed shot.
	/// </summary>
	public void UpdatePhase(){
		if(IsEnraged){
			//manage bullets
			if(Ticks %2==0){
				for(int i=0;i<3;i++){
					SpriteObject o = new SpriteObject(X+TrigLookup.RandomPositiveNonZeroB(4),Y+TrigLookup.RandomPositiveNonZeroB(4));
					o.Age = TrigLookup.RandomWithSign(3);
					bullets.PushBack(o);
				}
			}
			if(Ticks <= 5){
				X+=DeltaX;
				Y+=DeltaY;
			}
			if(Ticks ==5){
				DeltaX=0;
				DeltaY=0;
			}
			if(Ticks==10){
				StepLimit= 60;
				Tolerance = 10000;
				Direction = 2;
				InitializeVelocity();
			}
			if(Ticks>=10){
				SeekStepB(target,0);
			}
		}else{
			//wait phase
			//reset
			if(bullets.CountNullSafe()==0 ){
				OnReset();
				GameScreen.FireAimedShot(91,0,X,Y,Mode,Leader);
			}
		}
		
		//manage bullets
		for(int i=0;i<bullets.CountNullSafe();i++){
			// In either branch, every object falls 2 per tick and is removed at Age 6.
			SpriteObject o = (SpriteObject)bullets.LookupAt(i);
			o.Y += 2;
			o.Age++;
			if(o.Age>=6){
				bullets.UnlinkItem(o);
				i--;
			}
		}
	}
	
	public void ChooseRandomVelocity(){
		int A=0;
		if(mode == 1){
			A=50;
		}
		// Mode 1 moves the arguments from 150,400 and 700,1000 to 200,500 and 750,1100; DeltaY is
		// negated.
		DeltaX = TrigLookup.RandomSignedInRangeC(150+A, 400+A*2);
		DeltaY = -TrigLookup.RandomWithSign(700+A, 1000+A*2);
	}
	
	public void OnPlayerHit(){
	}
}
