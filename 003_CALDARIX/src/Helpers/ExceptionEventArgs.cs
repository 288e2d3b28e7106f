/*
 * Event data carrying one Exception, set in the constructor and replaceable afterwards.
 */
using System;

namespace CALDARIX.Helpers
{
    public class ExceptionEventArgs : EventArgs
    {
        private Exception _exception;

        public ExceptionEventArgs(Exception exc)
        {
            this.exception = exc;
        }

        public Exception exception
        {
            get { return _exception; }
            set { _exception = value; }
        }
    }
}
