/*
 * Wraps XmlDocument so the program's XML files can be loaded, saved, and read or written one
 * attribute at a time as typed values. Every typed Get goes through GetAttr, which treats a null
 * node, a node without attributes and a missing attribute the same way: as null. It then parses
 * the text. Each Set writes text in exactly the form the matching Get parses, so a stored value
 * reads back unchanged. A Set that removed an attribute because the value equalled its default is
 * undone by a Get given that same default.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Xml;

namespace CLaunch2
{
    /// <summary>
    /// XmlDocument with typed attribute access for the settings, item, memo and calendar files.
    /// Values are written with the invariant culture. A Set with a default omits the attribute
    /// when the value equals the default, and a Get of an absent or unreadable attribute returns
    /// the caller's default.
    /// </summary>
    public class XmlDocEx : XmlDocument
    {
        /// <summary>
        /// Every number, date and colour is formatted and parsed with this culture, so a file
        /// written under one regional setting reads back under another; for example 1.5 is always
        /// "1.5" and never "1,5".
        /// </summary>
        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        /// <summary>
        /// Used both by SetAttributeDtm and by the exact parse in GetAttributeDtm. FFFFFFF writes
        /// up to seven fraction digits and drops trailing zeros, so 03:04:05.5 is written as
        /// "03:04:05.5" and a whole second as "03:04:05" with no dot. With the invariant culture
        /// the slashes are written literally.
        /// </summary>
        private const string DTM_FORMAT = "yyyy/MM/dd HH:mm:ss.FFFFFFF";

        #region ファイル入出力

        /// <summary>
        /// XMLファイル読込（壊れたファイルは例外）
        /// </summary>
        public void ReadXml(string path)
        {
            // Load replaces the whole current content with the file's. No default document is
            // built here, so the caller handles a missing or malformed file.
            Load(path);
        }

        /// <summary>
        /// XMLファイル書込（UTF-8・インデント付き）
        /// Line breaks inside text are written as entities so "\r\n" reads back unchanged.
        /// </summary>
        public void WriteXml(string path)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            // Passing true makes the writer emit a UTF-8 byte-order mark at the start of the file.
            settings.Encoding = new UTF8Encoding(true);
            settings.Indent = true;
            settings.IndentChars = "\t";
            settings.NewLineHandling = NewLineHandling.Entitize;
            // XmlWriter.Create with a path overwrites an existing file; disposing the writer
            // flushes and closes it.
            using (XmlWriter writer = XmlWriter.Create(path, settings))
            {
                Save(writer);
            }
        }

        /// <summary>
        /// 子要素を追加
        /// </summary>
        public XmlElement AddElt(XmlNode parent, string name)
        {
            // CreateElement ties the element to this document, which AppendChild requires, so
            // parent must also belong to this document.
            XmlElement el = CreateElement(name);
            parent.AppendChild(el);
            return el;
        }

        #endregion

        #region 属性取得

        /// <summary>
        /// Raw attribute text, or null when the node has no such attribute.
        /// </summary>
        private static string GetAttr(XmlNode nd, string name)
        {
            // A document node and other nodes without attributes have Attributes null, so both
            // checks give the same "absent" result, and every typed Get maps that to its default.
            if (nd == null || nd.Attributes == null)
            {
                return null;
            }
            XmlAttribute at = nd.Attributes[name];
            if (at == null)
            {
                return null;
            }
            return at.Value;
        }

        public int GetAttributeInt(XmlNode nd, string name)
        {
            // Absent or non-integer text yields 0.
            return GetAttributeInt(nd, name, 0);
        }
        public int GetAttributeInt(XmlNode nd, string name, int def)
        {
            string s = GetAttr(nd, name);
            int val;
            // Whitespace is trimmed and NumberStyles.Integer allows a sign, so " -12 " reads as
            // -12. "12.0", "1,000" or a value beyond int range fail TryParse and give def.
            if (s != null && int.TryParse(s.Trim(), NumberStyles.Integer, Inv, out val))
            {
                return val;
            }
            return def;
        }

        public bool GetAttributeBol(XmlNode nd, string name)
        {
            return GetAttributeBol(nd, name, false);
        }
        public bool GetAttributeBol(XmlNode nd, string name, bool def)
        {
            string s = GetAttr(nd, name);
            if (s == null)
            {
                return def;
            }
            // Only "1" and "0" are recognised, matching what SetAttributeBol writes; "true",
            // "false" or any other text gives def rather than false.
            switch (s.Trim())
            {
                case "1":
                    return true;
                case "0":
                    return false;
            }
            return def;
        }

        public string GetAttributeStr(XmlNode nd, string name)
        {
            return GetAttributeStr(nd, name, "");
        }
        public string GetAttributeStr(XmlNode nd, string name, string def)
        {
            string s = GetAttr(nd, name);
            // An attribute that is present with empty text returns "", not def; only a missing
            // attribute yields def.
            return s ?? def;
        }

        public double GetAttributeDbl(XmlNode nd, string name, double def)
        {
            string s = GetAttr(nd, name);
            double val;
            // NumberStyles.Float accepts a sign, a decimal point and an exponent but no thousands
            // separator, so "1e3" reads as 1000 while "1,000" gives def.
            if (s != null && double.TryParse(s.Trim(), NumberStyles.Float, Inv, out val))
            {
                return val;
            }
            return def;
        }

        public float GetAttributeFlo(XmlNode nd, string name, float def)
        {
            string s = GetAttr(nd, name);
            float val;
            if (s != null && float.TryParse(s.Trim(), NumberStyles.Float, Inv, out val))
            {
                return val;
            }
            return def;
        }

        public DateTime GetAttributeDtm(XmlNode nd, string name)
        {
            return GetAttributeDtm(nd, name, DateTime.MinValue);
        }
        public DateTime GetAttributeDtm(XmlNode nd, string name, DateTime def)
        {
            string s = GetAttr(nd, name);
            if (s == null)
            {
                return def;
            }
            DateTime val;
            // The text is not trimmed and must match DTM_FORMAT exactly. The parsed value has
            // DateTimeKind.Unspecified.
            if (DateTime.TryParseExact(s, DTM_FORMAT, Inv, DateTimeStyles.None, out val))
            {
                return val;
            }
            return def;
        }

        public Color GetAttributeCol(XmlNode nd, string name)
        {
            return GetAttributeCol(nd, name, Color.Empty);
        }
        public Color GetAttributeCol(XmlNode nd, string name, Color def)
        {
            string s = GetAttr(nd, name);
            if (s == null)
            {
                return def;
            }
            s = s.Trim();
            // This returns Color.Empty even when def differs, so a stored "" is not replaced by
            // the caller's default.
            if (s.Length == 0)
            {   // 空は Color.Empty として書かれたもの
                return Color.Empty;
            }

            // #RRGGBB / #AARRGGBB
            string hex = s.Substring(1);
            uint argb;
            if (s.StartsWith("#") && (hex.Length == 6 || hex.Length == 8) &&
                uint.TryParse(hex, NumberStyles.AllowHexSpecifier, Inv, out argb))
            {
                if (hex.Length == 6)
                {
                    argb |= 0xFF000000;
                }
                // The unchecked cast reinterprets the bits, because any alpha of 0x80 or more
                // makes the uint exceed int.MaxValue.
                return Color.FromArgb(unchecked((int)argb));
            }
            // 色名
            Color col = Color.FromName(s);
            if (col.IsKnownColor)
            {
                return col;
            }
            return def;
        }

        #endregion

        #region 属性設定

        public void SetAttributeInt(XmlElement el, string name, int value)
        {
            el.SetAttribute(name, value.ToString(Inv));
        }
        public void SetAttributeInt(XmlElement el, string name, int value, int def)
        {
            // The Set overloads that take a default share this pattern. Removing the attribute
            // instead of writing it means a later Get with the same def returns this value.
            if (value == def)
            {
                el.RemoveAttribute(name);
                return;
            }
            SetAttributeInt(el, name, value);
        }

        public void SetAttributeBol(XmlElement el, string name, bool value)
        {
            // "1" and "0" are the only texts GetAttributeBol recognises.
            el.SetAttribute(name, value ? "1" : "0");
        }
        public void SetAttributeBol(XmlElement el, string name, bool value, bool def)
        {
            if (value == def)
            {
                el.RemoveAttribute(name);
                return;
            }
            SetAttributeBol(el, name, value);
        }

        public void SetAttributeStr(XmlElement el, string name, string value)
        {
            // null is written as "", which GetAttributeStr reads back as "", not null.
            el.SetAttribute(name, value ?? "");
        }
        public void SetAttributeStr(XmlElement el, string name, string value, string def)
        {
            // null and "" compare equal here, so a null value with default "" removes the
            // attribute.
            if ((value ?? "") == (def ?? ""))
            {
                el.RemoveAttribute(name);
                return;
            }
            SetAttributeStr(el, name, value);
        }

        public void SetAttributeDbl(XmlElement el, string name, double value)
        {
            // The "R" round-trip format writes enough digits to parse back to the identical
            // double: 0.1 stays "0.1", and 1/3 keeps all its digits.
            el.SetAttribute(name, value.ToString("R", Inv));
        }
        public void SetAttributeDbl(XmlElement el, string name, double value, double def)
        {
            // This is an exact comparison, so only an identical value (or 0.0 against -0.0) counts
            // as the default. NaN never equals def, so it is always written, as "NaN".
            if (value == def)
            {
                el.RemoveAttribute(name);
                return;
            }
            SetAttributeDbl(el, name, value);
        }

        public void SetAttributeFlo(XmlElement el, string name, float value)
        {
            el.SetAttribute(name, value.ToString("R", Inv));
        }
        public void SetAttributeFlo(XmlElement el, string name, float value, float def)
        {
            if (value == def)
            {
                el.RemoveAttribute(name);
                return;
            }
            SetAttributeFlo(el, name, value);
        }

        public void SetAttributeDtm(XmlElement el, string name, DateTime value)
        {
            el.SetAttribute(name, value.ToString(DTM_FORMAT, Inv));
        }
        public void SetAttributeDtm(XmlElement el, string name, DateTime value, DateTime def)
        {
            // DateTime equality compares ticks only and ignores Kind; Kind is not written either.
            if (value == def)
            {
                el.RemoveAttribute(name);
                return;
            }
            SetAttributeDtm(el, name, value);
        }

        /// <summary>
        /// Color.Empty is written as "", named colours by name, others as #RRGGBB (#AARRGGBB when
        /// not opaque).
        /// </summary>
        public void SetAttributeCol(XmlElement el, string name, Color value)
        {
            string s;
            if (value.IsEmpty)
            {
                s = "";
            }
            else if (value.IsKnownColor)
            {
                // A known colour's Name is what Color.FromName reads back in GetAttributeCol.
                s = value.Name;
            }
            else if (value.A == 255)
            {
                // For example, opaque R=51, G=102, B=153 gives "#336699"; the same colour with
                // A=128 takes the else branch and gives "#80336699".
                s = string.Format(Inv, "#{0:X2}{1:X2}{2:X2}", value.R, value.G, value.B);
            }
            else
            {
                s = string.Format(Inv, "#{0:X2}{1:X2}{2:X2}{3:X2}", value.A, value.R, value.G, value.B);
            }
            el.SetAttribute(name, s);
        }
        public void SetAttributeCol(XmlElement el, string name, Color value, Color def)
        {
            // Color equality also compares name and known-colour state. So Color.FromArgb(255,
            // 255, 0, 0) does not equal Color.Red and is written as "#FF0000" even when def is
            // Color.Red.
            if (value == def)
            {
                el.RemoveAttribute(name);
                return;
            }
            SetAttributeCol(el, name, value);
        }

        #endregion
    }
}
