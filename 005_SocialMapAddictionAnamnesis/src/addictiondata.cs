/*
 * Declares the addictiondata class, which has no members.
 */
using System.Windows.Forms;

class addictiondata
{
}
