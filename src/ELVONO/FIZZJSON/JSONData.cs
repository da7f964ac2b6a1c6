/*
 * Holds a plain value as its text plus a flag saying whether it was a string. Write quotes and
 * escapes strings, and prints numbers and booleans as bare text. Value returns the raw text
 * without quotes. Numbers are formatted with the invariant culture, so the text does not depend on
 * the current culture.
 */
using System.Globalization;
using System.Text;

namespace ELVONO.FIZZJSON
{
    /// <summary>
    /// A plain JSON value: a string, a number or a boolean, kept as its text.
    /// </summary>
    public class JSONData : JSONNode
    {
        private readonly string m_value;
        private readonly bool m_isString;

        public JSONData(string value) : this(value, true) { }
        public JSONData(int value) : this(value.ToString(CultureInfo.InvariantCulture), false) { }
        public JSONData(long value) : this(value.ToString(CultureInfo.InvariantCulture), false) { }
        public JSONData(bool value) : this(value ? "true" : "false", false) { }

        internal JSONData(string value, bool isString)
        {
            m_value = value;
            m_isString = isString;
        }

        public override string Value { get { return m_value; } }

        internal override void Write(StringBuilder text)
        {
            if (m_isString) WriteString(text, m_value);
            else text.Append(m_value);
        }
    }
}
