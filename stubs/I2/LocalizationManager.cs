// Stand-in for I2 Localization: the English text of a term, from the game's terms file I2Languages.txt
// (a line a term: TERM=text) beside the program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        static Dictionary<string, string> terms;

        public static string GetTermTranslation(string term)
        {
            terms ??= File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "I2Languages.txt"))
                .Select(l => l.Split('=', 2)).Where(f => f.Length == 2).ToDictionary(f => f[0], f => f[1]);
            return terms.TryGetValue(term, out string text) ? text : null;
        }
    }
}
