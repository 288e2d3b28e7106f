using System.Security.Principal;

namespace CALDARIX.Functions
{
	/// <summary>
	/// Funktionen zum angemeldeten Benutzer
	/// </summary>
	public static class UserFunctions
	{
		/// <summary>
		/// Läuft das Programm mit Administratorrechten?
		/// </summary>
		public static bool isAdministrator()
		{
			using (WindowsIdentity identity = WindowsIdentity.GetCurrent())
			{
				return new WindowsPrincipal(identity).IsInRole(WindowsBuiltInRole.Administrator);
			}
		}
	}
}
