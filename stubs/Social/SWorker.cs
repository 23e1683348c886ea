// Stand-in for the SocialWorker plugin: only its result type, which the game names as a parameter type.
namespace SWorker
{
    public enum SocialWorkerResult { Success, NotAvailable, Error }
}
