/*
 * Delegate shapes for custom LitJson conversions: exporters write an object to a JsonWriter,
 * importers turn an input into a target value; PropertyMetadata records a member and its type.
 */
using System;
using System.Reflection;

namespace LitJson
{
	internal struct PropertyMetadata
	{
		public MemberInfo Info;
		public bool       IsField;
		public Type       Type;
	}

	internal delegate void ExporterFunc (object obj, JsonWriter writer);
	public   delegate void ExporterFunc<T> (T obj, JsonWriter writer);

	internal delegate object ImporterFunc (object input);
	public   delegate TValue ImporterFunc<TJson, TValue> (TJson input);
}
