using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CALDARIX.Controls.DotNetBar;
using SocialMap.Core.Interfaces;
using SocialMap.SocialMapPerspective2.Controls.Commands;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols;
using SocialMap.SocialMapPerspective2.Controls.Popups;
using SocialMap.SocialMapPerspective2.Controls.Propertywindow;
using SocialMap.SocialMapPerspective2.Controls.Propertywindow.Drafts;
using SocialMap.SocialMapPerspective2.Data;
using SocialMap.SocialMapPerspective2.Models;
using Xunit;

namespace SocialMap.Tests.Perspective.Jobs.PropertyWindow
{
    /// <summary>
    /// The user's steps that the property window jobs start from: a person dropped from the object
    /// explorer, two persons coupled, the entries the property window shows.
    /// </summary>
    static class PropertyWindowSteps
    {
        /// <summary>an entry of this type that the property window shows</summary>
        public static T Entry<T>(PerspectiveSession session) where T : SM_PropertyWindowControlDraftb
        {
            T entry = session.sm_mainPanel.sm_propertyWindow.sm_controls.OfType<T>().FirstOrDefault();
            Assert.True(entry != null, typeof(T).Name + " is not shown");
            return entry;
        }

        /// <summary>the entry of the property (property_window guid) that the property window shows</summary>
        public static T Entry<T>(PerspectiveSession session, string property) where T : SM_PropertyWindowControlDraftb
        {
            T entry = session.sm_mainPanel.sm_propertyWindow.sm_controls.OfType<T>().FirstOrDefault(control => control.Name == property);
            Assert.True(entry != null, property + " is not shown");
            return entry;
        }

        /// <summary>
        /// A person of unfixed gender dropped on the work area as the object explorer's drag does
        /// (a tree node with the object type as its tag).
        /// </summary>
        public static SM_Objekte Drop(PerspectiveSession session, Point pagePoint)
        {
            SM_ObjektDrawingModel type = session.sm_perspectiveData.sm_objektDrawingDatas.First(model => model.sm_elementType == SM_ElementTypes.objekt && model.sm_gender == "l");
            TreeNode node = new TreeNode(type.sm_text) { Tag = new SM_ObjektTreeNodeData(type) };
            SM_WorkAreaTabPage page = session.sm_workArea.sm_workAreaTabPage;
            Point screen = page.PointToScreen(pagePoint);
            page.sm_dragDrop(new DragEventArgs(new DataObject(node), 0, screen.X, screen.Y, DragDropEffects.Copy, DragDropEffects.Copy));
            session.DoEvents();
            return session.sm_workArea.sm_latestCreatedElement;
        }

        /// <summary>
        /// The two objects related as the couple mode's mouse up does (an eco-map line through the
        /// command, then shown in the property window).
        /// </summary>
        public static SM_RelationLine Couple(PerspectiveSession session, SM_Objekte start, SM_Objekte end)
        {
            SM_RelationLineCreateCommand command = new SM_RelationLineCreateCommand(start, end, SM_ViewStyles.EcoMap, false);
            command.sm_socialmapPerspective = session.sm_perspective;
            session.sm_workArea.sm_commandManager.executeAndAdd(command);
            session.sm_mainPanel.sm_propertyWindow.sm_setControls(command.sm_resultRelation);
            session.DoEvents();
            return command.sm_resultRelation;
        }

        /// <summary>
        /// The relation type of this name added to the line on its page, through the "+" button of
        /// its Beziehungsart field and the popup's list
        /// </summary>
        public static void AddRelationType(PerspectiveSession session, SM_RelationLine line, string name)
        {
            session.sm_mainPanel.sm_propertyWindow.sm_setControls(line);
            SM_PropertyWindowRelationTypes types = Entry<SM_PropertyWindowRelationTypes>(session);
            PerspectiveSession.Invoke(types, "EventHandler_ButtonAdd_Click", null, EventArgs.Empty);
            SM_PropertyWindowRelationTypesPopUp popup = PerspectiveSession.Field<SM_PropertyWindowRelationTypesPopUp>(types, "_RelationAddPopUp");
            ComboBox combo = PerspectiveSession.Field<ComboBox>(popup, "_comboBoxRelationtypes");
            combo.SelectedItem = combo.Items.Cast<ComboBoxItemCALDARIX>().First(item => ((SM_RelationTypeDefinition)item.Source).sm_name == name);
            PerspectiveSession.Ok(popup);
        }

        /// <summary>the case saved to the file through Case → Save, closed and opened again from it</summary>
        public static void Reopen(PerspectiveSession session, string file)
        {
            session.AnswerFile(file);
            session.Answer<SocialMap.SocialMapPerspective2.Controls.Dialogs.SM_DialogCaseSave>(dialog =>
            {
                PerspectiveSession.Field<Control>(dialog, "_TextBoxHistoryInformation").Text = "Hausbesuch";
                PerspectiveSession.Ok(dialog);
                return DialogResult.None;
            });
            session.Click("_ToolStripMenuItem_Case_Save_Local");
            session.Click("_ToolStripMenuItem_Project_Close");
            session.AnswerFile(file);
            session.Click("_ToolStripMenuItem_Case_Open_Local");
            session.AssertNoUnexpectedDialogs();
        }

        /// <summary>the value of the object's property in the case data</summary>
        public static string Value(PerspectiveSession session, SM_Objekte objekt, string property)
        {
            return session.sm_perspectiveData.sm_objektsData.sm_getValueAsString(objekt.sm_guid, property);
        }
    }
}
