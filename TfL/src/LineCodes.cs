/*
 * Maps Underground line names to one-letter codes and to display colours, using two static
 * dictionaries keyed by the same line names. The colour table also holds Circle Line, DLR and
 * Overground, which have no codes, so the colour lookup and the code lookup can disagree on which
 * lines they know.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;

namespace TfL
{
    public class LineCodes
    {
        /// <summary>
        /// Tries an exact key first, then falls back to the first colour key that contains the
        /// name's first word; for example "Central" becomes "Central Line" and "Hammersmith"
        /// becomes "Hammersmith &amp; City". Only a name with no such match gets DarkGray. An empty
        /// name matches every key, so it never gets DarkGray. A null name throws, because the
        /// dictionary lookup rejects null keys.
        /// </summary>
        public static Color ToColor(string name)
        {
            if (_colors.ContainsKey(name))
            {
                return _colors[name];
            }
            var key = _colors.Keys.Where(n => n.Contains(name.Split(' ')[0])).FirstOrDefault();
            return key == null ? System.Windows.Media.Colors.DarkGray : _colors[key];
        }

        /// <summary>
        /// Matching is exact and case-sensitive, with no partial fallback, so "Central" or "Circle
        /// Line" return an empty string.
        /// </summary>
        public static string FromName(string line)
        {
            var code = string.Empty;
            if (_codes.ContainsKey(line))
            {
                code = _codes[line];
            }
            return code;
        }

        /// <summary>
        /// Each getter builds a new array. Codes and Names come from the same dictionary, so index
        /// i of one pairs with index i of the other.
        /// </summary>
        public static string[] Codes{ get { return LineCodes._codes.Values.ToArray();}}
        public static string[] Names { get { return LineCodes._codes.Keys.ToArray(); } }
        /// <summary>
        /// Has thirteen entries against ten names, so its indexes do not line up with Names or
        /// Codes.
        /// </summary>
        public static Color[] Colors { get { return LineCodes._colors.Values.ToArray(); } }

        private static readonly Dictionary<string, string> _codes = new Dictionary<string, string>
                                      {
                                          {"Bakerloo", "B"},
                                          {"Central Line", "C"},
                                          {"District", "D"},
                                          {"Hammersmith & City", "H"},
                                          {"Jubilee", "J"},
                                          {"Metropolitan", "M"},
                                          {"Northern", "N"},
                                          {"Piccadilly", "P"},
                                          {"Victoria", "V"},
                                          {"Waterloo & City", "W"}

                                      };
        private static readonly Dictionary<string, Color> _colors = new Dictionary<string, Color>
                                      {
                                          {"Bakerloo", Color.FromRgb(137, 78, 36)},
                                          {"Central Line", Color.FromRgb(220, 36, 31)},
                                          {"Circle Line", Color.FromRgb(255, 206, 0)},
                                          {"District", Color.FromRgb(0, 114, 41)},
                                          {"Hammersmith & City", Color.FromRgb(215, 153, 175)},
                                          {"Jubilee", Color.FromRgb(134, 143, 152)},
                                          {"Metropolitan", Color.FromRgb(117, 16, 86)},
                                          {"Northern", Color.FromRgb(0, 0, 0)},
                                          {"Piccadilly", Color.FromRgb(0, 25, 168)},
                                          {"Victoria", Color.FromRgb(0, 160, 226)},
                                          {"Waterloo & City", Color.FromRgb(118, 208, 189)},
                                          {"DLR", Color.FromRgb(0, 175, 173)},
                                          {"Overground", Color.FromRgb(232,106,16)},
             
                                      };
    }
}
