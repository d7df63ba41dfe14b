// Stand-in for the UI toolkit's UIInput (headless; see README): a text field that UICamera.Type fills.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public enum Validation
	{
		None,
		Integer,
		Float,
		Alphanumeric,
		Username,
		Name,
	}

	public enum KeyboardType
	{
		Default = 0,
		NumberPad = 4,
	}

	// The input whose onChange or onSubmit delegates are running.
	public static UIInput current;

	public Validation validation = Validation.None;
	public KeyboardType keyboardType = KeyboardType.Default;

	public List<EventDelegate> onSubmit = new List<EventDelegate>();
	public List<EventDelegate> onChange = new List<EventDelegate>();

	UILabel mLabel;
	string mValue = string.Empty;
	string mDefaultText;

	// The label that shows the text: the first one under the input, or a blank child made for it.
	public UILabel label
	{
		get
		{
			if (null == mLabel)
			{
				UILabel[] labels = GetComponentsInChildren<UILabel>(true);

				if (null != labels && 0 < labels.Length)
				{
					mLabel = labels[0];
				}
				else
				{
					GameObject child = new GameObject("Label");
					child.transform.parent = transform;
					mLabel = child.AddComponent<UILabel>();
				}
			}
			return mLabel;
		}
		set { mLabel = value; }
	}

	public string value
	{
		get { return mValue; }
		set
		{
			if (null == value)
				value = string.Empty;

			if (mValue == value)
				return;

			mValue = value;
			UpdateLabel();

			if (null == current)
			{
				current = this;
				EventDelegate.Execute(onChange);
				current = null;
			}
		}
	}

	// An empty input shows the label's first text.
	void UpdateLabel()
	{
		if (null == mDefaultText)
			mDefaultText = label.text;

		label.text = string.IsNullOrEmpty(mValue) ? mDefaultText : mValue;
	}

	public void Submit()
	{
		if (null == current)
		{
			current = this;
			EventDelegate.Execute(onSubmit);
			current = null;
		}
	}

	internal void TypeText(string text_)
	{
		string typed = string.Empty;

		if (null != text_)
		{
			foreach (char ch in text_)
			{
				char valid = Validate(typed, ch);
				if ('\0' != valid)
					typed += valid;
			}
		}

		value = typed;
	}

	// The character as the validation lets it in, or '\0' when it is refused.
	char Validate(string text_, char ch_)
	{
		switch (validation)
		{
			case Validation.Integer:
				if (ch_ >= '0' && ch_ <= '9')
					return ch_;
				if ('-' == ch_ && 0 == text_.Length)
					return ch_;
				return '\0';

			case Validation.Float:
				if (ch_ >= '0' && ch_ <= '9')
					return ch_;
				if ('-' == ch_ && 0 == text_.Length)
					return ch_;
				if ('.' == ch_ && !text_.Contains("."))
					return ch_;
				return '\0';

			case Validation.Alphanumeric:
				return char.IsLetterOrDigit(ch_) ? ch_ : '\0';

			case Validation.Username:
				return char.IsLetterOrDigit(ch_) ? char.ToLowerInvariant(ch_) : '\0';

			case Validation.Name:
				if (char.IsLetter(ch_))
					return ch_;
				if (' ' == ch_ && 0 < text_.Length && !text_.EndsWith(" "))
					return ch_;
				return '\0';
		}

		return ch_;
	}
}
