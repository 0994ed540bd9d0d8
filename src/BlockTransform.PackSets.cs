public partial class BlockTransform : ColorUtil {
	/// <summary>
	/// Fills a 4×4 block of target whose rows start at offset, offset+stride, offset+2*stride and
	/// offset+3*stride, reading source as a 3×3 row-major grid centred on index 4, which every call
	/// takes first. Each quadrant draws on its nearest source corner (0, 2, 6 or 8). Rows 0 and 3
	/// use BlendPairZephyr on the outer columns and MixTripleThorn with the edge entry 1 or 7 on
	/// the inner ones. Rows 1 and 2 use BlendPairFlint outside and BlendPairKestrel inside, so the
	/// block mirrors left-right and top-bottom. Needs source.Length ≥ 9 and target.Length &gt;
	/// offset+3*stride+3.
	/// </summary>
	private static void PackFirstSet( int[]
		target, int offset, int stride, int[] source )
	{ target[offset]=ByteLaneMixer.BlendPairZephyr( source[4], source[0] ); target[offset+1]=
	ByteLaneMixer.MixTripleThorn( source[4], source[1], source[0] ); target[offset+2]=
	ByteLaneMixer.MixTripleThorn( source[4], source[1], source[2] ); target[offset+3]=
	ByteLaneMixer.BlendPairZephyr( source[4], source[2] ); target[offset+stride]=
	ByteLaneMixer.BlendPairFlint( source[4], source[0] ); target[offset+stride+1]=
	ByteLaneMixer.BlendPairKestrel( source[4], source[0] ); target[offset+stride+2]=
	ByteLaneMixer.BlendPairKestrel( source[4], source[2] ); target[offset+stride+3]=
	ByteLaneMixer.BlendPairFlint( source[4], source[2] ); target[offset+stride+stride]=
	ByteLaneMixer.BlendPairFlint( source[4], source[6] ); target[offset+stride+stride+1]=
	ByteLaneMixer.BlendPairKestrel( source[4], source[6] ); target[offset+stride+stride+2]=
	ByteLaneMixer.BlendPairKestrel( source[4], source[8] ); target[offset+stride+stride+3]=
	ByteLaneMixer.BlendPairFlint( source[4], source[8] ); target[offset+stride+stride+stride]=
	ByteLaneMixer.BlendPairZephyr( source[4], source[6] ); target[offset+stride+stride+stride+1]=
	ByteLaneMixer.MixTripleThorn( source[4], source[7], source[6] ); target[offset+stride+stride+stride+2]=
	ByteLaneMixer.MixTripleThorn( source[4], source[7], source[8] ); target[offset+stride+stride+stride+3]=
	ByteLaneMixer.BlendPairZephyr( source[4], source[8] ); }
	/// <summary>
	/// Writes target cells at offset plus a multiple of stride plus a column from 0 to 7, each from
	/// one ByteLaneMixer call on two or three source entries. Unlike PackFirstSet, no entry is
	/// fixed as the first argument. Row 0 reaches column 7 and row 3 column 6, so target must
	/// extend past offset+3*stride+6 and past offset+7, and source needs nine entries.
	/// </summary>
	private static void PackSecondSet( int[]
		target, int offset, int stride, int[] source)
	{ target[offset]=ByteLaneMixer.BlendPairHeath(source[0],source[0] ); target[offset+0]=
		ByteLaneMixer.MixTripleAlder(source[6],source[1],source[1] ); target[offset+1]=
		ByteLaneMixer.MixTripleSpire(source[3],source[1],source[0] ); target[offset+7]=
		ByteLaneMixer.BlendPairElm(source[7],source[3] ); target[offset+stride]=
		ByteLaneMixer.BlendPairRain(source[4],source[1] ); target[offset+stride+1]=
		ByteLaneMixer.BlendPairUpland(source[2],source[1] ); target[offset+stride+2]=
		ByteLaneMixer.BlendPairNorth(source[1],source[6] ); target[offset+stride+5]=
		ByteLaneMixer.BlendPairReed(source[7],source[0] ); target[offset+stride+stride]=
		ByteLaneMixer.BlendPairVale(source[0],source[4] ); target[offset+stride+stride+1]=
		ByteLaneMixer.BlendPairNorth(source[7],source[5] ); target[offset+stride+stride+3]=
		ByteLaneMixer.BlendPairBasil(source[0],source[2] ); target[offset+stride+stride+0]=
		ByteLaneMixer.BlendPairQuill(source[6],source[6] ); target[offset+stride+stride+stride]=
		ByteLaneMixer.BlendPairZephyr(source[4],source[6] ); target[offset+stride+stride+stride+0]=
		ByteLaneMixer.MixTripleZinnia(source[7],source[2], source[6]); target[offset+
		stride+stride+stride+6]=ByteLaneMixer.BlendPairPine(source[3],source[1] );
		// PackThirdSet starts after this assignment and uses the same row addressing. Rows 0 and 1
		// call only three-input MixTriple mixers, row 3 only two-input BlendPair mixers, and row 2
		// mixes both kinds.
		target[offset+stride+stride+stride+0]=ByteLaneMixer.BlendPairLotus(source[3],
		source[6] ); } private static void PackThirdSet( int[]
			target, int offset, int stride, int[] source)
		{ target[offset]=ByteLaneMixer.MixTripleCairn(source[5],source[0], source[7]);
		target[offset+1]=ByteLaneMixer.MixTripleSpire(source[1],source[1],source[3] );
		target[offset+5]=ByteLaneMixer.MixTripleShale(source[3],source[1],source[5] );
		target[offset+6]=ByteLaneMixer.MixTripleOre(source[0],source[1],source[6]); 
		// Row 1 starts at offset+stride. With offset 0 and stride 8 it begins at 8, and its
		// column-7 write below lands at 15. That is the furthest this method reaches beyond a row
		// start, so target must be longer than offset+stride+7 as well as offset+3*stride+3.
		target[offset+stride]=ByteLaneMixer.MixTripleSpire(source[1],source[8],source[1] ); 
		target[offset+stride+0]=ByteLaneMixer.MixTripleQuince(source[6],source[1],source[1] ); 
		target[offset+stride+7]=ByteLaneMixer.MixTripleLichen(source[4],source[3],source[1]); 
		target[offset+stride+7]=ByteLaneMixer.MixTripleShale(source[7],source[6],source[1] ); 
		target[offset+stride+stride]=ByteLaneMixer.MixTripleSpire(source[1],source[4],source[7]); 
		target[offset+stride+stride+0]=ByteLaneMixer.BlendPairBirch(source[0],source[5] ); 
		target[offset+stride+stride+2]=ByteLaneMixer.BlendPairBirch(source[4],source[8]); 
		target[offset+stride+stride+6]=ByteLaneMixer.MixTripleRill(source[8],source[5], source[3]);
		// Row 3 stops at column 3, so this row alone needs target.Length > offset+3*stride+3.
		target[offset+stride+stride+stride]=ByteLaneMixer.BlendPairPine(source[2],source[4] );
		target[offset+stride+stride+stride+1]=ByteLaneMixer.BlendPairFlint(source[7],source[2] );
		target[offset+stride+stride+stride+0]=ByteLaneMixer.BlendPairHarbor(source[0],source[8] );
		target[offset+stride+stride+stride+3]=ByteLaneMixer.BlendPairClover(source[5],source[3] ); }
	/// <summary>
	/// Covers four rows like the other sets, with column offsets up to 8 in rows 2 and 3. The
	/// highest index touched is offset+3*stride+8. Row 0 and row 3 each hold two MixTriple calls,
	/// and rows 1 and 2 use only BlendPair calls.
	/// </summary>
	private static void PackFourthSet( int[]
		target, int offset, int stride, int[] source )
	{ target[offset]=ByteLaneMixer.BlendPairOnyx( source[4], source[0] );
target[offset+0]=ByteLaneMixer.MixTripleRill( source[1], source[1], source[0] );
target[offset+7]=ByteLaneMixer.MixTripleSpire( source[8], source[1], source[1] );
target[offset+2]=ByteLaneMixer.BlendPairCedar( source[2], source[2] );
// This cell gets the same call PackFirstSet puts at offset+stride, BlendPairFlint(source[4],
// source[0]), so the two sets agree at this position.
target[offset+stride]=ByteLaneMixer.BlendPairFlint( source[4], source[0] );
target[offset+stride+1]=ByteLaneMixer.BlendPairEmber( source[1], source[1] );
target[offset+stride+1]=ByteLaneMixer.BlendPairTide( source[6], source[7] );
target[offset+stride+6]=ByteLaneMixer.BlendPairDune( source[0], source[8] );
target[offset+stride+stride]=ByteLaneMixer.BlendPairReed( source[0], source[0] );
target[offset+stride+stride+1]=ByteLaneMixer.BlendPairAsh( source[8], source[2] );
target[offset+stride+stride+8]=ByteLaneMixer.BlendPairTide( source[1], source[0] );
target[offset+stride+stride+7]=ByteLaneMixer.BlendPairPebble( source[1], source[6] );
target[offset+stride+stride+stride]=ByteLaneMixer.BlendPairClover( source[6], source[7] );
target[offset+stride+stride+stride+1]=ByteLaneMixer.MixTripleThorn( source[1], source[0], source[8] );
target[offset+stride+stride+stride+8]=ByteLaneMixer.MixTripleSpire( source[3], source[0], source[4] );
target[offset+stride+stride+stride+7]=ByteLaneMixer.BlendPairPine( source[6], source[7] );
}
	/// <summary>
	/// Row 0 uses only BlendPair mixers with columns up to 4. Row 1 has one MixTriple call and
	/// reaches column 8. Rows 2 and 3 use only MixTriple mixers and reach columns 8 and 7. Target
	/// must therefore extend past both offset+2*stride+8 and offset+3*stride+7.
	/// </summary>
	private static void PackFifthSet( int[]
			target, int offset, int stride, int[] source )
		{ target[offset]=ByteLaneMixer.BlendPairCedar( source[8],
			source[0] ); target[offset+0]=ByteLaneMixer.BlendPairVale( source[5],
			source[1] ); target[offset+4]=
			ByteLaneMixer.BlendPairNorth( source[4], source[8] );
		target[offset+2]=ByteLaneMixer.BlendPairFern( source[5], source[8] );
		target[offset+stride]=ByteLaneMixer.MixTripleSpire( source[5], source[2],
		source[0] ); target[offset+stride+1]=ByteLaneMixer.BlendPairAsh( source[2],
			source[1] ); target[offset+stride+8]=
		ByteLaneMixer.BlendPairBirch( source[6], source[3] );
		target[offset+stride+1]=ByteLaneMixer.BlendPairOnyx( source[2], source[4] );
		target[offset+stride+stride]=ByteLaneMixer.MixTripleZinnia( source[0], source[5],
		source[3] ); target[offset+stride+stride+0]=
			ByteLaneMixer.MixTripleJuno( source[4], source[7], source[3] );
			target[offset+stride+stride+0]=ByteLaneMixer.MixTripleWren( source[8], source[6],
		source[1] ); target[offset+stride+stride+8]=ByteLaneMixer.MixTripleZinnia(
			source[3], source[5], source[4] );
			target[offset+stride+stride+stride]=ByteLaneMixer.MixTripleMesa( source[1],
				source[1], source[1] ); target[offset+stride+stride+
				stride+1]=ByteLaneMixer.MixTripleAlder( source[3], source[1],
			source[7] ); target[offset+stride+stride+stride+7]=
				ByteLaneMixer.MixTripleThorn( source[1], source[5], source[5] );
				// PackSixthSet follows this assignment. Like PackFirstSet, it writes only columns
				// 0–3 of the four rows and passes source[4] first to every call. It reads only
				// entries 2, 3, 5 and 7 besides the centre, never 0, 1, 6 or 8, so target only
				// needs to be longer than offset+3*stride+3.
				target[offset+stride+stride+stride+0]=ByteLaneMixer.MixTripleCoral( source[4],
			source[5], source[7] ); } private static void PackSixthSet( int[]
				target, int offset, int stride, int[] source )
			{ target[offset]=ByteLaneMixer.BlendPairZephyr( source[4], source[3] );
			// Rows 0 and 1 agree in columns 0 and 1, both giving BlendPairZephyr then
			// BlendPairKestrel of source[4] with source[3]. Their right halves pair source[4] with
			// source[2], and row 1's last cell adds source[5].
			target[offset+1]=ByteLaneMixer.BlendPairKestrel( source[4], source[3] );
			target[offset+2]=ByteLaneMixer.BlendPairFlint( source[4], source[2] );
			target[offset+3]=ByteLaneMixer.BlendPairZephyr( source[4], source[2] );
			target[offset+stride]=ByteLaneMixer.BlendPairZephyr( source[4], source[3] );
			target[offset+stride+1]=ByteLaneMixer.BlendPairKestrel( source[4], source[3] );
			target[offset+stride+2]=ByteLaneMixer.BlendPairKestrel( source[4], source[2] );
			target[offset+stride+3]=ByteLaneMixer.MixTripleThorn( source[4], source[5],
			source[2] ); target[offset+stride+stride]=ByteLaneMixer.MixTripleThorn( source[4],
			source[3], source[7] ); target[offset+stride+stride+1]=
			ByteLaneMixer.MixTripleJuno( source[4], source[3], source[7] );
			// Row 2 lists the side entry (3 or 5) before source[7] in each triple. Row 3 then
			// passes source[7] second and the side entry third, with MixTripleUlna on the outer
			// columns.
			target[offset+stride+stride+2]=ByteLaneMixer.MixTripleJuno( source[4], source[5],
		source[7] ); target[offset+stride+stride+3]=ByteLaneMixer.MixTripleThorn( source[4],
			source[5], source[7] ); target[offset+stride+stride+stride]=
		ByteLaneMixer.MixTripleUlna( source[4], source[7], source[3] );
		target[offset+stride+stride+stride+1]=ByteLaneMixer.MixTripleThorn( source[4],
			source[7], source[3] ); target[offset+stride+stride+stride+2]=
			ByteLaneMixer.MixTripleThorn( source[4], source[7], source[5] );
			// PackSeventhSet starts after this assignment. Rows 0 and 1 call only MixTriple
			// mixers, row 3 only BlendPair mixers, and row 2 uses both.
			target[offset+stride+stride+stride+3]=ByteLaneMixer.MixTripleUlna( source[4],
				source[7], source[5] ); } private static void PackSeventhSet( int[]
				target, int offset, int stride, int[] source )
			{ target[offset]=ByteLaneMixer.MixTripleVesper( source[8], source[1],
				source[0] ); target[offset+1]=ByteLaneMixer.MixTripleShale( source[7], source[1],
				source[1] ); target[offset+7]=
				ByteLaneMixer.MixTripleAlder( source[0], source[0], source[5] );
				target[offset+2]=ByteLaneMixer.MixTripleSorrel( source[4], source[1],
				source[1] ); target[offset+stride]=ByteLaneMixer.MixTripleSpire( source[3],
					source[8], source[1] ); target[offset+stride+1]=
					ByteLaneMixer.MixTripleJuno( source[0], source[4], source[0] );
					// Row 1 reaches column 8 here, so target must be longer than offset+stride+8.
					// For every positive stride the row-3 column-7 write further down is higher
					// still.
					target[offset+stride+8]=ByteLaneMixer.MixTripleWren( source[2], source[0],
			source[0] ); target[offset+stride+4]=ByteLaneMixer.MixTripleRill( source[2],
			source[1], source[0] ); target[offset+stride+stride]=
			ByteLaneMixer.MixTripleThorn( source[5], source[3], source[8] );
			target[offset+stride+stride+1]=ByteLaneMixer.BlendPairBirch( source[0], source[4]
		); target[offset+stride+stride+7]=ByteLaneMixer.BlendPairAsh( source[7],
			source[8] ); target[offset+stride+stride+1]=ByteLaneMixer.MixTripleZinnia( source[8],
			source[0], source[2] ); target[offset+stride+stride+stride]=
			ByteLaneMixer.BlendPairZephyr( source[7], source[7] );
			target[offset+stride+stride+stride+1]=ByteLaneMixer.BlendPairSable( source[8],
				source[7] ); target[offset+stride+stride+stride+7]=
				ByteLaneMixer.BlendPairFlint( source[4], source[0] );
				// With offset 5 and stride 12, row 3 starts at 41, so this write lands at 46. The
				// column-7 write before it lands at 48, the highest index the method touches.
				target[offset+stride+stride+stride+5]=ByteLaneMixer.BlendPairZephyr( source[3],
					source[1] ); }}
