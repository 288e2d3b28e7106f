/*
 * Each construction of this attribute, such as when reflection reads it, writes a warning entry to
 * DebugLogbook.
 */
using System;
using CALDARIX.Helpers;

namespace CALDARIX.Models
{
	public class DebugLogbookAttribute : Attribute
	{
		public DebugLogbookAttribute()
		{
			DebugLogbook.write(LogbookActions.MethodContent, LogbookStates.Warning, "Test");
		}
		public override bool Match(object obj)
		{
			return base.Match(obj);
		}
	}
}
