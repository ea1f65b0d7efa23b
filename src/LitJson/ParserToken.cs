/*
 * Grammar symbols for LitJson's parser; starting at 65536 keeps them above every char code (0 to
 * 65535).
 */
namespace LitJson
{
	internal enum ParserToken
	{
		None = 65536,
		Number,
		True,
		False,
		Null,
		CharSeq,
		Char,
		Text,
		Object,
		ObjectPrime,
		Pair,
		PairRest,
		Array,
		ArrayPrime,
		Value,
		ValueRest,
		String,
		End,
		Epsilon
	}
}
