using UnityEngine;
using Xunit;

public class ColourRules
{
	[Fact]
	public void HexColoursConvertBothWays()
	{
		Color32 c = "#FF0080".hexToColor();
		Assert.Equal(new byte[] { 255, 0, 128, 255 }, new[] { c.r, c.g, c.b, c.a });
		Assert.Equal("5AFF9957", ((Color32)"0x5AFF9957".hexToColor()).colorToHex());
		Assert.Equal("FF0080FF", new Color32(255, 0, 128, 255).colorToHex());
	}
}
