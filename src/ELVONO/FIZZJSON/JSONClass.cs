/*
 * Keeps a JSON object in two parts: a key list for order and a dictionary for lookup. Add keeps
 * the two in step, so each key appears once in the list. The indexer gives null both for a missing
 * key and for a stored JSON null, so only HasKey tells the two apart.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace ELVONO.FIZZJSON
{
    /// <summary>
    /// A JSON object: values by key, in the order they were added. Adding an existing key replaces
    /// its value. Enumerating gives the values.
    /// </summary>
    public class JSONClass : JSONNode
    {
        private readonly List<string> m_keys = new List<string>();
        private readonly Dictionary<string, JSONNode> m_values = new Dictionary<string, JSONNode>();

        public override JSONNode this[string key]
        {
            get
            {
                JSONNode value;
                return m_values.TryGetValue(key, out value) ? value : null;
            }
        }

        public override int Count { get { return m_keys.Count; } }

        public bool HasKey(string key)
        {
            return m_values.ContainsKey(key);
        }

        public void Add(string key, JSONNode value)
        {
            // Only a new key joins the list, so replacing a value keeps the key in its first
            // position.
            if (!m_values.ContainsKey(key)) m_keys.Add(key);
            m_values[key] = value;
        }

        public override IEnumerator GetEnumerator()
        {
            foreach (string key in m_keys) yield return m_values[key];
        }

        internal override void Write(StringBuilder text)
        {
            text.Append('{');
            for (int i = 0; i < m_keys.Count; i++)
            {
                if (i > 0) text.Append(',');
                WriteString(text, m_keys[i]);
                text.Append(':');
                Write(text, m_values[m_keys[i]]);
            }
            text.Append('}');
        }
    }
}
