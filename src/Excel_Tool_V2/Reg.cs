namespace Excel_Tool_V2
{
    using System.Collections.Generic;
    using System.Text.RegularExpressions;

    public static class Reg
    {
        // The characters of every match of the pattern, in order: with @"\d", the digits of the text.
        public static List<char> MacthesCollection(string text, string pattern)
        {
            var result = new List<char>();
            foreach (Match match in Regex.Matches(text, pattern))
            {
                result.AddRange(match.Value);
            }
            return result;
        }
    }
}
