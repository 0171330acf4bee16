/*
 * Turns a "minutes:seconds" string into a TimeSpan; a part that fails to parse counts as zero, so
 * "3:x" gives three minutes.
 */
using System;

namespace TfL
{
    static class ExtensionMethods
    {
        public static TimeSpan ParseTfl(string input)
        {
            string[] time = input.Split(':');

            int minutes;
            int.TryParse(time[0], out minutes);
            int seconds;
            int.TryParse(time[1], out seconds);

            return new TimeSpan(0, minutes, seconds);
        }
    }
}
