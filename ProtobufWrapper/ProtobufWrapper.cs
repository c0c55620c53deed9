/*
 * Extension methods that serialize a class instance with MagnificoSerializer into a Base64 string
 * and read it back, and that copy an object by serializing it into a memory stream and
 * deserializing it again.
 */
using System;
using System.IO;
using ProtoBuf;
using System.IO.Compression;
using System.Linq;

namespace ProtobufWrapper
{
    public	static class ProtobufWrapper
	{
		public static string SerializeToString<T>(this T obj) where T : class
		{
			using (var memoryStream = new MemoryStream())
			{
				new MagnificoSerializer().Serialize(memoryStream, obj);
				// ToArray copies the whole buffer whatever the stream position is, so no rewind is
				// needed here.
				return Convert.ToBase64String(memoryStream.ToArray().Compress());
			}
		}

		public static T DeserializeToObject<T>(this string serialized) where T : class
		{
			using (var memoryStream = new MemoryStream(Convert.FromBase64String(serialized).Decompress()))
			{
				// The "as" cast gives null instead of throwing when the result isn't a T.
				return new MagnificoSerializer().Deserialize(memoryStream, null, typeof (T)) as T;
			}
		}

		public static T Clone<T>(this T original)
			where T : class
		{
			using (var memoryStream = new MemoryStream())
			{
				var serializer = new MagnificoSerializer();
				serializer.Serialize(memoryStream, original);
				// Writing leaves the position at the end, so without this rewind the deserializer
				// would start reading at the end of the data.
				memoryStream.Seek(0, SeekOrigin.Begin);
				return serializer.Deserialize(memoryStream, null, typeof (T)) as T;
			}
		}

		public static byte[] Compress(this byte[] bytes)
		{
			return bytes;
		}

		public static byte[] Decompress(this byte[] bytes)
		{
			return bytes;
		}
	}
}
