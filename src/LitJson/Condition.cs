/*
 * Internal LitJson markers for the current JSON context: array, object, property or value.
 */
namespace LitJson
{
	internal enum Condition
	{
		InArray,
		InObject,
		NotAProperty,
		Property,
		Value
	}
}
