/*
 * Holds allow and deny flags for read, write and execute on a path, with an Unknown flag and two
 * text fields.
 */
namespace ralriVel
{
    using System.Runtime.CompilerServices;

    public class AccessLight
    {
        public bool allowExecute;
        public bool allowRead;
        public bool allowWrite;
        public bool denyExecute;
        public bool denyRead;
        public bool denyWrite;
        public string Details;
        public string path;
        public string Reason;
        public bool Unknown;
    }
}
