/*
 * Static helpers write coloured, thread-tagged log lines, exception dumps, a start-up banner and a
 * key-press prompt to the console. Every message and exception line passes through the same prefix
 * steps: an optional gray timestamp, then an optional thread id, both switched by the two static
 * flags. The formatting overloads of write only build the string and hand it to write(bool?,
 * string), which does the output. Output of one call is kept together by locking on the shared
 * thisLock object; the banner writer does not take that lock.
 */
using System;
using System.Threading;

namespace CALDARIX.Functions
{
	/// <summary>
	/// Funktionen für die Console
	/// </summary>
	public static class ConsoleFunctions
	{
		/// <summary>
		/// Shared lock so that colour changes and the pieces of one line from different threads do
		/// not interleave.
		/// </summary>
		private static object thisLock = new object();
		private static bool _writeWithTimeStamp = true;
		public static bool writeWithTimeStamp
		{
			get
			{
				return _writeWithTimeStamp;
			}
			set
			{
				_writeWithTimeStamp = value;
			}
		}
		private static bool _writeWithThreadId = true;
		public static bool writeWithThreadId
		{
			get
			{
				return _writeWithThreadId;
			}
			set
			{
				_writeWithThreadId = value;
			}
		}

		#region write

		private static void writeTimestamp()
		{
			if (writeWithTimeStamp)
			{
				Console.ForegroundColor = ConsoleColor.Gray;
				// Produces a prefix shaped like "[yyyy-MM-dd HH:mm:ss:fff] ", each part
				// zero-padded by its ToString format.
				Console.Write("[{0}-{1}-{2} {3}:{4}:{5}:{6}] "
					, DateTime.Now.Year.ToString("0000"), DateTime.Now.Month.ToString("00"), DateTime.Now.Day.ToString("00")
					, DateTime.Now.Hour.ToString("00"), DateTime.Now.Minute.ToString("00"), DateTime.Now.Second.ToString("00")
					, DateTime.Now.Millisecond.ToString("000")
					);
			}
		}
		private static void writeThreadId()
		{
			if (writeWithThreadId)
			{
				Console.BackgroundColor = ConsoleColor.White;
				Console.ForegroundColor = ConsoleColor.Blue;
				// The id is right-aligned in two characters, so ids below 10 keep the column
				// width.
				Console.Write("{0,2} ", Thread.CurrentThread.ManagedThreadId);
				// Only the background is reset here; the foreground stays blue until the caller
				// sets its own colour.
				Console.BackgroundColor = ConsoleColor.Black;
			}
		}

		/// <summary>
		/// Schreibt den ersten Start des Programmes
		/// </summary>
		/// <param name="Appname"></param>
		/// <param name="version"></param>
		public static void writeApplicationStart(string Appname, string version)
		{
			Console.ForegroundColor = ConsoleColor.White;

			// Ctrl+C is then read as ordinary key input instead of interrupting the process.
			Console.TreatControlCAsInput = true;
			Console.Title = string.Format("{0} |{1}|", Appname, version);

			int width = Console.WindowWidth - 2;
			Console.WriteLine("".PadRight(width, char.Parse("*")));

			// Each side gets fillstr-1 stars plus a space, so a line is 2*(fillstr-1)+2+length
			// wide. Example: width 78 and a name of 8 characters give fillstr 35, so 34+1+8+1+34 =
			// 78. An odd difference leaves the line one character short, and a name so long that
			// fillstr-1 is negative makes PadRight throw.
			int fillstr = (width - Appname.Length) / 2;

			Console.Write("".PadRight(fillstr - 1, char.Parse("*")));
			Console.ForegroundColor = ConsoleColor.Black;
			Console.BackgroundColor = ConsoleColor.White;
			Console.Write(" ");
			Console.Write(Appname);
			Console.Write(" ");
			Console.ForegroundColor = ConsoleColor.White;
			Console.BackgroundColor = ConsoleColor.Black;
			Console.Write("".PadRight(fillstr - 1, char.Parse("*")));
			Console.WriteLine();

			string strversion;
			strversion = string.Format("Version: {0}", version);

			// Centred in the same way as the application name.
			fillstr = (width - (strversion.Length)) / 2;

			Console.Write("".PadRight(fillstr - 1, char.Parse("*")));
			Console.ForegroundColor = ConsoleColor.Black;
			Console.BackgroundColor = ConsoleColor.White;
			Console.Write(" ");
			Console.Write(strversion);
			Console.Write(" ");
			Console.ForegroundColor = ConsoleColor.White;
			Console.BackgroundColor = ConsoleColor.Black;
			Console.Write("".PadRight(fillstr - 1, char.Parse("*")));
			Console.WriteLine();

			Console.WriteLine("*".PadRight(width, char.Parse("*")));
			Console.WriteLine();
		}
		/// <summary>
		/// Schreibt eine Aufforderung zum Fortfahren und wartet auf einen Tastendruck
		/// </summary>
		public static void writeContinueMessage()
		{
			lock (thisLock)
			{
				Console.ForegroundColor = ConsoleColor.DarkYellow;
				Console.Write("Press any key to continue...");
				Console.WriteLine();
				Console.ForegroundColor = ConsoleColor.Yellow;
				// Blocks while holding the lock, so other threads' output waits until a key is
				// pressed.
				Console.ReadKey();
			}
		}
		/// <summary>
		/// Schreibt eine Exception in der Konsole
		/// </summary>
		/// <param name="ex"></param>
		public static void write(Exception ex)
		{
			lock (thisLock)
			{
				writeTimestamp();
				writeThreadId();

				Console.ForegroundColor = ConsoleColor.Red;
				if (ex == null)
				{ Console.Write("Leere Exception???"); }
				else
				{
					Console.Write(ex.GetType());
					Console.WriteLine();

					Console.ForegroundColor = ConsoleColor.White;
					Console.WriteLine("Message: ");
					Console.ForegroundColor = ConsoleColor.Red;
					if (!string.IsNullOrEmpty(ex.Message))
					{ Console.Write(ex.Message); }
					else
					{ Console.Write("Leer??"); }
					Console.WriteLine();
					Console.ForegroundColor = ConsoleColor.White;
					Console.WriteLine("StackTrace: ");
					Console.ForegroundColor = ConsoleColor.Red;
					if (!string.IsNullOrEmpty(ex.StackTrace))
					{ Console.Write(ex.StackTrace); }
					else
					{ Console.Write("Leer??"); }
					Console.WriteLine();

					// Inner
					if (ex.InnerException != null)
					{
						Console.ForegroundColor = ConsoleColor.White;
						Console.WriteLine("InnerExceptionMessage: ");
						Console.ForegroundColor = ConsoleColor.Red;
						if (!string.IsNullOrEmpty(ex.InnerException.Message))
						{ Console.Write(ex.InnerException.Message); }
						else
						{ Console.Write("Leer??"); }
					}
				}
				Console.ForegroundColor = ConsoleColor.White;
				Console.WriteLine();
			}
		}
		/// <summary>
		/// Schreibt eine normale Mitteilung in der Konsole
		/// </summary>
		/// <param name="message"></param>
		/// <param name="replacements"></param>
		public static void write(string message, params object[] replacements)
		{
			// Braces in message are format placeholders here; text with literal braces must use
			// the single-argument overload or escape them.
			write(null, string.Format(message, replacements));
		}
		/// <summary>
		/// Schreibt eine normale Mitteilung in der Konsole
		/// </summary>
		/// <param name="message"></param>
		public static void write(string message)
		{
			// A call with only a string binds to this overload, so no formatting takes place and
			// braces stay literal.
			write(null, message);
		}
		/// <summary>
		/// Schreibt eine normale Mitteilung in der Konsole
		/// </summary>
		/// <param name="state">True wird in grün hinzugefügt / False wird in rot hinzugefügt ansosnten nichts</param>
		/// <param name="message"></param>
		public static void write(bool? state, string message, params object[] replacements)
		{
			write(state, string.Format(message, replacements));
		}
		/// <summary>
		/// Schreibt eine normale Mitteilung in der Konsole
		/// </summary>
		/// <param name="state">True wird in grün hinzugefügt / False wird in rot hinzugefügt ansosnten nichts</param>
		/// <param name="message"></param>
		public static void write(bool? state, string message)
		{
			lock (thisLock)
			{
				writeTimestamp();
				writeThreadId();

				if (state.HasValue)
				{
					bool? tmp = state;
					if (tmp.HasValue && tmp.Value)
					{
						Console.ForegroundColor = ConsoleColor.Green;
						// "{0, 6}" right-aligns to six characters, giving "  TRUE" and " FALSE" so
						// messages line up.
						Console.Write("{0, 6} ", "TRUE");
					}
					else
					{

						Console.ForegroundColor = ConsoleColor.Red;
						Console.Write("{0, 6} ", "FALSE");
					}
				}
				else
				{
					// With both prefixes on, a null state leaves a blank six-character cell;
					// otherwise a dark green marker is written instead.
					if (writeWithThreadId && writeWithTimeStamp)
					{ Console.Write("{0, 6} ", " "); }
					else
					{
						Console.ForegroundColor = ConsoleColor.DarkGreen;
						Console.Write(" * ");
					}
				}
				Console.ForegroundColor = ConsoleColor.White;
				Console.Write(message);
				Console.WriteLine();
				// The foreground is left yellow after each line, which is the colour for any
				// output that follows.
				Console.ForegroundColor = ConsoleColor.Yellow;
			}
		}
		#endregion

	}
}
