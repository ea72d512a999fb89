using log4net;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using IniParser;
using IniParser.Model;
using Common.Models;

namespace Common.Client
{
    public static partial class Validator
    {
        private static readonly ILog _loggerInstance = LogManager.GetLogger(Resources.ClientCommon_Validator_Instance);
        static readonly char SplitToken = '|';

        public static bool ValidateConnectionSettings(string connectionSetting, out string resolvedSetting, out List<string> unresolvableItems, RandomPasswordValueProvider customRandomPasswordValueFunctionProvider = null)
        {
            unresolvableItems = new List<string>();
            string batch = connectionSetting;
            bool IsValidated = true;
            try
            {
                string match;

                // Resolves the outermost placeholder first and repeats until none is left; each
                // resolved value is substituted for every copy of the match.
                while ((match = GetLongestMatch(batch)) != string.Empty)
                {
                    string extractedStringFromMatch;
                    if (!GetValidatedValue(match, out extractedStringFromMatch, customRandomPasswordValueFunctionProvider))
                    {
                        unresolvableItems.Add(match);
                        IsValidated = false;
                    }

                    // A failed match is still replaced by whatever GetValidatedValue returned, so
                    // the loop moves on.
                    batch = batch.Replace(match, extractedStringFromMatch);
                }
            }
            catch (Exception ex)
            {
                _loggerInstance.Error(Resources.ClientCommon_Validator_Exception, ex);
                IsValidated = false;
            }

            resolvedSetting = batch;
            return IsValidated;
        }

        /// <summary>
        /// Returns the first placeholder at the deepest nesting it reached before closing, as text
        /// from '{' to '}'. An unmatched '}' throws on the empty stack.
        /// </summary>
        public static string GetLongestMatch(string stringWithMatches)
        {
            if (string.IsNullOrEmpty(stringWithMatches))
                return string.Empty;

            var charArray = stringWithMatches.ToCharArray();
            var unscannedCloseParethesisPositionStack = new Stack<int>();
            int positionAtCloseBracket;
            var currentDeepLevel = 0;
            var longestSinceOpenBracket = new KeyValuePair<int, string>(currentDeepLevel, string.Empty);
            for (int index = 0; index < charArray.Length; index++)
            {
                if (charArray[index] == '{')
                {
                    unscannedCloseParethesisPositionStack.Push(index);
                }

                if (charArray[index] == '}')
                {
                    positionAtCloseBracket = unscannedCloseParethesisPositionStack.Pop();

                    // Strict greater-than keeps the first placeholder found at a given depth.
                    if (currentDeepLevel >longestSinceOpenBracket.Key)

                        longestSinceOpenBracket = new KeyValuePair<int, string>(currentDeepLevel, stringWithMatches.Substring(positionAtCloseBracket, index - positionAtCloseBracket + 1));
                }
                currentDeepLevel = unscannedCloseParethesisPositionStack.Count;
            }
            return longestSinceOpenBracket.Value;

        }

        public static bool IsSyntaxValidatedSetting(string setting, out string errmsg, RandomPasswordValueProvider customRandomPasswordValueFunctionProvider = null)
        {
            errmsg = string.Empty;
            List<string> unresolvableItems;
            string resolvedSetting;
            if (ValidateConnectionSettings(setting, out resolvedSetting, out unresolvableItems, customRandomPasswordValueFunctionProvider)==false)
            {
                errmsg = Resources.ClientCommon_Validator_ConnectionSettingError + Environment.NewLine + string.Join(Environment.NewLine, unresolvableItems);
                return false;
            }
            // Syntax is only checked once placeholders resolve; the INI parse works on the raw
            // text, not the resolved one.
            string tempfile = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            try
            {
                File.WriteAllText(tempfile, setting, Encoding.Unicode);
                var parser = new FileIniDataParser();
                IniData data = parser.ReadFile(tempfile, Encoding.Unicode);
                return true;
            }
            catch
            {
                errmsg = Resources.ClientCommon_Validator_Invalidsetting;
                return false;
            }
            finally
            {
                if (File.Exists(tempfile))
                    File.Delete(tempfile);
            }
        }

        public static bool ReadSettingFile(string path, out IniData data)
        {
            // data is never null on return, even when the file is missing or unreadable.
            data = new IniData(); // resets data for safety.
            bool result = false;
            if (!File.Exists(path))
            {
                _loggerInstance.Error(Resources.ClientCommon_Validator_File + path + Resources.ClientCommon_Validator_DoesnotExist);
                return false;
            }
            var parser = new FileIniDataParser();
            try
            {
                data = parser.ReadFile(path, Encoding.Unicode);
                result = true;
            }
            catch (Exception error)
            {
                _loggerInstance.Error(Resources.ClientCommon_Validator_Parse + path + Resources.ClientCommon_Validator_undocode, error);
            }
            // Falls back to UTF-8 only when reading as UTF-16 fails.
            if (!result)
            {
                try
                {
                    data = parser.ReadFile(path, Encoding.UTF8);
                    result = true;
                }
                catch (Exception error)
                {
                    _loggerInstance.Error(Resources.ClientCommon_Validator_Parse + path + Resources.ClientCommon_Validator_as_utfl8, error);
                }
            }
            return result;
        }

        internal class TokenNames
        {
            internal const string Registry = "Registry";
            internal const string FileVersion = "FileVersion";
            internal const string Environment = "Environment";
            internal const string FileLine = "FileLine";
            internal const string Ini = "Ini";
        }
    }
}
