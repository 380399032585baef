using System;
using System.IO;
using System.Xml.Serialization;

namespace PMS.Client.DoorLock.Manager
{
    /// <summary>
    /// Reads a setting of type T, in its XmlSerializer form, from GetFileName() in the working
    /// directory; without that file the setting has its defaults.
    /// </summary>
    public abstract class SettingManager<T> where T : new()
    {
        protected abstract String GetFileName( );

        public T LoadSetting( )
        {
            string filePath = Path.Combine(Environment.CurrentDirectory , GetFileName());
            if ( !File.Exists(filePath) )
            {
                return new T();
            }
            using ( Stream fs = new FileStream(filePath , FileMode.Open , FileAccess.Read , FileShare.Read) )
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(fs);
            }
        }
    }
}
