/*
 * Json.NET converter that writes a UnityEngine.Vector3 as an object of just its x, y and z fields,
 * so derived properties such as magnitude and normalized stay out of the JSON, and reads it back
 * into a new vector.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

/// <summary>
/// Writes a Vector3 as {"x":..,"y":..,"z":..} and reads it back.
/// </summary>
public class Vector3Converter : JsonConverter
{
	public override bool CanConvert(Type objectType)
	{
		return objectType == typeof(Vector3);
	}

	public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
	{
		Vector3 v = (Vector3)value;
		writer.WriteStartObject();
		writer.WritePropertyName("x");
		writer.WriteValue(v.x);
		writer.WritePropertyName("y");
		writer.WriteValue(v.y);
		writer.WritePropertyName("z");
		writer.WriteValue(v.z);
		writer.WriteEndObject();
	}

	public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
	{
		// The whole object is loaded first, so extra properties are read past and ignored.
		JObject o = JObject.Load(reader);
		return new Vector3((float)o["x"], (float)o["y"], (float)o["z"]);
	}
}
