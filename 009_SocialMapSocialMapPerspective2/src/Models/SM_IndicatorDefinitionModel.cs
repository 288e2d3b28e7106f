/*
 * Represents one indicator in a social map perspective. sm_load reads its guid and name from a
 * mapping row and an indicator row. The indicator row links to either a trackbar definition or a
 * property window definition. Those linked objects are fetched on first read through
 * sm_perspectiveData, so that property must be set before the control getters or sm_hasControl are
 * used. Loading also caches the translated text and tooltip, and a static helper orders lists by
 * sm_order.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Windows.Forms;

using CALDARIX.Interfaces;
using CALDARIX.Helpers;
using CALDARIX.Functions;
using SocialMap.Core.Models;
using SocialMap.Core.Interfaces;
using SocialMap.SocialMapPerspective2.Interfaces;
using System.Collections.Generic;
using SocialMap.SocialMapPerspective2.Data;

namespace SocialMap.SocialMapPerspective2.Models
{
	/// <summary>
	///	Datenmodell für Indikator-Definitionen
	/// </summary>
	public class SM_IndicatorDefinitionModel : SM_ModelBase, IxSocialMapPerspectiveData, ILanguage, ITranslate
	{
		public const string TRANSLATION_NAMESPACE = "socialmap.indicators";

		/// <summary>
		///	Guid der Trackbar-Definition.
		/// </summary>
		private string _trackbarDefinitionGuid;

		private SM_TrackDataDefinition _sm_trackDataDefinition;

		/// <summary>
		///	Guid der PropertyWindow-Definition.
		/// </summary>
		private string _propertyWindowGuid;

		private SM_PropertyWindowModel _sm_propertyWindowData;
		private string _sm_text;
		private bool _sm_isTranslated = false;
		private bool _sm_useTranslation = true;
		private string _sm_toolTipTex = string.Empty;

		public SM_IndicatorDefinitionModel(SM_IndicatorGroupDefinition group)
		{
			// Rejecting null here means sm_indicatorGroupDefinition is never null after
			// construction, since its setter is private.
			if (group == null)
			{
				throw new NullReferenceException("SM_IndicatorGroupDefinition group is null");
			}
			sm_indicatorGroupDefinition = group;
		}

		/// <summary>
		///	Indikator-Gruppe, zu der das Objekt gehört.
		/// </summary>
		public SM_IndicatorGroupDefinition sm_indicatorGroupDefinition { get; private set; }

		/// <summary>
		/// Ladet ein SM_IndicatorDefinitionModel mit Daten aus der 
		/// SocialMapDatabase für die Indikatoren.
		/// </summary>
		/// <param name="indicatormappingrow">Mapping-Datensatz des Indikators </param>
		/// <param name="indicatorRow">Datensatz des Indikators </param>
		/// <returns>true, wenn erfolgreich, sonst false </returns>
		public bool sm_load(DataRow indicatormappingrow, DataRow indicatorRow)
		{
			// Returns without touching any field, so a failed call leaves the previous state
			// intact.
			if (indicatorRow == null || indicatormappingrow == null)
			{
				return false;
			}

			try
			{
				sm_guid = indicatormappingrow["guid"].ToString();
				sm_name = indicatorRow["indicatorname"].ToString();

				//Possibly Null properties
				if (!indicatorRow.IsNull("fk_trackbars"))
				{
					_trackbarDefinitionGuid = indicatorRow["fk_trackbars"].ToString();
				}

				//Wenn kein Trackbar-Definition vorhanden ist, lade PropertyWindows.
				if (String.IsNullOrEmpty(_trackbarDefinitionGuid) && !indicatorRow.IsNull("fk_propertywindow"))
				{
					// translate runs after sm_name is set because translationKey returns sm_name.
					_propertyWindowGuid = indicatorRow["fk_propertywindow"].ToString();
				}

				//Translation
				translate();

				return true;
			}
			catch (Exception exception)
			{
				DebugLogbook.write(exception);

				// The exception is always logged; it is rethrown only while DebugLogbook.useLog is
				// on, otherwise the method falls through and returns false.
				if (DebugLogbook.useLog)
				{
					throw exception;
				}
			}
			return false;
		}

		public bool sm_hasControl
		{
			// Reading either getter may trigger its lazy lookup, so this needs sm_perspectiveData
			// to be set when a valid guid is stored.
			get { return sm_trackDataDefinition != null || sm_propertyWindowData != null; }
		}

		/// <summary>
		/// Einstellungs-Daten der Keys(Trackbar)
		/// </summary>
		public SM_TrackDataDefinition sm_trackDataDefinition
		{
			get
			{
				// Caches the first non-null result; if the lookup returns null, it is repeated on
				// every read.
				if (EveryDayFunctions.isValidGuid(_trackbarDefinitionGuid) && _sm_trackDataDefinition == null)
				{
					_sm_trackDataDefinition = this.sm_perspectiveData.SM_TrackBarsObjects.sm_getTrackDataDefinition(_trackbarDefinitionGuid);
				}
				return _sm_trackDataDefinition;
			}
		}

		/// <summary>
		///	Propertie-Window-Daten der Keys.
		/// </summary>
		public SM_PropertyWindowModel sm_propertyWindowData
		{
			get
			{
				if (EveryDayFunctions.isValidGuid(_propertyWindowGuid) && _sm_propertyWindowData == null)
				{
					_sm_propertyWindowData = this.sm_perspectiveData.sm_getPropertyWindowData(_propertyWindowGuid);
				}
				return _sm_propertyWindowData;
			}
		}

		public SM_SocialMapPerspectiveData sm_perspectiveData { get; set; }

		public Language sm_language
		{
			get
			{
				return Language.Instance();
			}
		}

		/// <summary>
		/// Translate die Strings, diese sind dann unter sm_text oder toolTipText abrufbar.
		/// </summary>
		public void translate()
		{
			_sm_text = TranslateFunctions.getText(this);
			_sm_toolTipTex = TranslateFunctions.getToolTip(this);
			// Flag is set only after both strings are cached.
			_sm_isTranslated = true;
		}

		public string translationKey
		{
			get
			{
				// The key is always the current sm_name, and assignments are ignored.
				return sm_name;
			}
			set
			{
			}
		}

		public string sm_text
		{
			get
			{
				// Before translate has run, _sm_text is still null, so this returns null, while
				// toolTipText returns an empty string.
				if (useTranslation)
				{
					return _sm_text;
				}
				return sm_name;
			}
		}

		public bool useTranslation
		{
			get
			{
				return _sm_useTranslation;
			}
			set
			{
				_sm_useTranslation = value;
			}
		}

		public string translationNameSpace
		{
			get
			{
				return TRANSLATION_NAMESPACE;
			}
			// Ignores assigned values, so the namespace is always TRANSLATION_NAMESPACE.
			set { }
		}

		public String toolTipText
		{
			get
			{
				if (useTranslation)
				{
					return _sm_toolTipTex;
				}
				return sm_name;
			}
		}

		/// <summary>
		/// Sind alle vorraussetzung da, um die übersetzung zu aktivieren
		/// </summary>
		[Category("Translation")]
		[DefaultValue(true)]
		[Description("Sind alle vorraussetzung da, um die übersetzung zu aktivieren")]
		public bool canUseTranslation
		{
			get
			{
				return TranslateFunctions.canUsetranslation(this);
			}
		}

		public bool isTranslated
		{
			get
			{
				return _sm_isTranslated;
			}
		}

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ToolTip toolTip
		{
			get
			{
				// There is no tooltip object; the getter returns null, the setter discards its
				// value, and the attributes keep it out of the designer.
				return null;
			}
			set
			{
			}
		}

		public static void sm_sort(List<SM_IndicatorDefinitionModel> list, ListSortDirection direction)
		{
			// A null list is left alone instead of throwing.
			if (list == null)
			{
				return;
			}
			// Descending swaps the operands: orders 3, 1, 2 become 1, 2, 3 ascending and 3, 2, 1
			// descending. List.Sort is not stable, so items with equal sm_order may swap places.
			list.Sort((x,y) =>
			{
				if (direction == ListSortDirection.Ascending)
				{
					return x.sm_order.CompareTo(y.sm_order);
				}
				else
				{
					return y.sm_order.CompareTo(x.sm_order);
				}
			});
		}
	}
}
