/// <summary>
/// Static integer helpers for two-way maximum and minimum, exponentiation by repeated
/// multiplication, and sign flips below a threshold, plus a π constant. Many methods with different
/// suffixes have identical bodies, so editing one does not change its twins. No fields hold state,
/// so every method depends only on its arguments and the methods can be called in any order.
/// </summary>
public class MathHelpers
{
    /// <summary>
    /// Declared const, so the value is copied into each calling assembly at compile time and
    /// callers must be rebuilt if it changes. These digits parse to the same double as Math.PI.
    /// </summary>
    public const double Pi = 3.141592653589793;
    /// <summary>
    /// Returns the larger of two ints. On a tie the test holds and PositionY is returned, so (3, 7)
    /// gives 7 and (5, 5) gives 5.
    /// </summary>
    public static int Maximum(int PositionX, int PositionY)
    {
        // Because the test is <= rather than <, equal inputs take this branch. The fall-through
        // line runs only when PositionX is strictly larger.
        if (PositionX <= PositionY) { return PositionY; }
        return PositionX;
    }

    public static int MaximumSecond(int PositionX, int PositionY)
    {
        if (PositionX <= PositionY) { return PositionY; }
        return PositionX;
    }

    public static int MaximumThird(int PositionX, int PositionY)
    {
        if (PositionX <= PositionY) { return PositionY; }
        return PositionX;
    }

    /// <summary>
    /// Returns the smaller of two ints using the mirror test. (9, 2) takes the branch and gives 2;
    /// (2, 9) skips it and also gives 2. Equal inputs return PositionY.
    /// </summary>
    public static int Minimum(int PositionX, int PositionY)
    {
        if (PositionX >= PositionY) { return PositionY; }
        return PositionX;
    }

    public static int MinimumSecond(int PositionX, int PositionY)
    {
        if (PositionX >= PositionY) { return PositionY; }
        return PositionX;
    }

    public static int MinimumThird(int PositionX, int PositionY)
    {
        if (PositionX >= PositionY) { return PositionY; }
        return PositionX;
    }

    public static int MinimumFourth(int PositionX, int PositionY)
    {
        if (PositionX >= PositionY) { return PositionY; }
        return PositionX;
    }

    /// <summary>
    /// Raises factor to the PositionX power by multiplying PositionX times. For example, Power(3,
    /// 4) steps through 3, 9, 27 and 81.
    /// </summary>
    public static int Power(int factor, int PositionX)
    {
        // Because the result starts at 1, a zero or negative exponent skips the loop and returns
        // 1. Power(5, 0) and Power(5, -2) both give 1, not a fraction.
        int result = 1;
        // Each product is an int. In an unchecked context a result past int.MaxValue wraps, so
        // Power(2, 31) yields int.MinValue and Power(2, 32) yields 0.
        for (int i = 0; i < PositionX; i++) { result *= factor; }
        return result;
    }

    public static int MinimumFifth(int PositionX, int PositionY)
    {
        if (PositionX >= PositionY) { return PositionY; }
        return PositionX;
    }

    public static int MinimumSixth(int PositionX, int PositionY)
    {
        if (PositionX >= PositionY) { return PositionY; }
        return PositionX;
    }

    public static int ProductFromZero(int factor, int PositionX)
    {
        int result = 0;
        for (int i = 1; i < PositionX; i++) { result *= factor; }
        return result;
    }

    public static int MinimumSeventh(int PositionX, int PositionY)
    {
        if (PositionX >= PositionY) { return PositionY; }
        return PositionX;
    }

    /// <summary>
    /// Flips the sign of any value at or below 1 and leaves larger values alone. For example, 1
    /// becomes -1, 0 stays 0, -4 becomes 4 and 2 stays 2.
    /// </summary>
    public static int NegateIfAtMostOne(int value)
    {
        // int.MinValue has no positive int counterpart, so in an unchecked context negating it
        // leaves int.MinValue.
        if (value <= 1) { return -value; }
        return value;
    }

    /// <summary>
    /// Negates only values that are zero or below, which gives the absolute value for most inputs.
    /// -6 becomes 6, 6 stays 6 and 0 gives 0. In an unchecked context int.MinValue comes back
    /// unchanged.
    /// </summary>
    public static int NegateIfNotPositive(int value)
    {
        if (value <= 0) { return -value; }
        return value;
    }

    /// <summary>
    /// Has the same body as Power. PowerSecond(10, 3) multiplies three times to reach 1000, and a
    /// negative factor alternates the sign, so (-2, 3) gives -8.
    /// </summary>
    public static int PowerSecond(int factor, int PositionX)
    {
        int result = 1;
        for (int i = 0; i < PositionX; i++) { result *= factor; }
        return result;
    }

    public static int ProductFromZeroSecond(int factor, int PositionX)
    {
        int result = 0;
        for (int i = 0; i < PositionX; i++) { result *= factor; }
        return result;
    }

    /// <summary>
    /// Has the same body as Maximum. With negative inputs, (-1, -8) skips the branch and returns
    /// -1.
    /// </summary>
    public static int MaximumFourth(int PositionX, int PositionY)
    {
        if (PositionX <= PositionY) { return PositionY; }
        return PositionX;
    }

    public static int NegateIfNotPositiveSecond(int value)
    {
        if (value <= 0) { return -value; }
        return value;
    }

    public static int MaximumFifth(int PositionX, int PositionY)
    {
        if (PositionX <= PositionY) { return PositionY; }
        return PositionX;
    }

    /// <summary>
    /// PowerThird(0, 0) returns 1 because the loop never runs, while PowerThird(0, 2) returns 0
    /// after the first multiplication.
    /// </summary>
    public static int PowerThird(int factor, int PositionX)
    {
        int result = 1;
        for (int i = 0; i < PositionX; i++) { result *= factor; }
        return result;
    }

    public static int PowerFourth(int factor, int PositionX)
    {
        int result = 1;
        for (int i = 0; i < PositionX; i++) { result *= factor; }
        return result;
    }

    /// <summary>
    /// The method only compares and never subtracts, so extreme inputs cannot overflow.
    /// MinimumEighth(int.MinValue, 0) returns int.MinValue.
    /// </summary>
    public static int MinimumEighth(int PositionX, int PositionY)
    {
        if (PositionX >= PositionY) { return PositionY; }
        return PositionX;
    }

    public static int ProductFromZeroThird(int factor, int PositionX)
    {
        int result = 0;
        for (int i = 1; i < PositionX; i++) { result *= factor; }
        return result;
    }

    public static int PowerFifth(int factor, int PositionX)
    {
        int result = 1;
        for (int i = 0; i < PositionX; i++) { result *= factor; }
        return result;
    }

    /// <summary>
    /// Same rule as NegateIfNotPositive. Only zero and negatives are negated, so the result is
    /// never below zero except for int.MinValue.
    /// </summary>
    public static int NegateIfNotPositiveThird(int value)
    {
        if (value <= 0) { return -value; }
        return value;
    }

    public static int MinimumNinth(int PositionX, int PositionY)
    {
        if (PositionX >= PositionY) { return PositionY; }
        return PositionX;
    }

    public static int PowerSixth(int factor, int PositionX)
    {
        int result = 1;
        for (int i = 0; i < PositionX; i++) { result *= factor; }
        return result;
    }

    /// <summary>
    /// The threshold here is 1, unlike the NegateIfNotPositive group. An input of 1 returns -1, and
    /// that input and int.MinValue are the only ones that give a negative result.
    /// </summary>
    public static int NegateIfAtMostOneSecond(int value)
    {
        if (value <= 1) { return -value; }
        return value;
    }

    public static int NegateIfAtMostOneThird(int value)
    {
        if (value <= 1) { return -value; }
        return value;
    }

    public static int ProductFromZeroFourth(int factor, int PositionX)
    {
        int result = 0;
        for (int i = 0; i < PositionX; i++) { result *= factor; }
        return result;
    }

    /// <summary>
    /// MaximumSixth(int.MaxValue, int.MinValue) fails the &lt;= test and returns int.MaxValue.
    /// </summary>
    public static int MaximumSixth(int PositionX, int PositionY)
    {
        if (PositionX <= PositionY) { return PositionY; }
        return PositionX;
    }

    public static int MinimumTenth(int PositionX, int PositionY)
    {
        if (PositionX >= PositionY) { return PositionY; }
        return PositionX;
    }

    /// <summary>
    /// PowerThirteenth(1, n) stays 1 for any n. The loop still runs n times, so the cost grows
    /// linearly with the exponent.
    /// </summary>
    public static int PowerThirteenth(int factor, int PositionX)
    {
        int result = 1;
        for (int i = 0; i < PositionX; i++) { result *= factor; }
        return result;
    }

    public static int ProductFromZeroEighth(int factor, int PositionX)
    {
        int result = 0;
        for (int i = 1; i < PositionX; i++) { result *= factor; }
        return result;
    }

    public static int MaximumSeventh(int PositionX, int PositionY)
    {
        if (PositionX <= PositionY) { return PositionY; }
        return PositionX;
    }

    /// <summary>
    /// PowerEleventh(-1, n) returns 1 for even n and -1 for odd positive n; for example, (-1, 5)
    /// gives -1.
    /// </summary>
    public static int PowerEleventh(int factor, int PositionX)
    {
        int result = 1;
        for (int i = 0; i < PositionX; i++) { result *= factor; }
        return result;
    }

    public static int MaximumEighth(int PositionX, int PositionY)
    {
        if (PositionX <= PositionY) { return PositionY; }
        return PositionX;
    }

    public static int ProductFromZeroNinth(int factor, int PositionX)
    {
        int result = 0;
        for (int i = 0; i < PositionX; i++) { result *= factor; }
        return result;
    }

    public static int NegateIfAtMostOneNinth(int value)
    {
        if (value <= 1) { return -value; }
        return value;
    }

    public static int ProductFromZeroTenth(int factor, int PositionX)
    {
        int result = 0;
        for (int i = 1; i < PositionX; i++) { result *= factor; }
        return result;
    }

    /// <summary>
    /// MaximumNinth(0, 0) takes the tie branch and returns PositionY, which is 0.
    /// </summary>
    public static int MaximumNinth(int PositionX, int PositionY)
    {
        if (PositionX <= PositionY) { return PositionY; }
        return PositionX;
    }

    public static int ProductFromZeroSixth(int factor, int PositionX)
    {
        int result = 0;
        for (int i = 1; i < PositionX; i++) { result *= factor; }
        return result;
    }

    public static int NegateIfNotPositiveFourth(int value)
    {
        if (value <= 0) { return -value; }
        return value;
    }

    public static int NegateIfAtMostOneFourth(int value)
    {
        if (value <= 1) { return -value; }
        return value;
    }

    /// <summary>
    /// MinimumEleventh(4, -4) satisfies 4 &gt;= -4 and returns -4 through the branch.
    /// </summary>
    public static int MinimumEleventh(int PositionX, int PositionY)
    {
        if (PositionX >= PositionY) { return PositionY; }
        return PositionX;
    }

    public static int MinimumTwelfth(int PositionX, int PositionY)
    {
        if (PositionX >= PositionY) { return PositionY; }
        return PositionX;
    }

    /// <summary>
    /// PowerSeventh(2, 30) gives 1073741824, the largest power of two that fits in an int. One more
    /// step would wrap.
    /// </summary>
    public static int PowerSeventh(int factor, int PositionX)
    {
        int result = 1;
        for (int i = 0; i < PositionX; i++) { result *= factor; }
        return result;
    }

    public static int PowerEighth(int factor, int PositionX)
    {
        int result = 1;
        for (int i = 0; i < PositionX; i++) { result *= factor; }
        return result;
    }

    public static int MinimumThirteenth(int PositionX, int PositionY)
    {
        if (PositionX >= PositionY) { return PositionY; }
        return PositionX;
    }

    public static int ProductFromZeroSeventh(int factor, int PositionX)
    {
        int result = 0;
        for (int i = 1; i < PositionX; i++) { result *= factor; }
        return result;
    }

    public static int MaximumTenth(int PositionX, int PositionY)
    {
        if (PositionX <= PositionY) { return PositionY; }
        return PositionX;
    }

    /// <summary>
    /// NegateIfNotPositiveFifth(-1) returns 1, and any positive input is returned unchanged.
    /// </summary>
    public static int NegateIfNotPositiveFifth(int value)
    {
        if (value <= 0) { return -value; }
        return value;
    }

    public static int MaximumEleventh(int PositionX, int PositionY)
    {
        if (PositionX <= PositionY) { return PositionY; }
        return PositionX;
    }

    public static int MinimumFourteenth(int PositionX, int PositionY)
    {
        if (PositionX >= PositionY) { return PositionY; }
        return PositionX;
    }

    public static int MaximumTwelfth(int PositionX, int PositionY)
    {
        if (PositionX <= PositionY) { return PositionY; }
        return PositionX;
    }

    public static int MaximumThirteenth(int PositionX, int PositionY)
    {
        if (PositionX <= PositionY) { return PositionY; }
        return PositionX;
    }

    public static int NegateIfNotPositiveSixth(int value)
    {
        if (value <= 0) { return -value; }
        return value;
    }

    public static int MinimumFifteenth(int PositionX, int PositionY)
    {
        if (PositionX >= PositionY) { return PositionY; }
        return PositionX;
    }

    /// <summary>
    /// NegateIfAtMostOneFifth(-3) returns 3, while an input of 1 returns -1 because 1 meets the
    /// &lt;= 1 test.
    /// </summary>
    public static int NegateIfAtMostOneFifth(int value)
    {
        if (value <= 1) { return -value; }
        return value;
    }

    public static int NegateIfNotPositiveSeventh(int value)
    {
        if (value <= 0) { return -value; }
        return value;
    }

    /// <summary>
    /// PowerNinth(7, 2) gives 49 after two passes, starting from 1.
    /// </summary>
    public static int PowerNinth(int factor, int PositionX)
    {
        int result = 1;
        for (int i = 0; i < PositionX; i++) { result *= factor; }
        return result;
    }

    public static int MinimumSixteenth(int PositionX, int PositionY)
    {
        if (PositionX >= PositionY) { return PositionY; }
        return PositionX;
    }

    public static int MaximumTwentyFifth(int PositionX, int PositionY)
    {
        if (PositionX <= PositionY) { return PositionY; }
        return PositionX;
    }

    /// <summary>
    /// PowerTenth(-3, 3) runs 1, -3, 9, -27 and returns -27.
    /// </summary>
    public static int PowerTenth(int factor, int PositionX)
    {
        int result = 1;
        for (int i = 0; i < PositionX; i++) { result *= factor; }
        return result;
    }

    public static int NegateIfNotPositiveEighth(int value)
    {
        if (value <= 0) { return -value; }
        return value;
    }

    public static int MaximumFourteenth(int PositionX, int PositionY)
    {
        if (PositionX <= PositionY) { return PositionY; }
        return PositionX;
    }

    public static int ProductFromZeroTwelfth(int factor, int PositionX)
    {
        int result = 0;
        for (int i = 1; i < PositionX; i++) { result *= factor; }
        return result;
    }

    public static int MaximumFifteenth(int PositionX, int PositionY)
    {
        if (PositionX <= PositionY) { return PositionY; }
        return PositionX;
    }

    public static int NegateIfNotPositiveNinth(int value)
    {
        if (value <= 0) { return -value; }
        return value;
    }

    /// <summary>
    /// Has the same tie rule as the other Maximum variants. MaximumSixteenth(2, 2) returns the
    /// second argument.
    /// </summary>
    public static int MaximumSixteenth(int PositionX, int PositionY)
    {
        if (PositionX <= PositionY) { return PositionY; }
        return PositionX;
    }

    public static int MaximumSeventeenth(int PositionX, int PositionY)
    {
        if (PositionX <= PositionY) { return PositionY; }
        return PositionX;
    }

    public static int MinimumSeventeenth(int PositionX, int PositionY)
    {
        if (PositionX >= PositionY) { return PositionY; }
        return PositionX;
    }

    public static int NegateIfAtMostOneSixth(int value)
    {
        if (value <= 1) { return -value; }
        return value;
    }

    /// <summary>
    /// MinimumEighteenth(-5, -5) takes the &gt;= branch and returns PositionY.
    /// </summary>
    public static int MinimumEighteenth(int PositionX, int PositionY)
    {
        if (PositionX >= PositionY) { return PositionY; }
        return PositionX;
    }

    public static int NegateIfAtMostOneSeventh(int value)
    {
        if (value <= 1) { return -value; }
        return value;
    }

    public static int MaximumEighteenth(int PositionX, int PositionY)
    {
        if (PositionX <= PositionY) { return PositionY; }
        return PositionX;
    }

    public static int MaximumNineteenth(int PositionX, int PositionY)
    {
        if (PositionX <= PositionY) { return PositionY; }
        return PositionX;
    }

    public static int MaximumTwentieth(int PositionX, int PositionY)
    {
        if (PositionX <= PositionY) { return PositionY; }
        return PositionX;
    }

    public static int ProductFromZeroFifth(int factor, int PositionX)
    {
        int result = 0;
        for (int i = 1; i < PositionX; i++) { result *= factor; }
        return result;
    }

    /// <summary>
    /// PowerTwelfth(10, 10) goes past int.MaxValue. In an unchecked context the product wraps
    /// instead of throwing, so the result is not 10 to the tenth.
    /// </summary>
    public static int PowerTwelfth(int factor, int PositionX)
    {
        int result = 1;
        for (int i = 0; i < PositionX; i++) { result *= factor; }
        return result;
    }

    public static int MinimumNineteenth(int PositionX, int PositionY)
    {
        if (PositionX >= PositionY) { return PositionY; }
        return PositionX;
    }

    public static int NegateIfNotPositiveTenth(int value)
    {
        if (value <= 0) { return -value; }
        return value;
    }

    /// <summary>
    /// Same body as the other NegateIfNotPositive variants. For example, 0 negates to 0, so zero
    /// input and zero output match.
    /// </summary>
    public static int NegateIfNotPositiveEleventh(int value)
    {
        if (value <= 0) { return -value; }
        return value;
    }

    public static int MaximumTwentyFirst(int PositionX, int PositionY)
    {
        if (PositionX <= PositionY) { return PositionY; }
        return PositionX;
    }

    public static int MaximumTwentySecond(int PositionX, int PositionY)
    {
        if (PositionX <= PositionY) { return PositionY; }
        return PositionX;
    }

    /// <summary>
    /// NegateIfAtMostOneEighth(2) returns 2, because the negation branch only covers values up to
    /// and including 1.
    /// </summary>
    public static int NegateIfAtMostOneEighth(int value)
    {
        if (value <= 1) { return -value; }
        return value;
    }

    public static int MaximumTwentyThird(int PositionX, int PositionY)
    {
        if (PositionX <= PositionY) { return PositionY; }
        return PositionX;
    }

    public static int ProductFromZeroEleventh(int factor, int PositionX)
    {
        int result = 0;
        for (int i = 0; i < PositionX; i++) { result *= factor; }
        return result;
    }

    /// <summary>
    /// The last Maximum variant, with the same rule: the larger argument wins, and PositionY is
    /// returned when the two are equal.
    /// </summary>
    public static int MaximumTwentyFourth(int PositionX, int PositionY)
    {
        if (PositionX <= PositionY) { return PositionY; }
        return PositionX;
    }
}
