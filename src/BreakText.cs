/*
 * Word-wraps text for a TextMesh: whole words are packed onto lines of at most
 * maxCharactersPerLine characters, lines end with '\n' and line breaks already in the text stay.
 */
public static class BreakText
{
	public static string ConvertText(string text, int maxCharactersPerLine)
	{
		string[] paragraphs = text.Split('\n');
		for (int p = 0; p < paragraphs.Length; p++)
		{
			string[] words = paragraphs[p].Split(' ');
			string line = string.Empty;
			paragraphs[p] = string.Empty;
			for (int i = 0; i < words.Length; i++)
			{
				if (line.Length > 0 && line.Length + 1 + words[i].Length > maxCharactersPerLine)
				{
					paragraphs[p] += line + "\n";
					line = string.Empty;
				}
				line += (line.Length > 0 ? " " : string.Empty) + words[i];
			}
			paragraphs[p] += line;
		}
		return string.Join("\n", paragraphs);
	}
}
