namespace Helpers
{
    /// <summary>
    /// Event raised by QueueLoader; data is the QueueLoader that finished.
    /// </summary>
    public class UEvent
    {
        public const string LOAD_COMPLETE = "LOAD_COMPLETE";

        public string type;
        public object data;

        public UEvent(string type, object data)
        {
            this.type = type;
            this.data = data;
        }
    }
}
