/*
 * Holds a single settable name string and has no other behavior.
 */
using System.Xml.Serialization;

namespace CALDARIX.Helpers
{
    public class AvailableUpdates
    {
        private string _name;

        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
    }
}
