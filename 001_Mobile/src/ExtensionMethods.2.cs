using UnityEngine;
using UnityEngine.UI;

public static class ExtensionMethods
{
	public static void SetText(this Text text, object message)
	{
		text.text = message.ToString();
	}
	public static void SetPaddingLeft(this RectTransform rectTransform, float value)
	{
		// Sets sizeDelta.x to the negative of value, keeping the height.
		rectTransform.sizeDelta = new Vector2 (-value, rectTransform.sizeDelta.y);
	}

	/// <summary>
	/// After the prefixes are stripped, this expects RRGGBB or RRGGBBAA. Fewer than 6 characters
	/// makes Substring throw, and non-hex digits make Parse throw.
	/// </summary>
	public static Color hexToColor(string hex)
	{
		hex = hex.Replace ("0x", "");//in case the string is formatted 0xFFFFFF
		hex = hex.Replace ("#", "");//in case the string is formatted #FFFFFF

		byte a = 255;//assume fully visible unless specified in hex
		byte r = byte.Parse(hex.Substring(0,2), System.Globalization.NumberStyles.HexNumber);
		byte g = byte.Parse(hex.Substring(2,2), System.Globalization.NumberStyles.HexNumber);
		byte b = byte.Parse(hex.Substring(4,2), System.Globalization.NumberStyles.HexNumber);

		// Only characters 6 and 7 are read as alpha; anything past 8 is ignored.
		if (hex.Length > 6)
			a = byte.Parse (hex.Substring (6, 2), System.Globalization.NumberStyles.HexNumber);
		Color c = new Color32(r, g, b, a);
		return c;
	}

	public static void SetTextFloat(this Text text, float value, string format = "0.0")
	{
		text.text = value.ToString(format);
	}
}
