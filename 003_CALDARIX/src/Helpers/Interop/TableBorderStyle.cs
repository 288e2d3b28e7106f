/*
 * Holds table options: whether a header row is used, visibility, and horizontal and vertical
 * borders, all true by default.
 */
namespace CALDARIX.Helpers.Interop {
	public class TableBorderStyle {
		public static TableBorderStyle defaultStyle { get { return new TableBorderStyle(); } }

		private bool _withHeader = true;
		public bool withHeader {
			get { return _withHeader; }
			set { _withHeader = value; }
		}

		#region Tablestyle (internal)
		/// <summary>
		/// The private constructor forces callers through defaultStyle, which builds a fresh
		/// instance on every access.
		/// </summary>
		private TableBorderStyle() {

		}

		private bool _visible = true;
		public bool visible { get { return _visible; } set { _visible = value; } }

		private bool _horizontalBorder = true;
		public bool horizontalBorder { get { return _horizontalBorder; } set { _horizontalBorder = value; } }

		private bool _vertikalBorder = true;
		public bool vertikalBorder { get { return _vertikalBorder; } set { _vertikalBorder = value; } }
		#endregion
	}
}
