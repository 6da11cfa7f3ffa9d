/*
 * Holds one notification entry (a title, a message and a path) as plain read-write properties,
 * with no checks on any value.
 */
namespace _2DTDMScheduler
{
    public class NotifyObject
    {
        /// <summary>
        /// Holds the title and message content of each item in notification box
        /// </summary>
        private string title;
        private string message;
        private string socpath;
        /// <summary>
        /// The arguments come in the order message, title, path, which is not the order of the
        /// properties below.
        /// </summary>
        public NotifyObject(string message, string title, string path)
        {
            this.message = message;
            this.title = title;
            this.socpath = path;
        }
        public string Title
        {
            set { this.title = value; }
            get { return title; }
        }
        public string Message
        {
            set { message = value; }
            get { return message; }
        }
        public string SOCPATH
        {
            set { socpath = value; }
            get { return socpath; }
        }
    }
}
