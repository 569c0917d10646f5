/*
 * Holds one JSON value as a tagged node, where type picks which of str, n, b or list and keys
 * carry the data. Text comes in through the constructor, which runs the nested Parser from the
 * first character and then allows only whitespace after the value. Any FormatException on the way
 * resets the node to NULL, or is rethrown when strict. Output goes the other way through Print,
 * which walks list and keys recursively and escapes strings through Quote.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

/// <summary>
/// A JSON value and its tree: objects keep their fields in order (keys[i] names list[i]), arrays
/// keep their items in list. Reading a missing field gives null.
/// </summary>
public class JSON {
    /// <summary>
    /// LIST is another name for ARRAY, so the two compare equal.
    /// </summary>
    public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL, LIST = ARRAY }

    public Type type;
    public List<JSON> list = new List<JSON>();
    public List<string> keys = new List<string>();
    public string str;
    public double n;
    public bool b;

    /// <summary>
    /// An empty object.
    /// </summary>
    public JSON() : this(Type.OBJECT) { }

    public JSON(Type type) {
        this.type = type;
    }

    public JSON(double number) : this(Type.NUMBER) {
        n = number;
    }

    public JSON(int number) : this((double)number) { }

    public JSON(bool value) : this(Type.BOOL) {
        b = value;
    }

    /// <summary>
    /// Parses text. Containers nested deeper than maxDepth (negative: no limit) are kept as their
    /// raw text in a string when keepDeep, else as null. Malformed text throws a FormatException
    /// when strict, else leaves a NULL value.
    /// </summary>
    public JSON(string text, int maxDepth = -2, bool keepDeep = false, bool strict = false) {
        try {
            // A null text parses as empty and so fails with "value expected".
            var parser = new Parser { text = text ?? "", maxDepth = maxDepth, keepDeep = keepDeep };
            parser.Value(this, 0);
            parser.Space();
            // Without this check, text such as "1 2" would parse as 1; with it, the text fails.
            if (parser.pos < parser.text.Length) parser.Fail("text after the value");
        }
        catch (FormatException) {
            // A partly parsed tree is dropped so the node reads as null.
            type = Type.NULL;
            list.Clear();
            keys.Clear();
            if (strict) throw;
        }
    }

    public static JSON Create(string text, int maxDepth = -2, bool keepDeep = false, bool strict = false) {
        return new JSON(text, maxDepth, keepDeep, strict);
    }

    internal static JSON String(string value) {
        return new JSON(Type.STRING) { str = value };
    }

    public float f { get { return (float)n; } }
    public bool IsString { get { return type == Type.STRING; } }
    public bool IsObject { get { return type == Type.OBJECT; } }
    public bool IsArray { get { return type == Type.ARRAY; } }
    public int Count { get { return list.Count; } }

    /// <summary>
    /// True for any non-null reference, including a NULL-typed node or a BOOL false, so it tests
    /// whether a value is present, not what it holds.
    /// </summary>
    public static implicit operator bool(JSON json) {
        return json != null;
    }

    /// <summary>
    /// A string's value, any other value's JSON text; null stays null.
    /// </summary>
    public static implicit operator string(JSON json) {
        return json == null ? null : json.type == Type.STRING ? json.str : json.Print();
    }

    public JSON this[string key] {
        get {
            // Linear search; when keys repeat, the first one is found.
            int i = keys.IndexOf(key);
            return i < 0 ? null : list[i];
        }
        set { AddField(key, value); }
    }

    public JSON this[int index] {
        get { return list[index]; }
        set { list[index] = value; }
    }

    public bool HasField(string key) {
        return keys.Contains(key);
    }

    public JSON GetField(string key) {
        return this[key];
    }

    /// <summary>
    /// The field as text, or null when it is missing.
    /// </summary>
    public string TryGetField(string key) {
        return this[key];
    }

    public double GetDouble(string key, double fallback = 0) {
        JSON field = this[key];
        return field != null && field.type == Type.NUMBER ? field.n : fallback;
    }

    public int GetInt(string key, int fallback = 0) {
        JSON field = this[key];
        // The cast truncates toward zero, so 2.9 gives 2 and -2.9 gives -2; a string "5" is not a
        // NUMBER and gives the fallback.
        return field != null && field.type == Type.NUMBER ? (int)field.n : fallback;
    }

    public bool GetBool(string key, bool fallback = false) {
        JSON field = this[key];
        return field != null && field.type == Type.BOOL ? field.b : fallback;
    }

    /// <summary>
    /// Sets the field, replacing one of the same name; a value with no fields becomes an object.
    /// </summary>
    public void AddField(string key, JSON value) {
        if (keys.Count == 0) type = Type.OBJECT;
        int i = keys.IndexOf(key);
        if (i >= 0) {
            list[i] = value;
            return;
        }
        keys.Add(key);
        list.Add(value);
    }

    public void AddField(string key, string value) { AddField(key, String(value)); }
    public void AddField(string key, double value) { AddField(key, new JSON(value)); }
    public void AddField(string key, int value) { AddField(key, new JSON(value)); }
    public void AddField(string key, bool value) { AddField(key, new JSON(value)); }


    /// <summary>
    /// Appends an item; a value with no fields becomes an array.
    /// </summary>
    public void Add(JSON item) {
        if (keys.Count == 0) type = Type.ARRAY;
        list.Add(item);
    }


    /// <summary>
    /// The JSON text; pretty puts each field and item on its own line, indented by tabs.
    /// </summary>
    public string Print(bool pretty = false) {
        var sb = new StringBuilder();
        Print(sb, pretty, 0);
        return sb.ToString();
    }

    public override string ToString() {
        return Print();
    }

    public string ToString(bool pretty) {
        return Print(pretty);
    }


    private void Print(StringBuilder sb, bool pretty, int depth) {
        switch (type) {
            case Type.STRING: Quote(sb, str); return;
            // "R" with the invariant culture prints a form that parses back to the same double and
            // always uses a dot, so 0.1 prints as 0.1.
            case Type.NUMBER: sb.Append(n.ToString("R", CultureInfo.InvariantCulture)); return;
            case Type.BOOL: sb.Append(b ? "true" : "false"); return;
            case Type.NULL: sb.Append("null"); return;
        }
        bool isObject = type == Type.OBJECT;
        sb.Append(isObject ? '{' : '[');
        for (int i = 0; i < list.Count; i++) {
            if (i > 0) sb.Append(',');
            // In pretty form, {"a":1} at depth 0 becomes a newline, one tab, "a": 1, a newline and
            // the closing brace; empty containers stay {} or [] with no newline.
            if (pretty) sb.Append('\n').Append('\t', depth + 1);
            if (isObject) {
                Quote(sb, keys[i]);
                sb.Append(pretty ? ": " : ":");
            }
            // A null child reference prints as null.
            if (list[i] == null) sb.Append("null");
            else list[i].Print(sb, pretty, depth + 1);
        }
        if (pretty && list.Count > 0) sb.Append('\n').Append('\t', depth);
        sb.Append(isObject ? '}' : ']');
    }

    private static void Quote(StringBuilder sb, string s) {
        sb.Append('"');
        foreach (char c in s ?? "") {
            switch (c) {
                case '"': sb.Append("\\\""); break;
                case '\\': sb.Append("\\\\"); break;
                case '\n': sb.Append("\\n"); break;
                case '\r': sb.Append("\\r"); break;
                case '\t': sb.Append("\\t"); break;
                default:
                    if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4"));
                    else sb.Append(c);
                    break;
            }
        }
        sb.Append('"');
    }

    private class Parser {
        public string text;
        public int pos;
        public int maxDepth;
        public bool keepDeep;

        public void Fail(string what) {
            throw new FormatException("JSON: " + what + " at " + pos);
        }

        public void Space() {
            while (pos < text.Length && char.IsWhiteSpace(text[pos])) pos++;
        }

        /// <summary>
        /// Skips whitespace first, so separators may have whitespace around them; c is consumed
        /// only on a match.
        /// </summary>
        private bool Take(char c) {
            Space();
            if (pos < text.Length && text[pos] == c) {
                pos++;
                return true;
            }
            return false;
        }

        private void Expect(char c) {
            if (!Take(c)) Fail("'" + c + "' expected");
        }

        public void Value(JSON node, int depth) {
            Space();
            if (pos >= text.Length) Fail("value expected");
            int start = pos;
            char c = text[pos];
            if (c == '{' || c == '[') {
                pos++;
                node.type = c == '{' ? Type.OBJECT : Type.ARRAY;
                char end = c == '{' ? '}' : ']';
                // A bracket that closes at once gives an empty container. Otherwise items are read
                // until no comma follows, so a trailing comma as in [1,] fails on the missing
                // value.
                if (!Take(end)) {
                    do {
                        string key = null;
                        if (c == '{') {
                            Space();
                            key = String();
                            Expect(':');
                        }
                        var item = new JSON(Type.NULL);
                        Value(item, depth + 1);
                        // Only objects add a key, so an array's keys stay empty.
                        if (key != null) node.keys.Add(key);
                        node.list.Add(item);
                    } while (Take(','));
                    Expect(end);
                }
                // The children have already been parsed in full, so their syntax is still checked
                // before the container is replaced. Depth counts from 0 at the top: with maxDepth
                // 0, {"a":[1]} keeps the object and turns the array into the string [1] when
                // keepDeep is set.
                if (maxDepth >= 0 && depth > maxDepth) {
                    node.list.Clear();
                    node.keys.Clear();
                    node.type = keepDeep ? Type.STRING : Type.NULL;
                    // start is on the opening bracket and pos is just past the closing one, so the
                    // raw text keeps any inner whitespace.
                    node.str = keepDeep ? text.Substring(start, pos - start) : null;
                }
            }
            else if (c == '"') {
                node.type = Type.STRING;
                node.str = String();
            }
            else if (Word("true")) { node.type = Type.BOOL; node.b = true; }
            else if (Word("false")) { node.type = Type.BOOL; node.b = false; }
            else if (Word("null")) node.type = Type.NULL;
            else {
                while (pos < text.Length && "+-.eE0123456789".IndexOf(text[pos]) >= 0) pos++;
                // The scan takes the longest run of sign, digit, dot and exponent characters. An
                // empty or malformed run, as when the value starts with a letter, fails TryParse
                // and so fails the parse.
                if (!double.TryParse(text.Substring(start, pos - start), NumberStyles.Float, CultureInfo.InvariantCulture, out node.n))
                    Fail("value expected");
                node.type = Type.NUMBER;
            }
        }

        private bool Word(string word) {
            // Matches on the characters alone, so "trueX" takes true and leaves X to fail later as
            // trailing text or a missing separator.
            if (string.CompareOrdinal(text, pos, word, 0, word.Length) != 0) return false;
            pos += word.Length;
            return true;
        }

        private string String() {
            // Called with pos on the opening quote; returns with pos just past the closing quote.
            if (pos >= text.Length || text[pos] != '"') Fail("string expected");
            var sb = new StringBuilder();
            for (pos++; pos < text.Length; pos++) {
                char c = text[pos];
                if (c == '"') {
                    pos++;
                    return sb.ToString();
                }
                if (c != '\\') {
                    sb.Append(c);
                    continue;
                }
                // A backslash as the last character leaves the loop and ends in the
                // unterminated-string failure.
                if (++pos >= text.Length) break;
                switch (text[pos]) {
                    case 'n': sb.Append('\n'); break;
                    case 'r': sb.Append('\r'); break;
                    case 't': sb.Append('\t'); break;
                    case 'b': sb.Append('\b'); break;
                    case 'f': sb.Append('\f'); break;
                    case 'u':
                        // Needs four characters after u plus at least one more. Then pos += 4
                        // leaves pos on the last hex digit, and the loop's increment steps past
                        // it. Bad hex makes int.Parse throw a FormatException, which the
                        // constructor catches like any other failure.
                        if (pos + 4 >= text.Length) Fail("bad escape");
                        sb.Append((char)int.Parse(text.Substring(pos + 1, 4), NumberStyles.HexNumber));
                        pos += 4;
                        break;
                    // Any other escaped character stands for itself, so \", \\ and \/ give ", \
                    // and /.
                    default: sb.Append(text[pos]); break;
                }
            }
            Fail("unterminated string");
            return null;
        }
    }
}
