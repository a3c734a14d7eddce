/*
 * Converts between JSON text and plain collections. jsonDecode parses with JsonDocument and copies
 * the tree into Hashtable, ArrayList and primitives through FromElement. jsonEncode walks an
 * object graph with Write into a Utf8JsonWriter over a memory stream. Both return null, instead of
 * throwing, for malformed text or non-finite numbers.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace AdsforceXXJSON
{
    // JSON text <-> Hashtable (objects), ArrayList (arrays), string, double (numbers), bool, null;
    // the parsing and writing are System.Text.Json's.
    public class MiniJSON
    {
        // Escapes only what JSON needs (\" not \u0022; non-ASCII text as is).
        private static readonly JsonWriterOptions Options = new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        public static object jsonDecode(string json)
        {
            // A JSON null literal also decodes to null, so callers cannot tell it apart from bad
            // input.
            if (string.IsNullOrEmpty(json))
            {
                return null;
            }
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(json))
                {
                    // FromElement copies every value out before the document is disposed at the
                    // end of the using block.
                    return FromElement(doc.RootElement);
                }
            }
            catch (JsonException)
            {
                return null;
            }
        }

        public static string jsonEncode(object json)
        {
            try
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, Options))
                    {
                        // The writer is disposed, which flushes it, before the stream is read;
                        // reading inside the inner using block could miss buffered bytes.
                        Write(writer, json);
                    }
                    return Encoding.UTF8.GetString(stream.ToArray());
                }
            }
            catch (ArgumentException)
            {
                return null; // NaN or Infinity
            }
        }

        private static object FromElement(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    Hashtable table = new Hashtable();
                    foreach (JsonProperty p in e.EnumerateObject())
                    {
                        // A duplicate key keeps its last value.
                        table[p.Name] = FromElement(p.Value);
                    }
                    return table;
                case JsonValueKind.Array:
                    ArrayList list = new ArrayList();
                    foreach (JsonElement item in e.EnumerateArray())
                    {
                        list.Add(FromElement(item));
                    }
                    return list;
                case JsonValueKind.String:
                    return e.GetString();
                case JsonValueKind.Number:
                    // Every number becomes a double: 3 comes back as 3.0, and integers above 2^53
                    // lose precision.
                    return e.GetDouble();
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                default:
                    return null;
            }
        }

        private static void Write(Utf8JsonWriter writer, object value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
            }
            else if (value is string || value is char)
            {
                writer.WriteStringValue(value.ToString());
            }
            else if (value is bool)
            {
                writer.WriteBooleanValue((bool)value);
            }
            else if (value is IDictionary)
            {
                writer.WriteStartObject();
                foreach (DictionaryEntry entry in (IDictionary)value)
                {
                    // Each key becomes its ToString text.
                    writer.WritePropertyName(entry.Key.ToString());
                    Write(writer, entry.Value);
                }
                writer.WriteEndObject();
            }
            else if (value is IEnumerable)
            {
                writer.WriteStartArray();
                foreach (object item in (IEnumerable)value)
                {
                    Write(writer, item);
                }
                writer.WriteEndArray();
            }
            else if (value is decimal)
            {
                writer.WriteNumberValue((decimal)value);
            }
            else if (value is double || value is float)
            {
                // A float widens to double, so 0.1f is written as 0.10000000149011612.
                writer.WriteNumberValue(Convert.ToDouble(value));
            }
            else if (value is ulong)
            {
                writer.WriteNumberValue((ulong)value);
            }
            else if (value is int || value is long || value is short || value is byte
                || value is uint || value is ushort || value is sbyte)
            {
                writer.WriteNumberValue(Convert.ToInt64(value));
            }
            else
            {
                // Anything else is written as its ToString text, enums included, since a boxed
                // enum is not int.
                writer.WriteStringValue(value.ToString());
            }
        }
    }
}
