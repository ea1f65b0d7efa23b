/*
 * Kinds of JSON value a wrapper can hold, with None as the default zero value.
 */
namespace LitJson
{
	public enum JsonType {
		None,

		Object,
		Array,
		String,
		Int,
		Long,
		Double,
		Boolean
	}
}
