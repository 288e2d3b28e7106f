/*
 * Builds an SM_ObjectTreeView over five drawing models given out of order and lets sm_createNodes
 * fill it from the object types source. The tests check that the nodes follow sm_order, that the
 * empty and work-area types are left out, and what tag and image key each node gets. With users
 * and a new node switched on, they check where the new node and the users node go. A last test
 * checks how sm_setTreeNodeImage marks a node and how it resets it.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CALDARIX.Helpers;
using SocialMap.Core.Functions;
using SocialMap.Core.Models;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols;
using SocialMap.SocialMapPerspective2.Data;
using SocialMap.SocialMapPerspective2.Models;
using Xunit;

namespace SocialMap.Tests.Perspective.Controls
{
    /// <summary>
    /// The object explorer's tree: what the object types source offers for dragging onto the work
    /// area, and how a node shows that its element is used or hidden.
    /// </summary>
    public class ObjectTreeViewTests
    {
        public ObjectTreeViewTests()
        {
            Language.Instance(SM_Enviroment.getFolderLanguage(), SM_Enviroment.getLanguageString(), false);
        }

        /// <summary>
        /// Every model gets a small bitmap, and a type node shows its image under the model's GUID
        /// as the image key, as the "mother" check shows.
        /// </summary>
        static SM_ObjektDrawingModel Model(string guid, SM_ElementTypes type, int order)
        {
            SM_ObjektDrawingModel model = new SM_ObjektDrawingModel();
            model.sm_guid = guid;
            model.sm_elementType = type;
            model.sm_order = order;
            model.sm_image = new Bitmap(8, 8);
            return model;
        }

        /// <summary>
        /// The expected order is mother (1), helper (2), child (3). "area" also has order 1 but is
        /// dropped by its type, and so is "empty".
        /// </summary>
        static SM_ObjectTreeView Tree()
        {
            SM_ObjectTreeView tree = new SM_ObjectTreeView();
            tree.sm_objectsDrawingData = new List<SM_ObjektDrawingModel>
            {
                Model("child", SM_ElementTypes.objekt, 3),
                Model("empty", SM_ElementTypes.empty, 0),
                Model("area", SM_ElementTypes.arbeitsbereich, 1),
                Model("helper", SM_ElementTypes.helfer, 2),
                Model("mother", SM_ElementTypes.objekt, 1),
            };
            tree.sm_dataSource = SM_ObjectTreeViewDataSource.Objects;
            return tree;
        }

        [Fact]
        public void TheObjectTypesAreOfferedInTheirOrderWithoutEmptyAndWorkArea()
        {
            using (SM_ObjectTreeView tree = Tree())
            {
                tree.sm_createNodes();

                Assert.Equal(new[] { "mother", "helper", "child" }, new[] { tree.Nodes[0].Name, tree.Nodes[1].Name, tree.Nodes[2].Name });
                Assert.Equal(3, tree.Nodes.Count);
                SM_ObjektTreeNodeData data = Assert.IsType<SM_ObjektTreeNodeData>(tree.Nodes[0].Tag);
                // Type nodes are not marked with sm_useAsIndex; the "new" node is.
                Assert.False(data.sm_useAsIndex);
                Assert.Equal("mother", tree.Nodes[0].ImageKey);
            }
        }

        [Fact]
        public void UsersComeAsHelpersUnderTheirOwnNodeAndANewNodeComesLast()
        {
            using (SM_ObjectTreeView tree = Tree())
            {
                SM_UserModel user = new SM_UserModel();
                user.sm_guid = "u1";
                user.sm_firstName = "Max";
                user.sm_lastName = "Muster";
                tree.sm_users = new List<SM_UserModel> { user };
                tree.sm_showUsers = true;
                tree.sm_addNewTreeNode = true;
                tree.sm_createNodes();

                TreeNode newNode = tree.Nodes["new"];
                Assert.True(Assert.IsType<SM_ObjektTreeNodeData>(newNode.Tag).sm_useAsIndex);
                TreeNode users = tree.Nodes[SM_ObjectTreeView.USERS_NODE];
                // The users node comes after every other node.
                Assert.Equal(tree.Nodes.Count - 1, users.Index);
                SM_UserObjektDrawingViewModel userData = Assert.IsType<SM_UserObjektDrawingViewModel>(users.Nodes["u1"].Tag);
                Assert.Same(user, userData.sm_user);
                // Each user is shown as a helper-type drawing that keeps a reference to its
                // SM_UserModel, with first and last name as the node text.
                Assert.Equal(SM_ElementTypes.helfer, userData.sm_objektDrawing.sm_elementType);
                Assert.Equal("Max Muster", users.Nodes["u1"].Text);
            }
        }

        [Fact]
        public void AMarkedNodeIsBoldAndAHiddenOneGrey()
        {
            using (SM_ObjectTreeView tree = Tree())
            {
                tree.sm_createNodes();
                TreeNode mother = tree.Nodes["mother"];

                // True for both flags makes the node bold and grey.
                tree.sm_setTreeNodeImage("mother", true, true);
                Assert.True(mother.NodeFont.Bold);
                Assert.Equal(SystemColors.GrayText, mother.ForeColor);

                tree.sm_setTreeNodeImage("mother", false, false);
                // False for both removes the node font, so the node falls back to the tree's font,
                // and takes the tree's fore colour.
                Assert.Null(mother.NodeFont);
                Assert.Equal(tree.ForeColor, mother.ForeColor);
            }
        }
    }
}
