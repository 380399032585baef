/*
 * Loads a door-lock module's settings from config.xml under DoorLock\<path> in the working
 * directory. GetDoorLockConfig builds the file path and hands it to GetConfig. GetConfig reads the
 * text and maps the root's first four child nodes, by position, onto a new Config.
 */
using System;
using PMS.Client.DoorLock.Model;
using System.IO;
using System.Xml;
using log4net;

namespace PMS.Client.DoorLock.Manager
{
    public class ConfigManager
    {

        private static readonly ILog logger=LogManager.GetLogger(typeof(ConfigManager));



        public static Config GetDoorLockConfig( string path )
        {
            // The path depends on Environment.CurrentDirectory, so a change of working directory
            // changes which file is read. For example, path "Demo" with working directory C:\App
            // gives C:\App\DoorLock\Demo\config.xml.
            string filePath = Environment.CurrentDirectory + "\\DoorLock\\"+path + "\\config.xml";
            return GetConfig(filePath);

        }

        private static Config GetConfig( string filePath )
        {
            Stream fs = null;
            StreamReader sr=null;
            // This default is parsed when the file cannot be opened or read. The exception is only
            // logged, not rethrown.
            string xml = "<Root></Root>";
            try
            {
                fs = new FileStream(filePath , FileMode.Open , FileAccess.Read , FileShare.Read);
                sr = new StreamReader(fs);
                xml = sr.ReadToEnd();
                fs.Close();
                sr.Close();
            }
            catch ( Exception ex )
            {
                logger.Error("GetConfig" , ex);
            }
            finally
            {
                if ( fs != null )
                {
                    fs.Close();
                }
                if ( sr != null )
                {
                    sr.Close();
                }
            }

            XmlDocument doc = new XmlDocument();
            // With a null resolver, LoadXml does not fetch external DTDs or entities.
            doc.XmlResolver = null;
            doc.LoadXml(xml);
            XmlElement root = doc.DocumentElement;
            Config config = new Config();
            // Values are taken by child index, not by tag name. The file's elements must therefore
            // come in the order Name, DllName, SettingFormClassName, ClassName, and an XML comment
            // under the root would shift every index.
            config.Name = root.ChildNodes[0].InnerText;
            config.DllName = root.ChildNodes[1].InnerText;
            config.SettingFormClassName = root.ChildNodes[2].InnerText;
            config.ClassName = root.ChildNodes[3].InnerText;
            return config;
        }




    }
}
