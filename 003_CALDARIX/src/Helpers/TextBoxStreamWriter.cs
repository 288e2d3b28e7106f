using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace CALDARIX.Helpers
{
	/// <summary>
	/// TextWriter Klasse um in eine Textbox zu schreiben
	/// </summary>
	public class TextBoxStreamWriter : StreamWriter
	{
		TextBox _outputTextbox = null;

		/// <summary>
		/// Erstellt eine neue Instanz der <see cref="TextBoxStreamWriter"/> Klasse
		/// </summary>
		/// <param name="output"></param>
		public TextBoxStreamWriter(TextBox output)
			: base(new MemoryStream()) {
			if (output == null)
				throw new ArgumentNullException();

			_outputTextbox = output;
		}

		/// <summary>
		/// Schreiben eines einzelnen Zeichens in die Textbox
		/// </summary>
		/// <param name="value"></param>
		public override void Write(char value) {
			base.Write(value);

			// Only single characters and WriteLine(string) are forwarded; any other overloads that
			// do not end up calling Write(char) never appear in the TextBox.
			execute(delegate()
			{
				_outputTextbox.AppendText(value.ToString());
			});
		}

		/// <summary>
		/// Schreiben eines einzelnen Textes in die Textbox
		/// </summary>
		/// <param name="value"></param>
		public override void WriteLine(string value) {
			base.WriteLine(value);

			execute(delegate()
			{
				_outputTextbox.AppendText(value + Environment.NewLine);
			});
		}

		/// <summary>
		/// Calls from other threads are passed to the UI thread with a blocking Invoke, so the
		/// writer waits until the text has been added.
		/// </summary>
		void execute(MethodInvoker action) {
			if (_outputTextbox.InvokeRequired) {
				_outputTextbox.Invoke(action);
				return;
			}

			action.Invoke();
		}

		/// <summary>
		/// Gibt die Encoding zurück, in die die Ausgabe geschrieben wird.
		/// </summary>
		public override System.Text.Encoding Encoding
		{
			get { return Encoding.UTF8; }
		}
	}
}
