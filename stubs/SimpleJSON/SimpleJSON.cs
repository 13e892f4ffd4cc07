// Stand-in for SimpleJSON (JSON.Parse, JSONNode): a thin node over LitJson's JsonData, which does the parsing.
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using LitJson;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string aJSON)
        {
            return new JSONNode(JsonMapper.ToObject(aJSON));
        }
    }

    /// <summary>A JSON value. A node without data stands for a missing key (or a JSON null) and compares == null.</summary>
    public class JSONNode
    {
        internal readonly JsonData Data;

        internal JSONNode(JsonData data)
        {
            Data = data;
        }

        /// <summary>
        /// This indexer is read-only in this stub. SimpleJSON's indexer also sets values, and
        /// SimpleJSON has an integer indexer for arrays, which this class lacks.
        /// </summary>
        public JSONNode this[string aKey]
        {
            get
            {
                if (Data != null && Data.IsObject && aKey != null && Data.ContainsKey(aKey))
                {
                    return new JSONNode(Data[aKey]);
                }
                return new JSONNode(null);
            }
        }

        public Enumerator GetEnumerator()
        {
            List<KeyValuePair<string, JSONNode>> items = new List<KeyValuePair<string, JSONNode>>();
            if (Data != null && Data.IsObject)
            {
                IDictionaryEnumerator members = ((IOrderedDictionary)Data).GetEnumerator();
                while (members.MoveNext())
                {
                    items.Add(new KeyValuePair<string, JSONNode>((string)members.Key, new JSONNode((JsonData)members.Value)));
                }
            }
            else if (Data != null && Data.IsArray)
            {
                for (int i = 0; i < Data.Count; i++)
                {
                    items.Add(new KeyValuePair<string, JSONNode>(string.Empty, new JSONNode(Data[i])));
                }
            }
            return new Enumerator(items);
        }

        public struct Enumerator
        {
            private readonly List<KeyValuePair<string, JSONNode>> m_Items;
            private int m_Index;

            internal Enumerator(List<KeyValuePair<string, JSONNode>> items)
            {
                m_Items = items;
                m_Index = -1;
            }

            public KeyValuePair<string, JSONNode> Current
            {
                get { return m_Items[m_Index]; }
            }

            public bool MoveNext()
            {
                if (m_Items == null || m_Index + 1 >= m_Items.Count)
                {
                    return false;
                }
                m_Index++;
                return true;
            }
        }

        private static bool IsMissing(JSONNode node)
        {
            return ReferenceEquals(node, null) || node.Data == null;
        }

        public static bool operator ==(JSONNode a, object b)
        {
            if (ReferenceEquals(b, null))
            {
                return IsMissing(a);
            }
            JSONNode other = b as JSONNode;
            if (!ReferenceEquals(other, null) && IsMissing(a) && IsMissing(other))
            {
                return true;
            }
            if (!ReferenceEquals(other, null) && !IsMissing(a) && ReferenceEquals(a.Data, other.Data))
            {
                return true;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(JSONNode a, object b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return this == obj;
        }

        public override int GetHashCode()
        {
            return Data == null ? 0 : System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(Data);
        }

        public static implicit operator string(JSONNode d)
        {
            if (IsMissing(d))
            {
                return null;
            }
            // A node that is not a string converts to its JSON text here, so an object or array
            // gives that text. SimpleJSON's Value gives an empty string for them.
            return d.Data.IsString ? (string)d.Data : d.ToString();
        }

        public static implicit operator JSONNode(KeyValuePair<string, JSONNode> aKeyValue)
        {
            return aKeyValue.Value;
        }

        /// <summary>The node as JSON text; "" for a missing node.</summary>
        public override string ToString()
        {
            return Data == null ? "" : Data.ToJson();
        }
    }
}
