// Stand-in for the UI toolkit's UILabel (headless; see README): keeps its text and style, measures roughly.
using UnityEngine;

public class UILabel : UIWidget
{
	public enum Effect
	{
		None = 0,
		Outline = 2,
	}

	string mText = string.Empty;

	public string text
	{
		get { return mText; }
		set { mText = value ?? string.Empty; }
	}

	public int fontSize { get; set; } = 16;

	public FontStyle fontStyle { get; set; }

	public Effect effectStyle { get; set; } = Effect.None;

	public Color effectColor { get; set; } = Color.black;

	public Vector2 effectDistance { get; set; } = new Vector2(1f, 1f);

	public Color gradientTop { get; set; } = Color.white;

	public Color gradientBottom { get; set; } = new Color(0.7f, 0.7f, 0.7f);

	public bool supportEncoding { get; set; } = true;

	public int maxLineCount { get; set; }

	// No font is loaded: each character is taken as half the font size wide, each line as the font size high.
	public Vector2 printedSize
	{
		get
		{
			string[] lines = mText.Split('\n');
			int longest = 0;

			foreach (string line in lines)
			{
				if (line.Length > longest)
					longest = line.Length;
			}

			return new Vector2(longest * fontSize * 0.5f, lines.Length * fontSize);
		}
	}
}
