using System;
using System.Xml;

namespace StarifficEditor
{
    /// <summary>Reads and writes the attributes of the level file's elements.</summary>
    public static class TextUtil
    {
        /// <summary>The attribute's text, or the fallback when the element or attribute is missing.</summary>
        public static string GetString(XmlElement elem, string attribute, string fallback)
        {
            if (elem == null || !elem.HasAttribute(attribute)) return fallback;
            return elem.GetAttribute(attribute);
        }

        public static float GetFloat(XmlElement elem, string attribute, float fallback)
        {
            float value;
            return float.TryParse(GetString(elem, attribute, null), out value) ? value : fallback;
        }

        public static int GetInt(XmlElement elem, string attribute, int fallback)
        {
            int value;
            return int.TryParse(GetString(elem, attribute, null), out value) ? value : fallback;
        }

        /// <summary>The enum member named by the attribute (case ignored), or the fallback.</summary>
        public static T GetEnum<T>(XmlElement elem, string attribute, T fallback) where T : struct
        {
            T value;
            string text = GetString(elem, attribute, null);
            return text != null && Enum.TryParse(text, true, out value) ? value : fallback;
        }

        /// <summary>Sets the attribute on the parent's child element of that name, which is created
        /// when there is none.</summary>
        public static void AddStringElement(XmlElement parent, string name, string attribute, string value)
        {
            XmlElement child = parent[name];
            if (child == null)
            {
                child = parent.OwnerDocument.CreateElement(name);
                parent.AppendChild(child);
            }
            child.SetAttribute(attribute, value);
        }

        /// <summary>Java's String.hashCode, so a mesh name gives the same id on every run and in
        /// the game.</summary>
        public static int GetStringId(string name)
        {
            int hash = 0;
            foreach (char c in name)
                hash = unchecked(31 * hash + c);
            return hash;
        }
    }
}
