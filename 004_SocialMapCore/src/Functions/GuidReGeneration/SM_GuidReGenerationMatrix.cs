namespace SocialMap.Core.Functions.GuidReGeneration
{
	using System.Collections.Generic;



	public class SM_GuidReGenerationMatrix
	{
		private bool _sm_saveReplacements = false;
		private SM_TableColumn _sm_primary = new SM_TableColumn();
		private List<SM_TableColumn> _sm_secondaries = new List<SM_TableColumn>();
		private Dictionary<string, string> _sm_replacements = new Dictionary<string, string>();

		/// <summary>
		/// Konstruktor zum anlegen einer neuen Regenererationsmatrix.
		/// </summary>
		/// <param name="primary"></param>
		/// <param name="secondaries"></param>
		public SM_GuidReGenerationMatrix(SM_TableColumn primary, params SM_TableColumn[] secondaries)
		{
			// The primary column passed in replaces the default instance; the secondaries are
			// copied into the owned list, which callers can still change via the property.
			_sm_secondaries.AddRange(secondaries);
			_sm_primary = primary;
		}

		/// <summary>
		/// Schlüsselspalte mit Primärschlüsseln.
		/// </summary>
		public SM_TableColumn sm_primary
		{
			get { return _sm_primary; }
			set { _sm_primary = value; }
		}

		/// <summary>
		/// Schlüsselspalte für Fremdschlüssel.
		/// </summary>
		public List<SM_TableColumn> sm_secondaries
		{
			get { return _sm_secondaries; }
		}

		/// <summary>
		/// Speicherungsmodus für Schlüsselzuordnungen.
		/// </summary>
		public bool sm_saveReplacements
		{
			get { return _sm_saveReplacements; }
			set
			{
				// The dictionary is only replaced when the mode actually changes, so setting the
				// same value keeps the existing mappings.
				if (_sm_saveReplacements == !value)
				{
					if (value == false)
					{
						// Switching the mode off discards all stored mappings, and the
						// replacements property then returns null.
						_sm_replacements = null;
					}
					else
					{
						_sm_replacements = new Dictionary<string, string>();
					}
				}
				_sm_saveReplacements = value;
			}
		}

		/// <summary>
		/// Schlüsselerersetzungen von alten auf neuen Schlüssel.
		/// </summary>
		public Dictionary<string, string> sm_replacements
		{
			get { return _sm_replacements; }
		}

	}
}
