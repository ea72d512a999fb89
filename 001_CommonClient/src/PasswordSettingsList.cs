using IniParser;
using IniParser.Model;
using log4net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Common.Client
{
    public  class PasswordSettingsList
    {
        private static readonly ILog _loggerInstant = LogManager.GetLogger(Resources.PasswordSettingsListLoggerInstant);

        public List<PasswordSettingItem> SettingList;
        public string TempFile = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        public PasswordSettingsList(string jsonSection, RandomPasswordValueProvider randomPasswordValueProvider = null)
        {
            // An empty section leaves SettingList null, not empty, so callers must check for null.
            if (string.IsNullOrEmpty(jsonSection))
                return;

            try
            {
                SettingList = new List<PasswordSettingItem>();
                // The INI parser reads from a file, so the text goes through a temp file in the
                // temp folder, deleted in finally even on failure.
                File.WriteAllText(TempFile, jsonSection, Encoding.Unicode);

                var fileIniDate = new FileIniDataParser();
                foreach (SectionData section in fileIniDate.ReadFile(TempFile, Encoding.Unicode).Sections)
                {
                    if (!string.IsNullOrEmpty(section.SectionName))
                    {
                        var settingItem = new PasswordSettingItem
                        {
                            Name = section.SectionName,
                            SharerInfoSectionParam = new List<KeyValuePair<string, string>>()
                        };

                        foreach (KeyData property in section.Keys)
                        {
                            if (!string.IsNullOrEmpty(property.KeyName))
                            {
                                string resolvedValue;
                                List<string> unresolvableItems;
                                // Placeholders are resolved but a failed resolution is not
                                // reported; the partly resolved value is stored anyway.
                                Validator.ValidateConnectionSettings(property.Value, out resolvedValue, out unresolvableItems, randomPasswordValueProvider);
                                settingItem.SharerInfoSectionParam.Add(new KeyValuePair<string, string>(property.KeyName, resolvedValue));
                            }
                        }
                        SettingList.Add(settingItem);
                    }
                }
                return;
            }
            catch(Exception ex)
            {
                // A parse error is logged and SettingList is left null, as for an empty section.
                _loggerInstant.Error(Resources.PasswordSettingsListException_00, ex);
                SettingList = null;
            }
            finally
            {
                if (File.Exists(TempFile))
                    File.Delete(TempFile);
            }
        }
    }

    public class PasswordSettingItem
    {
        private static readonly ILog _loggerInstance = LogManager.GetLogger(Resources.PasswordSettingItemLoggerInstance);

        string _name;
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        List<KeyValuePair<string, string>> _sharerInfoSectionParam;
        public List<KeyValuePair<string, string>> SharerInfoSectionParam
        {
            get { return _sharerInfoSectionParam; }
            set { _sharerInfoSectionParam = value; }
        }

        public int MaxLength()
        {
           // Longest key name, for aligning output; fails when the section has no keys.
           return SharerInfoSectionParam.Select(t => t.Key.Length).Max();
        }
    }
}
