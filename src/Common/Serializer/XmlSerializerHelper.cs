/*
 * An extension method that turns XML text into a T through XmlSerializer. Malformed XML makes
 * XmlSerializer throw InvalidOperationException.
 */
using System.IO;
using System.Xml.Serialization;

namespace Common.Serializer
{
    public static class XmlSerializerHelper
    {
        /// <summary>An object from its XML text.</summary>
        public static T Deserialize<T>(this string xml)
        {
            using var reader = new StringReader(xml);
            return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
        }
    }
}
