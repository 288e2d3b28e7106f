using SocialMap.SocialMapPerspective2.Models;

namespace SocialMap.SocialMapPerspective2.Controls.Dialogs
{
	/// <summary>
	/// Diese Datenstruktur behandelt die Übergabe der Daten und bindet die jeweiligen Nutzdaten ein.
	/// </summary>
	public struct SM_IndicatorDialogValues
	{
		SM_IndicatorDefinitionModel _sm_indicatorDefinition;
		object _sm_propertyWindowValue;
		SM_TrackDataResultModel _sm_trackDataResult;

		/// <summary>
		/// Die ausgewählte Indikatordefinition
		/// </summary>
		public SM_IndicatorDefinitionModel sm_indicatorDefinition
		{
			get { return _sm_indicatorDefinition; }
			set { _sm_indicatorDefinition = value; }
		}

		/// <summary>
		/// Wertebinding
		/// </summary>
		public object sm_propertyWindowValue
		{
			get { return _sm_propertyWindowValue; }
			set { _sm_propertyWindowValue = value; }
		}

		/// <summary>
		/// Wertebindung der Trackdaten
		/// </summary>
		public SM_TrackDataResultModel sm_trackDataResult
		{
			get { return _sm_trackDataResult; }
			set { _sm_trackDataResult = value; }
		}
	}
}
