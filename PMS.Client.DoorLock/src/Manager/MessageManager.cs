/*
 * Keeps one process-wide FIFO queue of status text. GetInstance lazily creates the single instance
 * and AddMessage appends text. A reader should call HasMoreMessage before each GetMessage, because
 * Dequeue on an empty queue throws InvalidOperationException.
 */
using System.Collections.Generic;

namespace PMS.Client.DoorLock.Manager
{
    public class MessageManager
    {
        private static MessageManager manager;

        private Queue<string> messageQueue;

        private MessageManager( )
        {
            messageQueue = new Queue<string>();
        }



        public static MessageManager GetInstance( )
        {
            if ( manager == null )
            {
                manager = new MessageManager();
            }
            return manager;
        }


        public void AddMessage( string message )
        {
            messageQueue.Enqueue(message);
        }

        public string GetMessage( )
        {
            return messageQueue.Dequeue();
        }

        public bool HasMoreMessage( )
        {
            return messageQueue.Count != 0;
        }
    }
}
