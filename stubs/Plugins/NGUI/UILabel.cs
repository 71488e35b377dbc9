// Replacement for NGUI's UILabel: a widget keeping its text and text settings; it sizes itself from the text as its overflow asks.
using System.Text.RegularExpressions;
using UnityEngine;

public class UILabel : UIWidget
{
	public enum Effect
	{
		None,
		Shadow,
		Outline,
	}

	public enum Overflow
	{
		ShrinkContent,
		ClampContent,
		ResizeFreely,
		ResizeHeight,
	}

	public enum Crispness
	{
		Never,
		OnDesktop,
		Always,
	}

	static readonly Regex mSymbols = new Regex(@"\[(?:[0-9a-fA-F]{6}|[0-9a-fA-F]{8}|-|/?[bisuc])\]");

	public Crispness keepCrispWhenShrunk = Crispness.OnDesktop;

	string mText = string.Empty;
	int mFontSize = 16;
	int mSpacingX = 0;
	int mSpacingY = 0;
	int mMaxLineCount = 0;
	Overflow mOverflow = Overflow.ShrinkContent;

	public UIFont bitmapFont { get; set; }
	public FontStyle fontStyle { get; set; }
	public NGUIText.Alignment alignment { get; set; }
	public Effect effectStyle { get; set; }
	public Color effectColor { get; set; } = Color.black;
	public Vector2 effectDistance { get; set; } = Vector2.one;
	public bool applyGradient { get; set; }
	public Color gradientTop { get; set; } = Color.white;
	public Color gradientBottom { get; set; } = new Color(0.7f, 0.7f, 0.7f);

	public string text
	{
		get { return mText; }
		set { mText = value ?? string.Empty; ProcessText(); }
	}

	public int fontSize
	{
		get { return mFontSize; }
		set { mFontSize = Mathf.Max(value, 0); ProcessText(); }
	}

	public int spacingX
	{
		get { return mSpacingX; }
		set { mSpacingX = value; ProcessText(); }
	}

	public int spacingY
	{
		get { return mSpacingY; }
		set { mSpacingY = value; ProcessText(); }
	}

	public int maxLineCount
	{
		get { return mMaxLineCount; }
		set { mMaxLineCount = Mathf.Max(value, 0); ProcessText(); }
	}

	public Overflow overflowMethod
	{
		get { return mOverflow; }
		set { mOverflow = value; ProcessText(); }
	}

	// Sets the label up in one go: font, text, size and colour (0xRRGGBBAA), sized from its text.
	public void Create(UIFont _font, string _text, int _fontSize, uint _color)
	{
		bitmapFont = _font;
		mFontSize = Mathf.Max(_fontSize, 0);
		mText = _text ?? string.Empty;
		color = NGUIMath.HexToColor(_color);
		keepCrispWhenShrunk = Crispness.Never;
		autoResizeBoxCollider = true;
		mOverflow = Overflow.ResizeFreely;
		MakePixelPerfect();
	}

	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		ProcessText();
	}

	protected override void SetSize(int _width, int _height)
	{
		base.SetSize(_width, _height);
		ProcessText();
	}

	// ResizeFreely takes the size of the text, ResizeHeight wraps the text in the width; the others keep the size.
	void ProcessText()
	{
		if (mOverflow != Overflow.ResizeFreely && mOverflow != Overflow.ResizeHeight) return;
		string[] tLines = mSymbols.Replace(mText, string.Empty).Split('\n');
		int tCount = 0;
		int tWidth = 0;
		for (int i = 0; i < tLines.Length; ++i)
		{
			int tLineWidth = LineWidth(tLines[i]);
			tWidth = Mathf.Max(tWidth, tLineWidth);
			tCount += mOverflow == Overflow.ResizeFreely ? 1 : Mathf.Max(1, Mathf.CeilToInt(tLineWidth / (float)mWidth));
		}
		if (mMaxLineCount > 0) tCount = Mathf.Min(tCount, mMaxLineCount);
		if (mOverflow == Overflow.ResizeFreely) mWidth = Mathf.Max(tWidth, 2);
		mHeight = Mathf.Max(tCount * (mFontSize + mSpacingY) - mSpacingY, 2);
		if (autoResizeBoxCollider) ResizeCollider();
	}

	// Wide (CJK) characters take the font size, the others half of it.
	int LineWidth(string _line)
	{
		int tWidth = 0;
		for (int i = 0; i < _line.Length; ++i)
		{
			if (_line[i] == '\r') continue;
			tWidth += (_line[i] >= 0x2E80 ? mFontSize : (mFontSize + 1) / 2) + mSpacingX;
		}
		return Mathf.Max(tWidth - mSpacingX, 0);
	}
}
