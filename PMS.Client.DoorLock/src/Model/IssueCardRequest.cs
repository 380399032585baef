/*
 * Declares a class that has no fields, properties or methods.
 */
namespace PMS.Client.DoorLock.Model
{
    public class IssueCardRequest
    {
    }
}
