/*
 * Exception for database errors that can append the failing command text, and optionally its
 * parameter count, to the message while keeping the inner exception.
 */
using System;

namespace SocialMap.Connector.MsSql.Helper
{
    public class SM_SqlException : Exception
    {
        public SM_SqlException(string mesage, string command, Exception innerexception) : base(string.Format("{0}\n\nSqlCommand:\n{1}", mesage, command), innerexception) { }

        /// <summary>
        /// Only the parameter count goes into the message, not the parameter values.
        /// </summary>
        public SM_SqlException(string mesage, string command, int parameterCount, Exception innerexception) : base(string.Format("{0}\n\nSqlCommand:\n{1}\n\nParamters: {2}", mesage, command, parameterCount), innerexception) { }

        public SM_SqlException(string mesage, Exception innerexception) : base(mesage, innerexception) { }

        public SM_SqlException(string mesage) : base(mesage) { }
    }
}
