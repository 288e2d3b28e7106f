/*
 * Fills a WinForms tree from one of three sources picked by sm_dataSource. The object kinds come
 * from sm_objectsDrawingData, optionally followed by a "new" node and a users node. The case
 * elements come from sm_objekts, either under a work area root or, for the genogram, as the
 * persons only. Each node is named by its element's guid, and the same key names its bitmap in a
 * private ImageList, so the public update methods find nodes again with Nodes.Find(guid, true).
 * Callers set the data lists and sm_dataSource first and then call sm_createNodes. The mouse
 * overrides start a copy drag of the pressed node and mark originals, copies or relation partners
 * on a left click.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SocialMap.Core.Models;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols.Drafts;
using SocialMap.SocialMapPerspective2.Data;
using SocialMap.SocialMapPerspective2.Models;

namespace SocialMap.SocialMapPerspective2.Controls.Maincontrols
{
    /// <summary>
    /// Der Baum des Objektexplorers und des Dialogs der Fallobjekte. Je nach sm_dataSource zeigt
    /// er die Objektarten (zum Ziehen auf die Arbeitsfläche), die Personen des Falles (zum Ziehen
    /// ins Genogramm) oder alle Elemente des Falles unter der Arbeitsfläche.
    /// </summary>
    public class SM_ObjectTreeView : TreeView
    {
        #region Konstanten

        /// <summary>
        /// Name des Knotens der Arbeitsfläche (der Name ihrer Seite).
        /// </summary>
        public const string WORKAREA_NODE = "11111111-1111-1111-1111-111111111111";

        /// <summary>
        /// Name des Knotens der Benutzer.
        /// </summary>
        public const string USERS_NODE = "users";

        #endregion

        #region Felder

        /// <summary>
        /// With Empty, sm_createNodes matches no case, so the tree stays empty until another source
        /// is set and the nodes are rebuilt.
        /// </summary>
        private SM_ObjectTreeViewDataSource _sm_dataSource = SM_ObjectTreeViewDataSource.Empty;
        /// <summary>
        /// Kept equal to the ImageList's ImageSize; only the sm_pictureSize setter changes both.
        /// </summary>
        private int _sm_pictureSize = 16;
        /// <summary>
        /// Upper bound for sm_pictureSize; its setter clamps it to 8..256.
        /// </summary>
        private int _sm_maxNodeImageSize = 50;
        /// <summary>
        /// May be null, in which case sm_fillUserNodes leaves the users node empty.
        /// </summary>
        private List<SM_UserModel> _sm_users;
        /// <summary>
        /// Holds one bitmap per node key (a guid, or "new"); owned by this tree and disposed in
        /// Dispose.
        /// </summary>
        private readonly ImageList _imageList = new ImageList();
        /// <summary>
        /// Nodes whose background sm_mark changed, so sm_unmark can reset exactly those.
        /// </summary>
        private readonly List<TreeNode> _markedNodes = new List<TreeNode>();
        /// <summary>
        /// Mirrors the BeginUpdate/EndUpdate state so that setting the same value twice does not
        /// nest or unbalance the calls.
        /// </summary>
        private bool _sm_waitOnLayout;
        /// <summary>
        /// Node under the last left mouse press, or null; consumed by OnItemDrag.
        /// </summary>
        private TreeNode _dragNode;
        /// <summary>
        /// Drag threshold around the press point; the drag starts once the mouse leaves it.
        /// </summary>
        private Rectangle _dragBox;

        #endregion

        #region Events

        /// <summary>
        /// Der Knoten der Benutzer wird geöffnet: der Empfänger lädt die Benutzer neu und setzt
        /// sm_users.
        /// </summary>
        public event EventHandler sm_userNodeRefresh;

        #endregion

        #region CTOR

        public SM_ObjectTreeView()
        {
            // 32-bit depth keeps the alpha channel of the icons; the image size starts at the
            // default of 16.
            this._imageList.ColorDepth = ColorDepth.Depth32Bit;
            this._imageList.ImageSize = new Size(this._sm_pictureSize, this._sm_pictureSize);
            this.ImageList = this._imageList;
            // Keeps the selection visible while another control has the focus.
            this.HideSelection = false;
            this.ShowNodeToolTips = true;
        }

        #endregion

        #region Prop

        /// <summary>
        /// Setting this does not rebuild the tree; call sm_createNodes afterwards.
        /// </summary>
        [Category("SocialMap")]
        [DefaultValue(SM_ObjectTreeViewDataSource.Empty)]
        public SM_ObjectTreeViewDataSource sm_dataSource
        {
            get { return this._sm_dataSource; }
            set { this._sm_dataSource = value; }
        }

        /// <summary>
        /// Die Kantenlänge der Bilder der Knoten, höchstens sm_maxNodeImageSize.
        /// </summary>
        [Category("SocialMap")]
        [DefaultValue(16)]
        public int sm_pictureSize
        {
            get { return this._sm_pictureSize; }
            set
            {
                // Clamps to 8..sm_maxNodeImageSize, e.g. 100 with the default maximum gives 50,
                // and 4 gives 8.
                int size = Math.Max(8, Math.Min(value, this.sm_maxNodeImageSize));
                // An unchanged size returns here, so no rebuild happens.
                if (size == this._sm_pictureSize)
                {
                    return;
                }
                this._sm_pictureSize = size;
                // The old bitmaps are dropped and sm_createNodes adds them again at the new size
                // for every node it creates.
                this._imageList.Images.Clear();
                this._imageList.ImageSize = new Size(size, size);
                this.sm_createNodes();
            }
        }

        [Category("SocialMap")]
        [DefaultValue(50)]
        public int sm_maxNodeImageSize
        {
            get { return this._sm_maxNodeImageSize; }
            // Clamps to 8..256 (1000 becomes 256); the current sm_pictureSize is not re-clamped
            // until it is set again.
            set { this._sm_maxNodeImageSize = Math.Min(256, Math.Max(8, value)); }
        }

        /// <summary>
        /// Read in OnNodeMouseClick: a click on a copy marks its original and the other copies.
        /// </summary>
        [Category("SocialMap")]
        [DefaultValue(false)]
        public bool sm_markCopyOriginalOnClick { get; set; }

        /// <summary>
        /// Read in OnNodeMouseClick: a click marks the objects at the other end of the clicked
        /// object's relation lines.
        /// </summary>
        [Category("SocialMap")]
        [DefaultValue(false)]
        public bool sm_markRelationPartnerOnClick { get; set; }

        /// <summary>
        /// Knoten können auf die Arbeitsfläche gezogen werden.
        /// </summary>
        [Category("SocialMap")]
        [DefaultValue(false)]
        public bool sm_doDragDrop { get; set; }

        /// <summary>
        /// Passes straight through to TreeView.ShowLines.
        /// </summary>
        [Category("SocialMap")]
        [DefaultValue(true)]
        public bool sm_showLines
        {
            get { return this.ShowLines; }
            set { this.ShowLines = value; }
        }

        /// <summary>
        /// Ein Knoten "neu" erscheint am Ende der Objektarten.
        /// </summary>
        [Category("SocialMap")]
        [DefaultValue(false)]
        public bool sm_addNewTreeNode { get; set; }

        /// <summary>
        /// In the object-kind list, container kinds are kept when this flag or
        /// sm_showWorkAreaElements is true.
        /// </summary>
        [Category("SocialMap")]
        [DefaultValue(false)]
        public bool sm_allowContainerInContainer { get; set; }

        /// <summary>
        /// Angeheftete Elemente (Symptome) stehen unter ihrem Objekt.
        /// </summary>
        [Category("SocialMap")]
        [DefaultValue(false)]
        public bool sm_showAttachedUnderParent { get; set; }

        [Category("SocialMap")]
        [DefaultValue(false)]
        public bool sm_showCopies { get; set; }

        [Category("SocialMap")]
        [DefaultValue(false)]
        public bool sm_showGenogrammElements { get; set; }

        [Category("SocialMap")]
        [DefaultValue(false)]
        public bool sm_showInvisibles { get; set; }

        /// <summary>
        /// Only used for the genogram source: it makes the node bold if the genogram already holds
        /// a copy of the person.
        /// </summary>
        [Category("SocialMap")]
        [DefaultValue(false)]
        public bool sm_showMarkOnObjektsUsedInGenogram { get; set; }

        /// <summary>
        /// Die Beziehungslinien eines Objektes stehen unter ihm.
        /// </summary>
        [Category("SocialMap")]
        [DefaultValue(false)]
        public bool sm_showRelations { get; set; }

        /// <summary>
        /// For ObjectsCase this adds the work area root; for Objects it also lets container kinds
        /// through.
        /// </summary>
        [Category("SocialMap")]
        [DefaultValue(true)]
        public bool sm_showWorkAreaElements { get; set; }

        [Category("SocialMap")]
        [DefaultValue(false)]
        public bool sm_showUsers { get; set; }

        /// <summary>
        /// Case elements read by sm_createCaseNodes and by the copy marking on click.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<SM_Objekte> sm_objekts { get; set; }

        /// <summary>
        /// Object kinds read by sm_createObjectNodes and, for the helper kind, by sm_fillUserNodes.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<SM_ObjektDrawingModel> sm_objectsDrawingData { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<SM_UserModel> sm_users
        {
            get { return this._sm_users; }
            set
            {
                this._sm_users = value;
                // The string indexer searches only top-level nodes, which is where
                // sm_createObjectNodes puts the users node.
                TreeNode usersNode = this.Nodes[USERS_NODE];
                if (usersNode != null)
                {
                    // Refills the users node at once, which is how the sm_userNodeRefresh
                    // listener's reload reaches the tree.
                    this.sm_fillUserNodes(usersNode);
                }
            }
        }

        [Browsable(false)]
        [DefaultValue(false)]
        public bool sm_useWaitCursor
        {
            get { return this.UseWaitCursor; }
            set { this.UseWaitCursor = value; }
        }

        /// <summary>
        /// true hält das Zeichnen an, false zeichnet wieder.
        /// </summary>
        [Browsable(false)]
        [DefaultValue(false)]
        public bool sm_waitOnLayout
        {
            get { return this._sm_waitOnLayout; }
            set
            {
                // The early return keeps BeginUpdate and EndUpdate balanced.
                if (this._sm_waitOnLayout == value)
                {
                    return;
                }
                this._sm_waitOnLayout = value;
                if (value)
                {
                    this.BeginUpdate();
                }
                else
                {
                    this.EndUpdate();
                }
            }
        }

        #endregion

        #region Knoten

        /// <summary>
        /// Baut die Knoten aus der gewählten Datenquelle neu.
        /// </summary>
        public void sm_createNodes()
        {
            // EndUpdate sits in finally, so drawing resumes even if building throws.
            this.BeginUpdate();
            try
            {
                // The marked nodes are dropped because the nodes they refer to are being removed.
                this._markedNodes.Clear();
                this.Nodes.Clear();
                switch (this.sm_dataSource)
                {
                    case SM_ObjectTreeViewDataSource.Objects:
                        this.sm_createObjectNodes();
                        break;
                    case SM_ObjectTreeViewDataSource.ObjectsCaseForGenogramm:
                        this.sm_createCaseNodes(true);
                        break;
                    case SM_ObjectTreeViewDataSource.ObjectsCase:
                        this.sm_createCaseNodes(false);
                        break;
                }
            }
            finally
            {
                this.EndUpdate();
            }
        }

        private void sm_createObjectNodes()
        {
            if (this.sm_objectsDrawingData == null)
            {
                return;
            }
            // Drops the empty and arbeitsbereich kinds. A container survives if
            // sm_allowContainerInContainer or sm_showWorkAreaElements is true; with both false it
            // is left out.
            List<SM_ObjektDrawingModel> models = this.sm_objectsDrawingData.FindAll(model => model.sm_elementType != SM_ElementTypes.empty
                && model.sm_elementType != SM_ElementTypes.arbeitsbereich
                && (this.sm_allowContainerInContainer || model.sm_elementType != SM_ElementTypes.container || this.sm_showWorkAreaElements));
            // Orders by sm_order; List.Sort is not stable, so kinds with equal order may come in
            // any sequence.
            models.Sort((x, y) => x.sm_order.CompareTo(y.sm_order));
            foreach (SM_ObjektDrawingModel model in models)
            {
                // The node name is the model guid, which also keys its image.
                TreeNode node = this.sm_createNode(model.sm_guid, model.sm_text, model.sm_image);
                node.Tag = new SM_ObjektTreeNodeData(model);
                this.Nodes.Add(node);
            }
            if (this.sm_addNewTreeNode)
            {
                // The "new" node reuses the first objekt kind in the sorted list; with none, no
                // "new" node is added.
                SM_ObjektDrawingModel standard = models.Find(model => model.sm_elementType == SM_ElementTypes.objekt);
                if (standard != null)
                {
                    // The key "new" gives this node its own image entry, separate from the objekt
                    // kind's guid.
                    TreeNode node = this.sm_createNode("new", CALDARIX.Helpers.Language.GetText("new", "objectexplorer"), standard.sm_image);
                    // The second argument marks this tag as the "new" entry, unlike the plain kind
                    // nodes added above.
                    node.Tag = new SM_ObjektTreeNodeData(standard, true);
                    this.Nodes.Add(node);
                }
            }
            if (this.sm_showUsers)
            {
                // The users node comes last among the top-level nodes and is filled at once from
                // the current sm_users.
                TreeNode usersNode = new TreeNode(CALDARIX.Helpers.Language.GetText("users", "objectexplorer"));
                usersNode.Name = USERS_NODE;
                this.Nodes.Add(usersNode);
                this.sm_fillUserNodes(usersNode);
            }
        }

        private void sm_fillUserNodes(TreeNode usersNode)
        {
            // Cleared first, so each refill replaces the user nodes instead of adding duplicates.
            usersNode.Nodes.Clear();
            if (this._sm_users == null || this.sm_objectsDrawingData == null)
            {
                return;
            }
            // Benutzer (die Fachkräfte) kommen als Helfer auf die Karte.
            SM_ObjektDrawingModel helper = this.sm_objectsDrawingData.Find(model => model.sm_elementType == SM_ElementTypes.helfer);
            // Without a helper kind in the drawing data, no user nodes are created.
            if (helper == null)
            {
                return;
            }
            foreach (SM_UserModel user in this._sm_users)
            {
                // Null and disabled users are skipped.
                if (user == null || user.sm_isDisabled)
                {
                    continue;
                }
                // Trim removes the separating space when one name part is empty, so an empty first
                // name gives just the last name.
                string text = (user.sm_firstName + " " + user.sm_lastName).Trim();
                TreeNode node = this.sm_createNode(user.sm_guid, text, helper.sm_image);
                // The tag carries both the helper kind's drawing model and the user.
                node.Tag = new SM_UserObjektDrawingViewModel(helper, user);
                usersNode.Nodes.Add(node);
            }
        }

        private void sm_createCaseNodes(bool forGenogram)
        {
            if (this.sm_objekts == null)
            {
                return;
            }
            TreeNode root = null;
            // The root exists only for the case source with sm_showWorkAreaElements; otherwise the
            // elements go straight to the top level.
            if (!forGenogram && this.sm_showWorkAreaElements)
            {
                root = new TreeNode(CALDARIX.Helpers.Language.GetText("workarea", "objectexplorer"));
                root.Name = WORKAREA_NODE;
                this.Nodes.Add(root);
            }
            TreeNodeCollection target = root != null ? root.Nodes : this.Nodes;

            foreach (SM_Objekte objekt in this.sm_objekts)
            {
                if (!this.sm_isShown(objekt, forGenogram))
                {
                    continue;
                }
                // Attached elements are skipped here because the loop below adds them under their
                // parent. If that parent is not shown, they do not appear at all.
                if (this.sm_showAttachedUnderParent && objekt.sm_attachedParent != null)
                {
                    continue;
                }
                TreeNode node = this.sm_createNode(objekt);
                target.Add(node);
                if (this.sm_showAttachedUnderParent)
                {
                    // Only one level is added: attached elements get no children, relations or
                    // attachments of their own.
                    foreach (SM_Objekte attached in objekt.sm_attachedObjekts)
                    {
                        if (this.sm_isShown(attached, forGenogram))
                        {
                            node.Nodes.Add(this.sm_createNode(attached));
                        }
                    }
                }
                if (this.sm_showRelations)
                {
                    foreach (SM_RelationLine line in objekt.sm_relationLines)
                    {
                        // A line must be alive, visible unless sm_showInvisibles is set, and not a
                        // copy unless sm_showCopies is set; hidden lines are drawn grey.
                        if (SM_SocialMapElementDraft.sm_isAlive(line) && (this.sm_showInvisibles || line.sm_visible) && (this.sm_showCopies || !line.sm_isCopy))
                        {
                            TreeNode lineNode = this.sm_createNode(line.sm_guid, line.Text, line.sm_iconSmall);
                            lineNode.Tag = line;
                            if (!line.sm_visible)
                            {
                                lineNode.ForeColor = SystemColors.GrayText;
                            }
                            node.Nodes.Add(lineNode);
                        }
                    }
                }
                if (forGenogram && this.sm_showMarkOnObjektsUsedInGenogram)
                {
                    // Runs after the node was added at 491, because sm_setTreeNodeImage finds it
                    // by guid. It makes the node bold when the genogram holds a copy of the person
                    // and grey when the person is invisible.
                    this.sm_setTreeNodeImage(objekt.sm_guid, objekt.sm_perspectiveData.sm_genogram.sm_getGenogramCopyOf(objekt) != null, !objekt.sm_visible);
                }
            }
            if (root != null)
            {
                // Opens the work area root so its elements are visible right after a rebuild.
                root.Expand();
            }
        }

        /// <summary>
        /// The checks run in order: alive, copy, visibility, genogram view style. In genogram mode
        /// a node must also be a non-copy objekt, so a copy is rejected even with sm_showCopies
        /// set.
        /// </summary>
        private bool sm_isShown(SM_Objekte objekt, bool forGenogram)
        {
            if (!SM_SocialMapElementDraft.sm_isAlive(objekt))
            {
                return false;
            }
            if (objekt.sm_isCopy && !this.sm_showCopies)
            {
                return false;
            }
            if (!objekt.sm_visible && !this.sm_showInvisibles)
            {
                return false;
            }
            if (objekt.sm_viewStyle == SocialMap.Core.Interfaces.SM_ViewStyles.Genogram && !this.sm_showGenogrammElements && !forGenogram)
            {
                return false;
            }
            if (forGenogram)
            {
                // Ins Genogramm kommen nur Personen.
                return objekt.sm_elementType == SM_ElementTypes.objekt && !objekt.sm_isCopy;
            }
            return true;
        }

        private TreeNode sm_createNode(SM_Objekte objekt)
        {
            // Case nodes are tagged with the element itself, which the click marking and the text
            // reload rely on.
            TreeNode node = this.sm_createNode(objekt.sm_guid, objekt.Text, objekt.sm_iconSmall);
            node.Tag = objekt;
            if (!objekt.sm_visible)
            {
                node.ForeColor = SystemColors.GrayText;
            }
            return node;
        }

        private TreeNode sm_createNode(string guid, string text, Image image)
        {
            TreeNode node = new TreeNode(text);
            // The guid as Name is what Nodes.Find matches in the update and mark methods.
            node.Name = guid;
            node.ToolTipText = text;
            this.sm_setImage(node, guid, image);
            return node;
        }

        private void sm_setImage(TreeNode node, string key, Image image)
        {
            // Without an image or key the node gets no image key.
            if (image == null || string.IsNullOrEmpty(key))
            {
                return;
            }
            // Several nodes with the same guid share one entry, so replacing it updates the image
            // of all of them.
            if (this._imageList.Images.ContainsKey(key))
            {
                this._imageList.Images.RemoveByKey(key);
            }
            // Die Liste bekommt eine eigene Kopie: Mono liest das Bild erst später, und das Symbol
            // einer Person wird verworfen, wenn eine Linie ihr Symbol daraus zeichnet.
            this._imageList.Images.Add(key, new Bitmap(image));
            // Both keys are set, so the node keeps its icon while it is selected.
            node.ImageKey = key;
            node.SelectedImageKey = key;
        }

        /// <summary>
        /// Nimmt das aktuelle Bild des Objektes in seinen Knoten.
        /// </summary>
        public void sm_setTreeNodeImage(SM_Objekte objekt)
        {
            if (!SM_SocialMapElementDraft.sm_isAlive(objekt))
            {
                return;
            }
            // Searching all levels also finds nodes under the work area root or under a parent
            // object.
            foreach (TreeNode node in this.Nodes.Find(objekt.sm_guid, true))
            {
                this.sm_setImage(node, objekt.sm_guid, objekt.sm_iconSmall);
            }
        }

        /// <summary>
        /// Markiert den Knoten des Elementes fett (marked) und grau (hidden).
        /// </summary>
        public void sm_setTreeNodeImage(string guid, bool marked, bool hidden)
        {
            if (string.IsNullOrEmpty(guid))
            {
                return;
            }
            foreach (TreeNode node in this.Nodes.Find(guid, true))
            {
                // false resets NodeFont to null, so the tree's own font applies again.
                node.NodeFont = marked ? new Font(this.Font, FontStyle.Bold) : null;
                // false restores the tree's ForeColor; true greys the node.
                node.ForeColor = hidden ? SystemColors.GrayText : this.ForeColor;
                // Die Schrift ändert die Breite; der Text wird neu gesetzt, damit er nicht
                // abgeschnitten wird.
                node.Text = node.Text;
            }
        }

        /// <summary>
        /// Nimmt den aktuellen Text des Objektes in seinen Knoten.
        /// </summary>
        public void sm_setTreeNodeText(SM_Objekte objekt)
        {
            if (!SM_SocialMapElementDraft.sm_isAlive(objekt))
            {
                return;
            }
            foreach (TreeNode node in this.Nodes.Find(objekt.sm_guid, true))
            {
                // The tooltip is kept equal to the node text.
                node.Text = node.ToolTipText = objekt.Text;
            }
        }

        /// <summary>
        /// Nimmt die aktuellen Texte aller Elemente (etwa nach dem Wechsel in die anonyme Sicht).
        /// </summary>
        public void sm_reloadTreeNodesText()
        {
            this.BeginUpdate();
            try
            {
                // Starts the recursion at the top-level nodes inside one BeginUpdate/EndUpdate
                // pair, so the tree is redrawn once.
                this.sm_reloadTreeNodesText(this.Nodes);
            }
            finally
            {
                this.EndUpdate();
            }
        }

        /// <summary>
        /// Recurses through all levels. Nodes whose tag is not a live element keep their text, but
        /// their children are still visited; this covers the root, the kind nodes and the user
        /// nodes.
        /// </summary>
        private void sm_reloadTreeNodesText(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                SM_SocialMapElementDraft element = node.Tag as SM_SocialMapElementDraft;
                if (SM_SocialMapElementDraft.sm_isAlive(element))
                {
                    node.Text = node.ToolTipText = element.Text;
                }
                this.sm_reloadTreeNodesText(node.Nodes);
            }
        }

        /// <summary>
        /// Rollt an den Anfang des Baumes.
        /// </summary>
        public void ScrollToTop()
        {
            // An empty tree is left as is.
            if (this.Nodes.Count > 0)
            {
                this.TopNode = this.Nodes[0];
            }
        }

        #endregion

        #region Maus

        /// <summary>
        /// Gezogen wird der Knoten der Zeile, in der die Maus gedrückt wurde, auch wenn der Zug
        /// auf seinem Bild beginnt und die Maus beim Start schon über dem Nachbarn steht.
        /// </summary>
        protected override void OnItemDrag(ItemDragEventArgs e)
        {
            base.OnItemDrag(e);
            // The node stored at mouse down wins over e.Item, which can already be the neighbour.
            // It is then cleared, so each press starts at most one drag.
            TreeNode node = this._dragNode ?? e.Item as TreeNode;
            this._dragNode = null;
            // Only a left drag of a tagged node with sm_doDragDrop set proceeds; the dragged data
            // is the TreeNode itself, offered as a copy.
            if (this.sm_doDragDrop && node != null && node.Tag != null && e.Button == MouseButtons.Left)
            {
                this.DoDragDrop(node, DragDropEffects.Copy);
                // Die Maus hat den Baum beim Ziehen verlassen; sein Tooltip schließt.
                this.OnMouseLeave(EventArgs.Empty);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Only a left press arms a drag; other buttons clear it.
            this._dragNode = e.Button == MouseButtons.Left ? this.GetNodeAt(e.Location) : null;
            // Centres the system drag size on the press point; with a 4x4 drag size at (100,50)
            // the box is (98,48,4,4).
            this._dragBox = new Rectangle(e.Location - new Size(SystemInformation.DragSize.Width / 2, SystemInformation.DragSize.Height / 2), SystemInformation.DragSize);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Der Zug beginnt hier, auch neben dem Text des Knotens, wo der Baum keinen ItemDrag meldet.
            if (this._dragNode != null && e.Button == MouseButtons.Left && !this._dragBox.Contains(e.Location))
            {
                // OnItemDrag clears _dragNode, so later moves of the same press do not start a
                // second drag.
                this.OnItemDrag(new ItemDragEventArgs(MouseButtons.Left, this._dragNode));
                return;
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // A release without a drag disarms it.
            this._dragNode = null;
        }

        protected override void OnBeforeExpand(TreeViewCancelEventArgs e)
        {
            base.OnBeforeExpand(e);
            // Fires before the users node opens, so the listener can set sm_users and the setter
            // refills the node in time.
            if (e.Node != null && e.Node.Name == USERS_NODE && this.sm_userNodeRefresh != null)
            {
                this.sm_userNodeRefresh(this, EventArgs.Empty);
            }
        }

        protected override void OnNodeMouseClick(TreeNodeMouseClickEventArgs e)
        {
            base.OnNodeMouseClick(e);
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            // Any left click clears the old marks first, even when the clicked node holds no live
            // object.
            this.sm_unmark();
            SM_Objekte objekt = e.Node.Tag as SM_Objekte;
            if (!SM_SocialMapElementDraft.sm_isAlive(objekt))
            {
                return;
            }
            // Marks the original and every other live copy of it, but not the clicked copy itself.
            if (this.sm_markCopyOriginalOnClick && objekt.sm_original != null)
            {
                SM_Objekte original = objekt.sm_original;
                this.sm_mark(original.sm_guid);
                foreach (SM_Objekte copy in this.sm_objekts ?? new List<SM_Objekte>())
                {
                    if (SM_SocialMapElementDraft.sm_isAlive(copy) && copy != objekt && copy.sm_original == original)
                    {
                        this.sm_mark(copy.sm_guid);
                    }
                }
            }
            if (this.sm_markRelationPartnerOnClick)
            {
                foreach (SM_RelationLine line in objekt.sm_relationLines)
                {
                    if (!SM_SocialMapElementDraft.sm_isAlive(line))
                    {
                        continue;
                    }
                    // Picks the end of the line that is not the clicked object.
                    SM_SocialMapElementDraft partner = line.sm_startObjekt == objekt ? (SM_SocialMapElementDraft)line.sm_endObjekt : line.sm_startObjekt;
                    if (partner != null)
                    {
                        this.sm_mark(partner.sm_guid);
                    }
                }
            }
        }

        private void sm_mark(string guid)
        {
            foreach (TreeNode node in this.Nodes.Find(guid, true))
            {
                // One guid can match several nodes; each is coloured and recorded for sm_unmark.
                node.BackColor = SystemColors.Info;
                this._markedNodes.Add(node);
            }
        }

        private void sm_unmark()
        {
            foreach (TreeNode node in this._markedNodes)
            {
                // Color.Empty returns each node to the tree's own background.
                node.BackColor = Color.Empty;
            }
            this._markedNodes.Clear();
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The image list is created and owned by this tree, so it is disposed here
                // together with the control.
                this._imageList.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
