/*
 * Lets the user choose a file, takes a path's file name and writes a money amount in Vietnamese
 * words. NumberToTextVN splits the amount into three-digit groups, lowest first. It then walks
 * them from the highest, reading each with ReadGroup and adding the unit for its position.
 */
namespace Excel_Tool_V2
{
    using System.Collections.Generic;
    using System.IO;
    using Microsoft.Win32;

    public static class OfficeUtils
    {
        private static readonly string[] Digits = { "không", "một", "hai", "ba", "bốn", "năm", "sáu", "bảy", "tám", "chín" };
        private static readonly string[] Units = { "", " nghìn", " triệu" };

        // The chosen file's path, "" when the dialog is cancelled.
        public static string GetPathDialog(string title, string filter)
        {
            var dialog = new OpenFileDialog { Title = title, Filter = filter };
            return dialog.ShowDialog() == true ? dialog.FileName : "";
        }

        public static string GetFileNameByPath(string path)
        {
            return Path.GetFileName(path);
        }

        // The amount in Vietnamese words: 1250000 gives "Một triệu hai trăm năm mươi nghìn đồng".
        public static string NumberToTextVN(decimal number)
        {
            var groups = new List<int>();
            // Only the whole part is read, and a zero or negative amount leaves no groups, so it
            // comes out as "Không đồng".
            for (var rest = decimal.Truncate(number); rest > 0; rest = decimal.Truncate(rest / 1000))
            {
                groups.Add((int)(rest % 1000));
            }
            var words = new List<string>();
            for (int i = groups.Count - 1; i >= 0; i--)
            {
                // Zero groups are dropped along with their unit: 1000000 gives groups 0, 0, 1 and
                // reads "Một triệu đồng".
                if (groups[i] == 0)
                    continue;
                // Positions cycle through Units and add one " tỷ" per full three groups: position
                // 3 gives " tỷ", position 4 " nghìn tỷ".
                var unit = Units[i % 3];
                for (int k = 0; k < i / 3; k++)
                {
                    unit += " tỷ";
                }
                // A group that follows any written group is read in full: 1005 gives groups 5, 1
                // and reads "Một nghìn không trăm linh năm đồng".
                words.Add(ReadGroup(groups[i], words.Count > 0) + unit);
            }
            var text = words.Count == 0 ? Digits[0] : string.Join(" ", words);
            return char.ToUpper(text[0]) + text.Substring(1) + " đồng";
        }

        // Three digits; after a higher group an empty hundred is read "không trăm" and a lone unit "linh".
        private static string ReadGroup(int group, bool afterHigher)
        {
            int hundreds = group / 100;
            int tens = group / 10 % 10;
            int units = group % 10;
            var words = new List<string>();
            if (hundreds > 0 || afterHigher)
            {
                words.Add(Digits[hundreds] + " trăm");
            }
            if (tens == 0 && units > 0 && words.Count > 0)
            {
                words.Add("linh");
            }
            else if (tens == 1)
            {
                words.Add("mười");
            }
            else if (tens > 1)
            {
                words.Add(Digits[tens] + " mươi");
            }
            // "mốt" replaces one after twenty and up, and "lăm" replaces five after any ten: 21 is
            // "hai mươi mốt", 15 is "mười lăm", but 11 stays "mười một".
            if (units == 1 && tens > 1)
            {
                words.Add("mốt");
            }
            else if (units == 5 && tens > 0)
            {
                words.Add("lăm");
            }
            else if (units > 0)
            {
                words.Add(Digits[units]);
            }
            return string.Join(" ", words);
        }
    }
}
