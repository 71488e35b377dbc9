// Replacement for NGUI's NGUIText: only its text alignment.
public static class NGUIText
{
	public enum Alignment
	{
		Automatic,
		Left,
		Center,
		Right,
	}
}
