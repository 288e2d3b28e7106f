using System;
using System.Net;
using System.Net.NetworkInformation;
using CALDARIX.Helpers;

namespace CALDARIX.Functions
{
	/// <summary>
	/// Web Funktionen
	/// </summary>
	public static class WebFunctions
	{
		/// <summary>
		/// Überprüft ob der Host (FQDN/private IP-Adresse) erreichbar ist
		/// </summary>
		/// <param name="host">Der zu überprüfende Host</param>
		/// <param name="timeout">Timeout in Millisekunde</param>
		/// <param name="trys">Anzahl bis der Ping erfogreich sein muss</param>
		/// <returns><b>True</b> wenn der Host erreichbar ist, bzw. <b>False</b> wenn der host nicht erreichbar ist</returns>
		public static bool isHostReachable(string host, sbyte trys, ushort timeout = 1000)
		{
			if (string.IsNullOrEmpty(host))
				return false;
			// trys is signed; zero or a negative value skips the loop and returns false without
			// pinging. Exceptions are logged and count as a failed try.
			for (int i = 0; i < trys; i++) {
				try {
					Ping p1 = new Ping();
					PingReply reply = p1.Send(host, timeout);
					if (reply.Status == IPStatus.Success)
						return true;
				} catch (Exception err) { DebugLogbook.write(err); }
			}
			return false;
		}

		/// <summary>
		/// Gibt die vom .NET Framework ermittelte lokale IP-Adresse zurück 
		/// </summary>
		/// <returns>IP-Adresse</returns>
		/// <remarks>http://support.microsoft.com/kb/817724</remarks>
		public static string GetLocalIP()
		{
			try
			{
				object objIpAddress = null;
				System.Array IPA = Dns.GetHostEntry(System.Windows.Forms.SystemInformation.ComputerName.ToString()).AddressList;

				if (IPA.Length > 0)
				{
					for (int i = 0; i <= IPA.Length - 1; i++)
					{
						objIpAddress = IPA.GetValue(i);
						if(objIpAddress.ToString() != "0.0.0.0")
							return objIpAddress.ToString();
					}
				}
			}
			catch (Exception ex) { DebugLogbook.write(ex); }
			return "0.0.0.0";
		}

		/// <summary>
		///  Entfernt HTML Auszeichnungen und enkodiert wichtige Sonderzeichen
		/// </summary>
		/// <param name="text">Der zu modifizierende Text</param>
		/// <returns>Der modifizierte Text</returns>
		public static string stripHtml(string text)
		{
			return StringFunctions.stripHtml(text);
		}
	}
}
