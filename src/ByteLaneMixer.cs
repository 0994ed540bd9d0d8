/// <summary>
/// Blends 32-bit packed colours channel by channel with fixed integer weights, turning two or three
/// pixels into one. Each method splits a pixel into three parts with the masks: the green lane
/// alone, red and blue together, and alpha. It scales each part by its weights, adds them, shifts
/// right by the log2 of the weight total, and masks again so that carries and dropped low bits
/// cannot spill into a neighbouring lane. The pair blends weight first against second, and the
/// triple mixes weight first against the other two. The remaining methods forward to the
/// half-and-half pair blend or the 2:1:1 triple mix.
/// </summary>
public class ByteLaneMixer
{
	/// <summary>
	/// These masks are uint, so ANDing an int with one promotes both operands to long. A negative
	/// input (alpha 0x80 or above) therefore yields a non-negative lane value rather than a
	/// sign-extended one, and the weighted sums cannot overflow.
	/// </summary>
	private const uint AlphaMask = 0xFF000000;
	private const uint GreenMask = 0x00FF00;
	/// <summary>
	/// Red and blue can share one mask because the empty green byte between them absorbs their
	/// carries. With weights totalling 16, blue reaches at most 255*16 = 4080, which needs 12 bits
	/// and stays below red's bit 16.
	/// </summary>
	private const uint RedBlueMask = 0xFF00FF;
	/// <summary>
	/// Averages each channel with equal weight, rounding down. For first 0x10203040 and second
	/// 0x30405060: green is (0x30+0x50)&gt;&gt;1 = 0x40, red and blue are 0x6000A0&gt;&gt;1 =
	/// 0x300050, and alpha is 0x08000000+0x18000000 = 0x20000000, giving 0x20304050.
	/// </summary>
	public static int BlendPairJuniper(int first, int second){
		// Identical inputs would yield the same value anyway, since (x+x)>>1 is x. This check and
		// the matching ones below only skip the arithmetic.
		if(first == second){
			return first;
		}
		// Alpha is shifted before it is added; this is exact because the lane's low 24 bits are
		// zero, so it matches shifting the sum afterwards. Casting back to int puts alpha's top
		// bit in the sign bit.
		return (int)(((first & GreenMask) + (second & GreenMask) >> 1 & GreenMask | ((first & RedBlueMask) + (second & RedBlueMask) >> 1 & RedBlueMask | ((first & AlphaMask) >> 1) + ((second & AlphaMask) >> 1) & AlphaMask)));
	}
	/// <summary>
	/// Weights first 7 to second 1 over 8. A red of 0x80 against 0x00 gives 0x380&gt;&gt;3 = 0x70.
	/// </summary>
	public static int BlendPairKestrel(int first, int second){
		if(first == second){
			return first;
		}
		// The 7L literal keeps each product in long arithmetic, where 7*0xFF000000 fits without
		// wrapping.
		return (int)(((first & GreenMask) * 7L + (second & GreenMask) >> 3 & GreenMask | ((first & RedBlueMask) * 7L + (second & RedBlueMask) >> 3 & RedBlueMask | ((first & AlphaMask) >> 3) * 7L + ((second & AlphaMask) >> 3) & AlphaMask)));
	}
	/// <summary>
	/// Weights 14:1:1 over 16. Unlike the pair blends, the triple mixes have no shortcut for equal
	/// inputs, although equal inputs still return the same colour.
	/// </summary>
	public static int MixTripleNectar(int first, int second, int third){
		return (int)(((first & GreenMask) * 14L + (second & GreenMask) + (third & GreenMask) >> 4 & GreenMask | ((first & RedBlueMask) * 14L + (second & RedBlueMask) + (third & RedBlueMask) >> 4 & RedBlueMask | ((first & AlphaMask) >> 4) * 14L + ((second & AlphaMask) >> 4) + ((third & AlphaMask) >> 4) & AlphaMask)));
	}
	/// <summary>
	/// Weights 2:7:7 over 16, so first counts least, and second and third can be swapped without
	/// changing the result.
	/// </summary>
	public static int MixTripleRidge(int first, int second, int third){
		return (int)(((first & GreenMask) * 2L + (second & GreenMask) * 7L + (third & GreenMask) * 7L >> 4 & GreenMask | ((first & RedBlueMask) * 2L + (second & RedBlueMask) * 7L + (third & RedBlueMask) * 7L >> 4 & RedBlueMask | ((first & AlphaMask) >> 4) * 2L + ((second & AlphaMask) >> 4) * 7L + ((third & AlphaMask) >> 4) * 7L & AlphaMask)));
	}
	/// <summary>
	/// Weights 2:3:3 over 8. The left shift by 3 relies on these weights summing to exactly 8.
	/// </summary>
	public static int MixTripleTarn(int first, int second, int third){
		return (int)(((first & GreenMask) * 2L + (second & GreenMask) * 3L + (third & GreenMask) * 3L >> 3 & GreenMask | ((first & RedBlueMask) * 2L + (second & RedBlueMask) * 3L + (third & RedBlueMask) * 3L >> 3 & RedBlueMask | ((first & AlphaMask) >> 3) * 2L + ((second & AlphaMask) >> 3) * 3L + ((third & AlphaMask) >> 3) * 3L & AlphaMask)));
	}
	/// <summary>
	/// Weights 5:3 over 8. Every result is floored, so a channel of 1 against 0 gives 5&gt;&gt;3 =
	/// 0.
	/// </summary>
	public static int BlendPairZephyr(int first, int second){
		if(first == second){
			return first;
		}
		return (int)(((first & GreenMask) * 5L + (second & GreenMask) * 3L >> 3 & GreenMask | ((first & RedBlueMask) * 5L + (second & RedBlueMask) * 3L >> 3 & RedBlueMask | ((first & AlphaMask) >> 3) * 5L + ((second & AlphaMask) >> 3) * 3L & AlphaMask)));
	}
	/// <summary>
	/// Weights 6:1:1 over 8, leaving first at three quarters of the result.
	/// </summary>
	public static int MixTripleJuno(int first, int second, int third){
		return (int)(((first & GreenMask) * 6L + (second & GreenMask) + (third & GreenMask) >> 3 & GreenMask | ((first & RedBlueMask) * 6L + (second & RedBlueMask) + (third & RedBlueMask) >> 3 & RedBlueMask | ((first & AlphaMask) >> 3) * 6L + ((second & AlphaMask) >> 3) + ((third & AlphaMask) >> 3) & AlphaMask)));
	}
	/// <summary>
	/// Weights 3:1 over 4. For green 0x40 against 0x80, this gives (0xC0+0x80)&gt;&gt;2 = 0x50.
	/// </summary>
	public static int BlendPairFlint(int first, int second){
		if(first == second){
			return first;
		}
		return (int)(((first & GreenMask) * 3L + (second & GreenMask) >> 2 & GreenMask | ((first & RedBlueMask) * 3L + (second & RedBlueMask) >> 2 & RedBlueMask | ((first & AlphaMask) >> 2) * 3L + ((second & AlphaMask) >> 2) & AlphaMask)));
	}
	/// <summary>
	/// Weights 2:1:1 over 4. A red of 0x80 with 0x00 and 0x40 gives (0x100+0x40)&gt;&gt;2 = 0x50.
	/// </summary>
	public static int MixTripleUlna(int first, int second, int third){
		return (int)(((first & GreenMask) * 2L + (second & GreenMask) + (third & GreenMask) >> 2 & GreenMask | ((first & RedBlueMask) * 2L + (second & RedBlueMask) + (third & RedBlueMask) >> 2 & RedBlueMask | ((first & AlphaMask) >> 2) * 2L + ((second & AlphaMask) >> 2) + ((third & AlphaMask) >> 2) & AlphaMask)));
	}
	/// <summary>
	/// Weights 5:2:1 over 8. All three arguments carry different weights, so their order changes
	/// the result.
	/// </summary>
	public static int MixTripleThorn(int first, int second, int third){
		return (int)(((first & GreenMask) * 5L + (second & GreenMask) * 2L + (third & GreenMask) >> 3 & GreenMask | ((first & RedBlueMask) * 5L + (second & RedBlueMask) * 2L + (third & RedBlueMask) >> 3 & RedBlueMask | ((first & AlphaMask) >> 3) * 5L + ((second & AlphaMask) >> 3) * 2L + ((third & AlphaMask) >> 3) & AlphaMask)));
	}
	// The block transforms call the two mixes under these further names.
	public static int BlendPairAmber(int first, int second){ return BlendPairJuniper(first, second); }
	/// <summary>
	/// Each of these passes its arguments unchanged to the equal-weight pair blend. Editing that
	/// method therefore alters every one of them, and the argument order makes no difference.
	/// </summary>
	public static int BlendPairAsh(int first, int second){ return BlendPairJuniper(first, second); }
	public static int BlendPairBasil(int first, int second){ return BlendPairJuniper(first, second); }
	public static int BlendPairBirch(int first, int second){ return BlendPairJuniper(first, second); }
	public static int BlendPairCedar(int first, int second){ return BlendPairJuniper(first, second); }
	public static int BlendPairClover(int first, int second){ return BlendPairJuniper(first, second); }
	public static int BlendPairDelta(int first, int second){ return BlendPairJuniper(first, second); }
	public static int BlendPairDune(int first, int second){ return BlendPairJuniper(first, second); }
	public static int BlendPairElm(int first, int second){ return BlendPairJuniper(first, second); }
	public static int BlendPairEmber(int first, int second){ return BlendPairJuniper(first, second); }
	public static int BlendPairFern(int first, int second){ return BlendPairJuniper(first, second); }
	public static int BlendPairGale(int first, int second){ return BlendPairJuniper(first, second); }
	public static int BlendPairHarbor(int first, int second){ return BlendPairJuniper(first, second); }
	public static int BlendPairHeath(int first, int second){ return BlendPairJuniper(first, second); }
	public static int BlendPairIvy(int first, int second){ return BlendPairJuniper(first, second); }
	public static int BlendPairKelp(int first, int second){ return BlendPairJuniper(first, second); }
	public static int BlendPairLark(int first, int second){ return BlendPairJuniper(first, second); }
	public static int BlendPairLotus(int first, int second){ return BlendPairJuniper(first, second); }
	public static int BlendPairMaple(int first, int second){ return BlendPairJuniper(first, second); }
	public static int BlendPairNorth(int first, int second){ return BlendPairJuniper(first, second); }
	public static int BlendPairNova(int first, int second){ return BlendPairJuniper(first, second); }
	public static int BlendPairOnyx(int first, int second){ return BlendPairJuniper(first, second); }
	public static int BlendPairOpal(int first, int second){ return BlendPairJuniper(first, second); }
	public static int BlendPairPebble(int first, int second){ return BlendPairJuniper(first, second); }
	public static int BlendPairPine(int first, int second){ return BlendPairJuniper(first, second); }
	public static int BlendPairQuill(int first, int second){ return BlendPairJuniper(first, second); }
	public static int BlendPairRain(int first, int second){ return BlendPairJuniper(first, second); }
	public static int BlendPairReed(int first, int second){ return BlendPairJuniper(first, second); }
	public static int BlendPairSable(int first, int second){ return BlendPairJuniper(first, second); }
	public static int BlendPairSage(int first, int second){ return BlendPairJuniper(first, second); }
	public static int BlendPairTide(int first, int second){ return BlendPairJuniper(first, second); }
	public static int BlendPairUpland(int first, int second){ return BlendPairJuniper(first, second); }
	public static int BlendPairVale(int first, int second){ return BlendPairJuniper(first, second); }
	public static int BlendPairWillow(int first, int second){ return BlendPairJuniper(first, second); }
	/// <summary>
	/// These forward to the 2:1:1 mix. Second and third are interchangeable there, but first
	/// carries half the weight and must stay in front.
	/// </summary>
	public static int MixTripleAlder(int first, int second, int third){ return MixTripleUlna(first, second, third); }
	public static int MixTripleCairn(int first, int second, int third){ return MixTripleUlna(first, second, third); }
	public static int MixTripleCoral(int first, int second, int third){ return MixTripleUlna(first, second, third); }
	public static int MixTripleEcho(int first, int second, int third){ return MixTripleUlna(first, second, third); }
	public static int MixTripleHollow(int first, int second, int third){ return MixTripleUlna(first, second, third); }
	public static int MixTripleIsle(int first, int second, int third){ return MixTripleUlna(first, second, third); }
	public static int MixTripleLichen(int first, int second, int third){ return MixTripleUlna(first, second, third); }
	public static int MixTripleMesa(int first, int second, int third){ return MixTripleUlna(first, second, third); }
	public static int MixTripleNimbus(int first, int second, int third){ return MixTripleUlna(first, second, third); }
	public static int MixTripleOre(int first, int second, int third){ return MixTripleUlna(first, second, third); }
	public static int MixTripleQuince(int first, int second, int third){ return MixTripleUlna(first, second, third); }
	public static int MixTripleRaven(int first, int second, int third){ return MixTripleUlna(first, second, third); }
	public static int MixTripleRill(int first, int second, int third){ return MixTripleUlna(first, second, third); }
	public static int MixTripleShale(int first, int second, int third){ return MixTripleUlna(first, second, third); }
	public static int MixTripleSorrel(int first, int second, int third){ return MixTripleUlna(first, second, third); }
	public static int MixTripleSpire(int first, int second, int third){ return MixTripleUlna(first, second, third); }
	public static int MixTripleVesper(int first, int second, int third){ return MixTripleUlna(first, second, third); }
	public static int MixTripleWren(int first, int second, int third){ return MixTripleUlna(first, second, third); }
	public static int MixTripleXenon(int first, int second, int third){ return MixTripleUlna(first, second, third); }
	public static int MixTripleYarn(int first, int second, int third){ return MixTripleUlna(first, second, third); }
	public static int MixTripleZinnia(int first, int second, int third){ return MixTripleUlna(first, second, third); }
}
