using System;

using System.Data;
using System.Windows.Forms;

using SocialMap.Core.Models;
using SocialMap.Core.Data;
using SocialMap.Core.Functions;

namespace SocialMap.SocialMapPerspective2.Data
{
	/// <summary>
	/// Keeps one hypothesis row per history guid in the case hypothesis table and raises
	/// sm_caseHypothesisChanged when a row is added or its text changes.
	/// </summary>
	public class SM_CaseHypothesisData
	{
		SM_SocialMapPerspectiveData sm_perspectiveData;
		public SM_CaseHypothesisData(SM_SocialMapPerspectiveData perspectiveData)
		{
			sm_perspectiveData = perspectiveData;
		}

		/// <summary>
		/// Returns how many handlers are subscribed, 0 when none.
		/// </summary>
		public int sm_eventCheck() //--> im momment nur für den memory manager
		{
			int summe = 0;
			Delegate[] dl;
			if (this.sm_caseHypothesisChanged != null)
			{
				dl = sm_caseHypothesisChanged.GetInvocationList();
				summe = summe + (dl as Array).Length;
			}
			return summe;
		}

		DataSet SM_ElementDaten { get { return sm_perspectiveData.sm_elementData; } }

		static string sm_escapeFilterValue(string value)
		{
			// Doubles single quotes so the value can sit inside a quoted DataTable.Select filter.
			return value == null ? null : value.Replace("'", "''");
		}

		/// <summary>
		/// Ist der Fall dieser Historie geöffnet (die Historie in den Daten)?
		/// </summary>
		bool sm_isCaseOpen(string historyGuid)
		{
			return SM_ElementDaten.Tables[SM_DataTables.history.ToString()].Select("guid='" + sm_escapeFilterValue(historyGuid) + "'").Length > 0;
		}

		//VARIABLEN
		public event EventHandler sm_caseHypothesisChanged;
		protected void sm_onCaseHypothesisChanged()
		{
			if (sm_caseHypothesisChanged != null)
				sm_caseHypothesisChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// Returns the guid of the hypothesis row for the history, first creating a row with empty
		/// text if none exists.
		/// </summary>
		public string SM_GetGuid(string historyGuid)
		{
			DataRow[] datenZeile;
			//zuerst such wir in der DB nach einer Hypothese mit der GUID_Histoy
			datenZeile = SM_ElementDaten.Tables[SM_DataTables.case_hypothesis.ToString()].Select(string.Format("fk_history='{0}'", sm_escapeFilterValue(historyGuid)));
			if (datenZeile != null && datenZeile.Length > 0 )
				//haben wir schon eine Hypothese und geben in zurück
				return datenZeile[0]["guid"].ToString().Trim();
			else //wenn nicht erstellen wir eine neue mit einem leeren Hypothesentext
				return sm_set(historyGuid, string.Empty);
		}

		public string sm_get(string HistoryGuid)
		{
			SM_AccessRightViewModel access;
			return sm_get(HistoryGuid, out access);
		}

		public string sm_get(string HistoryGuid, out SM_AccessRightViewModel access)
		{
			access = SM_AccessRightViewModel.AccessNone;

			// Without an open case (its history in the data), returns empty text and AccessNone before the guid is checked.
			if (!sm_isCaseOpen(HistoryGuid)) return string.Empty;

			// Only the length is checked here: any 36-character string passes, for example a
			// 32-digit guid with 4 hyphens.
			if (String.IsNullOrEmpty(HistoryGuid) || HistoryGuid.Length != 36)
				throw new NoNullAllowedException("there is an error in the historyguid");
			
			DataRow[] datenZeile;
			//zuerst such wir in der DB nach einer Hypothese mit der GUID_Histoy
			datenZeile = SM_ElementDaten.Tables[SM_DataTables.case_hypothesis.ToString()].Select("fk_history='" + sm_escapeFilterValue(HistoryGuid) + "'");

			// Full access is reported whether or not a row was found.
			access = SM_AccessRightViewModel.AccessFull;

			// Only the first matching row is read if there are duplicates.
			if (datenZeile.Length > 0)
				return datenZeile[0]["longdescription"].ToString();
			else
				return string.Empty;
		}

		public string sm_set(string HistoryGuid, string Hypothese)
		{
			if (!sm_isCaseOpen(HistoryGuid)) return string.Empty;
			
			//prüfen ob, die GUID-Histoy nicht leer ist (es wird hier nicht geguckt, ob diese historie auch exisitert!)
			if (!CALDARIX.Functions.EveryDayFunctions.isValidGuid(HistoryGuid))
				throw new NoNullAllowedException("there is an error in the historyguid");

			DataRow[] DatenZeile;
			
			// The guid is not escaped here; it is put into the filter as it is after the
			// isValidGuid check.
			DatenZeile = SM_ElementDaten.Tables[SM_DataTables.case_hypothesis.ToString()].Select("fk_history='" + HistoryGuid + "'");
			if (DatenZeile != null)
			{
				if (DatenZeile.Length == 0)
				{
					DataRow eindeutigeDatenZeile = SM_ElementDaten.Tables[SM_DataTables.case_hypothesis.ToString()].NewRow();
					string eindeutigeGuid = Guid.NewGuid().ToString();

					eindeutigeDatenZeile["longdescription"] = Hypothese;
					eindeutigeDatenZeile["fk_history"] = HistoryGuid;
					eindeutigeDatenZeile["t_lastchange"] = DateTime.Now;
					eindeutigeDatenZeile["guid"] = eindeutigeGuid;
					eindeutigeDatenZeile["somapuser"] = sm_perspectiveData.sm_userData.SM_UserGuid;

					SM_ElementDaten.Tables[SM_DataTables.case_hypothesis.ToString()].Rows.Add(eindeutigeDatenZeile);
					sm_onCaseHypothesisChanged();
					return eindeutigeGuid;
				}
				else
				{
					//keine Änderung tethnden den Hypothesentext nicht abändern
					if (Hypothese != DatenZeile[0]["longdescription"].ToString())
					{
						DatenZeile[0].BeginEdit();
						DatenZeile[0]["longdescription"] = Hypothese;
						DatenZeile[0]["t_lastchange"] = DateTime.Now;
						DatenZeile[0].EndEdit();
						// AcceptChanges marks the row as unchanged, so this edit no longer shows
						// as modified in the DataSet change tracking.
						DatenZeile[0].AcceptChanges();

						sm_onCaseHypothesisChanged();
					}
				}
				//id der anschaulichkeit halber mit [0] indiziert! --> Guid wird in der Zeile gefunden
				//zurück geben das gleiche wie reinkommt
				return DatenZeile[0]["guid"].ToString();
			}
			return string.Empty;
		}
	}
}
