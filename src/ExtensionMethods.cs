/*
 * Extension helpers for Unity vectors, colors and UI: dropping z from a Vector3, converting
 * between Color32 and RRGGBBAA hex text, and setting Text contents or a RectTransform width.
 */
using UnityEngine;
using UnityEngine.UI;

public static class ExtensionMethods {
    public static Vector2 ToVector2(this Vector3 vec3) {
        return new Vector2(vec3.x, vec3.y);
    }

    public static string colorToHex(this Color32 color) {
        // Each channel becomes two uppercase hex digits in r, g, b, a order, so (255, 0, 128, 255)
        // gives FF0080FF.
        string hex = color.r.ToString("X2") + color.g.ToString("X2") + color.b.ToString("X2") + color.a.ToString("X2");
        return hex;
    }
   
    public static Color hexToColor(this string hex) {
        // Both prefixes are stripped so "#FFFFFF9D" and "0xFFFFFF" parse alike; six digits keep
        // full alpha, and eight take alpha from the last pair.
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

    public static void SetText(this Text text, object message)
    {
        text.text = message.ToString();
    }
    public static void SetPaddingLeft(this RectTransform rectTransform, float value)
    {
        rectTransform.sizeDelta = new Vector2 (-value, rectTransform.sizeDelta.y);
    }

    public static void SetTextFloat(this Text text, float value, string format = "0.0")
    {
        text.text = value.ToString(format);
    }
}
