using System;
using System.Diagnostics;
using System.IO;
using IniParser.Model;

namespace Common.Client
{
    public static partial class Validator
    {
        /// <summary>
        /// Resolves one placeholder <c>{Token|argument|...}</c>. An unknown or unresolvable one gives
        /// false and an empty value.
        /// </summary>
        static bool GetValidatedValue(string match, out string value, RandomPasswordValueProvider customRandomPasswordValueFunctionProvider)
        {
            value = string.Empty;
            string[] parts = match.Substring(1, match.Length - 2).Split(SplitToken);
            try
            {
                switch (parts[0])
                {
                    case TokenNames.Environment:
                        value = System.Environment.GetEnvironmentVariable(parts[1]);
                        break;
                    case TokenNames.FileLine:
                        // Lines are numbered from 1.
                        value = File.ReadAllLines(parts[1])[int.Parse(parts[2]) - 1];
                        break;
                    case TokenNames.FileVersion:
                        value = FileVersionInfo.GetVersionInfo(parts[1]).FileVersion;
                        break;
                    case TokenNames.Ini:
                        IniData data;
                        value = ReadSettingFile(parts[1], out data) ? data[parts[2]][parts[3]] : null;
                        break;
                    case TokenNames.Registry:
                        value = Microsoft.Win32.Registry.GetValue(parts[1], parts[2], null)?.ToString();
                        break;
                    case Resources.ClientCommon_Password_GenMode:
                        value = customRandomPasswordValueFunctionProvider != null ? customRandomPasswordValueFunctionProvider() : PasswordSetting.MyPassword;
                        break;
                    default:
                        value = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                _loggerInstance.Error(Resources.ClientCommon_Validator_Exception + Resources.Space + match, ex);
                value = null;
            }

            if (value == null)
            {
                value = string.Empty;
                return false;
            }
            return true;
        }
    }
}
