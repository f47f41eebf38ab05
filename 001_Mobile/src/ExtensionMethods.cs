using UnityEngine;

public static class ExtensionMethods {
    public static Vector2 ToVector2(this Vector3 vec3) {
        return new Vector2(vec3.x, vec3.y);
    }

    /// <summary>
    /// Returns RRGGBBAA in uppercase hex with no prefix; for example (255, 0, 128, 255) gives
    /// FF0080FF.
    /// </summary>
    public static string colorToHex(Color32 color) {
        string hex = color.r.ToString("X2") + color.g.ToString("X2") + color.b.ToString("X2") + color.a.ToString("X2");
        return hex;
    }
   
    /// <summary>
    /// Accepts RRGGBB or RRGGBBAA, with an optional '#' or '0x'. Alpha defaults to 255. Fewer than
    /// six digits throws.
    /// </summary>
    public static Color hexToColor(string hex) {
        hex = hex.Replace ("0x", string.Empty);
        hex = hex.Replace ("#", string.Empty);
        byte a = 255;
        byte r = byte.Parse (hex.Substring (0, 2), System.Globalization.NumberStyles.HexNumber);
        byte g = byte.Parse (hex.Substring (2, 2), System.Globalization.NumberStyles.HexNumber);
        byte b = byte.Parse (hex.Substring (4, 2), System.Globalization.NumberStyles.HexNumber);
        if (hex.Length == 8) {
            a = byte.Parse (hex.Substring (6, 2), System.Globalization.NumberStyles.HexNumber);
        }
        return new Color32 (r, g, b, a);
    }
}
