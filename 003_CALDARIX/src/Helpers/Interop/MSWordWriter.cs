using System;
using System.Reflection;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace CALDARIX.Helpers.Interop {
	public class MSWordWriter : IDisposable {
		public const string DOCUMENT_PROPERTIES_AUTHOR = "Author";
		public const string DOCUMENT_PROPERTIES_SUBJECT = "Subject";

		#region MS Word properties and methods

		#region MS Word application and document prop.
		private object __wordApp = null;
		private object __wordDoc = null;

		private Font __primaryFont = null;

		private object _pageSetup = null;
		
		private bool __isSaved = false;
		private bool __isChanged = false;
		#endregion

		/// <summary>
		/// Class for interaction with MSWord
		/// </summary>
		public MSWordWriter() {
			if (!isWordInstalled()) {
				throw new NotSupportedException("MS Word isn't installed on your computer");
			}
		}

		public static bool isWordInstalled() {
			return System.Type.GetTypeFromProgID("Word.Application", false) != null;
		}

		/// <summary>
		/// The MS word application
		/// </summary>
		public object wordApplication {
			get { return __wordApp; }
		}

		/// <summary>
		/// The MS word document
		/// </summary>
		public object wordDocument {
			get { return __wordDoc; }
		}

		/// <summary>
		/// Gives infos if the MSWord document is open
		/// </summary>
		public bool isWordDocumentOpen {
			get { return __wordApp != null && __wordDoc != null; }
		}

		/// <summary>
		/// Gives infos if the MSWord application is open
		/// </summary>
		public bool isWordApplicationOpen {
			get { return __wordApp != null; }
		}

		public bool isAlive {
			get {
				if (__wordApp == null || __wordDoc == null) {
					return false;
				}

				// Reads ActiveDocument and its Application back from Word, so this touches the
				// running instance rather than just checking the stored references.
				object doc = __wordApp.GetType().InvokeMember("ActiveDocument", BindingFlags.GetProperty, null, __wordApp, null);
				object tet = doc.GetType().InvokeMember("Application", BindingFlags.GetProperty, null, doc, null);

				return tet != null;
			}
		}

		/// <summary>
		/// Opens MS Word Application
		/// </summary>
		/// <param name="WordVisible">Should the MS Word Application visible</param>
		/// <returns>MSWordWriter</returns>
		public MSWordWriter openWordApplication(bool WordVisible) {
			// Late binding through the ProgID lets this run against whatever Word version is
			// registered, with no interop assembly referenced.
			__wordApp = Activator.CreateInstance(System.Type.GetTypeFromProgID("Word.Application"));
			if (__wordApp == null) {
				throw new System.NullReferenceException("can't create instance of Word");
			}

			__wordApp.GetType().InvokeMember("Visible", BindingFlags.SetProperty, null, __wordApp, new object[] { WordVisible });
			return this;
		}

		/// <summary>
		/// Move Cursor to end
		/// </summary>
		public MSWordWriter setCursorToEnd() {
			object range = __wordDoc.GetType().InvokeMember("Content", BindingFlags.GetProperty, null, __wordDoc, null);
			range = range.GetType().InvokeMember("End", BindingFlags.GetProperty, null, range, null);

			// Content.End is read back through reflection as an object, so it is parsed from its
			// string form to do the arithmetic.
			object start = int.Parse(range.ToString()) - 1;

			object rng = __wordDoc.GetType().InvokeMember("Range", BindingFlags.InvokeMethod, null, __wordDoc, new object[] { start, range });
			if (rng != null) {
				rng.GetType().InvokeMember("Select", BindingFlags.InvokeMethod, null, rng, null);
			}

			return this;
		}

		/// <summary>
		/// Create a new MS Word document, opens automatically an MS Word Application (if one isn't already open)
		/// </summary>
		/// <returns>Returns true if the MS Word document is created</returns>
		public bool createNewWordDocument() {
			return this.createNewWordDocument(null);
		}

		/// <summary>
		/// Create a new MS Word document, opens automatically an MS Word Application (if one isn't already open)
		/// </summary>
		/// <returns>Returns true if the MS Word document is created</returns>
		public bool createNewWordDocument(string dotfile) {
			// If no application is open yet, it is started visibly before the document is added.
			if (__wordApp == null)
				this.openWordApplication(true);

			var missing = System.Reflection.Missing.Value;

			object template;
			// An empty or null path passes Missing so Word uses its default template.
			if (string.IsNullOrEmpty(dotfile)) {
				template = missing;
			} else {
				template = dotfile;
			}

			object newTemplate = false;
			object docType = 0;
			object isVisible = true;

			object documents = __wordApp.GetType().InvokeMember("Documents", BindingFlags.GetProperty, null, __wordApp, null);
			// The arguments are Template, NewTemplate=false, DocumentType=0 and Visible=true, in
			// that order.
			__wordDoc = documents.GetType().InvokeMember("Add", BindingFlags.InvokeMethod, null, documents, new object[] {template, newTemplate, docType, isVisible});
			__wordDoc.GetType().InvokeMember("Activate", BindingFlags.InvokeMethod, null, __wordDoc, null);

			return __wordDoc != null;
		}

		#region MSWORD Properties changer ( internal )
		private void setDocumentProperties(string serachStr, string value) {
			if (__wordDoc == null) {
				throw new System.NullReferenceException("the wordcoument is null");
			}

			__isSaved = true;

			object bip = __wordDoc.GetType().InvokeMember("BuiltInDocumentProperties", BindingFlags.GetProperty, null, __wordDoc, null);
			bip.GetType().InvokeMember("Item", BindingFlags.SetProperty, null, bip, new object[] { serachStr, value });
		}

		private string getDocumentProperties(string serachStr) {
			if (__wordDoc == null) {
				throw new System.NullReferenceException("the wordcoument is null");
			}

			object bip = __wordDoc.GetType().InvokeMember("BuiltInDocumentProperties", BindingFlags.GetProperty, null, __wordDoc, null);
			object it = bip.GetType().InvokeMember("Item", BindingFlags.GetProperty, null, bip, new object[] { serachStr });
			return it.GetType().InvokeMember("Value", BindingFlags.GetProperty, null, it, new object[] { }).ToString();
		}
		#endregion

		/// <summary>
		/// Set/Get Author for the Word document
		/// </summary>
		public string author {
			get { return getDocumentProperties(DOCUMENT_PROPERTIES_AUTHOR); }
			set { setDocumentProperties(DOCUMENT_PROPERTIES_AUTHOR, value); }
		}

		/// <summary>
		/// Set/Get Subject for the Word document
		/// </summary>
		public string subject {
			get { return getDocumentProperties(DOCUMENT_PROPERTIES_SUBJECT); }
			set { setDocumentProperties(DOCUMENT_PROPERTIES_SUBJECT, value); }
		}

		/// <summary>
		/// Makes the existing WordDocument visible
		/// </summary>
		public MSWordWriter showApplication() {
			if (!System.Convert.ToBoolean(__wordApp.GetType().InvokeMember("Visible", BindingFlags.GetProperty, null, __wordApp, null))) {
				__wordApp.GetType().InvokeMember("Visible", BindingFlags.SetProperty, null, __wordApp, new object[] { true });
				__wordApp.GetType().InvokeMember("Activate", BindingFlags.InvokeMethod, null, __wordApp, null);
			}

			return this;
		}

		/// <summary>
		/// Font Standard 10
		/// </summary>
		public Font primaryFont {
			get {
				if (__primaryFont == null) {
					__primaryFont = new Font("Arial", 10.0f);
				}

				return __primaryFont;
			}
			set {
				__primaryFont = value;
			}
		}

		/// <summary>
		/// Write a text into the MS Word Document (Font 10, left, no color and backstyle)
		/// </summary>
		/// <param name="text">the text to write</param>
		public MSWordWriter write(string text) {
			return this.write(text, TextAlignmentForMSOffice.Left, primaryFont, TextColors.Automatic, TextColors.Automatic);
		}

		/// <summary>
		/// Write a text into the MS Word Document (Font 10, no color and backstyle)
		/// </summary>
		/// <param name="text">the text to write</param>
		/// <param name="align">the position of the "text"</param>
		public MSWordWriter write(string text, TextAlignmentForMSOffice align, Font font) {
			return this.write(text, align, font, TextColors.Automatic, TextColors.Automatic);
		}

		/// <summary>
		/// Write a text into the MS Word Document (Font 10, no backstyle)
		/// </summary>
		/// <param name="text">the text to write</param>
		/// <param name="align">the position of the "text"</param>
		/// <param name="forecolor">the forecolor of the "text"</param>
		public MSWordWriter write(string text, TextAlignmentForMSOffice align, Font font, TextColors forecolor) {
			return this.write(text, align, font, forecolor, TextColors.Automatic);
		}

		/// <summary>
		/// Write a text into the MS Word Document (Font 10)
		/// </summary>
		/// <param name="text">the text to write</param>
		/// <param name="align">the position of the "text"</param>
		/// <param name="forecolor">the forecolor of the "text"</param>
		/// <param name="backcolor">the backstyle of the "text"</param>
		public MSWordWriter write(string text, TextAlignmentForMSOffice align, Font font, TextColors forecolor, TextColors backcolor) {
			// Every write marks the document as not saved.
			__isSaved = false;
			// A single "\n" becomes a paragraph break with no formatting applied.
			if (text == "\n") {
				newLine();
				return this;
			}

			object selection = __wordApp.GetType().InvokeMember("Selection", BindingFlags.GetProperty, null, __wordApp, null);
			object sWF = selection.GetType().InvokeMember("Font", BindingFlags.GetProperty, null, selection, null);

			// Word takes these flags as 1 or 0, so the bool is mapped explicitly.
			if (font.Bold) {
				sWF.GetType().InvokeMember("Bold", BindingFlags.SetProperty, null, sWF, new object[] { 1 });
			} else {
				sWF.GetType().InvokeMember("Bold", BindingFlags.SetProperty, null, sWF, new object[] { 0 });
			}

			if (font.Underline) {
				sWF.GetType().InvokeMember("Underline", BindingFlags.SetProperty, null, sWF, new object[] { 1 });
			} else {
				sWF.GetType().InvokeMember("Underline", BindingFlags.SetProperty, null, sWF, new object[] { 0 });
			}

			if (font.Italic) {
				sWF.GetType().InvokeMember("Italic", BindingFlags.SetProperty, null, sWF, new object[] { 1 });
			} else {
				sWF.GetType().InvokeMember("Italic", BindingFlags.SetProperty, null, sWF, new object[] { 0 });
			}

			object paraFormat = selection.GetType().InvokeMember("ParagraphFormat", BindingFlags.GetProperty, null, selection, null);
			// The enum's integer value is passed straight through as Word's alignment constant.
			paraFormat.GetType().InvokeMember("Alignment", BindingFlags.SetProperty, null, paraFormat, new object[] { (int)align });

			sWF.GetType().InvokeMember("Name", BindingFlags.SetProperty, null, sWF, new object[] { font.Name });
			sWF.GetType().InvokeMember("Color", BindingFlags.SetProperty, null, sWF, new object[] { (int)forecolor });
			sWF.GetType().InvokeMember("UnderlineColor", BindingFlags.SetProperty, null, sWF, new object[] { (int)backcolor });

			sWF.GetType().InvokeMember("Size", BindingFlags.SetProperty, null, sWF, new object[] { font.Size });

			// TypeText types at the current selection, so the formatting set above applies to the
			// text typed from here on.
			selection.GetType().InvokeMember("TypeText", BindingFlags.InvokeMethod, null, selection, new object[] { text });

			return this;
		}

		/// <summary>
		/// Write a text into the MS Word Document and adding a newLine (Font 10, left, no color and backstyle)
		/// </summary>
		/// <param name="text">the text to write</param>
		public MSWordWriter writeLine(string text) {
			this.write(text, TextAlignmentForMSOffice.Left, primaryFont, TextColors.Automatic, TextColors.Automatic);
			this.newLine();
			return this;
		}

		/// <summary>
		/// Write a text into the MS Word Document and adding a newLine (Font 10, no color and backstyle)
		/// </summary>
		/// <param name="text">the text to write</param>
		/// <param name="align">the position of the "text"</param>
		public MSWordWriter writeLine(string text, TextAlignmentForMSOffice align, Font font) {
			this.write(text, align, font);
			this.newLine();
			return this;
		}

		/// <summary>
		/// Write a text into the MS Word Document and adding a newLine (Font 10, no backstyle)
		/// </summary>
		/// <param name="text">the text to write</param>
		/// <param name="align">the position of the "text"</param>
		/// <param name="forecolor">the forecolor of the "text"</param>
		public MSWordWriter writeLine(string text, TextAlignmentForMSOffice align, Font font, TextColors forecolor) {
			this.write(text, align, font, forecolor);
			this.newLine();
			return this;
		}

		/// <summary>
		/// Write a text into the MS Word Document and adding a newLine (Font 10)
		/// </summary>
		/// <param name="text">the text to write</param>
		/// <param name="align">the position of the "text"</param>
		/// <param name="forecolor">the forecolor of the "text"</param>
		/// <param name="backcolor">the backstyle of the "text"</param>
		public MSWordWriter writeLine(string text, TextAlignmentForMSOffice align, Font font, TextColors forecolor, TextColors backcolor) {
			this.write(text, align, font, forecolor, backcolor);
			this.newLine();
			return this;
		}

		/// <summary>
		/// Typing an Enter
		/// </summary>
		public MSWordWriter newLine() {
			object selection = __wordApp.GetType().InvokeMember("Selection", BindingFlags.GetProperty, null, __wordApp, null);
			selection.GetType().InvokeMember("TypeParagraph", BindingFlags.InvokeMethod, null, selection, null);
			return this;
		}

		/// <summary>
		/// Creates an MS Word TAble
		/// </summary>
		/// <param name="rows">the amount of rows</param>
		/// <param name="columns">the amount of columns</param>
		/// <param name="borderstyle">the table border</param>
		public MSWordWriter createTable(ref string tablename, int rows, int columns, TableBorderStyle borderstyle) {
			var missing = System.Reflection.Missing.Value;

			// A GUID is appended so each call yields a distinct table ID, and the caller gets the
			// final name back through ref to find the table later.
			tablename += System.Guid.NewGuid().ToString();
			var tables = __wordDoc.GetType().InvokeMember("Tables", BindingFlags.GetProperty, null, __wordDoc, null);

			var selection = __wordApp.GetType().InvokeMember("Selection", BindingFlags.GetProperty, null, __wordApp, null);
			var range = selection.GetType().InvokeMember("Range", BindingFlags.GetProperty, null, selection, null);
			// One extra row is added when the style asks for a header, because row 1 is then
			// reserved for setTableHeader.
			object table = tables.GetType().InvokeMember("Add", BindingFlags.InvokeMethod, null, tables, new object[] { range, rows + Convert.ToInt32(borderstyle.withHeader), columns, missing, missing });

			if (table != null) {
				table.GetType().InvokeMember("ID", BindingFlags.SetProperty, null, table, new object[] { tablename });
				table.GetType().InvokeMember("AllowAutoFit", BindingFlags.SetProperty, null, table, new object[] { true });

				var borders = table.GetType().InvokeMember("Borders", BindingFlags.GetProperty, null, table, null);
				borders.GetType().InvokeMember("Enable", BindingFlags.SetProperty, null, borders, new object[] { 0 });
			}

			table = null;
			return this;
		}

		public MSWordWriter setTableHeader(string tablename, params string[] names) {
			return setTableHeader(tablename, new Font(primaryFont, FontStyle.Bold), names);
		}

		public MSWordWriter setTableHeader(string tablename, Font headerfont, params string[] names) {
			return setTableData(tablename, 0, headerfont, names);
		}

		private MSWordWriter setTableData(string tablename, int row, Font font, params object[] values) {
			var missing = System.Reflection.Missing.Value;
			var tables = __wordDoc.GetType().InvokeMember("Tables", BindingFlags.GetProperty, null, __wordDoc, null);

			// Tables are matched by the ID set in createTable; when none matches, the throw below
			// is reached.
			foreach (object table in tables as System.Collections.IEnumerable) {
				var name = table.GetType().InvokeMember("ID", BindingFlags.GetProperty, null, table, null).ToString();

				if (name == tablename) {
					for (int i = 0; i < values.Length; i++) {
						object rows = table.GetType().InvokeMember("Rows", BindingFlags.GetProperty, null, table, null);
						object columns = table.GetType().InvokeMember("Columns", BindingFlags.GetProperty, null, table, null);

						int columnCount = Convert.ToInt32(columns.GetType().InvokeMember("Count", BindingFlags.GetProperty, null, columns, null));

						// Missing columns are added one at a time as values exceed the current
						// column count, so a longer values array widens the table.
						if (i >= columnCount) {
							columns.GetType().InvokeMember("Add", BindingFlags.InvokeMethod, null, columns, new object[] { missing });
						}

						int rowCount = Convert.ToInt32(rows.GetType().InvokeMember("Count", BindingFlags.GetProperty, null, rows, null));
						// Only one row is appended per pass, so this grows the table only when row
						// is at most one past the last existing row.
						if (rowCount <= row) {
							rows.GetType().InvokeMember("Add", BindingFlags.InvokeMethod, null, rows, new object[] { missing });
						}

						// Word's Cell indexes are 1-based, whereas row and i count from 0 here.
						object cell = table.GetType().InvokeMember("Cell", BindingFlags.InvokeMethod, null, table, new object[] { (row + 1), (i + 1) });
						if (cell != null && values[i] != null) {
							object cellRange = cell.GetType().InvokeMember("Range", BindingFlags.GetProperty, null, cell, null);

							// Only these exact primitive types are written as text; subclasses or
							// other types fall to the branches below.
							if (values[i].GetType() == typeof(string) || values[i].GetType() == typeof(int) || values[i].GetType() == typeof(bool) || values[i].GetType() == typeof(float) || values[i].GetType() == typeof(double) || values[i].GetType() == typeof(long) || values[i].GetType() == typeof(byte) || values[i].GetType() == typeof(short)) {
								object cellRangeFont = cellRange.GetType().InvokeMember("Font", BindingFlags.GetProperty, null, cellRange, null);
								cellRange.GetType().InvokeMember("Text", BindingFlags.SetProperty, null, cellRange, new object[] { values[i] });

								if (font.Bold) {
									cellRangeFont.GetType().InvokeMember("Bold", BindingFlags.SetProperty, null, cellRangeFont, new object[] { 1 });
								} else {
									cellRangeFont.GetType().InvokeMember("Bold", BindingFlags.SetProperty, null, cellRangeFont, new object[] { 0 });
								}
								if (font.Underline) {
									cellRangeFont.GetType().InvokeMember("Underline", BindingFlags.SetProperty, null, cellRangeFont, new object[] { 1 });
								} else {
									cellRangeFont.GetType().InvokeMember("Underline", BindingFlags.SetProperty, null, cellRangeFont, new object[] { 0 });
								}
								if (font.Italic) {
									cellRangeFont.GetType().InvokeMember("Italic", BindingFlags.SetProperty, null, cellRangeFont, new object[] { 1 });
								} else {
									cellRangeFont.GetType().InvokeMember("Italic", BindingFlags.SetProperty, null, cellRangeFont, new object[] { 0 });
								}
								cellRangeFont.GetType().InvokeMember("Name", BindingFlags.SetProperty, null, cellRangeFont, new object[] { font.Name });
								cellRangeFont.GetType().InvokeMember("Size", BindingFlags.SetProperty, null, cellRangeFont, new object[] { font.Size });
							} else if (values[i].GetType() == typeof(Image) || values[i].GetType() == typeof(Bitmap) || values[i].GetType() == typeof(System.Drawing.Imaging.Metafile)) {
								// The image is written to a temp PNG because AddPicture takes a
								// file path; the file is deleted right after the insert, and a
								// failed delete is ignored.
								string tmpPath = Path.GetTempFileName() + ".png";
								(values[i] as Image).Save(tmpPath, System.Drawing.Imaging.ImageFormat.Png);

								object LinkToFile = false;
								object SaveWithDocument = true;

								object inlineShapes = cellRange.GetType().InvokeMember("InlineShapes", BindingFlags.GetProperty, null, cellRange, null);
								inlineShapes.GetType().InvokeMember("AddPicture", BindingFlags.InvokeMethod, null, inlineShapes, new object[] {tmpPath, LinkToFile, SaveWithDocument, missing });
								inlineShapes = null;

								try {
									System.IO.File.Delete(tmpPath);
								} catch { }
							} else {
								// field type not supported
								return this;
							}
						}
					}

					return this;
				}
			}

			throw new System.NullReferenceException("table " + tablename + " doesn't exists");
		}

		public MSWordWriter setTableContent(string tablename, int row, Font font, params object[] values) {
			// Content rows are shifted by one so that row 0 here lands below the header row.
			return this.setTableData(tablename, row + 1, font, values);
		}

		public MSWordWriter setTableContent(string tablename, int row, params object[] values) {
			return this.setTableData(tablename, row + 1, primaryFont, values);
		}

		#endregion

		#region MS Word PageSetup Helper
		private object pageSetup {
			get {
				// PageSetup is taken from the selection once and cached, so later orientation
				// calls reuse that first object.
				if (_pageSetup == null) {
					object selection = __wordApp.GetType().InvokeMember("Selection", BindingFlags.GetProperty, null, __wordApp, null);
					_pageSetup = selection.GetType().InvokeMember("PageSetup", BindingFlags.GetProperty, null, selection, null);
				}

				return _pageSetup;
			}
		}

		public Orientation orientation {
			get {
				object ori = pageSetup.GetType().InvokeMember("Orientation", BindingFlags.GetProperty, null, pageSetup, null);
				// A value of 1 maps to Horizontal; any other value, including a non-int result,
				// maps to Vertical.
				if (ori is int && (int)ori == 1)
					return Orientation.Horizontal; else
					return Orientation.Vertical;
			}
			set {
				byte ori = (byte)0;

				// The setter writes 1 when value has the underlying value 0, and writes 0
				// otherwise.
				if ((int)value == 0)
					ori = (byte)1;

				pageSetup.GetType().InvokeMember("Orientation", BindingFlags.SetProperty, null, pageSetup, new object[] { ori });
			}
		}

		#endregion


		public bool isSaved { get { return __isSaved; } }
		public bool isChanged { get { return __isChanged; } }

		public bool saveDocument(string filename) {
			object missing = System.Reflection.Missing.Value;
			object fileName = filename;
			__wordDoc.GetType().InvokeMember("SaveAs", BindingFlags.InvokeMethod, null, __wordDoc, new object[] { fileName, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing });

			// The saved flag is read back from Word rather than assumed after the call.
			return this.__isSaved = System.Convert.ToBoolean(__wordDoc.GetType().InvokeMember("Saved", BindingFlags.GetProperty, null, __wordDoc, null));
		}

		/// <summary>
		/// Close the MS Word Document
		/// </summary>
		/// <param name="save">if the document should save changes before closing?</param>
		public bool closeWordDocument(bool save) {
			object saveChanges = save;
			object missing = System.Reflection.Missing.Value;

			if (save) {
				__isSaved = true;
			}

			__wordDoc.GetType().InvokeMember("Close", BindingFlags.InvokeMethod, null, __wordDoc, new object[] { saveChanges, missing, missing });

			// The COM reference is released right after Close, then the field is cleared so later
			// calls see no document.
			System.Runtime.InteropServices.Marshal.ReleaseComObject(__wordDoc);
			__wordDoc = null;

			return __wordDoc == null;
		}

		/// <summary>
		/// Close the MS Word Document
		/// </summary>
		public bool closeWordDocument() {
			return closeWordDocument(false);
		}

		/// <summary>
		/// Close the MS Word Application
		/// </summary>
		public bool closeWordApplication() {
			// Quitting is refused while a live document is still held, so closeWordDocument must
			// run first.
			if (__wordDoc != null && this.isAlive) {
				throw new NotSupportedException("close the worddocument first");
			}

			object doNotSaveChanges = false;
			object missing = System.Reflection.Missing.Value;

			// Quit is called with false for SaveChanges, so unsaved changes in other open
			// documents are discarded.
			__wordApp.GetType().InvokeMember("Quit", BindingFlags.InvokeMethod, null, __wordApp, new object[]{doNotSaveChanges, missing, missing});

			System.Runtime.InteropServices.Marshal.ReleaseComObject(__wordApp);
			__wordApp = null;

			return true;
		}

		public void relaseWordObject() {
			if (__wordApp != null)
				System.Runtime.InteropServices.Marshal.ReleaseComObject(__wordApp);

			if (__wordDoc != null)
				System.Runtime.InteropServices.Marshal.ReleaseComObject(__wordDoc);
		}

		/// <summary>
		/// Releases both COM references and clears the fields, so later calls see nothing open.
		/// </summary>
		public void Dispose() {
			this.relaseWordObject();

			__wordApp = null;
			__wordDoc = null;

			System.GC.SuppressFinalize(this);
		}
	}
}
