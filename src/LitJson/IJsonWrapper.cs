/*
 * LitJson contract for a value that can be any JSON type. It acts as a list for arrays and an
 * ordered dictionary for objects, reports its kind through the Is flags and GetJsonType, reads and
 * sets scalar values, and serializes itself with ToJson.
 */
using System.Collections;
using System.Collections.Specialized;

namespace LitJson
{
	public interface IJsonWrapper : IList, ICollection, IEnumerable,
									IOrderedDictionary, IDictionary
	{
		bool IsArray    { get; }
		bool IsBoolean  { get; }
		bool IsDouble   { get; }
		bool IsInt      { get; }
		bool IsLong     { get; }
		bool IsObject   { get; }
		bool IsString   { get; }
		
		bool   GetBoolean ();
		double GetDouble  ();
		int    GetInt     ();
		JsonType GetJsonType ();
		long   GetLong    ();
		string GetString  ();
		
		void SetBoolean (bool val);
		void SetDouble  (double val);
		void SetInt     (int val);
		void SetJsonType (JsonType type);
		void SetLong    (long val);
		void SetString  (string val);
		
		string ToJson ();
		void   ToJson (JsonWriter writer);
	}
}
