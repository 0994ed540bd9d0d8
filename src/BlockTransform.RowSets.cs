/*
 * Writes values into a flat int array that is treated as a grid whose rows are stride elements
 * apart. Each of the seven static routines makes sixteen assignments over four rows starting at
 * offset, where a cell is offset + row * stride + column. Every value comes from a ByteLaneMixer
 * pair or triple call on source entries 0 to 8. The routines share no state and return nothing.
 * Cells they don't name keep whatever target already held, and where two statements hit the same
 * cell, the later one decides the result.
 */
using UnityEngine;

public partial class BlockTransform : ColorUtil {
		
	/// <summary>
	/// Requires source to hold at least nine entries and target to reach offset + 3 * stride + 6.
	/// For example, offset 10 and stride 16 put row 3, column 4 at index 62. A short array throws
	/// at the first write past its end, after the earlier cells have already been written.
	/// </summary>
	private static void FillRowSetOne(int[] target, int offset, int stride, int[] source)
	{
		target[offset] = ByteLaneMixer.BlendPairFern(source[6], source[0]);
		target[offset + 1] = ByteLaneMixer.BlendPairCedar(source[5], source[1]);
		target[offset + 4] = ByteLaneMixer.MixTripleSpire(source[6], source[1], source[1]);
		target[offset + 5] = ByteLaneMixer.MixTripleNimbus(source[6], source[1], source[4]);
		target[offset + stride] = ByteLaneMixer.BlendPairUpland(source[7], source[1]);
		// offset + stride + 0 is the same index as the line above, so the BlendPairEmber result
		// replaces the BlendPairUpland one at row 1, column 0.
		target[offset + stride + 0] = ByteLaneMixer.BlendPairEmber(source[1], source[0]);
		target[offset + stride + 1] = ByteLaneMixer.MixTripleWren(source[6], source[1], source[1]);
		target[offset + stride + 6] = ByteLaneMixer.MixTripleRill(source[6], source[0], source[1]);
		target[offset + stride + stride] = ByteLaneMixer.BlendPairSable(source[1], source[0]);
		target[offset + stride + stride + 0] = ByteLaneMixer.BlendPairAsh(source[1], source[8]);
		target[offset + stride + stride + 3] = ByteLaneMixer.MixTripleJuno(source[8], source[5], source[1]);
		target[offset + stride + stride + 4] = ByteLaneMixer.MixTripleRill(source[5], source[2], source[4]);
		target[offset + stride + stride + stride] = ByteLaneMixer.BlendPairHeath(source[5], source[0]);
		target[offset + stride + stride + stride + 0] = ByteLaneMixer.MixTripleThorn(source[4], source[8], source[7]);
		target[offset + stride + stride + stride + 4] = ByteLaneMixer.MixTripleSpire(source[6], source[6], source[3]);
		// Row 3, column 0 is assigned three times in this method, by the Heath, Thorn and Isle
		// calls. Only this MixTripleIsle value remains, so moving the line earlier changes the
		// output.
		target[offset + stride + stride + stride + 0] = ByteLaneMixer.MixTripleIsle(source[6], source[1], source[7]);
		
	}
	
	/// <summary>
	/// Row 0 ends with columns 0, 6 and 7 set, row 1 with columns 0, 1 and 3, and rows 2 and 3 with
	/// four columns each. The farthest index touched is offset + 3 * stride + 5.
	/// </summary>
	private static void FillRowSetTwo(int[] target, int offset, int stride, int[] source)
	{
		target[offset] = ByteLaneMixer.BlendPairPine(source[1], source[1]);
		target[offset + 0] = ByteLaneMixer.BlendPairOpal(source[4], source[0]);
		target[offset + 7] = ByteLaneMixer.MixTripleAlder(source[4], source[1], source[5]);
		target[offset + 6] = ByteLaneMixer.BlendPairFern(source[6], source[5]);
		target[offset + stride] = ByteLaneMixer.BlendPairKestrel(source[2], source[1]);
		target[offset + stride + 1] = ByteLaneMixer.BlendPairKestrel(source[1], source[1]);
		target[offset + stride + 3] = ByteLaneMixer.BlendPairAsh(source[8], source[3]);
		// Row 1, column 0 is written again here, and BlendPairPebble of source entries 2 and 3
		// replaces the BlendPairKestrel value.
		target[offset + stride + 0] = ByteLaneMixer.BlendPairPebble(source[2], source[3]);
		target[offset + stride + stride] = ByteLaneMixer.BlendPairRain(source[5], source[4]);
		target[offset + stride + stride + 1] = ByteLaneMixer.BlendPairTide(source[7], source[5]);
		target[offset + stride + stride + 5] = ByteLaneMixer.BlendPairQuill(source[2], source[3]);
		target[offset + stride + stride + 3] = ByteLaneMixer.BlendPairHarbor(source[8], source[2]);
		target[offset + stride + stride + stride] = ByteLaneMixer.BlendPairMaple(source[6], source[1]);
		target[offset + stride + stride + stride + 1] = ByteLaneMixer.MixTripleRill(source[5], source[8], source[5]);
		target[offset + stride + stride + stride + 5] = ByteLaneMixer.MixTripleZinnia(source[6], source[8], source[4]);
		target[offset + stride + stride + stride + 2] = ByteLaneMixer.BlendPairNova(source[8], source[2]);
		
	}
	
	/// <summary>
	/// Three of the four statements in row 0 and three in row 3 target column 0. As a result, only
	/// columns 0 and 3 of row 0 and columns 0 and 5 of row 3 end up set, while rows 1 and 2 get
	/// four distinct cells each.
	/// </summary>
	private static void FillRowSetThree(int[] target, int offset, int stride, int[] source)
	{
		target[offset] = ByteLaneMixer.BlendPairZephyr(source[0], source[1]);
		target[offset + 0] = ByteLaneMixer.MixTripleShale(source[6], source[0], source[1]);
		target[offset + 3] = ByteLaneMixer.MixTripleThorn(source[3], source[1], source[0]);
		// This is the third write to row 0, column 0, so BlendPairOpal of source entries 4 and 6
		// is the value that stays.
		target[offset + 0] = ByteLaneMixer.BlendPairOpal(source[4], source[6]);
		target[offset + stride] = ByteLaneMixer.BlendPairDune(source[5], source[1]);
		target[offset + stride + 1] = ByteLaneMixer.BlendPairAsh(source[0], source[1]);
		target[offset + stride + 4] = ByteLaneMixer.BlendPairBirch(source[6], source[5]);
		target[offset + stride + 3] = ByteLaneMixer.BlendPairFlint(source[1], source[7]);
		target[offset + stride + stride] = ByteLaneMixer.BlendPairLark(source[3], source[1]);
		target[offset + stride + stride + 1] = ByteLaneMixer.BlendPairBirch(source[0], source[6]);
		target[offset + stride + stride + 2] = ByteLaneMixer.BlendPairKestrel(source[5], source[7]);
		target[offset + stride + stride + 3] = ByteLaneMixer.BlendPairDune(source[4], source[0]);
		target[offset + stride + stride + stride] = ByteLaneMixer.BlendPairLotus(source[7], source[3]);
		target[offset + stride + stride + stride + 0] = ByteLaneMixer.MixTripleShale(source[4], source[0], source[7]);
		// This last write to row 3, column 0 overwrites the Lotus and Shale values set just before
		// it.
		target[offset + stride + stride + stride + 0] = ByteLaneMixer.MixTripleThorn(source[1], source[1], source[8]);
		target[offset + stride + stride + stride + 5] = ByteLaneMixer.BlendPairElm(source[8], source[0]);
		
	}
	
	/// <summary>
	/// Statements come in pairs on one cell, so only the second of each pair remains. Row 0 keeps
	/// columns 0 and 5, row 1 keeps 0, 1, 3 and 6, row 2 keeps 0, 1 and 4, and row 3 keeps 0 and 7.
	/// </summary>
	private static void FillRowSetFour(int[] target, int offset, int stride, int[] source)
	{
		target[offset] = ByteLaneMixer.BlendPairFern(source[1], source[0]);
		target[offset + 0] = ByteLaneMixer.BlendPairGale(source[6], source[0]);
		target[offset + 5] = ByteLaneMixer.MixTripleThorn(source[0], source[1], source[0]);
		target[offset + 5] = ByteLaneMixer.BlendPairSage(source[2], source[4]);
		target[offset + stride] = ByteLaneMixer.BlendPairUpland(source[7], source[1]);
		target[offset + stride + 1] = ByteLaneMixer.BlendPairNorth(source[2], source[1]);
		target[offset + stride + 3] = ByteLaneMixer.BlendPairEmber(source[2], source[3]);
		target[offset + stride + 6] = ByteLaneMixer.BlendPairVale(source[5], source[2]);
		target[offset + stride + stride] = ByteLaneMixer.BlendPairHarbor(source[1], source[8]);
		target[offset + stride + stride + 1] = ByteLaneMixer.BlendPairKestrel(source[6], source[0]);
		target[offset + stride + stride + 4] = ByteLaneMixer.BlendPairBirch(source[1], source[1]);
		target[offset + stride + stride + 1] = ByteLaneMixer.BlendPairPebble(source[2], source[6]);
		target[offset + stride + stride + stride] = ByteLaneMixer.BlendPairClover(source[5], source[4]);
		target[offset + stride + stride + stride + 0] = ByteLaneMixer.MixTripleThorn(source[0], source[0], source[0]);
		target[offset + stride + stride + stride + 7] = ByteLaneMixer.MixTripleZinnia(source[0], source[2], source[3]);
		// This replaces the MixTripleZinnia value at row 3, column 7, so target must extend past
		// offset + 3 * stride + 7.
		target[offset + stride + stride + stride + 7] = ByteLaneMixer.BlendPairZephyr(source[7], source[3]);
		
	}
	
	/// <summary>
	/// Writes reach column 8 of row 3, so target needs at least offset + 3 * stride + 9 elements.
	/// With offset 0 and stride 8 that is 33, and the column-8 cell then sits where a fifth row
	/// would start.
	/// </summary>
	private static void FillRowSetFive(int[] target, int offset, int stride, int[] source)
	{
		target[offset] = ByteLaneMixer.MixTripleNimbus(source[6], source[0], source[4]);
		target[offset + 0] = ByteLaneMixer.MixTripleZinnia(source[5], source[0], source[0]);
		target[offset + 7] = ByteLaneMixer.MixTripleThorn(source[1], source[1], source[1]);
		target[offset + 5] = ByteLaneMixer.MixTripleUlna(source[6], source[0], source[4]);
		target[offset + stride] = ByteLaneMixer.MixTripleSpire(source[1], source[2], source[1]);
		target[offset + stride + 0] = ByteLaneMixer.MixTripleWren(source[0], source[4], source[1]);
		target[offset + stride + 6] = ByteLaneMixer.MixTripleJuno(source[6], source[0], source[1]);
		// Row 1, column 6 is written twice in a row, and this MixTripleThorn value replaces the
		// MixTripleJuno one.
		target[offset + stride + 6] = ByteLaneMixer.MixTripleThorn(source[1], source[7], source[1]);
		target[offset + stride + stride] = ByteLaneMixer.BlendPairFern(source[1], source[2]);
		target[offset + stride + stride + 0] = ByteLaneMixer.BlendPairBasil(source[3], source[7]);
		target[offset + stride + stride + 4] = ByteLaneMixer.BlendPairQuill(source[1], source[5]);
		target[offset + stride + stride + 6] = ByteLaneMixer.MixTripleAlder(source[3], source[4], source[6]);
		target[offset + stride + stride + stride] = ByteLaneMixer.BlendPairClover(source[5], source[8]);
		target[offset + stride + stride + stride + 0] = ByteLaneMixer.BlendPairUpland(source[3], source[2]);
		target[offset + stride + stride + stride + 8] = ByteLaneMixer.BlendPairWillow(source[7], source[0]);
		// This last write to row 3, column 8 keeps BlendPairHeath of source entries 1 and 5 in
		// place of the BlendPairWillow value.
		target[offset + stride + stride + stride + 8] = ByteLaneMixer.BlendPairHeath(source[1], source[5]);
		
	}
	
	/// <summary>
	/// Rows 0, 1 and 3 each get four distinct cells. Row 2 reaches column 8, which with a stride of
	/// 8 or less falls on or past the start of row 3. With stride 8 it is row 3, column 0, which
	/// the row-3 BlendPairNova write then replaces.
	/// </summary>
	private static void FillRowSetSix(int[] target, int offset, int stride, int[] source)
	{
		target[offset] = ByteLaneMixer.BlendPairNova(source[4], source[1]);
		target[offset + 1] = ByteLaneMixer.BlendPairNorth(source[3], source[7]);
		target[offset + 3] = ByteLaneMixer.BlendPairVale(source[0], source[6]);
		target[offset + 5] = ByteLaneMixer.BlendPairAmber(source[2], source[5]);
		target[offset + stride] = ByteLaneMixer.BlendPairLotus(source[3], source[8]);
		target[offset + stride + 1] = ByteLaneMixer.BlendPairTide(source[6], source[2]);
		target[offset + stride + 5] = ByteLaneMixer.BlendPairUpland(source[3], source[2]);
		target[offset + stride + 3] = ByteLaneMixer.MixTripleRill(source[5], source[2], source[6]);
		target[offset + stride + stride] = ByteLaneMixer.MixTripleRill(source[5], source[1], source[1]);
		// This uses the same cell as the MixTripleRill line above, so row 2, column 0 ends with
		// BlendPairUpland of source entries 2 and 0.
		target[offset + stride + stride + 0] = ByteLaneMixer.BlendPairUpland(source[2], source[0]);
		target[offset + stride + stride + 8] = ByteLaneMixer.BlendPairKestrel(source[1], source[0]);
		target[offset + stride + stride + 3] = ByteLaneMixer.MixTripleZinnia(source[5], source[5], source[2]);
		target[offset + stride + stride + stride] = ByteLaneMixer.BlendPairNova(source[4], source[5]);
		target[offset + stride + stride + stride + 1] = ByteLaneMixer.BlendPairSable(source[7], source[2]);
		target[offset + stride + stride + stride + 4] = ByteLaneMixer.BlendPairWillow(source[2], source[0]);
		target[offset + stride + stride + stride + 5] = ByteLaneMixer.BlendPairOnyx(source[8], source[1]);
		
	}
	
	/// <summary>
	/// Row 2 ends with just two cells set: three statements write column 0, leaving the
	/// BlendPairBasil result, and one writes column 8.
	/// </summary>
	private static void FillRowSetSeven(int[] target, int offset, int stride, int[] source)
	{
		target[offset] = ByteLaneMixer.BlendPairGale(source[6], source[1]);
		target[offset + 1] = ByteLaneMixer.MixTripleSpire(source[6], source[0], source[0]);
		target[offset + 7] = ByteLaneMixer.MixTripleThorn(source[8], source[1], source[0]);
		// Column 1 of row 0 was set two lines up, and BlendPairOnyx of source entries 5 and 6
		// replaces that MixTripleSpire value.
		target[offset + 1] = ByteLaneMixer.BlendPairOnyx(source[5], source[6]);
		target[offset + stride] = ByteLaneMixer.BlendPairVale(source[0], source[0]);
		target[offset + stride + 1] = ByteLaneMixer.BlendPairBirch(source[3], source[1]);
		// offset + stride + 0 repeats the row-1, column-0 index, so BlendPairKestrel replaces the
		// BlendPairVale value written first.
		target[offset + stride + 0] = ByteLaneMixer.BlendPairKestrel(source[8], source[0]);
		target[offset + stride + 2] = ByteLaneMixer.BlendPairVale(source[0], source[1]);
		target[offset + stride + stride] = ByteLaneMixer.BlendPairWillow(source[2], source[0]);
		target[offset + stride + stride + 0] = ByteLaneMixer.BlendPairQuill(source[2], source[7]);
		target[offset + stride + stride + 8] = ByteLaneMixer.BlendPairQuill(source[3], source[6]);
		target[offset + stride + stride + 0] = ByteLaneMixer.BlendPairBasil(source[1], source[1]);
		target[offset + stride + stride + stride] = ByteLaneMixer.BlendPairCedar(source[1], source[4]);
		target[offset + stride + stride + stride + 0] = ByteLaneMixer.MixTripleThorn(source[7], source[4], source[8]);
		target[offset + stride + stride + stride + 3] = ByteLaneMixer.BlendPairElm(source[5], source[6]);
		// Row 3 ends with columns 0, 3 and 2 set and column 1 untouched, so any earlier content in
		// column 1 survives.
		target[offset + stride + stride + stride + 2] = ByteLaneMixer.BlendPairAmber(source[1], source[0]);
		
	}
	
}
