/*
 * Keeps a JSON array as a list of nodes. Add appends to the list, and Count and enumeration read
 * it. Write prints the items between brackets, separated by commas.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace ELVONO.FIZZJSON
{
    /// <summary>
    /// A JSON array. Enumerating gives its items in order.
    /// </summary>
    public class JSONArray : JSONNode
    {
        private readonly List<JSONNode> m_items = new List<JSONNode>();

        public override int Count { get { return m_items.Count; } }

        public void Add(JSONNode item)
        {
            m_items.Add(item);
        }

        public override IEnumerator GetEnumerator()
        {
            return m_items.GetEnumerator();
        }

        internal override void Write(StringBuilder text)
        {
            text.Append('[');
            for (int i = 0; i < m_items.Count; i++)
            {
                if (i > 0) text.Append(',');
                // The static Write is used so that a null item, which is how a parsed JSON null is
                // kept, prints as null instead of failing.
                Write(text, m_items[i]);
            }
            text.Append(']');
        }
    }
}
