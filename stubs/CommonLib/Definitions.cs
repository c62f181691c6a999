// Stand-in for the maker's CommonLib, which these machines lack: the codes of the settings protocol
// between ServiceManagerApp and the Master service. Only the members the program calls.
using System;

namespace CommonLib
{
    public enum RES_CODE
    {
        REQ_RES_SUCCESS = 0,
        REQ_RES_ERR_DB_WRITE_FAIL,
        REQ_RES_ERR_DB_READ_FAIL,
        REQ_RES_ERR_PARAMETER_NOT_VALID,
        REQ_RES_LICENSE_INFO,
        RES_CODE_ERROR_NOT_SUPPORTED_OS,
    }

    /// <summary>The command of a RESPONSE; 0 is no command.</summary>
    public enum REQ_TYPE
    {
        REQUEST_GET = 1,
        REQUEST_SET,
    }

    /// <summary>The subcommand of a RESPONSE; 0 is none.</summary>
    public enum SUB_REQ_TYPE
    {
        NETWORK = 1,
        NTP,
        ACCESS,
        SYSTEM,
        CLIENT,
    }

    public enum EVENT_TYPE
    {
        UPDATE = 1,
    }

    public enum SUB_EVENT_TYPE
    {
        CONFIG = 1,
        ACCESS,
        CLIENT,
        CEGUI_LANGUAGE,
    }

    /// <summary>Language ids, as positions in the program's language name table.</summary>
    public enum LANGUAGE_TYPE
    {
        ENGLISH = 2,
    }

    public static class DEF_NETWORK
    {
        /// <summary>The command of a REQUEST.</summary>
        public enum REQ_COMMAND
        {
            GET_OBJECT = 1,
            UPDATE_OBJECT,
        }

        /// <summary>The subcommand of a REQUEST.</summary>
        public enum REQ_OBJECTTYPE
        {
            SUB_OBJECT_STORAGE_NETWORK = 1,
            SUB_OBJECT_NTP,
            SUB_OBJECT_USER,
            SUB_OBJECT_SYSTEM_SETTING,
            SUB_OBJECT_CLIENT_INFO,
        }

        public const UInt32 DEFAULT_ADMIN_UID = 1;
    }
}

namespace CommonUtil
{
    /// <summary>The server's default ports, master control first and the others after it.</summary>
    public enum DEF_PORT
    {
        MASTER_CONTROL_PORT = 4505,
        STORAGE_CONTROL_PORT = 4506,
        STORAGE_MEDIA_PORT = 4507,
        STORAGE_REMOTE_PORT = 4508,
        RESERVED_PORT = 4509,
    }
}
