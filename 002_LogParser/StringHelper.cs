/*
 * Performs the plain-text column match for Line.Find: in whole-word mode the entire value must
 * equal the search text; otherwise the text may occur anywhere in the value.
 */
using System;

namespace Bellavex.LogParser
{
  public class StringHelper
  {
    #region Public methods
    public static bool Find(string strA, string strB, bool ignoreCase, bool wholeWord)
    {
      if (!wholeWord)
        return FindPartialMatch(strA, strB, ignoreCase);

      return FindWholeWord(strA, strB, ignoreCase);
    }
    #endregion

    #region Private methods
    private static bool FindWholeWord(string strA, string strB, bool ignoreCase)
    {
      // This comparison is culture-sensitive, unlike the ordinal partial match below.
      return string.Compare(strA, strB, ignoreCase) == 0;
    }

    private static bool FindPartialMatch(string strA, string strB, bool ignoreCase)
    {
      var comparison = ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
      if (strA.IndexOf(strB, comparison) < 0)
        return false;

      return true;
    }
    #endregion
  }
}
