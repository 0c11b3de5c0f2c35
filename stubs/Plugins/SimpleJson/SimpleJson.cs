// Stand-in of SimpleJson (SimpleJSON) for this build, over System.Text.Json: JSON.Parse, JSONNode,
// JSONArray, JSONClass. Values keep their text ("8080" for the number 8080); a missing key gives a
// node whose string is null and whose AsInt is 0.
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.Json;

namespace SimpleJson
{
    public static class JSON
    {
        public static JSONNode Parse(string aJSON)
        {
            if (string.IsNullOrWhiteSpace(aJSON))
            {
                return null;
            }
            JsonDocumentOptions options = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };
            using (JsonDocument document = JsonDocument.Parse(aJSON, options))
            {
                return JSONNode.From(document.RootElement);
            }
        }
    }

    public class JSONNode
    {
        public virtual string Value
        {
            get { return null; }
        }

        public virtual int Count
        {
            get { return 0; }
        }

        public virtual JSONNode this[string aKey]
        {
            // A missing key gives a fresh JSONLazyCreator, which in this stub is an ordinary
            // non-null object, so a check such as node == null is false for it; SimpleJSON's lazy
            // creator overloads == so that it compares equal to null.
            get { return new JSONLazyCreator(); }
            // Setting a key on a node that is not a JSONClass does nothing here, so assigning
            // through a missing key creates nothing; in SimpleJSON that assignment turns the lazy
            // creator into a new object inside its parent.
            set { }
        }

        public virtual JSONNode this[int aIndex]
        {
            get { return new JSONLazyCreator(); }
        }

        /// <summary>int.TryParse of the value, else 0.</summary>
        public virtual int AsInt
        {
            get
            {
                int v;
                return int.TryParse(Value, out v) ? v : 0;
            }
        }

        /// <summary>This node when it is an array, else null.</summary>
        public virtual JSONArray AsArray
        {
            get { return this as JSONArray; }
        }

        public static implicit operator string(JSONNode d)
        {
            return ReferenceEquals(d, null) ? null : d.Value;
        }

        public static implicit operator JSONNode(string s)
        {
            return new JSONData(s);
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            Write(sb);
            return sb.ToString();
        }

        internal virtual void Write(StringBuilder sb)
        {
            sb.Append("null");
        }

        internal static void WriteString(StringBuilder sb, string s)
        {
            sb.Append(JsonSerializer.Serialize(s));
        }

        internal static void WriteNode(StringBuilder sb, JSONNode node)
        {
            if (ReferenceEquals(node, null))
            {
                sb.Append("null");
            }
            else
            {
                node.Write(sb);
            }
        }

        internal static JSONNode From(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    JSONClass obj = new JSONClass();
                    foreach (JsonProperty p in e.EnumerateObject())
                    {
                        obj[p.Name] = From(p.Value);
                    }
                    return obj;
                case JsonValueKind.Array:
                    JSONArray array = new JSONArray();
                    foreach (JsonElement item in e.EnumerateArray())
                    {
                        array.Add(From(item));
                    }
                    return array;
                case JsonValueKind.String:
                    return new JSONData(e.GetString());
                case JsonValueKind.Number:
                    return new JSONData(e.GetRawText(), true);
                case JsonValueKind.True:
                    return new JSONData("true", true);
                case JsonValueKind.False:
                    return new JSONData("false", true);
                default:
                    return new JSONData(null, true);
            }
        }
    }

    /// <summary>A string, number, boolean or null value, kept as its text.</summary>
    public class JSONData : JSONNode
    {
        readonly string data;
        readonly bool literal;

        public JSONData(string aData)
        {
            data = aData;
        }

        internal JSONData(string aData, bool isLiteral)
        {
            data = aData;
            literal = isLiteral;
        }

        public override string Value
        {
            get { return data; }
        }

        internal override void Write(StringBuilder sb)
        {
            if (data == null)
            {
                sb.Append("null");
            }
            else if (literal)
            {
                sb.Append(data);
            }
            else
            {
                WriteString(sb, data);
            }
        }
    }

    /// <summary>What a missing key or index gives: its string is null, AsInt 0.</summary>
    public class JSONLazyCreator : JSONNode
    {
    }

    public class JSONArray : JSONNode
    {
        readonly List<JSONNode> list = new List<JSONNode>();

        public override int Count
        {
            get { return list.Count; }
        }

        public override JSONNode this[int aIndex]
        {
            get { return aIndex >= 0 && aIndex < list.Count ? list[aIndex] : new JSONLazyCreator(); }
        }

        public void Add(JSONNode aItem)
        {
            list.Add(aItem);
        }

        internal override void Write(StringBuilder sb)
        {
            sb.Append('[');
            for (int i = 0; i < list.Count; i++)
            {
                if (i > 0)
                {
                    sb.Append(',');
                }
                WriteNode(sb, list[i]);
            }
            sb.Append(']');
        }
    }

    public class JSONClass : JSONNode
    {
        readonly List<KeyValuePair<string, JSONNode>> items = new List<KeyValuePair<string, JSONNode>>();

        public JSONClass()
        {
        }

        public override int Count
        {
            get { return items.Count; }
        }

        public override JSONNode this[string aKey]
        {
            get
            {
                int i = IndexOf(aKey);
                return i >= 0 ? items[i].Value : new JSONLazyCreator();
            }
            set
            {
                int i = IndexOf(aKey);
                if (i >= 0)
                {
                    items[i] = new KeyValuePair<string, JSONNode>(aKey, value);
                }
                else
                {
                    items.Add(new KeyValuePair<string, JSONNode>(aKey, value));
                }
            }
        }

        int IndexOf(string key)
        {
            for (int i = 0; i < items.Count; i++)
            {
                if (items[i].Key == key)
                {
                    return i;
                }
            }
            return -1;
        }

        internal override void Write(StringBuilder sb)
        {
            sb.Append('{');
            for (int i = 0; i < items.Count; i++)
            {
                if (i > 0)
                {
                    sb.Append(',');
                }
                WriteString(sb, items[i].Key);
                sb.Append(':');
                WriteNode(sb, items[i].Value);
            }
            sb.Append('}');
        }
    }
}
