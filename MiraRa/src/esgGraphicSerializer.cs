/*
 * Converts esgGraphic objects to and from JSON by wrapping their XML form in a single-property
 * JSON object. Writing places the graphic in a temporary esgLayer, saves that layer under an
 * esgGraphicNode root element and stores the XML text. Reading reverses this and returns the
 * layer's first item.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MiraRa
{
    public class esgGraphicSerializer : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var graphic = value as esgGraphic;
            writer.WriteStartObject();
            
            writer.WritePropertyName("XmlString");
            System.Xml.XmlDocument dom = new System.Xml.XmlDocument();
            System.Xml.XmlElement xelRoot = dom.CreateElement("esgGraphicNode");
            dom.AppendChild(xelRoot);
            // Saving goes through a throwaway unnamed layer that holds only this graphic.
            var layer = new esgLayer("");
            layer.Add(graphic);
            layer.XMLSave(xelRoot);
            serializer.Serialize(writer, dom.OuterXml);
            

            writer.WriteEndObject();
        }

        public override object ReadJson(JsonReader reader, Type objectType, 
                                         object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null) return null;
            var json = JObject.Load(reader);
            var jprop = json.Properties().ToList();
        
            // Reads the first property's value as the XML text, whatever its name, so an empty
            // object throws here.
            var xmlstr = (string)jprop[0].Value;
            System.Xml.XmlDocument dom = new System.Xml.XmlDocument();
            dom.LoadXml(xmlstr);
            var node = dom.SelectSingleNode("/esgGraphicNode");
            var layer = new esgLayer("");
            layer.XMLLoad(node);
            return layer.First();
        }

        public override bool CanConvert(Type objectType)
        {
            return typeof(esgGraphic).IsAssignableFrom(objectType);
        }
    }
}
