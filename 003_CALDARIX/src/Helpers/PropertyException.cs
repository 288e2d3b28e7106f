/*
 * Exception whose message combines a property name and error text, optionally wrapping the causing
 * exception.
 */
using System;

namespace CALDARIX.Helpers {
	public class PropertyException : Exception {
		public PropertyException(string property, string error) : this(property, error, null) { }
		public PropertyException(string property, string error, Exception innerException) : base("Exception on the Property \n\nProperty: " + property + "\n Error: " + error, innerException) {
		}
	}
}
