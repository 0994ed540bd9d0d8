/*
 * Converts text to and from strings of binary digits, passing each value through modular
 * exponentiation with the fixed Modulus. EncodeBytesToBits raises each character's low byte to
 * ByteExponent and renders the result as 64 bits. DecodeSpaceBinary parses space-separated binary
 * tokens, raises each to 5134843 and appends the result as a character. Every static accessor
 * returns the same shared object, created on the first call to any of them.
 */
using System.Collections.Generic;
using System.Text;
public class BitCodec {
private static BitCodec instance;
public const long Modulus = 8941489L;
public const long ByteExponent = 127L;
public const long SpaceExponent = 5134843L;
public static BitCodec GetSharedInstance() {
if (instance == null) {
instance = new BitCodec();
}
return instance;
}
public string DecodeSpaceBinary(string input) {
StringBuilder result = new StringBuilder(128);
int start = 0;
int length = input.Length;
while (start < length) {
while (start < length && input[start] == ' ') start++;
if (start >= length) break;
int end = start;
while (end < length && input[end] != ' ') end++;
long value = 0L;
int width = end - start;
// Bits are read most significant first, and any character other than '1' counts as zero, so the
// token "101" gives 5.
for (int index = start; index < end; index++) if (input[index] == '1') value |= (1L << (width - 1 - (index - start)));
long decoded = ModPow(value, 5134843);
result.Append((char)decoded);
start = end;
}
return result.ToString();
}
public List<string> EncodeBytesToBits(string text) {
List<string> result = new List<string>((text.Length));
for (int index = 0; index<text.Length; index++) {
// The byte cast keeps only the low 8 bits of the character, so each value lies in 0 to 255 before
// exponentiation.
long value = (byte)text[index];
value = ModPow(value, 127L);
result.Add(LongToBinaryString(value));
}
return result;
}
public long ModPow(long baseValue, long exponent) {
long result = 1L;
baseValue %= BitCodec.Modulus;
// Square-and-multiply: for base 3 and exponent 5 (binary 101), result becomes 3, the base squares
// to 9 and then 81, and result ends as 3 * 81 = 243. Reducing after every product keeps operands
// below Modulus, so each square fits in a long. An exponent of 0 returns 1.
while (exponent > 0L) {
if ((exponent & 1L) == 1L) result = (result * baseValue) % BitCodec.Modulus;
exponent >>= 1;
baseValue = (baseValue * baseValue) % BitCodec.Modulus;
}
return result;
}
public static BitCodec GetPrimaryInstance() {
if (instance == null) {
instance = new BitCodec();
}
return instance;
}
public static BitCodec GetCurrentInstance() {
if (instance == null) {
instance = new BitCodec();
}
return instance;
}
public long ParseOneBits(string bits) {
long result = 0L;
for (int length = bits.Length, index = 0; index<length; index++) {
if (bits[index] == '1') result |= 1L << (length - 1 - index);
}
return result;
}
public static BitCodec GetGlobalInstance() {
if (instance == null) {
instance = new BitCodec();
}
return instance;
}
public static BitCodec GetDefaultInstance() {
if (instance == null) {
instance = new BitCodec();
}
return instance;
}
public static BitCodec AcquireInstance() {
if (instance == null) {
instance = new BitCodec();
}
return instance;
}
public static BitCodec ObtainInstance() {
if (instance == null) {
instance = new BitCodec();
}
return instance;
}
public string LongToBinaryString(long value) {
char[] digits = new char[64];
for (int bit = 63; bit >= 0; bit--) {
// Bits are written most significant first, so 5 becomes 61 zeros followed by "101".
digits[63 - bit] = ((value >> bit) & 1L) == 1L ? '1' : '0';
}
return new string(digits);
}
private BitCodec() {
}
}
