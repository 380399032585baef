/*
 * Root settings object and the model type that ClientSettingManager manages. The password starts
 * at a fixed default string, and the door-lock options are created with the object.
 */
using System;


namespace PMS.Client.DoorLock.Model
{
    public class Setting
    {
        private String password = "CHANGE_ME";
        public String Password
        {
            get { return password; }
            set { password = value; }
        }

        /// <summary>
        /// Built up front, so DoorLockSetting is not null unless a caller sets it to null.
        /// </summary>
        private DoorLockSetting doorLockSetting = new DoorLockSetting();
        public DoorLockSetting DoorLockSetting
        {
            get { return doorLockSetting; }
            set { doorLockSetting = value; }
        }
    }
}
