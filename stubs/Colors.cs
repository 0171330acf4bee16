// Stand-in for WPF's System.Windows.Media.Color and Colors, which do not exist off Windows.
// Only what TfL calls is here; the net48 build uses the real WPF types.
namespace System.Windows.Media
{
    public struct Color
    {
        public byte R { get; private set; }
        public byte G { get; private set; }
        public byte B { get; private set; }

        public static Color FromRgb(byte r, byte g, byte b)
        {
            return new Color { R = r, G = g, B = b };
        }
    }

    public static class Colors
    {
        public static Color DarkGray { get { return Color.FromRgb(169, 169, 169); } }
    }
}
