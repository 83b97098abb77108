using System.Windows.Forms;

namespace MSGtoPSTConverter
{
    /// <summary>
    /// A folder entry of ExportOptions.FolderList: the tree node of one folder to export.
    /// </summary>
    public class clsFolderList
    {
        public TreeNode TreeNode { get; set; }
    }
}
