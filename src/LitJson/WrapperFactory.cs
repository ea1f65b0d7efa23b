/*
 * Delegate that supplies an IJsonWrapper, letting callers choose the wrapper type.
 */
namespace LitJson
{
	public delegate IJsonWrapper WrapperFactory ();
}
