/*
 * A plain name, code and line triple whose text form reads Name(Line)-Code, followed by a line
 * break.
 */
using System;

namespace TfL
{
    public class StationName
    {
        public string Name { get; set; }

        public string Code { get; set; }

        public string Line { get; set; }

        public override string ToString()
        {
            return String.Format("{0}({1})-{2}\r\n", Name, Line, Code);
        }
    }
}
