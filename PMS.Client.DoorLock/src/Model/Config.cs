/*
 * Holds four plain strings: a name, a DLL name, a settings-form class name and a class name. The
 * properties only store and return their values, with no checks, so null or empty values pass
 * through unchanged.
 */
using System;

namespace PMS.Client.DoorLock.Model
{
    public class Config
    {
        
        private String name;
        public String Name
        {
            get { return name; }
            set { name = value; }
        }

        private String dllName;

        public String DllName
        {
            get { return dllName; }
            set { dllName = value; }
        }
        private String settingFormClassName;

        public String SettingFormClassName
        {
            get { return settingFormClassName; }
            set { settingFormClassName = value; }
        }
        private String className;

        public String ClassName
        {
            get { return className; }
            set { className = value; }
        }
        
    }
}
