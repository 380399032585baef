/*
 * Creates a single process-wide manager on first use. Its constructor loads a lock driver at run
 * time: it takes a subfolder of DoorLock under the working directory, reads that folder's config
 * through ConfigManager, loads the named assembly and creates the named class as IDoorLock. Every
 * card operation is then forwarded to that driver unchanged, including its return value and out
 * card number.
 */
using System;
using System.IO;
using System.Reflection;
using PMS.Client.DoorLock.Model;

namespace PMS.Client.DoorLock.Manager
{
    /// <summary>
    /// Hands the card jobs on to the lock installed under DoorLock\ (one folder per lock), whose
    /// config.xml names the DLL and the IDoorLock class to create.
    /// </summary>
    public class DoorLockManager
    {
        private static DoorLockManager manager;

        private IDoorLock doorLock;

        private DoorLockManager( )
        {
            string doorLockDir = Environment.CurrentDirectory + "\\DoorLock\\";
            // Only index 0 is used. With several lock folders, the choice depends on the order
            // GetDirectories returns them. With no folder, indexing throws.
            string folder = Path.GetFileName(Directory.GetDirectories(doorLockDir)[0]);
            Config config = ConfigManager.GetDoorLockConfig(folder);
            Assembly assembly = Assembly.LoadFrom(doorLockDir + folder + "\\" + config.DllName);
            doorLock = (IDoorLock)assembly.CreateInstance(config.ClassName);
        }

        public static DoorLockManager GetInstance( )
        {
            if ( manager == null )
            {
                manager = new DoorLockManager();
            }
            return manager;
        }

        public bool Init( )
        {
            return doorLock.Init();
        }

        public bool EndSession( )
        {
            return doorLock.EndSession();
        }

        public bool IssueCard( string registerId , string roomBuildingCode , string roomFloorCode , string roomNo , string guestName , DateTime checkInDate , DateTime checkInTime , DateTime checkOutDate , DateTime checkOutTime , out long cardNo )
        {
            return doorLock.IssueCard(registerId , roomBuildingCode , roomFloorCode , roomNo , guestName , checkInDate , checkInTime , checkOutDate , checkOutTime , out cardNo);
        }

        public bool ReadCard( out long cardNo )
        {
            return doorLock.ReadCard(out cardNo);
        }

        public bool EraseCard( )
        {
            return doorLock.EraseCard();
        }
    }
}
