using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Drawing2D;

using CALDARIX.Controls.Forms;
using CALDARIX.Functions;
using CALDARIX.Interfaces;

using SocialMap.Core.Functions;
using SocialMap.Core.Interfaces;

using SocialMap.SocialMapPerspective2.Models;
using SocialMap.SocialMapPerspective2.Data;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols.Drafts;

namespace SocialMap.SocialMapPerspective2.Controls.Maincontrols
{
	public partial class SM_Objekte
	  : SM_SocialMapElementDraft,
		 IGenogram,
		 IOverlay,
		 IImageable,
		 IContextMenu,
		 IDisposable,
		 IClipboardHandler,
		 ISelectable,
		 IPasteable
	{
		#region "properties"

		public bool sm_hasLinkArrow
		{
			get
			{
				// The arrow is shown only for third-party entries that are neither empty nor
				// symptoms.
				return sm_elementType == SM_ElementTypes.empty ||
					sm_elementType == SM_ElementTypes.symptom ||
					!sm_isThirdPartyObjekt ? false : true;
			}
		}
		/// <summary>
		/// Attached or releases the program's features based on the user's directives.
		/// </summary>
		public SM_UserDirectivesOnElementsModel sm_directives
		{
			get
			{
				// Created lazily, so this never returns null.
				if (_sm_directives == null)
				{
					_sm_directives = new SM_UserDirectivesOnElementsModel();
				}
				return _sm_directives;
			}
		}
		
		#region "Click behavior actions"

		public SM_MouseActions sm_currentMouseAction
		{
			get
			{
				return _sm_currentMouseAction;
			}
		}

		public override bool sm_isElementTyp_MultiSelectable
		{
			get
			{
				return (sm_elementType != SM_ElementTypes.empty &&
					sm_elementType != SM_ElementTypes.symptom);
			}
		}

		/// <summary>
		/// Gibt true, wenn das Objekt kopiert und der Kopie eine andere
		/// Beziehung zugewiesen werden kann.
		/// </summary>
		public bool sm_canRelate
		{
			get
			{
				return sm_elementType != SM_ElementTypes.sign &&
					sm_elementType != SM_ElementTypes.symptom;
			}
		}


		/// <summary>
		/// Diese Objekt wird nicht gespeichert.
		/// </summary>
		public bool sm_savingIgnoreState
		{
			get
			{
				return sm_perspectiveData.sm_objektsData.
					sm_getSavingIgnoreState(this);
			}
		}

		/// <summary>
		/// Die Objekt-Id, zur Identifizierung des Objekt innerhalb des Tabbed Dokuments.
		/// </summary>
		public string sm_objectsID
		{
			get
			{
				// The id is resolved once from the guid and cached; a later change of the guid
				// does not update it.
				if (_sm_objectsID == null)
				{
					_sm_objectsID = sm_perspectiveData.sm_objektsData.
												SM_GetObjectsID(sm_guid);
				}
				return _sm_objectsID;
            }
		}

		#endregion
		
		#region "SM_GenogramData"

		/// <summary>
		/// Indicates whether the creation of an ellipse path is to be created automatically.
		/// Te define this, if set to false, you need to use OnPaint()!
		/// </summary>
		public bool sm_useAutoEllipse
		{
			get
			{
				return sm_elementType != SM_ElementTypes.sign &&
					sm_elementType != SM_ElementTypes.symptom;
			}
		}
		/// <summary>
		/// Indicates whether this instance is able to be copied in a genogram.
		/// </summary>
		public bool sm_canCopyToGenogram
		{
			get
			{
				return sm_elementType == SM_ElementTypes.todgeburt ||
					sm_elementType == SM_ElementTypes.schwangerschaft ||
					sm_elementType == SM_ElementTypes.pet ||
					sm_elementType == SM_ElementTypes.objekt;
			}
		}

		/// <summary>
		/// Indicates whether the instance is able to be docked in a genogram.
		/// </summary>
		public bool sm_isDockableInGenogram
		{
			get
			{
				return sm_elementType == SM_ElementTypes.todgeburt ||
					sm_elementType == SM_ElementTypes.schwangerschaft ||
					sm_elementType == SM_ElementTypes.pet ||
					sm_elementType == SM_ElementTypes.objekt;
			}
		}

		/// <summary>
		/// Gibt als true, wenn das Objekt nichts anderes als numerische Zeichen darstellt.
		/// </summary>
		public bool sm_useTextBoxForReading
		{
			get
			{
				return sm_elementType == SM_ElementTypes.sign;
			}
		}

		/// <summary>
		/// Gibt die Generationsgrenze zu welche die Kopie gehört.
		/// </summary>
		[Browsable(false),
		Category("SocialMap")]
		public SM_GenerationLine sm_generationLine
		{
			get
			{
				// Only copies in genogram view belong to a generation line; everything else
				// returns null.
				if (sm_viewStyle == SM_ViewStyles.Genogram &&
					sm_isCopy)
				{
					return sm_perspectiveData.sm_genogram.
												 sm_getGenerationLine(this);
				}
				else
				{
					return null;
				}

			}
		}

		public Bitmap sm_thirdPartyIcon
		{
			get
			{
				// The getter always reads the original's icon, while the setter writes to this
				// instance, so setting it on a copy has no visible effect.
				return sm_original._sm_thirdPartyIcon;
			}
			set
			{
				_sm_thirdPartyIcon = value;
			}
		}
		#endregion
		#region "States for Diagnostic"

		/// <summary>
		/// The ObjekteGroupResults, to which this object been added.
		/// </summary>
		public List<SM_ObjekteGroupResult>
			sm_objekteGroupResult
		{
			get
			{
				return _sm_objekteGroupResult;
			}
		}
		/// <summary>
		/// It is a shortform to retrieve the first ObjekteGroupResult in the
		/// sm_List<SM_ObjekteGroupResult>. If the this object is not in a ObjekteGroupResult, 
		/// then a nullreferece with be returned.
		/// </summary>
		public SM_ObjekteGroupResult
			sm_objekteGroupResultTop
		{
			get
			{
				// Returns the first group only; if the element belongs to several groups, the rest
				// are ignored here.
				if (sm_objekteGroupResult != null &&
					sm_objekteGroupResult.Count > 0)
				{
					return sm_objekteGroupResult[0];
				}
				else
				{
					return null;
				}
			}
		}
		#endregion

		/// <summary>
		/// Creates an instance of the ToolStripMenuItem.
		/// </summary>
		public ToolStripMenuItem
			sm_toolStripMenuItem
		{
			get
			{
				// A new menu item is built on every read, with the element itself stored in Tag
				// and its guid used as the item name.
				return new ToolStripMenuItem()
				{
					Text = this.Text,
					Name = this.sm_guid,
					Tag = this,
					Image = this.sm_iconSmall,
					ToolTipText = this.Text
				};
			}
		}
		#region "Other handle"

		/// <summary>
		/// Indicates whether the information lable and the linearrow file should be displayed.
		/// </summary>
		public bool sm_showSubText
		{
			get
			{
				return _sm_showSubText;
			}
			set
			{
				if (_sm_showSubText!=value)
				{
					_sm_showSubText = value;

					// Refresh is only called once the window handle exists, so setting this during
					// construction is allowed.
					if (this.Created)
					{
						Refresh();
					}
					// Both move flags follow the sub-text flag, so hiding the label and arrow also
					// disables moving them.
					sm_verticalmove = _sm_showSubText;
					sm_horizontalMove = _sm_showSubText;
								

				}
			}
		}
		/// <summary>
		/// The position of label text can be right and bottom.
		/// </summary>
		public override SM_ElementTypes sm_elementType
		{
			get
			{
				return base.sm_elementType;
			}
			set
			{
				// Setting the type also resets the label position: symptoms on the right, all
				// others below.
				base.sm_elementType = value;
				// symptom elements only at right site.
				if (value == SM_ElementTypes.symptom)
				{
					sm_textLabelPosition = AnchorStyles.Right;
				}
				else
				{
					sm_textLabelPosition = AnchorStyles.Bottom;
				}
			}
		}

		
		#endregion

		

		/// <summary>
		/// Gibt als true, wenn das Objekt Verworfen wird.
		/// </summary>
		public bool sm_isDisposing
		{
			get
			{
				return _sm_isDisposing;
			}
		}



		[Browsable(false)]
		public SM_Objekte
			sm_genogramCopy
		{
			get
			{
				return sm_perspectiveData.sm_genogram.
							sm_getGenogramCopyOf(this);
			}
		}

		public bool sm_existsGenogramCopy
		{
			get
			{
				return sm_perspectiveData.sm_genogram.
							sm_existsGenogramCopyOf(this);
			}
		}
		
		#region "proprerties for sm_imagePathBounds"
		[Browsable(false)]
		public RectangleF
			sm_imagePathBounds
		{
			get
			{
				// round for JPC!
				return new RectangleF
					((float)Math.Round(_sm_imagePathBounds.X, 0),
					(float)Math.Round(_sm_imagePathBounds.Y, 0),
					(float)Math.Round(_sm_imagePathBounds.Width, 0),
					(float)Math.Round(_sm_imagePathBounds.Height, 0));
			}
		}
		#endregion
		#region "properties for sm_imageGraphicsPath"

		/// <summary>
		/// Gets whether this instance is Index Node subscribed instance.
		/// </summary>
		public bool sm_isIndex
		{
			get
			{
				// Returns false rather than throwing when no perspective data is attached.
				return sm_perspectiveData != null &&
					sm_perspectiveData.sm_objektsData.
							sm_isIndex(sm_guid);
			}
		}

		/// <summary>
		/// If this Objekt is a IndexNode, then this graphics path is
		/// useful for IndexMarker, otherwise return null.
		/// </summary>
		public GraphicsPath
			sm_indexGraphicsPath
		{
			get
			{
				return _sm_indexGraphicsPath;
			}
		}

		public RectangleF
			sm_indexPathBounds
		{
			get
			{
				// An element that is not an index node has no path, so its bounds are empty.
				if (_sm_indexGraphicsPath != null)
				{
					return _sm_indexGraphicsPath.GetBounds();
				}
				return RectangleF.Empty;
			}
		}
		#endregion

		/// <summary>
		/// Get or sets the focusStyle of this Objekt (see SM_FocusStyle).
		/// </summary>
		public override SM_BackGroundDrawState sm_focusStyle
		{
			get
			{
				return _sm_focusStyle;
			}
			set
			{
				if (_sm_focusStyle != value)
				{
					_sm_focusStyle = value;
					base.Refresh();
					// Returning to the normal state rebuilds the region, after the repaint.
					if (value == SM_BackGroundDrawState.None)
					{
						this.sm_createRegion();
					}
				}
			}
		}
		#region "generell"
		
		/// <summary>
		/// It is the ViewStyle of the object. If it is setting to Genogramcontrol then
		/// the object will be convert to a Genogram-Object. The manipulate of the object
		/// view is only possible to the original, means the real SM_Object object.
		/// If this object can be use in anamnesis so it can be setting to empty AN_Empty.
		/// </summary>
		[Category("SocialMap"),
		Browsable(true),
		DefaultValue(SM_ViewStyles.EcoMap)]
		public override SM_ViewStyles sm_viewStyle
		{
			get
			{
				return _sm_viewStyle;// is set every thing anyway!!
			}
			set
			{
				//do not set _sm_viewStyle at first and then check whether it's a copy, otherwise
				//you will reset it to Genogram2!
			}
		}
		
		#endregion
		#region "sm_DimensionsPoint"
		/// <summary>
		/// Refers to the dimension point data.
		/// </summary>
		public SM_DimensionPoint
			SM_DimensionsPunkt_Events
		{
			get
			{
				// Events and HelferAuftrag share slot 0, so both properties return the same point.
				return _sm_dimensionsPoints[0];
			}
		}
		public SM_DimensionPoint
			SM_DimensionsPunkt_Results
		{
			get
			{
				return _sm_dimensionsPoints[3];
			}
		}
		public SM_DimensionPoint
			SM_DimensionsPunkt_Data
		{
			get
			{
				return _sm_dimensionsPoints[1];
			}
		}
		public SM_DimensionPoint
			SM_DimensionsPunkt_Hypothesis
		{
			get
			{
				return _sm_dimensionsPoints[2];
			}
		}
		public SM_DimensionPoint
			SM_DimensionsPunkt_HelferAuftrag
		{
			get
			{
				return _sm_dimensionsPoints[0];
			}
		}
		#endregion

		#region "Properties for drawing objects"
		public override SM_SocialMapTabPageDraft sm_parentTabpage
		{
			get
			{
				return sm_workArea.sm_getParentTabPage(this);
			}
		}
		/// <summary>
		/// Gets the imageGraphicsPath of this Objekt.
		/// </summary>
		public GraphicsPath sm_imageGraphicsPath
		{
			get
			{
				return _sm_imageGraphicsPath;
			}
		}
		/// <summary>
		/// The location of the ImagePathBounds by using the location of this Control.
		/// </summary>
		public System.Drawing.Point
			sm_imageLocationOnParent
		{
			get
			{
				// Adds the unrounded image offset to the control location and truncates, so this
				// can differ by a pixel from sm_imagePathBounds.
				PointF tempPo = _sm_imagePathBounds.Location;
				return new System.Drawing.Point((int)(tempPo.X + this.Location.X),
							(int)(_sm_imagePathBounds.Location.Y + Location.Y));
			}
		}
		#endregion
		#region "properties for anonym recognition"

		public string
			sm_ContainerAsString
		{
			get
			{
				// An empty result is not cached, so the data layer is asked again on every read
				// until a guid is returned.
				if (String.IsNullOrEmpty(_sm_ContainerAsString))
				{
					_sm_ContainerAsString = sm_perspectiveData.
						sm_objektsData.sm_getContainerGuid(
						this.sm_guid);
				}
				return _sm_ContainerAsString;
			}
			set
			{
				// Assigning a container guid re-parents this control onto the tab page for that
				// guid; values that are not valid guids are ignored.
				if (value.isValidGuid())
				{
                    this.Parent = (Control)this.sm_workArea.sm_getTabPage((string)value);
				}
			}
		}

		public SM_Objekte
			sm_container
		{
			get
			{
				// The lookup repeats while the container is unresolved and the guid is not one of
				// the two placeholder guids; a resolved container is cached and never re-read.
				if ((_sm_container == null &&
						(!String.IsNullOrEmpty(sm_ContainerAsString)) &&
						_sm_ContainerAsString != "11111111-1111-1111-1111-111111111111" &&
						_sm_ContainerAsString != "00000000-0000-0000-0000-000000000000"))
				{
					_sm_container = sm_perspectiveData.sm_objektsData.
						sm_getAsObjekt(_sm_ContainerAsString);
				}
				return _sm_container;
			}
			set
			{
				// Dead or missing containers are ignored, so the current container stays
				// unchanged.
				if (SM_SocialMapElementDraft.sm_isAlive(value))
				{
					sm_ContainerAsString = value.sm_guid;
				}
			}
		}

		public bool sm_isInContainer
		{
			get
			{
				return (sm_container != null);
			}
		}
		public List<SM_Objekte>
			sm_containerObjekts(Boolean IncludeInvisibles)
		{
			// Only containers have members; for other types an empty list is returned without
			// querying the data layer.
			if (sm_elementType != SM_ElementTypes.container)
			{
				return new List<SM_Objekte>();
			}
			// Container always is!
			return sm_perspectiveData.sm_objektsData.
					sm_getContainerObjekts(this, IncludeInvisibles);
		}


		#region "SM_RelationLines"

		/// <summary>
		/// Get the List of RelationLines, where this object is.
		/// </summary>
		[Category("SocialMap"),
		Browsable(false)]
		public List<SM_RelationLine>
			sm_relationLines
		{
			get
			{
				return sm_perspectiveData.
					sm_relationLineData.
					sm_getRelationsLines(this);
			}
		}
		#endregion

		

		public List<SM_Objekte>
			sm_objectsInConatiner
		{
			get
			{
				if (sm_elementType == SM_ElementTypes.container)
				{
					return sm_perspectiveData.sm_objektsData.
						sm_getObjektsInContainer(this);
				}
				else
				{
					return new List<SM_Objekte>();
				}
			}
		}

		public SM_Objekte
			sm_original
		{
			get
			{
				// An instance without a stored original is its own original, which is what
				// sm_isCopy relies on.
				if (_sm_original == null)
				{
					return this;
				}
				else
				{
					return _sm_original;
				}
			}
		}

		public string
			sm_originalGuid
		{
			get
			{
				return _sm_originalGuid;
			}
			set
			{
				// Null, empty or unchanged guids are ignored; otherwise the original is looked up
				// again right away from the perspective data.
				if ((_sm_originalGuid != value) &&
					 !String.IsNullOrEmpty(value))
				{
					_sm_originalGuid = value;
					_sm_original = sm_perspectiveData.
					sm_objektsData.sm_getOriginal(this);
				}
			}
		}
		public List<SM_Objekte>
			sm_copies
		{
			get
			{
				return sm_perspectiveData.sm_objektsData.
					sm_getCopies(this);
			}
		}
		[Browsable(false),
		Localizable(true)]
		public bool sm_isCopy
		{
			get
			{
				return (sm_original != this);
			}
		}
		#endregion

		#region "Naming"

		[DefaultValue(true),
		Category("SocialMap"),
		Browsable(true)]
		public bool sm_horizontalMove
		{
			get
			{
				return _sm_horizontalMove;
			}
			set
			{
				_sm_horizontalMove = value;
			}
		}

		[Browsable(true),
		DefaultValue(true),
		Category("SocialMap")]
		public bool sm_verticalmove
		{
			get
			{
				return _sm_verticalmove;
			}
			set
			{
				_sm_verticalmove = value;
			}
		}

		#endregion
		#region "AnyKey Observe"
		[Browsable(true),
		Category("SocialMap")]
		public SM_Objekte sm_expectingObjekt
		{
			get
			{
				return _sm_expectingObjekt;
			}
		}
		#endregion
		#region "whole location of top labels"
		
		[Browsable(false),
		Localizable(true)]
		public System.Drawing.Rectangle
			SM_TopLabels
		{
			get
			{
				// Enabled, not Visible, decides which date labels count. The combined box starts
				// at the age label's top and spans to the right edge of the last enabled date
				// label.
				if (!_labelBirthDate.Enabled &&
					!_labelDeathDate.Enabled)
				{
					return System.Drawing.Rectangle.Empty;
				}
				else if (_labelBirthDate.Enabled && _labelDeathDate.Enabled)
				{
					System.Drawing.Point t_lo=_labelBirthDate.Location;
					return new System.Drawing.Rectangle(t_lo.X,
						_labelAlter.Location.Y,
						_labelDeathDate.Left +
							_labelDeathDate.Width -
							_labelBirthDate.Left,
						_labelDeathDate.Height + _labelDeathDate.Top -
							_labelAlter.Top);
				}
				else if ((_labelBirthDate.Enabled) && !_labelDeathDate.Enabled)
				{
					System.Drawing.Point t_lo=_labelBirthDate.Location;
					return new System.Drawing.Rectangle(t_lo.X,
						_labelAlter.Location.Y,
						_labelAlter.Left +
							_labelAlter.Width - _labelBirthDate.Left,
						_labelBirthDate.Height + _labelBirthDate.Top -
							_labelAlter.Top);
				}
				else if (_labelDeathDate.Enabled && !_labelBirthDate.Enabled)
				{
					// With only a death date, the age label is not included.
					return _labelDeathDate.Bounds;
				}
				else
				{
					return Rectangle.Empty;
				}
			}
		}
		#endregion
		#region "whole location of bottom labels"
		[Browsable(false),
		Localizable(true)]
		public System.Drawing.Rectangle SM_BottomLabel
		{
			get
			{
				Rectangle _bottomLabel;
				_bottomLabel = new Rectangle();
				// The arrow's location replaces the text label's location, and its size is added
				// to the label's in both directions.
				if (_LabelText.Visible)
				{
					_bottomLabel = _LabelText.Bounds;
				}
				if ((sm_hasLinkArrow))
				{
					System.Drawing.Point t_p = sm_linkArrowBounds.Location;
					_bottomLabel.Location = t_p;
					if (_bottomLabel.Width == 0)
					{
						_bottomLabel.Size = sm_linkArrowBounds.Size;
					}
					else
					{
						_bottomLabel.Size = new Size(_bottomLabel.Width + sm_linkArrowBounds.Size.Width,
						   _bottomLabel.Height + sm_linkArrowBounds.Size.Height);
					}
				}
				return _bottomLabel;
			}
		}


		/// <summary>
		/// standard bounds of arrow point to the third party icon.
		/// </summary>
		public Rectangle sm_linkArrowBounds
		{
			get
			{
				Size targetSize=new System.Drawing.Size(10, 20);
				Rectangle rectangle=new Rectangle(_InformationLabelStart, targetSize);
				return rectangle;
			}
		}

		public Boolean
			sm_isThirdPartyObjekt
		{
			get
			{				
				// The third-party state is looked up once and cached in a three-state field;
				// Bit.Empty means not yet resolved. It is read through the original, so a copy
				// reports the same state as its original.
				if(_sm_isThirdPartyObjekt == Bit.Empty)
				{
					
					if (String.IsNullOrEmpty(
							sm_perspectiveData.sm_objektsData.
								sm_getThirdPartyNoticeForFields(
									this.sm_workArea.sm_caseGuid,
									this.sm_original.sm_guid).
							Trim()))
						{
						_sm_isThirdPartyObjekt = Bit.False;
					}
					else
						{
						_sm_isThirdPartyObjekt = Bit.True;
					}
				}
				// Converts the cached Bit through its integer value, so Bit.False and Bit.True
				// must keep integer values of zero and non-zero.
				return Convert.ToBoolean((int)_sm_isThirdPartyObjekt);
			}
		}

		[Browsable(false),
		Localizable(true)]
		public System.Drawing.Rectangle SM_Bounds
		{
			get
			{
				Rectangle rectBottomLabel=SM_BottomLabel;
				Rectangle rectTopLabel=SM_TopLabels;
				var objektGrafik = sm_imagePathBounds;

				int BoundsOffsetX=(int)objektGrafik.X;
				int BoundsOffsetY=(int)objektGrafik.Y;
				int largest_width=(int)objektGrafik.Width;
				int BoundsHeight=(int)objektGrafik.Height;
				if (rectTopLabel != Rectangle.Empty)
				{
					BoundsOffsetX = rectTopLabel.X;
					BoundsOffsetY = rectTopLabel.Y;
					BoundsHeight = BoundsHeight + rectTopLabel.Height;
					if (largest_width < rectTopLabel.Width)
					{
						largest_width = rectTopLabel.Width;
					}
				}
				if (rectBottomLabel != Rectangle.Empty)
				{
					if (largest_width < rectBottomLabel.Width)
					{
						largest_width = rectBottomLabel.Width;
					}
					// The height becomes the bottom label's Y plus its height, replacing whatever
					// the image and top labels added before; the offset X and Y, in contrast, are
					// taken from the top labels when they exist.
					BoundsHeight = rectBottomLabel.Y + rectBottomLabel.Height;
				}
				return new Rectangle(
					BoundsOffsetX, BoundsOffsetY,
					largest_width, BoundsHeight);
			}
		}
		/// <summary>
		/// The guid of the object from the database.
		/// </summary>
		public string
		  sm_objectsGuid
		{
			get
			{
				return _sm_objectDrawingData.sm_guid;
			}
		}

		/// <summary>
		/// Objekt header text from database.
		/// </summary>
		public override string
		  Text
		{
			get
			{
				// A dead instance returns a fixed marker string instead of querying the data
				// layer, which may no longer be reachable.
				if (!sm_isalive)
				{
					return "isdead";
				}
				else
				{
					return sm_perspectiveData.
						sm_objektsData.sm_getText(this, "", true);
				}
			}
		}

		/// <summary>
		/// Set the location of the singsymptom Label by using
		/// AnchorSytle.Right and AnchorStyle.Buttom!
		/// </summary>
		public AnchorStyles sm_textLabelPosition
		{
			get
			{
				return _sm_textLabelPosition;
			}
			//AnchorStyles can be Bottom, Right!
			set
			{
				// Any other anchor value is ignored silently, so the label stays where it was.
				if (value == AnchorStyles.Right ||
					  value == AnchorStyles.Bottom)
				{
					this._sm_textLabelPosition = value;
				}
			}
		}
		
		#region "for drawing purpose"

		/// <summary>
		/// Here is wrote all informations, wich can be draw from
		/// database and properties.
		/// </summary>
		public SM_ObjektDrawingModel
			sm_objectDrawingData
		{
			get
			{
				return _sm_objectDrawingData;
			}
		}
		#endregion
		/// <summary>
		/// Gets the "geschlecht" of the object.
		/// </summary>
		[Browsable(true),
		Category("SocialMap")]
		public string
			sm_gender
		{
			get
			{
				if (sm_perspectiveData != null)
				{
					return sm_perspectiveData.sm_objektsData.sm_getGender(this);
				}
				else
				{
					return String.Empty;
				}
			}
		}
		

		#region "middle Punkt of grafic"
		public System.Drawing.Point sm_middlePointOfControl
		{
			get
			{
				// The centre point is relative to the control, not its parent; Math.Abs keeps it
				// non-negative.
				return new System.Drawing.Point(
					(int)Math.Abs(_sm_imagePathBounds.X + _sm_imagePathBounds.Width / 2),
					(int)Math.Abs(_sm_imagePathBounds.Y + _sm_imagePathBounds.Height / 2));
			}
		}

		public RectangleF
			sm_size
		{
			get
			{
				return _sm_size;
			}
		}
		#endregion

		/// <summary>
		/// Gibt als true, wenn der Objekt expectingobjekt enthält,
		/// sonst false.
		/// </summary>
		[Browsable(true),
		Category("SocialMap")]
		public bool sm_isExpecting
		{
			get
			{
				// Only a person can be expecting, and the data layer is not queried when no
				// perspective data is attached.
				return sm_elementType == SM_ElementTypes.objekt &&
					this.sm_perspectiveData != null &&
					sm_perspectiveData.sm_objektsData.
						sm_isExpecting(this.sm_guid);
			}
		}
		#endregion
		#endregion

		private void sm_refreshBase()
		{
			base.Refresh();
		}

		#region Nested objects
		#region "interface implementations"

		public class SM_IconData
		{
			private SM_Objekte _objekt;
			private List<SM_PropertyWindowIconData>
				_sm_propertyWindowIconData;
			private GraphicsPath _sm_iconGraphisPath;
			public SM_IconData(SM_Objekte owner)
			{
				_objekt = owner;
			}

			public void sm_load()
			{
				// Replaces the whole icon list with the stored data, dropping icons added before
				// without refreshing.
				_sm_propertyWindowIconData = _objekt.sm_perspectiveData.
					sm_objektsData.sm_getPropertyWindowIconData(_objekt);
			}

			public List<SM_PropertyWindowIconData>
				sm_propertyWindowIconData
			{
				get
				{
					if (_sm_propertyWindowIconData == null)
					{
						_sm_propertyWindowIconData = new List<SM_PropertyWindowIconData>();
					}
					return _sm_propertyWindowIconData;
				}
			}

			/// <summary>
			/// Add PropertyWindowData object with refreshness.
			/// </summary>
			public bool sm_add(SM_PropertyWindowModel data,
				bool refreshIt)
			{
				// Duplicates are detected by the guid of the property window data, not by
				// reference, so a second model with the same guid is rejected.
				if (data != null &&
					!(sm_propertyWindowIconData.
						Exists(match => match.sm_propertyWindowData.sm_guid == data.sm_guid)))
				{
					sm_propertyWindowIconData.Add(new SM_PropertyWindowIconData(
							data, _objekt));
					if (refreshIt)
					{
						_objekt.Refresh();
					}
					return true;
				}
				return false;
			}

			/// <summary>
			/// Add PropertyWindowData object with refreshness.
			/// </summary>
			public bool sm_add(SM_PropertyWindowIconData data)
			{
				// This overload and the list overload detect duplicates with Contains, which for
				// this type compares references unless equality is overridden, unlike the guid
				// check above.
				if (data != null &&
					!sm_propertyWindowIconData.Contains(data))
				{
					sm_propertyWindowIconData.Add(data);
					_objekt.Refresh();
					return true;
				}
				return false;
			}

			/// <summary>
			/// Add PropertyWindowData object with refreshness.
			/// </summary>
			public bool sm_add(List<SM_PropertyWindowIconData> data)
			{
				bool result = false;
				if (data != null)
				{
					for (int i = 0; i < data.Count; i++)
					{
						if (data[i] != null && !sm_propertyWindowIconData.Contains(data[i]))
						{
							result = true;
							sm_propertyWindowIconData.Add(data[i]);
						}
					}
					// The owner is refreshed at most once per batch, and only if something was
					// added.
					if (result)
					{
						_objekt.Refresh();
					}
				}
				return result;
			}

			/// <summary>
			/// Removes PropertyWindowData with refreshness.
			/// </summary>
			public bool sm_remove(SM_PropertyWindowIconData data)
			{
				if (data != null && sm_propertyWindowIconData.Contains(data))
				{
					sm_propertyWindowIconData.Remove(data);
					_objekt.Refresh();
					return true;
				}
				return false;
			}
			/// <summary>
			/// Gets the icon, to what the MouseHover event is (point located on the controlarea).
			/// </summary>
			/// <param name="locationOnControl">As example the MouseLocation.</param>
			/// <returns>Icondata, where the MouseHover apply to.</returns>
			public SM_PropertyWindowIconData sm_get(Point locationOnControl)
			{
				if (sm_propertyWindowIconData.Count == 0) { return null; }
				Rectangle iconRect;
				var screenRect = new Rectangle(locationOnControl, new Size(1, 1));

				for (int k = 0; k < sm_propertyWindowIconData.Count; k++)
				{
					iconRect = sm_propertyWindowIconData[k].sm_rectangle;
					// Icons that were never laid out keep an empty rectangle and must not count as
					// hits.
					if (iconRect == Rectangle.Empty) { continue; }
					if (iconRect.IntersectsWith(screenRect))
					{
						return sm_propertyWindowIconData[k];
					}
				}
				return null;
			}
			/// <summary>
			/// Gets whether the colllection list contains the data by guid.
			/// </summary>
			public bool sm_contains(SM_PropertyWindowModel data)
			{
				// Throws if the data passed in is null, unlike the add and remove methods.
				return sm_propertyWindowIconData.Exists(iconData =>
					iconData.sm_propertyWindowData.sm_guid.isEqual(data.sm_guid));
			}
			/// <summary>
			/// Gets whether the colllection list contains the data by guid.
			/// </summary>
			public bool sm_contains(SM_PropertyWindowIconData data)
			{
				return sm_contains(data.sm_propertyWindowData);
			}

			/// <summary>
			/// Removes the PropertyWindowIconData from ObjectData with refreshness.
			/// </summary>
			public bool sm_remove(SM_PropertyWindowModel data, bool refreshIt)
			{
				int count;
				if (data != null)
				{
					// Every icon entry carrying the guid is removed, not just the first one.
					count = sm_propertyWindowIconData.RemoveAll(
							match => match.sm_propertyWindowData.sm_guid ==
							data.sm_guid);
					if (count > 0)
					{
						if (refreshIt) { _objekt.Refresh(); }
						return true;
					}
				}
				return false;
			}

			#region "for drawing purpose"

			public void sm_drawIcons(Graphics g)
			{
				// The previous path is disposed on every draw, so a path obtained from
				// sm_iconGraphisPath is only valid until the next paint.
				if (_sm_iconGraphisPath != null)
				{
					_sm_iconGraphisPath.Dispose();
				}
				_sm_iconGraphisPath = null;
				if (sm_propertyWindowIconData.Count == 0) { return; }
				Rectangle rect;
				RectangleF Bounds;
				Bounds = _objekt.sm_imagePathBounds;
				int objektGrafikHeight = (int)Bounds.Height;

				// The icon column is as wide as two default icons plus a 3-pixel gap, but never
				// wider than the image's X offset, so icons stay inside the control's left margin.
				int icon_left=(int)(Math.Min(Bounds.Location.X,
					(float)(SM_Variablen.DEFAULT_ELEMENTS_ICON_SIZE.Width * 2 + 3)));

				// The column sits to the left of the image, shifted a further 9 percent of the
				// image width away from it, and spans the image's full height.
				rect = new Rectangle(
					(int)(Bounds.X - Bounds.Width * 0.09000003f - icon_left),
					(int)Bounds.Y, icon_left, objektGrafikHeight);

				// Grid capacity: with a 16-pixel icon and a 35-pixel column this gives 35 / 17 = 2
				// columns; the row count is derived the same way from the image height.
				int max_h = icon_left / (SM_Variablen.DEFAULT_ELEMENTS_ICON_SIZE.Width + 1);
				int max_v = objektGrafikHeight / (SM_Variablen.DEFAULT_ELEMENTS_ICON_SIZE.Height + 1);
				// If the column is narrower or the image shorter than one icon plus one pixel,
				// nothing is drawn and the icon path stays null.
				if (max_h > 0 && max_v > 0 && sm_propertyWindowIconData.Count > 0)
				{
					int count_h;
					int count_v;
					int x;
					int y;
					_sm_iconGraphisPath = new GraphicsPath(FillMode.Winding);
					count_h = 1;
					count_v = 1;
					foreach (var data in sm_propertyWindowIconData)
					{
						if (data.sm_isDrawable)
						{
							// Icons beyond the grid's capacity are not drawn and keep the
							// rectangle they had before, so sm_get can still hit them at an old
							// position.
							if (count_h * count_v >= max_h * max_v)
							{
								break;
							}
							x = rect.X;
							if (max_h > 1)
							{
								// Columns fill from the right edge of the icon column leftwards,
								// each further column 3 pixels apart.
								x = x + icon_left - count_h * SM_Variablen.DEFAULT_ELEMENTS_ICON_SIZE.Width - (count_h - 1) * 3;
							}
							y = rect.Y;
							if(max_v > 1)
							{ 
                            y=y + (count_v - 1) * SM_Variablen.DEFAULT_ELEMENTS_ICON_SIZE.Height - (count_v - 1) * 3;
							}
							data.sm_rectangle = new Rectangle(new Point(x, y), SM_Variablen.DEFAULT_ELEMENTS_ICON_SIZE);
							g.DrawImage(data.sm_image, data.sm_rectangle);
							_sm_iconGraphisPath.AddRectangle(data.sm_rectangle);
							// Icons fill a column top to bottom, then move to the next column.
							if (count_v >= max_v)
							{
								count_h++;
								count_v = 1;
							}
							else
							{
								count_v++;
							}
						}
					}
				}
			}

			public GraphicsPath sm_iconGraphisPath
			{
				get { return _sm_iconGraphisPath; }
			}
			#endregion
		}

		public class SM_MenuItems
		{
			private SM_Objekte _parent;

			public SM_MenuItems(SM_Objekte parent)
			{
				_parent = parent;
			}

			/// <summary>
			/// Gibt das Kontexmenu Group Untermenu.
			/// The contextmenu for Groups.
			/// </summary>
			public ToolStripMenuItemCALDARIX sm_groups
			{
				get
				{
					return _parent._ToolStripMenuItem_Groups;
				}
			}
			/// <summary>
			/// Gibt das Kontextmenu Anstecken Untermenu.
			/// The contextmenu to attach.
			/// </summary>
			public ToolStripMenuItemCALDARIX sm_attachTo
			{
				get
				{
					return _parent._ToolStripMenuItem_AttachTo;
				}
			}
			/// <summary>
			/// Gibt das Kontextmenu Unsichtbar Machen Untermenu.
			/// The contextmenu to modify visibility.
			/// </summary>
			public ToolStripMenuItemCALDARIX sm_invisble
			{
				get
				{
					return _parent._ToolStripMenuItem_Objekte_Invisible;
				}
			}
			/// <summary>
			/// Gibt das Kontextmenu Kopieren zu  -Untermenu.
			/// The contextmenu to anley "copy to".
			/// </summary>
			public ToolStripMenuItemCALDARIX sm_cloneTo
			{
				get
				{
					return _parent._ToolStripMenuItem_Objekte_CloneTo;
				}
			}
			/// <summary>
			/// Gibt das Kontextmenu Gehe zum Original.
			/// The contextmenu go to the Original.
			/// </summary>
			public ToolStripMenuItemCALDARIX sm_goToClone
			{
				get
				{
					return _parent._ToolStripMenuItem_Objekte_GoToClone;
				}
			}
			/// <summary>
			/// Gibt das Kontextmenu Hilfslinien.
			/// The contextmenu to add helplines.
			/// </summary>
			public ToolStripMenuItemCALDARIX sm_helpLines
			{
				get
				{
					return _parent._ToolStripMenuItem_Objekte_Helplines;
				}
			}
			/// <summary>
			/// Gibt das Kontextmenu Verschieben zu.
			/// The contextmenu to move objects.
			/// </summary>
			public ToolStripMenuItemCALDARIX sm_moveTo
			{
				get
				{
					return _parent._ToolStripMenuItem_Objekte_MoveTo;
				}
			}
			/// <summary>
			/// Gibt das Kontextmenu entfernen.
			/// The contextmenu to remove objects.
			/// </summary>
			public ToolStripMenuItemCALDARIX sm_remove
			{
				get
				{
					return _parent._ToolStripMenuItem_Objekte_Remove;
				}
			}
			/// <summary>
			/// Gibt das Kontextmenu anzeigen Anamnesedaten.
			/// The contextmenu to show anamnesisdata.
			/// </summary>
			public ToolStripMenuItemCALDARIX sm_showAnamnesis
			{
				get
				{
					return _parent._ToolStripMenuItem_Objekte_ShowAnamnesis;
				}
			}

			/// <summary>
			/// Gibt das Kontextmenu Kopieren.
			/// The contextmenu to copy objects as SM_Objekte to
			/// ClipboardManager.
			/// </summary>
			public ToolStripMenuItemCALDARIX sm_copy
			{
				get
				{
					return _parent._ToolStripMenuItem_Objekte_Copy;
				}
			}
			/// <summary>
			/// Gibt das Kontextmenu Ausschneiden.
			/// The contextmenu to cut objects as SM_Objekte to
			/// ClipboardManager.
			/// </summary>
			public ToolStripMenuItemCALDARIX sm_cut
			{
				get
				{
					return _parent._ToolStripMenuItem_Objekte_Cut;
				}
			}

		}

		private delegate void SM_Anonymous();

		#endregion
		#endregion
	}
}
