using System.Windows.Forms;
namespace CALDARIX.Controls.Forms
{
    public class TreeViewCALDARIX: TreeView
    {

	    /// <summary>
	    /// The selected image key is set to the normal key before selection, so a node keeps its
	    /// usual icon instead of a separate selected image.
	    /// </summary>
	    protected override void OnBeforeSelect(TreeViewCancelEventArgs e)
        {
		    //	Until the control fully supports themes, must set the selected
		    //  image to the normal image before selecting it to prevent the 
		    //	node from appearing selected after it's been clicked away.

		    e.Node.SelectedImageKey = e.Node.ImageKey;
		    base.OnBeforeSelect (e);
	    }
    }
}
