// Replacement for NGUI's UIInput: keeps the typed value and shows it (or the default text) on its label.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public enum InputType
	{
		Standard,
		AutoCorrect,
		Password,
	}

	public UILabel label;
	public InputType inputType = InputType.Standard;
	public int characterLimit = 0;
	public Color activeTextColor = Color.white;

	string mValue = string.Empty;
	string mDefaultText = string.Empty;

	public string value
	{
		get { return mValue; }
		set
		{
			mValue = value ?? string.Empty;
			if (characterLimit > 0 && mValue.Length > characterLimit) mValue = mValue.Substring(0, characterLimit);
			UpdateLabel();
		}
	}

	public string defaultText
	{
		get { return mDefaultText; }
		set
		{
			mDefaultText = value ?? string.Empty;
			UpdateLabel();
		}
	}

	void Start()
	{
		UpdateLabel();
	}

	// An empty input shows its default text; a password shows stars.
	void UpdateLabel()
	{
		if (label == null) return;
		if (string.IsNullOrEmpty(mValue)) label.text = mDefaultText;
		else label.text = inputType == InputType.Password ? new string('*', mValue.Length) : mValue;
	}
}
