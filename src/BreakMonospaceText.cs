/*
 * Word-wraps text for a TextMesh by packing whole words onto lines of at most maxCharactersPerLine
 * characters, with each word counted with one trailing space.
 */
using UnityEngine;

public class BreakMonospaceText : MonoBehaviour {

	public int maxCharactersPerLine;

	public void SetText(string text)
	{
		if(maxCharactersPerLine <= 0)
		{
			Debug.LogError(gameObject.name + " (contained in " + transform.root.gameObject.name + "): MaxCharactersPerLine is less than or equal to zero");
			return;
		}

		string[] words = text.Split(' ');
		string parsedText = string.Empty;
		int charCount = 0;
		string line = string.Empty;

		for(int i=0; i<words.Length; i++)
		{
			// With a limit of 10, "aa bbb cccc" puts "aa bbb " (7) on one line; "cccc " would make
			// 12, so it starts a new line. Words are never split.
			if(charCount == 0 || charCount + (words[i].Length + 1) <= maxCharactersPerLine)
			{
				line += words[i] + " ";
				charCount += words[i].Length + 1;
			}
			else
			{
				parsedText += line + "\n";
				line = words[i] + " ";
				charCount = words[i].Length + 1;
			}
		}
		parsedText += line;
		GetComponent<TextMesh>().text = parsedText;
	}
}
