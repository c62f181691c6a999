// Stand-in for the maker's LangLib, which these machines lack: the program's texts, one file a
// language in the Language folder beside the program. Only the members the program calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace LangLib
{
    public enum StringID
    {
        TXT_ALREADYRUNNING = 1000,
        TXT_CHANGE_PASSWARD_TITLE, TXT_ACCOUNT, TXT_CURRENT_PASSWARD, TXT_NEW_PASSWARD, TXT_CONFIRM_NEW_PASSWARD,
        TXT_OK, TXT_CLOSE, TXT_CURRPWDNOTMATCHED, TXT_PWDREQUESTNOTANCHED, TXT_INVALID_CHAR,
        TXT_PASSWORD_GUIDE_TITLE, TXT_PASSWORD_GUIDE_LINE1, TXT_PASSWORD_GUIDE_LINE2, TXT_PASSWORD_GUIDE_LINE3,
        TXT_PASSWORD_GUIDE_LINE4, TXT_PASSWORD_GUIDE_LINE6,
        ID_CANNOT_GET_ENCODING_INFO_WARNING, NIV_MESSAGE_149, NIV_MESSAGE_225,
        SSF_ACTIVATION, SSF_INACTIVATION, SSF_ACTIVE, SSF_INACTIVE, SSF_APPLY, SSF_CLOSE, SSF_CHANGE_PASSWORD,
        SSF_ERROR_SAME_NIC2, SSF_ERROR_SAME_NIC2_MSG, SSF_INFO_AllOWED_CHARACTER, SSF_INFO_DISALLOW_CHARACTER,
        SSF_LABEL_ADMIN_ACCOUNT, SSF_LABEL_ADMIN_PASSWORD, SSF_LABEL_ADMIN_USER_NAME, SSF_LABEL_APPLICATION_USER,
        SSF_LABEL_KEY, SSF_LABEL_LANGUAGE, SSF_LABEL_LICENCE, SSF_LABEL_MASTER_SERVICE, SSF_LABEL_MODEL,
        SSF_LABEL_NETWORK, SSF_LABEL_NETWORK_CARD, SSF_LABEL_RECORD_SERVICE, SSF_LABEL_SERICE_PORT,
        SSF_LABEL_SERVICESTARTUP, SSF_LABEL_START, SSF_LABEL_STOP, SSF_LABEL_STORAGE_SERVICE, SSF_LABEL_SW_VERSION,
        SSF_LABEL_VERSION, SSF_LABEL_WATCHDOG_SERVICE, SSF_MSG_ANY_INTERFACE, SSF_MSG_EXIT, SSF_MSG_OPEN_PROPERTIES,
        SSF_MSG_TASKBAR_ICON, SSF_MSG_TITLE, SSF_MSG_USE_NETWORK, SSF_NTP_CLIENT, SSF_NTP_SERVER_ADDRESS,
        SSF_RSM_CHANGE_PASSWD, SSF_RSM_CHANGE_PASSWD_Q, SSF_TIME_SYNC, SSF_UNREGISTER_MEDIAGATEWAY,
    }

    public static class MultilingualOperation
    {
        private const string DefaultLanguage = "english";
        private static readonly Dictionary<string, Dictionary<string, string>> texts = new Dictionary<string, Dictionary<string, string>>();
        private static string language = DefaultLanguage;

        /// <summary>The language's name as the INI spells it, in any case.</summary>
        public static string Language
        {
            get { return language; }
            set { language = string.IsNullOrEmpty(value) ? DefaultLanguage : value.Trim().ToLowerInvariant(); }
        }

        public static string GetText(StringID id)
        {
            return GetText((int)id);
        }

        /// <summary>A StringID's text, or a numbered text; English where the language lacks it.</summary>
        public static string GetText(int id)
        {
            string key = Enum.IsDefined(typeof(StringID), id) ? ((StringID)id).ToString() : id.ToString();
            string text;
            if (Load(language).TryGetValue(key, out text) || Load(DefaultLanguage).TryGetValue(key, out text))
                return text;
            return "";
        }

        private static Dictionary<string, string> Load(string name)
        {
            lock (texts)
            {
                Dictionary<string, string> table;
                if (texts.TryGetValue(name, out table))
                    return table;
                table = new Dictionary<string, string>();
                string file = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Language"), name + ".txt");
                if (File.Exists(file))
                {
                    foreach (string line in File.ReadAllLines(file, Encoding.UTF8))
                    {
                        int equals = line.IndexOf('=');
                        if (equals > 0)
                            table[line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Replace("\\n", "\n");
                    }
                }
                texts[name] = table;
                return table;
            }
        }
    }
}
