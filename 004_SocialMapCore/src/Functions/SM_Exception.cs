/*
 * Pairs an exception with a timestamp; both are set once in the constructor and are only readable
 * afterwards.
 */
using System;
using System.Windows.Forms;

namespace SocialMap.Core.Functions
{
    public class SM_Exception
    {
        private Exception _sm_exception;
        private DateTime _sm_datetime;
        public SM_Exception(Exception exception, DateTime datetime)
        {
            this._sm_datetime = datetime;
            this._sm_exception = exception;
        }
        /// <summary>
        /// Stamps the local current time.
        /// </summary>
        public SM_Exception(Exception exception)
            : this(exception, DateTime.Now)
        {
        }

        public Exception sm_exception
        {
            get
            {
                return this._sm_exception;
            }
        }
        public DateTime sm_datetime
        {
            get
            {
                return this._sm_datetime;
            }
        }
    }
}
