/*
 * Json.NET converter that writes a UnityEngine.Vector2 as an object holding only its x and y
 * fields, and builds a new vector from such an object when reading.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

/// <summary>
/// Writes a Vector2 as {"x":..,"y":..} and reads it back.
/// </summary>
public class Vector2Converter : JsonConverter
{
	public override bool CanConvert(Type objectType)
	{
		return objectType == typeof(Vector2);
	}

	public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
	{
		Vector2 v = (Vector2)value;
		writer.WriteStartObject();
		writer.WritePropertyName("x");
		writer.WriteValue(v.x);
		writer.WritePropertyName("y");
		writer.WriteValue(v.y);
		writer.WriteEndObject();
	}

	public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
	{
		JObject o = JObject.Load(reader);
		// A missing x or y gives a null token, and the float cast then throws.
		return new Vector2((float)o["x"], (float)o["y"]);
	}
}
