using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace MSGtoPSTConverter
{
    public static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.WriteLine("Usage: MSGtoPSTConverter.exe <folder of .msg files>");
                return;
            }
            Application.Run(CreateExportOptions(args[0]));
        }

        /// <summary>
        /// Builds the export window for a folder and its subfolders. The root node's text is the
        /// folder's full path and each child's text is its folder name, so TreeNode.FullPath is a
        /// disk path. FolderList lists the root first, and every folder is checked.
        /// </summary>
        public static ExportOptions CreateExportOptions(string folder)
        {
            string rootPath = Path.GetFullPath(folder);
            var form = new ExportOptions
            {
                treeView = new TreeView { PathSeparator = Path.DirectorySeparatorChar.ToString() },
                FolderList = new List<clsFolderList>(),
                DestinationStoreName = new DirectoryInfo(rootPath).Name
            };
            AddFolderNode(form.treeView.Nodes, rootPath, rootPath, form.FolderList);
            return form;
        }

        private static void AddFolderNode(TreeNodeCollection nodes, string text, string path, List<clsFolderList> folderList)
        {
            TreeNode node = nodes.Add(text);
            node.Checked = true;
            folderList.Add(new clsFolderList { TreeNode = node });
            foreach (string directory in Directory.GetDirectories(path))
            {
                AddFolderNode(node.Nodes, Path.GetFileName(directory), directory, folderList);
            }
        }
    }
}
