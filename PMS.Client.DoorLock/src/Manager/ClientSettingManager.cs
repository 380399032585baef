/*
 * Provides the door-lock client's shared settings manager by binding the generic SettingManager to
 * the Setting model and supplying the XML file name the base class asks for.
 */
using PMS.Client.DoorLock.Model;
using System;


namespace PMS.Client.DoorLock.Manager
{
    public class ClientSettingManager : SettingManager<Setting>
    {
        private static ClientSettingManager settingManager = null;

           

        private ClientSettingManager()
        {
  
        }

        public static ClientSettingManager GetInstance()
        {
            // The instance is created on the first call, and every later call returns that same
            // instance.
            if (settingManager == null)
            {
                settingManager = new ClientSettingManager();
            }
            return settingManager;
        }

        protected override String GetFileName()
        {
            return "doorlock_client_setting.xml";
        }
    }
}
