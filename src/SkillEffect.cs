/// <summary>
/// Holds one visual skill effect whose behaviour is chosen entirely by SkillId. The constructor
/// picks tile sheets, a frame delay and offsets for that id, and for particle-style ids fills
/// EffectBuffs with SpriteObject entries. UpdateLogic advances frame counters, moves, recycles or
/// spawns those particles, and then compares elapsed server time against LifeSpan. DrawEffect and,
/// for a few ids, DrawGlow render from the same shared state, so the fields the constructor sets
/// for an id must match the case that reads them there. The lifespan methods all record
/// GameClient.LastServerTime as startTime for that later comparison.
/// </summary>
public class SkillEffect {
	public Actor3 Owner;
	public short SkillId;
	public short Grade;
	/// <summary>
	/// Set to 0 or -1 per id by the constructor; for SkillHourglass, UpdateLogic flips it between
	/// -1 and 0 on each blank animation step.
	/// </summary>
	public sbyte PhaseState;
	/// <summary>
	/// Compared in UpdateLogic against LastServerTime minus startTime, and passed by SendStatus as
	/// the status duration.
	/// </summary>
	public int LifeSpan;
	/// <summary>
	/// Number of pellets or tint dots kept in circulation; UpdateLogic respawns entries below this
	/// index and deletes entries at or above it once they pass the top limit.
	/// </summary>
	public int ActiveCount;
	public const short SkillAimedShot = 1003;
	public const short SkillSpreadShot = 1002;
	public const short SkillPlainShot = 1004;
	public const short SkillTintCyan = 1019;
	public const short SkillTintAmber = 1020;
	public const short SkillTintPink = 1021;
	public const short SkillTintGreen = 1022;
	public const short SkillTintBlue = 1023;
	public const short SkillRingBurst = 2004;
	public const short SkillSpreadWave = 2008;
	public const short SkillDualLane = 2010;
	public const short SkillPelletA = 1010;
	public const short SkillPelletB = 1011;
	public const short SkillPelletC = 1012;
	public const short SkillPelletD = 1013;
	public const short SkillPelletE = 1014;
	public const short SkillHourglass = 2017;
	public const short SkillMorningPhase = 2018;
	public const short SkillNightPhase = 2019;
	public const short SkillNoonPhase = 2020;
	public const short SkillBlueRunes = 2028;
	public const short SkillGoldRunes = 2032;
	public const short SkillCrystalRain = 2035;
	public const short SkillEchoWave = 2037;
	public const short SkillEchoPulse = 2040;
	public const short SkillRotatingDisc = 2042;
	public const short SkillSegmentedChain = 2053;
	public const short SkillTwinLanes = 2054;
	public const short SkillHealPulse = 2057;
	public const short SkillFlameRing = 2059;
	public const short SkillDoubleOrbit = 2060;
	public const short SkillFrostNova = 2061;
	public const short SkillMoonArc = 2064;
	public const short SkillStarBurst = 2067;
	public const short SkillSpinner = 2070;
	public const short SkillBuffAura = 2072;
	public const short SkillDebuffAura = 2073;
	private TileSheet primarySheet;
	private TileSheet secondarySheet;
	/// <summary>
	/// Frame counter used only by SkillRingBurst; UpdateLogic keeps it in 0..primarySheet.Rows.
	/// </summary>
	private int frameIndex;
	/// <summary>
	/// SkillDoubleOrbit frame on secondarySheet, cycled through 0, 1 and 2 by UpdateLogic.
	/// </summary>
	private int secondaryFrame;
	/// <summary>
	/// Only set for SkillSegmentedChain: one sheet per animation step, picked through
	/// FrameSequence.
	/// </summary>
	private TileSheet[] sheetSequence;
	public bool IsAlive;
	public bool HasAnchor;
	public short ShiftX;
	public short ShiftY;
	public short ShiftZ;
	/// <summary>
	/// Maps an animation step to a frame or sheet index; SkillRotatingDisc uses 0, 1, 2, 1 so the
	/// disc swings back instead of jumping from 2 to 0.
	/// </summary>
	public int[] FrameSequence;
	public int OffsetX;
	public int OffsetY;
	public int TintColor;
	/// <summary>
	/// Per-effect tick counter that drives the spawn schedules in UpdateLogic.
	/// </summary>
	public int Age;
	private long startTime;
	private int sparkSetting;
	/// <summary>
	/// Last anchor passed to DrawEffect for SkillTwinLanes; SpawnSparks and UpdateLogic spawn
	/// around it. Sparks made in the constructor see the default 0, 0.
	/// </summary>
	private int originX;
	private int originY;
	/// <summary>
	/// Used by SkillTwinLanes only: added to originX each tick and copied into the flash sprite's
	/// VelocityY; stays 0 until Age 8, then becomes -25.
	/// </summary>
	private int VelocityY;
	/// <summary>
	/// Records the current server time so that UpdateLogic measures LifeSpan from this call.
	/// </summary>
	public void StartLifeSpan(int duration)
	{
		startTime = GameClient.LastServerTime;
		LifeSpan = duration;
	}
	public void SetGrade(short grade)
	{
		this.Grade = grade;
	}
	public void DrawNoop(CustomGuiRenderer canvas)
	{
	}
	/// <summary>
	/// Only three ids change OffsetY; a null owner or any other id leaves it unchanged. With
	/// owner.Height 40 the result is -40 / 2 + 5 = -15.
	/// </summary>
	public void PositionByOwner(Actor3 owner)
	{
		if (owner != null) switch (SkillId) {
		case SkillAimedShot: 
			OffsetY = -owner.Height / 2 + 5;
			break;
		case SkillSpreadShot: 
			OffsetY = 0;
			break;
		case SkillSegmentedChain: 
			OffsetY = -owner.Height / 2 + 5;
			break;
		}
	}
	public void ApplyGrade(short grade)
	{
		this.Grade = grade;
	}
	/// <summary>
	/// Renders the effect for SkillId at anchor x, y; ids without a case draw nothing. Frame choice
	/// comes either from GameClient.FrameCounter divided by frameDelay or from each particle's own
	/// Phase and Age.
	/// </summary>
	public void DrawEffect(CustomGuiRenderer canvas, int x, int y)
	{
		short id = SkillId;
		switch (id) {
		case SkillRingBurst: 
			primarySheet.DrawTop(frameIndex, x, y, 0, 3, canvas);
			break;
		case SkillTwinLanes: 
		{
			int i = 0;
			// Size 1 is the flash sprite and Size 0 a spark. Both are drawn at absolute sprite
			// coordinates, without adding x, y, because they were spawned around originX and
			// originY.
			while (i < EffectBuffs.CountNullSafe()) {
				SpriteObject sprite = (SpriteObject)EffectBuffs.LookupAt(i);
				if (sprite.Size == 1) {
					primarySheet.DrawSmall(sprite.Age / 2 % primarySheet.Columns, sprite.X, sprite.Y, 0, 33, canvas);
				}
				else if (sprite.Size == 0) {
					secondarySheet.DrawSmall((sprite.Phase + sprite.Age / 2) % secondarySheet.Columns, sprite.X, sprite.Y, 0, 3, canvas);
				}
				i++;
			}
			// Storing the anchor here lets the next sparks spawned by SpawnSparks and UpdateLogic
			// follow where the effect was last drawn.
			originX = x;
			originY = y;
			break;
		}
		case SkillAimedShot: 
			// Frame = FrameCounter / frameDelay mod Columns; with frameDelay 6 and FrameCounter 40
			// this is step 6, wrapped by the column count.
			primarySheet.DrawTop(GameClient.FrameCounter / frameDelay % primarySheet.Columns, x + OffsetX, y + OffsetY, 0, 3, canvas);
			break;
		case SkillSpreadShot: 
		case SkillSpreadWave: 
		{
			int i = 0;
			while (i < EffectBuffs.CountNullSafe()) {
				SpriteObject sprite = (SpriteObject)EffectBuffs.LookupAt(i);
				// Adding each sprite's random Phase to its Age keeps particles out of step with
				// each other.
				primarySheet.DrawTop((sprite.Phase + sprite.Age) % primarySheet.Columns, x + sprite.X, y + sprite.Y, 0, 3, canvas);
				i++;
			}
			break;
		}
		case SkillDualLane: 
		{
			int i = 0;
			while (i < EffectBuffs.CountNullSafe()) {
				SpriteObject sprite = (SpriteObject)EffectBuffs.LookupAt(i);
				if (sprite.Size == 0) {
					primarySheet.DrawTop((sprite.Phase + sprite.Age) % primarySheet.Columns, x + sprite.X, y + sprite.Y, 0, 3, canvas);
				}
				else {
					secondarySheet.DrawTop((sprite.Phase + sprite.Age) % secondarySheet.Columns, x + sprite.X, y + sprite.Y, 0, 3, canvas);
				}
				i++;
			}
			break;
		}
		case SkillPelletA: 
		case SkillPelletB: 
		case SkillPelletC: 
		case SkillPelletD: 
		case SkillPelletE: 
		{
			int i = 0;
			while (i < EffectBuffs.CountNullSafe()) {
				SpriteObject sprite = (SpriteObject)EffectBuffs.LookupAt(i);
				// Size chooses a block of five frames and Phase a frame inside it; Size 3 with
				// Phase 2 draws frame 17.
				primarySheet.DrawSmall(sprite.Phase + sprite.Size * 5, x + sprite.X, y + sprite.Y, 0, 3, canvas);
				i++;
			}
			break;
		}
		case SkillHourglass: 
		{
			// The modulus is Columns + 1, so one step in each cycle has no frame and nothing is
			// drawn; UpdateLogic watches for that same step.
			int frame = GameClient.FrameCounter / frameDelay % (primarySheet.Columns + 1);
			if (frame < primarySheet.Columns) {
				primarySheet.DrawTop(frame, x + OffsetX, y + OffsetY, 0, 33, canvas);
			}
			break;
		}
		case SkillMorningPhase: 
			// FrameCounter mod 24 splits time into three 8-frame windows, one each for the
			// morning, noon and night ids, and each window uses its own pair of frames (0–1, 2–3,
			// 4–5). At FrameCounter 50, 50 mod 24 is 2, so only morning draws, with frame 50 / 3
			// mod 2 = 0.
			if (GameClient.FrameCounter % 24 < 8) {
				primarySheet.DrawTop(GameClient.FrameCounter / frameDelay % 2, x + OffsetX, y + OffsetY, 0, 3, canvas);
			}
			break;
		case SkillNoonPhase: 
			if (GameClient.FrameCounter % 24 >= 8 && GameClient.FrameCounter % 24 < 16) {
				primarySheet.DrawTop(2 + GameClient.FrameCounter / frameDelay % 2, x + OffsetX, y + OffsetY, 0, 3, canvas);
			}
			break;
		case SkillNightPhase: 
			if (GameClient.FrameCounter % 24 >= 16) {
				primarySheet.DrawTop(4 + GameClient.FrameCounter / frameDelay % 2, x + OffsetX, y + OffsetY, 0, 3, canvas);
			}
			break;
		case SkillTintCyan: 
		case SkillTintAmber: 
		case SkillTintPink: 
		case SkillTintGreen: 
		case SkillTintBlue: 
		{
			// The colour is set once; each dot is then a filled square whose side is its Size.
			canvas.SetColorFromInt(TintColor);
			int i = 0;
			while (i < EffectBuffs.CountNullSafe()) {
				SpriteObject sprite = (SpriteObject)EffectBuffs.LookupAt(i);
				canvas.DrawRect(x + sprite.X, y + sprite.Y, sprite.Size, sprite.Size);
				i++;
			}
			break;
		}
		case SkillGoldRunes: 
		{
			int i = 0;
			while (i < EffectBuffs.CountNullSafe()) {
				SpriteObject sprite = (SpriteObject)EffectBuffs.LookupAt(i);
				// Draws only the top 8 source rows of the tile in row Phase, shifted up by 4
				// pixels; DrawGlow draws the rows from offset 8 onward in a second pass.
				if (primarySheet.GetLargeImage() != null) {
					canvas.DrawHolderScaled(primarySheet.GetLargeImage(), 0, sprite.Phase * primarySheet.TileHeight, primarySheet.TileWidth, 8, 0, x + sprite.X, y + sprite.Y - 7 + 3, 33);
				}
				i++;
			}
			break;
		}
		case SkillBlueRunes: 
		{
			int i = 0;
			while (i < EffectBuffs.CountNullSafe()) {
				SpriteObject sprite = (SpriteObject)EffectBuffs.LookupAt(i);
				if (primarySheet.GetLargeImage() != null) {
					// Same split as the gold runes but with 10 rows here; DrawGlow draws the rows
					// from offset 10.
					canvas.DrawHolderScaled(primarySheet.GetLargeImage(), 0, sprite.Phase * primarySheet.TileHeight, primarySheet.TileWidth, 10, 0, x + sprite.X, y + sprite.Y - 9 + 3, 33);
				}
				i++;
			}
			break;
		}
		case SkillRotatingDisc: 
		{
			// With frameDelay 4 and FrameCounter 20, step is 5 mod 4 = 1, so FrameSequence gives
			// frame 1.
			int step = GameClient.FrameCounter / frameDelay % FrameSequence.Length;
			primarySheet.DrawTop(FrameSequence[step], x + OffsetX, y + OffsetY, 0, 33, canvas);
			break;
		}
		case SkillCrystalRain: 
		case SkillStarBurst: 
		case SkillSpinner: 
			primarySheet.DrawTop(GameClient.FrameCounter / frameDelay % primarySheet.Columns, x + OffsetX, y + OffsetY, 0, 3, canvas);
			break;
		case SkillSegmentedChain: 
		{
			int step = GameClient.FrameCounter / frameDelay % FrameSequence.Length;
			// Each step picks a whole sheet and draws its tile 0; DrawGlow draws tile 1 of the
			// same sheet for the same step.
			sheetSequence[FrameSequence[step]].DrawTop(0, x + OffsetX, y + OffsetY, 0, 3, canvas);
			break;
		}
		case SkillFlameRing: 
		{
			int i = 0;
			while (i < EffectBuffs.CountNullSafe()) {
				SpriteObject sprite = (SpriteObject)EffectBuffs.LookupAt(i);
				if (primarySheet.GetLargeImage() != null) {
					canvas.DrawHolderScaled(primarySheet.GetLargeImage(), 0, sprite.Phase * primarySheet.TileHeight, primarySheet.TileWidth, 21, 0, x + sprite.X, y + sprite.Y + 5, 33);
				}
				i++;
			}
			break;
		}
		case SkillDoubleOrbit: 
		{
			// Draws at the Owner field's position rather than x, y, so Owner must be set before
			// drawing this id.
			if (secondarySheet != null) {
				secondarySheet.DrawTop(secondaryFrame, Owner.PositionX, Owner.PositionY - Owner.Height, 0, 3, canvas);
			}
			int i = 0;
			while (i < EffectBuffs.CountNullSafe()) {
				SpriteObject sprite = (SpriteObject)EffectBuffs.LookupAt(i);
				if (primarySheet.GetLargeImage() != null) {
					canvas.DrawHolderScaled(primarySheet.GetLargeImage(), 0, sprite.Phase * primarySheet.TileHeight, primarySheet.TileWidth, 10, 0, x + sprite.X, y + sprite.Y - 5, 33);
				}
				i++;
			}
			break;
		}
		}
	}
	/// <summary>
	/// Adds ten Size 0 sparks around originX, originY. It reads secondarySheet.Columns, so the
	/// sheets must be loaded before the first call.
	/// </summary>
	public void SpawnSparks()
	{
		int i = 0;
		while (i < 10) {
			SpriteObject spark = new SpriteObject(originX + TrigLookup.RandomPositiveNonZeroB(20), originY - TrigLookup.RandomWithSign(30) + 10);
			spark.VelocityY = -2 - TrigLookup.RandomWithSign(4);
			spark.Size = 0;
			spark.Phase = TrigLookup.RandomWithSign(secondarySheet.Columns);
			spark.MaxAge = TrigLookup.RandomWithSign(12, 20);
			EffectBuffs.PushBack(spark);
			i++;
		}
	}
	/// <summary>
	/// Loads both SkillTwinLanes sheets and seeds the first sparks. The sheet assignments must come
	/// before SpawnSparks, which reads secondarySheet.
	/// </summary>
	private void InitSparkSheets()
	{
		sparkSetting = 15;
		primarySheet = new TileSheet(LoadedImage.LoadImageFromText("/eff/n2.png"), 66, 15, 55, 1);
		secondarySheet = new TileSheet(LoadedImage.LoadImageFromText("/eff/n3.png"), 67, 3, 25, 1);
		SpawnSparks();
	}
	public void RefreshLifeSpan(int duration)
	{
		startTime = GameClient.LastServerTime;
		LifeSpan = duration;
	}
	/// <summary>
	/// Re-randomises a particle's Phase and position and sets Size from the pellet id; other ids
	/// keep the existing Size. Returns the same object it was given.
	/// </summary>
	public SpriteObject ResetParticle(SpriteObject particle)
	{
		particle.Phase = TrigLookup.RandomWithSign(5);
		particle.X = TrigLookup.RandomPositiveNonZeroB(15);
		particle.Y = 10 - TrigLookup.RandomWithSign(40);
		if (SkillId == SkillPelletA) {
			particle.Size = 0;
		}
		else if (SkillId == SkillPelletB) {
			particle.Size = 1;
		}
		else if (SkillId == SkillPelletC) {
			particle.Size = 3;
		}
		else if (SkillId == SkillPelletD) {
			particle.Size = 2;
		}
		else if (SkillId == SkillPelletE) {
			particle.Size = 4;
		}
		return particle;
	}
	public void SetGradeLevel(short grade)
	{
		this.Grade = grade;
	}
	/// <summary>
	/// Divisor for FrameCounter in frame selection; the constructor sets 6 by default and 2, 3 or 4
	/// for some ids.
	/// </summary>
	private sbyte frameDelay;
	public ObjectList AttributeBuffs;
	public ObjectList EffectBuffs;
	public short PendingTrigger;
	/// <summary>
	/// Defaults apply first (frameDelay 6, 12 particles) and the switch overrides them per id. In
	/// frozen state the particle ids create half as many particles.
	/// </summary>
	public SkillEffect(short skillId)
	{
		AttributeBuffs = new ObjectList("MainBuff.vecInfoAtt");
		EffectBuffs = new ObjectList("MainBuff.vecEffBuff");
		PendingTrigger = -1;
		SkillId = skillId;
		PhaseState = 0;
		frameDelay = 6;
		int count = 12;
		short id = SkillId;
		switch (id) {
		case SkillRingBurst: 
			primarySheet = new TileSheet(LoadedImage.LoadImageFromText("/test_eff/skill3/eff.png"), 7);
			break;
		case SkillTwinLanes: 
		{
			InitSparkSheets();
			break;
		}
		case SkillAimedShot: 
			primarySheet = new TileSheet(90, 26, 19);
			break;
		case SkillSpreadShot: 
		{
			primarySheet = new TileSheet(110, 5, 5);
			if (GameClient.IsInFrozenState()) {
				count = 6;
			}
			int i = 0;
			while (i < count) {
				// The start position is copied into Scale and Rotation so UpdateLogic can return
				// the sprite there after each run.
				SpriteObject sprite = new SpriteObject(TrigLookup.RandomPositiveNonZeroB(22), 8 + -TrigLookup.RandomWithSign(18));
				sprite.Phase = TrigLookup.RandomWithSign(primarySheet.Columns);
				sprite.Scale = sprite.X;
				sprite.Rotation = sprite.Y;
				sprite.VelocityX = 0;
				sprite.VelocityY = -TrigLookup.RandomWithSign(2, 4);
				sprite.MaxAge = TrigLookup.RandomWithSign(15, 20);
				EffectBuffs.PushBack(sprite);
				i++;
			}
			break;
		}
		case SkillSpreadWave: 
		{
			primarySheet = new TileSheet(105, 5, 5);
			count = 16;
			if (GameClient.IsInFrozenState()) {
				count = 8;
			}
			int i = 0;
			while (i < count) {
				SpriteObject sprite = new SpriteObject();
				int slot = i;
				sprite.Phase = TrigLookup.RandomWithSign(4);
				// Slots 0..7 give x = -16, -8, -8, 0, 0, 8, 8, 16, so each column has one sprite
				// rising from 0 and one falling from -50. Slots 8 and up repeat the columns half a
				// run ahead.
				sprite.X = -16 + (slot % 8 + 1) / 2 * 8;
				sprite.Y = 0;
				if (slot % 2 == 1) {
					sprite.Y = -50;
				}
				sprite.Scale = sprite.X;
				sprite.Rotation = sprite.Y;
				sprite.VelocityX = 0;
				if (slot % 2 == 1) {
					sprite.VelocityY = 3;
				}
				else {
					sprite.VelocityY = -3;
				}
				sprite.MaxAge = 20;
				if (i >= 8) {
					// Y and Age are changed after Scale and Rotation were copied, so these sprites
					// start mid-run but respawn at the normal 0 or -50.
					sprite.Y = -25;
					sprite.Age = sprite.MaxAge / 2;
				}
				EffectBuffs.PushBack(sprite);
				i++;
			}
			break;
		}
		case SkillDualLane: 
		{
			primarySheet = new TileSheet(105, 5, 5);
			secondarySheet = new TileSheet(110, 5, 5);
			count = 16;
			if (GameClient.IsInFrozenState()) {
				count = 8;
			}
			int i = 0;
			while (i < count) {
				SpriteObject sprite = new SpriteObject();
				int slot = i;
				// Pairs of slots share a column: slots 0–1 give -16, slots 2–5 give -8, slots 6–9
				// give 0. Odd slots use the secondary sheet and fall from -50; even slots use the
				// primary sheet and rise from 0.
				sprite.X = -16 + (slot / 2 + 1) / 2 * 8;
				sprite.Y = 0;
				if (slot % 2 == 1) {
					sprite.Size = 1;
					sprite.Y = -50;
					sprite.Phase = TrigLookup.RandomWithSign(secondarySheet.Columns);
				}
				else {
					sprite.Size = 0;
					sprite.Phase = TrigLookup.RandomWithSign(primarySheet.Columns);
				}
				sprite.Scale = sprite.X;
				sprite.Rotation = sprite.Y;
				sprite.VelocityX = 0;
				if (slot % 2 == 1) {
					sprite.VelocityY = 5;
				}
				else {
					sprite.VelocityY = -5;
				}
				sprite.MaxAge = 10;
				EffectBuffs.PushBack(sprite);
				i++;
			}
			break;
		}
		case SkillPelletA: 
		case SkillPelletB: 
		case SkillPelletC: 
		case SkillPelletD: 
		case SkillPelletE: 
		{
			primarySheet = new TileSheet(176, 3, 25, 1);
			count = 16;
			if (GameClient.IsInFrozenState()) {
				count = 8;
			}
			// Recorded so UpdateLogic keeps exactly this many pellets cycling.
			ActiveCount = count;
			int i = 0;
			while (i < count) {
				SpriteObject pellet = new SpriteObject();
				ResetParticle(pellet);
				pellet.VelocityY = -5;
				EffectBuffs.PushBack(pellet);
				i++;
			}
			break;
		}
		case SkillHourglass: 
			frameDelay = 2;
			OffsetY = 5;
			primarySheet = new TileSheet(180, 32, 63);
			break;
		case SkillMorningPhase: 
		case SkillNightPhase: 
		case SkillNoonPhase: 
			PhaseState = -1;
			frameDelay = 3;
			primarySheet = new TileSheet(203, 33, 24);
			break;
		case SkillTintCyan: 
		case SkillTintAmber: 
		case SkillTintPink: 
		case SkillTintGreen: 
		case SkillTintBlue: 
		{
			switch (skillId) {
			case SkillTintCyan: 
				TintColor = 8890951;
				break;
			case SkillTintAmber: 
				TintColor = 11960483;
				break;
			case SkillTintPink: 
				TintColor = 14784319;
				break;
			case SkillTintGreen: 
				TintColor = 7310769;
				break;
			case SkillTintBlue: 
				TintColor = 11807013;
				break;
			}
			count = 16;
			if (GameClient.IsInFrozenState()) {
				count = 8;
			}
			ActiveCount = count;
			int i = 0;
			while (i < count) {
				// Same random start as the respawn in UpdateLogic, giving Size 1 plus a random
				// amount up to the TrigLookup bound.
				SpriteObject dot = new SpriteObject(){X = TrigLookup.RandomPositiveNonZeroB(15), Y = 10 - TrigLookup.RandomWithSign(40), Size = 1+TrigLookup.RandomWithSign(3), VelocityY = -4};
				EffectBuffs.PushBack(dot);
				i++;
			}
			break;
		}
		case SkillGoldRunes: 
			primarySheet = new TileSheet(248, 40, 15);
			PhaseState = -1;
			break;
		case SkillBlueRunes: 
			primarySheet = new TileSheet(249, 42, 19);
			PhaseState = -1;
			break;
		case SkillRotatingDisc: 
			primarySheet = new TileSheet(250, 57, 57);
			frameDelay = 4;
			FrameSequence = new int[]{0, 1, 2, 1};
			OffsetY = 10;
			break;
		case SkillCrystalRain: 
			primarySheet = new TileSheet(308, 43, 30);
			frameDelay = 2;
			PhaseState = -1;
			break;
		case SkillSpinner: 
			primarySheet = new TileSheet(424, 3);
			frameDelay = 3;
			PhaseState = -1;
			break;
		case SkillStarBurst: 
			primarySheet = new TileSheet(425, 5);
			frameDelay = 3;
			PhaseState = -1;
			break;
		case SkillSegmentedChain: 
			// FrameSequence is 0..5 in order, so step n draws sheet n.
			sheetSequence = new TileSheet[]{new TileSheet(360, 32, 40), new TileSheet(361, 32, 40), new TileSheet(362, 32, 40), new TileSheet(363, 32, 40), new TileSheet(364, 32, 40), new TileSheet(365, 32, 40)};
			frameDelay = 2;
			PhaseState = -1;
			FrameSequence = new int[]{0, 1, 2, 3, 4, 5};
			break;
		case SkillFlameRing: 
			primarySheet = new TileSheet(401, 46, 21);
			PhaseState = -1;
			break;
		case SkillDoubleOrbit: 
			primarySheet = new TileSheet(432, 46, 21);
			secondarySheet = new TileSheet(400, 3);
			secondaryFrame = 0;
			break;
		}
	}
	public void ResetLifeSpan(int duration)
	{
		startTime = GameClient.LastServerTime;
		LifeSpan = duration;
	}
	public void RestartLifeSpan(int duration)
	{
		startTime = GameClient.LastServerTime;
		LifeSpan = duration;
	}
	public void ArmLifeSpan(int duration)
	{
		startTime = GameClient.LastServerTime;
		LifeSpan = duration;
	}
	/// <summary>
	/// Marks the effect as anchored and stores the three shift values; SetAnchorOff stores the same
	/// values but clears HasAnchor.
	/// </summary>
	public void SetAnchorOn(short shiftX, short shiftY, short shiftZ)
	{
		HasAnchor = true;
		this.ShiftX = shiftX;
		this.ShiftY = shiftY;
		this.ShiftZ = shiftZ;
	}
	public void SetAnchorOff(short shiftX, short shiftY, short shiftZ)
	{
		HasAnchor = false;
		this.ShiftX = shiftX;
		this.ShiftY = shiftY;
		this.ShiftZ = shiftZ;
	}
	public void RenderPassive(CustomGuiRenderer canvas)
	{
	}
	public void RenderIdle(CustomGuiRenderer canvas)
	{
	}
	/// <summary>
	/// Second drawing pass for four ids; for the rune ids and SkillSegmentedChain it draws the part
	/// of each tile that DrawEffect leaves out. Unlike DrawEffect, SkillDoubleOrbit here uses the
	/// owner parameter.
	/// </summary>
	public void DrawGlow(CustomGuiRenderer canvas, int x, int y, Actor3 owner)
	{
		short id = SkillId;
		switch (id) {
		case SkillGoldRunes: 
		{
			int i = 0;
			while (i < EffectBuffs.CountNullSafe()) {
				SpriteObject sprite = (SpriteObject)EffectBuffs.LookupAt(i);
				if (primarySheet.GetLargeImage() != null) {
					canvas.DrawHolderScaled(primarySheet.GetLargeImage(), 0, sprite.Phase * primarySheet.TileHeight + 8, primarySheet.TileWidth, 7, 0, x + sprite.X, y + sprite.Y + 3, 33);
				}
				i++;
			}
			break;
		}
		case SkillBlueRunes: 
		{
			int i = 0;
			while (i < EffectBuffs.CountNullSafe()) {
				SpriteObject sprite = (SpriteObject)EffectBuffs.LookupAt(i);
				if (primarySheet.GetLargeImage() != null) {
					canvas.DrawHolderScaled(primarySheet.GetLargeImage(), 0, sprite.Phase * primarySheet.TileHeight + 10, primarySheet.TileWidth, 9, 0, x + sprite.X, y + sprite.Y + 3, 33);
				}
				i++;
			}
			break;
		}
		case SkillSegmentedChain: 
		{
			int step = GameClient.FrameCounter / frameDelay % FrameSequence.Length;
			sheetSequence[FrameSequence[step]].DrawTop(1, x + OffsetX, y + OffsetY, 0, 3, canvas);
			break;
		}
		case SkillDoubleOrbit: 
		{
			if (secondarySheet != null) {
				secondarySheet.DrawTop(secondaryFrame, owner.PositionX, owner.PositionY - owner.Height, 0, 3, canvas);
			}
			int i = 0;
			while (i < EffectBuffs.CountNullSafe()) {
				SpriteObject sprite = (SpriteObject)EffectBuffs.LookupAt(i);
				if (primarySheet.GetLargeImage() != null) {
					canvas.DrawHolderScaled(primarySheet.GetLargeImage(), 0, sprite.Phase * primarySheet.TileHeight, primarySheet.TileWidth, 21, 0, x + sprite.X, y + sprite.Y + 5, 33);
				}
				i++;
			}
			break;
		}
		}
	}
	public void RenderStub(CustomGuiRenderer canvas)
	{
	}
	/// <summary>
	/// Starts a status on owner lasting LifeSpan for the three aura or heal ids; other ids send
	/// nothing.
	/// </summary>
	public void SendStatus(Actor3 owner)
	{
		switch (SkillId) {
		case SkillHealPulse: 
			owner.StartStatusEffect(3, LifeSpan);
			break;
		case SkillBuffAura: 
			owner.StartStatusEffect(23, LifeSpan);
			break;
		case SkillDebuffAura: 
			owner.StartStatusEffect(24, LifeSpan);
			break;
		}
	}
	public void ChangeGrade(short grade)
	{
		this.Grade = grade;
	}
	/// <summary>
	/// Advances one tick of per-id state, then runs the lifespan check for every id.
	/// </summary>
	public void UpdateLogic()
	{
		short id = SkillId;
		switch (id) {
		case SkillRingBurst: 
			if (GameClient.FrameCounter % 3 == 0) {
				frameIndex++;
				// The > test lets frameIndex reach Rows before wrapping, so it takes Rows + 1
				// values and advances every third frame.
				if (frameIndex > primarySheet.Rows) {
					frameIndex = 0;
				}
			}
			break;
		case SkillTwinLanes: 
		{
			// Timeline: ten sparks on every fifth frame, a flash sprite at Age 6, and from Age 8
			// the origin moves by -25 per tick.
			Age++;
			if (GameClient.FrameCounter % 5 == 0) {
				SpawnSparks();
			}
			originX += VelocityY;
			if (Age == 6) {
				SpriteObject flash = new SpriteObject(originX, originY);
				flash.VelocityY = 0;
				flash.Size = 1;
				flash.Phase = 0;
				flash.MaxAge = 10;
				EffectBuffs.PushBack(flash);
			}
			if (Age == 8) {
				VelocityY = -25;
			}
			int i = 0;
			while (i < EffectBuffs.CountNullSafe()) {
				SpriteObject sprite = (SpriteObject)EffectBuffs.LookupAt(i);
				sprite.MoveByVelocity();
				if (sprite.Size == 1) {
					sprite.VelocityY = VelocityY;
				}
				// After a removal, i-- makes the following i++ check the same index again.
				if (sprite.Age >= sprite.MaxAge) {
					EffectBuffs.UnlinkItem(sprite);
					i--;
				}
				i++;
			}
			// Ages 2, 5 and 8 each add four more sparks.
			if (Age < 10 && Age % 3 == 2) {
				int k = 0;
				while (k < 4) {
					SpriteObject spark = new SpriteObject(originX + TrigLookup.RandomPositiveNonZeroB(20), originY - TrigLookup.RandomWithSign(30) + 10);
					spark.VelocityY = -2 - TrigLookup.RandomWithSign(4);
					spark.Size = 0;
					spark.Phase = TrigLookup.RandomWithSign(secondarySheet.Columns);
					spark.MaxAge = TrigLookup.RandomWithSign(12, 20);
					EffectBuffs.PushBack(spark);
					k++;
				}
			}
			break;
		}
		case SkillSpreadShot: 
		case SkillSpreadWave: 
		case SkillDualLane: 
		{
			int i = 0;
			while (i < EffectBuffs.CountNullSafe()) {
				SpriteObject sprite = (SpriteObject)EffectBuffs.LookupAt(i);
				sprite.MoveByVelocity();
				// A finished sprite goes back to its stored start position with Age 0 instead of
				// being removed, so the particle count stays fixed.
				if (sprite.Age >= sprite.MaxAge) {
					sprite.Age = 0;
					sprite.X = sprite.Scale;
					sprite.Y = sprite.Rotation;
				}
				i++;
			}
			break;
		}
		case SkillPelletA: 
		case SkillPelletB: 
		case SkillPelletC: 
		case SkillPelletD: 
		case SkillPelletE: 
		{
			int i = 0;
			while (i < EffectBuffs.CountNullSafe()) {
				SpriteObject pellet = (SpriteObject)EffectBuffs.LookupAt(i);
				pellet.X += pellet.VelocityX;
				pellet.Y += pellet.VelocityY;
				// Pellets move by adding their velocity directly; one starting at Y 10 with
				// VelocityY -5 reaches -90 after 20 ticks.
				if (pellet.Y <= -90) {
					if (i >= ActiveCount) {
						EffectBuffs.DeleteSlot(i);
						i--;
					}
					else {
						ResetParticle(pellet);
					}
				}
				i++;
			}
			break;
		}
		case SkillHourglass: 
		{
			int frame = GameClient.FrameCounter / frameDelay % (primarySheet.Columns + 1);
			// Reaches the blank step that DrawEffect skips and toggles PhaseState there.
			if (frame == primarySheet.Columns) {
				if (PhaseState != -1) {
					PhaseState = -1;
				}
				else {
					PhaseState = 0;
				}
			}
			break;
		}
		case SkillTintCyan: 
		case SkillTintAmber: 
		case SkillTintPink: 
		case SkillTintGreen: 
		case SkillTintBlue: 
		{
			int i = 0;
			while (i < EffectBuffs.CountNullSafe()) {
				SpriteObject dot = (SpriteObject)EffectBuffs.LookupAt(i);
				dot.X += dot.VelocityX;
				dot.Y += dot.VelocityY;
				// Same recycle rule as the pellets but with a limit of -70, and Size is re-rolled.
				if (dot.Y <= -70) {
					if (i >= ActiveCount) {
						EffectBuffs.DeleteSlot(i);
						i--;
					}
					else {
						dot.X = TrigLookup.RandomPositiveNonZeroB(15);
						dot.Y = 10 - TrigLookup.RandomWithSign(40);
						dot.Size = 1+TrigLookup.RandomWithSign(3);
					}
				}
				i++;
			}
			break;
		}
		case SkillBlueRunes: 
		case SkillGoldRunes: 
		{
			// Rune sprites use Size 1 to mark entries that age and expire here.
			Age++;
			int i = 0;
			while (i < EffectBuffs.CountNullSafe()) {
				SpriteObject rune = (SpriteObject)EffectBuffs.LookupAt(i);
				if (rune.Size == 1) {
					rune.Age++;
					if (rune.Age >= rune.MaxAge) {
						EffectBuffs.UnlinkItem(rune);
						i--;
					}
				}
				i++;
			}
			// One rune is pushed on each even step of a 12-tick cycle, each higher and
			// shorter-lived than the last. At Age 24 the step is 0, giving Y 4 and MaxAge 8; it is
			// aged from the next tick and removed 8 ticks later.
			if (Age % 12 == 0) {
				SpriteObject rune = new SpriteObject();
				rune.Y = 4;
				rune.Phase = 0;
				rune.Size = 1;
				rune.MaxAge = 8;
				EffectBuffs.PushBack(rune);
			}
			else if (Age % 12 == 2) {
				SpriteObject rune = new SpriteObject();
				rune.Y = -2;
				rune.Phase = 0;
				rune.Size = 1;
				rune.MaxAge = 7;
				EffectBuffs.PushBack(rune);
			}
			else if (Age % 12 == 4) {
				SpriteObject rune = new SpriteObject();
				rune.Y = -8;
				rune.Phase = 1;
				rune.Size = 1;
				rune.MaxAge = 6;
				EffectBuffs.PushBack(rune);
			}
			else if (Age % 12 == 6) {
				SpriteObject rune = new SpriteObject();
				rune.Y = -14;
				rune.Phase = 2;
				rune.Size = 1;
				rune.MaxAge = 5;
				EffectBuffs.PushBack(rune);
			}
			else if (Age % 12 == 8) {
				SpriteObject rune = new SpriteObject();
				rune.Y = -20;
				rune.Phase = 3;
				rune.Size = 1;
				rune.MaxAge = 4;
				EffectBuffs.PushBack(rune);
			}
			else if (Age % 12 == 10) {
				SpriteObject rune = new SpriteObject();
				rune.Y = -26;
				rune.Phase = 3;
				rune.Size = 1;
				rune.MaxAge = 3;
				EffectBuffs.PushBack(rune);
			}
			break;
		}
		case SkillFlameRing: 
		{
			Age++;
			int i = 0;
			while (i < EffectBuffs.CountNullSafe()) {
				SpriteObject flame = (SpriteObject)EffectBuffs.LookupAt(i);
				if (flame.Size == 1) {
					flame.Age++;
					if (flame.Age >= flame.MaxAge) {
						EffectBuffs.UnlinkItem(flame);
						i--;
					}
				}
				i++;
			}
			// Same schedule as the runes, but every flame starts at Y 4 and only Phase and MaxAge
			// change.
			if (Age % 12 == 0) {
				SpriteObject flame = new SpriteObject();
				flame.Y = 4;
				flame.Phase = 0;
				flame.Size = 1;
				flame.MaxAge = 8;
				EffectBuffs.PushBack(flame);
			}
			else if (Age % 12 == 2) {
				SpriteObject flame = new SpriteObject();
				flame.Y = 4;
				flame.Phase = 0;
				flame.Size = 1;
				flame.MaxAge = 7;
				EffectBuffs.PushBack(flame);
			}
			else if (Age % 12 == 4) {
				SpriteObject flame = new SpriteObject();
				flame.Y = 4;
				flame.Phase = 1;
				flame.Size = 1;
				flame.MaxAge = 6;
				EffectBuffs.PushBack(flame);
			}
			else if (Age % 12 == 6) {
				SpriteObject flame = new SpriteObject();
				flame.Y = 4;
				flame.Phase = 2;
				flame.Size = 1;
				flame.MaxAge = 5;
				EffectBuffs.PushBack(flame);
			}
			else if (Age % 12 == 8) {
				SpriteObject flame = new SpriteObject();
				flame.Y = 4;
				flame.Phase = 3;
				flame.Size = 1;
				flame.MaxAge = 4;
				EffectBuffs.PushBack(flame);
			}
			else if (Age % 12 == 10) {
				SpriteObject flame = new SpriteObject();
				flame.Y = 4;
				flame.Phase = 3;
				flame.Size = 1;
				flame.MaxAge = 3;
				EffectBuffs.PushBack(flame);
			}
			break;
		}
		case SkillDoubleOrbit: 
		{
			// secondaryFrame cycles 0, 1, 2 on every fifth frame.
			if (GameClient.FrameCounter % 5 == 0) {
				secondaryFrame++;
				if (secondaryFrame > 2) {
					secondaryFrame = 0;
				}
			}
			Age++;
			int i = 0;
			while (i < EffectBuffs.CountNullSafe()) {
				SpriteObject orb = (SpriteObject)EffectBuffs.LookupAt(i);
				if (orb.Size == 1) {
					orb.Age++;
					if (orb.Age >= orb.MaxAge) {
						EffectBuffs.UnlinkItem(orb);
						i--;
					}
				}
				i++;
			}
			// Same 12-tick schedule as the flames, driving the orb strips that DrawEffect and
			// DrawGlow render.
			if (Age % 12 == 0) {
				SpriteObject orb = new SpriteObject();
				orb.Y = 4;
				orb.Phase = 0;
				orb.Size = 1;
				orb.MaxAge = 8;
				EffectBuffs.PushBack(orb);
			}
			else if (Age % 12 == 2) {
				SpriteObject orb = new SpriteObject();
				orb.Y = 4;
				orb.Phase = 0;
				orb.Size = 1;
				orb.MaxAge = 7;
				EffectBuffs.PushBack(orb);
			}
			else if (Age % 12 == 4) {
				SpriteObject orb = new SpriteObject();
				orb.Y = 4;
				orb.Phase = 1;
				orb.Size = 1;
				orb.MaxAge = 6;
				EffectBuffs.PushBack(orb);
			}
			else if (Age % 12 == 6) {
				SpriteObject orb = new SpriteObject();
				orb.Y = 4;
				orb.Phase = 2;
				orb.Size = 1;
				orb.MaxAge = 5;
				EffectBuffs.PushBack(orb);
			}
			else if (Age % 12 == 8) {
				SpriteObject orb = new SpriteObject();
				orb.Y = 4;
				orb.Phase = 3;
				orb.Size = 1;
				orb.MaxAge = 4;
				EffectBuffs.PushBack(orb);
			}
			else if (Age % 12 == 10) {
				SpriteObject orb = new SpriteObject();
				orb.Y = 4;
				orb.Phase = 3;
				orb.Size = 1;
				orb.MaxAge = 3;
				EffectBuffs.PushBack(orb);
			}
			break;
		}
		}
		// With startTime 1000 and LifeSpan 500, this sets IsAlive once LastServerTime reaches
		// 1501. It never clears IsAlive.
		if (GameClient.LastServerTime - startTime > LifeSpan) {
			IsAlive = true;
		}
	}
	/// <summary>
	/// Same effect as StartLifeSpan: restarts timing from the current server time.
	/// </summary>
	public void BeginLifeSpan(int duration)
	{
		startTime = GameClient.LastServerTime;
		LifeSpan = duration;
	}
}
