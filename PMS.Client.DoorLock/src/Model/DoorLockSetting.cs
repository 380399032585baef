/*
 * Holds door-lock options: it starts disabled, with a one-minute delay, until the setters change
 * them.
 */
namespace PMS.Client.DoorLock.Model
{
    public class DoorLockSetting
    {
        private bool isDisabled = true;
        public bool IsDisabled
        {
            get { return isDisabled; }
            set { isDisabled = value; }
        }
        
        /// <summary>
        /// The setter accepts any int, including zero or a negative value.
        /// </summary>
        private int delayMinute = 1;
        public int DelayMinute
        {
            get { return delayMinute; }
            set { delayMinute = value; }
        }
    }
}
