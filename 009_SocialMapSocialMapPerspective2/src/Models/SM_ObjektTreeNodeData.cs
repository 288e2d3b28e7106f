/*
 * Wraps an SM_ObjektDrawingModel as read-only tree-node data, forwarding image, element type,
 * order and guid to it and choosing which text and name to show. The useAsIndex flag, fixed at
 * construction, picks which of the drawing model's two object names becomes the node's name.
 */
using SocialMap.Core.Models;
using SocialMap.SocialMapPerspective2.Data;
using System.Drawing;

namespace SocialMap.SocialMapPerspective2.Models
{
    public class SM_ObjektTreeNodeData : SM_ModelBase
    {
        bool _sm_useAsIndex;
        SM_ObjektDrawingModel _sm_objektDrawingData;
        
        public SM_ObjektTreeNodeData(SM_ObjektDrawingModel objektDrawingData, bool useAsIndex)
        {
            _sm_objektDrawingData = objektDrawingData;
            _sm_useAsIndex = useAsIndex;
        }
        /// <summary>
        /// Defaults useAsIndex to false, so sm_objectName returns sm_objectname.
        /// </summary>
        public SM_ObjektTreeNodeData(SM_ObjektDrawingModel objektDrawingData)
            : this(objektDrawingData, false)
        {
        }

        public bool sm_useAsIndex { get { return _sm_useAsIndex; } }

        public Image sm_image { get { return _sm_objektDrawingData.sm_image; } }
        public SM_ElementTypes sm_elementType { get { return _sm_objektDrawingData.sm_elementType; } }
        /// <summary>
        /// The setter discards assignments, so reads always come from the drawing model's order.
        /// </summary>
        public override int sm_order
        {
            get { return _sm_objektDrawingData.sm_order; }
            set { }
        }
        public string sm_text 
        {
            get
            {
                // Edited text wins only when non-empty; null or "" falls back to sm_text.
                if (!string.IsNullOrEmpty(_sm_objektDrawingData.sm_newText))
                {
                    return _sm_objektDrawingData.sm_newText;
                }
                return _sm_objektDrawingData.sm_text;
            }
        }
        /// <summary>
        /// The name mirrors sm_objectName; assigning to it has no effect.
        /// </summary>
        public override string sm_name
        {
            get { return sm_objectName; }
            set { }
        }
        public override string sm_guid {
            get{return _sm_objektDrawingData.sm_guid; }
            set{}
        }
        public string sm_objectName
        {
            get
            {
                // With useAsIndex true, sm_newObjectName is returned even when empty, with no
                // fallback as in sm_text.
                if (sm_useAsIndex) { return _sm_objektDrawingData.sm_newObjectName; }
                return _sm_objektDrawingData.sm_objectname;
            }
        }

        public SM_ObjektDrawingModel sm_objektDrawingData { get { return _sm_objektDrawingData; } }

    }
}
