/*
 * Base of the JSON nodes, holding a small recursive-descent parser and the escaping the writers
 * share. Parse walks the text with one index passed by ref through ParseValue, ParseString,
 * SkipSpace and Expect, and each moves it past what it consumed. ToString fills one StringBuilder
 * through each node's Write, with the static Write and WriteString handling null nodes and
 * quoting.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Text;

namespace ELVONO.FIZZJSON
{
    /// <summary>
    /// A JSON value as the SDK reads and writes it: an object (JSONClass), an array (JSONArray) or
    /// a plain value (JSONData). ToString gives the JSON text.
    /// </summary>
    public abstract class JSONNode : IEnumerable
    {
        /// <summary>
        /// Other kinds of node answer as empty: no value for any key, a count of zero and an empty
        /// Value, so a lookup on the wrong kind gives null instead of throwing.
        /// </summary>
        public virtual JSONNode this[string key] { get { return null; } }
        public virtual int Count { get { return 0; } }
        public virtual string Value { get { return string.Empty; } }

        public JSONClass AsObject { get { return this as JSONClass; } }

        public virtual IEnumerator GetEnumerator() { yield break; }

        /// <summary>
        /// Lets a string stand where a node is expected (JSONClass.Add(key, "text")); null stays null.
        /// </summary>
        public static implicit operator JSONNode(string value)
        {
            // A null string therefore ends up stored as a null node, and is written as JSON null.
            return value == null ? null : new JSONData(value);
        }

        internal abstract void Write(StringBuilder text);

        public override string ToString()
        {
            var text = new StringBuilder();
            Write(text);
            return text.ToString();
        }

        /// <summary>
        /// Used for every child, so a null child prints as the literal null.
        /// </summary>
        internal static void Write(StringBuilder text, JSONNode node)
        {
            if (node == null) text.Append("null");
            else node.Write(text);
        }

        internal static void WriteString(StringBuilder text, string value)
        {
            text.Append('"');
            foreach (char c in value)
            {
                switch (c)
                {
                    case '"': text.Append("\\\""); break;
                    case '\\': text.Append("\\\\"); break;
                    case '\n': text.Append("\\n"); break;
                    case '\r': text.Append("\\r"); break;
                    case '\t': text.Append("\\t"); break;
                    default:
                        if (c < ' ') text.Append("\\u").Append(((int)c).ToString("x4"));
                        else text.Append(c);
                        break;
                }
            }
            text.Append('"');
        }

        /// <summary>
        /// Parses JSON text; a JSON null gives null. Throws FormatException on malformed text.
        /// </summary>
        public static JSONNode Parse(string json)
        {
            int at = 0;
            JSONNode node = ParseValue(json, ref at);
            SkipSpace(json, ref at);
            // Anything but whitespace after the first value is an error: for "1 2", at stops at 2
            // after SkipSpace, which is short of the length 3, so it throws.
            if (at != json.Length) throw Malformed(json, at);
            return node;
        }

        static JSONNode ParseValue(string json, ref int at)
        {
            SkipSpace(json, ref at);
            if (at >= json.Length) throw Malformed(json, at);
            char c = json[at];
            if (c == '{')
            {
                var obj = new JSONClass();
                at++;
                SkipSpace(json, ref at);
                if (json[at] == '}') { at++; return obj; }
                while (true)
                {
                    SkipSpace(json, ref at);
                    string key = ParseString(json, ref at);
                    SkipSpace(json, ref at);
                    Expect(json, ref at, ':');
                    // The value is parsed recursively; a repeated key keeps its first position but
                    // takes the last value, through JSONClass.Add.
                    obj.Add(key, ParseValue(json, ref at));
                    SkipSpace(json, ref at);
                    // After each member comes either the closing brace or a comma. A comma before
                    // } fails, because the loop then expects a key string.
                    if (json[at] == '}') { at++; return obj; }
                    Expect(json, ref at, ',');
                }
            }
            if (c == '[')
            {
                var array = new JSONArray();
                at++;
                SkipSpace(json, ref at);
                // A trailing comma fails in the next ParseValue: ] stops the bare-word scan at
                // once, and the empty word is not a number.
                if (json[at] == ']') { at++; return array; }
                while (true)
                {
                    array.Add(ParseValue(json, ref at));
                    SkipSpace(json, ref at);
                    if (json[at] == ']') { at++; return array; }
                    Expect(json, ref at, ',');
                }
            }
            if (c == '"') return new JSONData(ParseString(json, ref at));
            // Anything else is read as a bare word up to the next comma, closing bracket or
            // whitespace, then classed as null, a boolean or a number.
            int start = at;
            while (at < json.Length && ",]} \t\r\n".IndexOf(json[at]) < 0) at++;
            string word = json.Substring(start, at - start);
            if (word == "null") return null;
            if (word == "true" || word == "false") return new JSONData(word == "true");
            double number;
            // The double only checks the word; the node keeps the word's own text, so 1e3 stays
            // 1e3 and is not rewritten as 1000.
            if (!double.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out number)) throw Malformed(json, start);
            return new JSONData(word, false);
        }

        static string ParseString(string json, ref int at)
        {
            Expect(json, ref at, '"');
            var text = new StringBuilder();
            while (json[at] != '"')
            {
                char c = json[at++];
                if (c != '\\') { text.Append(c); continue; }
                c = json[at++];
                switch (c)
                {
                    case 'n': text.Append('\n'); break;
                    case 'r': text.Append('\r'); break;
                    case 't': text.Append('\t'); break;
                    case 'b': text.Append('\b'); break;
                    case 'f': text.Append('\f'); break;
                    case 'u': text.Append((char)int.Parse(json.Substring(at, 4), NumberStyles.HexNumber)); at += 4; break;
                    default: text.Append(c); break;
                }
            }
            at++;
            return text.ToString();
        }

        static void SkipSpace(string json, ref int at)
        {
            while (at < json.Length && char.IsWhiteSpace(json[at])) at++;
        }

        static void Expect(string json, ref int at, char c)
        {
            // Also throws when the text has ended, so callers need no length check of their own.
            if (at >= json.Length || json[at] != c) throw Malformed(json, at);
            at++;
        }

        static FormatException Malformed(string json, int at)
        {
            return new FormatException("malformed JSON at " + at + ": " + json);
        }
    }
}
