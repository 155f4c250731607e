/*
 * Makes arbitrary strings fit for use as ids and field names by replacing every run of characters
 * other than letters, digits and underscore with one underscore. RemoveSpecialCharacters returns
 * null or empty input unchanged, and CleanInput also trims underscores from both ends.
 */
using System;
using System.Text.RegularExpressions;

namespace SeldaBex.Extensions
{
    public static class StringExtensions
    {
        public static string RemoveSpecialCharacters(this string input)
        {
            string result = input;
            if (!string.IsNullOrEmpty(result))
            {
                result = Regex.Replace(result, @"[^A-Za-z0-9_]+", "_");
            }
            return result;
        }

        public static string CleanInput(this string strIn)
        {
            try
            {
                // Example: "Red / Blue!" becomes "Red_Blue_" here, and the two loops below trim it
                // to "Red_Blue".
                string cleaned = Regex.Replace(strIn, @"[^A-Za-z_0-9]+", "_");
                while (cleaned.EndsWith("_"))
                {
                    cleaned = cleaned.Substring(0, cleaned.Length - 1);
                }
                while (cleaned.StartsWith("_"))
                {
                    cleaned = cleaned.Substring(1);
                }
                return cleaned;
            }
            catch (Exception)
            {
                // Null input makes Regex.Replace throw, so it ends up here as an empty string.
                return "";
            }
        }
    }
}
