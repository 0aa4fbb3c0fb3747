/*
 * Builds a two-pane folder and file browser and reports each choice through SelectedFileChanged.
 * The tree starts with two root folders, each carrying a placeholder child, and a folder's
 * sub-folders are read only when it is first expanded. Selecting a folder, by the user or through
 * SelectedNode, refills the right-hand list from the first pattern group of m_strFileFilter.
 * Selecting a list item reports the full path stored in its Tag. m_bSelectingNode stops a folder
 * selected in code from being handled twice.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Alvelio.Extension
{
    /// <summary>
    /// Arguments of ItiFileExplorer.SelectedFileChanged: the full path of the chosen file, or ""
    /// when a folder was chosen.
    /// </summary>
    public class SelectedFileChangedEventArgs : EventArgs
    {
        private string m_strFileName;
        public SelectedFileChangedEventArgs(string strFileName)
        {
            m_strFileName = strFileName;
        }
        public string FileName
        {
            get { return m_strFileName; }
        }
    }

    public delegate void SelectedFileChangedEventHandler(object sender, SelectedFileChangedEventArgs e);

    /// <summary>
    /// Folder tree on the left ("/" and the user's home folder), files of the selected folder on
    /// the right, shown through the first pattern group of FileFilter. Choosing a folder raises
    /// SelectedFileChanged with "", choosing a file raises it with the file's full path.
    /// </summary>
    public class ItiFileExplorer : UserControl
    {
        private SplitContainer m_splitContainer;
        private TreeView m_treeFolder;
        private ListView m_listFile;
        private TreeNode m_nodeHome;
        /// <summary>
        /// The first group's pattern is "*.*", which FillFileList turns into "*", so every
        /// non-hidden file is listed.
        /// </summary>
        private string m_strFileFilter = "All Files(*.*)|*.*||";
        /// <summary>
        /// True only while the SelectedNode setter assigns the tree's selection, so AfterSelect
        /// skips its SelectFolder call and the setter makes that call itself.
        /// </summary>
        private bool m_bSelectingNode = false;

        public event SelectedFileChangedEventHandler SelectedFileChanged;

        public ItiFileExplorer()
        {
            m_splitContainer = new SplitContainer();
            m_treeFolder = new TreeView();
            m_listFile = new ListView();
            m_splitContainer.SuspendLayout();
            SuspendLayout();

            m_treeFolder.Dock = DockStyle.Fill;
            m_treeFolder.HideSelection = false;
            m_treeFolder.BeforeExpand += new TreeViewCancelEventHandler(treeFolder_BeforeExpand);
            m_treeFolder.AfterSelect += new TreeViewEventHandler(treeFolder_AfterSelect);

            m_listFile.Dock = DockStyle.Fill;
            m_listFile.MultiSelect = false;
            m_listFile.HideSelection = false;
            m_listFile.View = View.LargeIcon;
            m_listFile.Columns.Add("名前", 200);
            m_listFile.ItemSelectionChanged += new ListViewItemSelectionChangedEventHandler(listFile_ItemSelectionChanged);

            m_splitContainer.Dock = DockStyle.Fill;
            m_splitContainer.Panel1.Controls.Add(m_treeFolder);
            m_splitContainer.Panel2.Controls.Add(m_listFile);
            Controls.Add(m_splitContainer);

            // Each root gets a placeholder child, so it shows an expand arrow before its folder
            // has been read.
            m_treeFolder.Nodes.Add(MakeFolderNode("/", "/"));
            string strHome = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            m_nodeHome = MakeFolderNode(strHome, strHome);
            m_treeFolder.Nodes.Add(m_nodeHome);

            m_splitContainer.ResumeLayout(false);
            ResumeLayout(false);
        }

        #region Properties
        /// <summary>
        /// OpenFileDialog-style filter ("name|*.a;*.b|name|*.c"); the list shows the files that
        /// match a pattern of the first group.
        /// </summary>
        public string FileFilter
        {
            get { return m_strFileFilter; }
            set
            {
                // A null filter is stored as "", which splits into one piece, so FillFileList
                // falls back to "*" and lists every file.
                m_strFileFilter = value == null ? "" : value;
                // Refills the list for the current folder without raising SelectedFileChanged.
                if (m_treeFolder.SelectedNode != null) FillFileList((string)m_treeFolder.SelectedNode.Tag);
            }
        }

        public View ListViewMode
        {
            get { return m_listFile.View; }
            set { m_listFile.View = value; }
        }

        /// <summary>
        /// The selected folder node. A node that is not of this tree (the dialogs' designers hand
        /// over their own "My Documents" node) selects the user's home folder.
        /// </summary>
        public TreeNode SelectedNode
        {
            get { return m_treeFolder.SelectedNode; }
            set
            {
                // Any node that is not in this tree, including null, falls back to the home node.
                TreeNode node = (value != null && value.TreeView == m_treeFolder) ? value : m_nodeHome;
                m_bSelectingNode = true;
                m_treeFolder.SelectedNode = node;
                m_bSelectingNode = false;
                // Expanding a node that still has its placeholder makes BeforeExpand read its
                // sub-folders first.
                node.Expand();
                // Runs even when the node was already selected, so the list is refilled and the
                // event raised in that case too.
                SelectFolder(node);
            }
        }

        public int SplitterDistance
        {
            get { return m_splitContainer.SplitterDistance; }
            set { m_splitContainer.SplitterDistance = value; }
        }
        #endregion

        #region Tree and list
        private TreeNode MakeFolderNode(string strText, string strPath)
        {
            TreeNode node = new TreeNode(strText);
            // The Tag holds the full path, which BeforeExpand and SelectFolder cast back to a
            // string.
            node.Tag = strPath;
            //展開されるまでの仮の子 (Tag なし)
            node.Nodes.Add(new TreeNode(""));
            return node;
        }

        private void treeFolder_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            TreeNode node = e.Node;
            // A single child with a null Tag can only be the placeholder, so a folder is read once
            // and later expands keep the old children. A folder with no sub-folders ends up with
            // no children and loses its arrow.
            if (node.Nodes.Count != 1 || node.Nodes[0].Tag != null) return;
            node.Nodes.Clear();
            foreach (string strDir in GetEntries((string)node.Tag, true))
                node.Nodes.Add(MakeFolderNode(Path.GetFileName(strDir), strDir));
        }

        private void treeFolder_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (m_bSelectingNode) return;
            SelectFolder(e.Node);
        }

        private void SelectFolder(TreeNode node)
        {
            FillFileList((string)node.Tag);
            OnSelectedFileChanged("");
        }

        private void FillFileList(string strFolder)
        {
            // Only the first pattern group counts, as the default filter of a file dialog.
            string[] arrayFilter = m_strFileFilter.Split('|');
            // For ImageCodec's filter, piece 1 is the list "*.bmp;*.jpg;...". A filter like
            // "name|" gives an empty piece, no patterns are built and no file is shown.
            string strPatterns = arrayFilter.Length > 1 ? arrayFilter[1] : "*";
            List<Regex> listPattern = new List<Regex>();
            foreach (string strPattern in strPatterns.Split(';'))
            {
                string str = strPattern.Trim();
                if (str == "") continue;
                // "*" also matches names without a dot, which "*.*" would not after the conversion
                // below.
                if (str == "*.*") str = "*";
                // Escaping turns "*.jpg" into "\*\.jpg", and the replaces give "^.*\.jpg$". The
                // match ignores case, so "A.JPG" is listed.
                listPattern.Add(new Regex("^" + Regex.Escape(str).Replace("\\*", ".*").Replace("\\?", ".") + "$",
                    RegexOptions.IgnoreCase));
            }

            // BeginUpdate holds repainting until EndUpdate, after the list has been cleared and
            // refilled.
            m_listFile.BeginUpdate();
            m_listFile.Items.Clear();
            foreach (string strFile in GetEntries(strFolder, false))
            {
                string strName = Path.GetFileName(strFile);
                foreach (Regex regex in listPattern)
                {
                    if (regex.IsMatch(strName))
                    {
                        ListViewItem item = m_listFile.Items.Add(strName);
                        item.Tag = strFile;
                        // Stops at the first matching pattern, so a file that matches several is
                        // added once.
                        break;
                    }
                }
            }
            m_listFile.EndUpdate();
        }

        /// <summary>
        /// Sub-folders or files of a folder, sorted, without hidden (dot) entries; a folder that
        /// cannot be read gives none.
        /// </summary>
        private string[] GetEntries(string strFolder, bool bFolders)
        {
            List<string> listEntry = new List<string>();
            try
            {
                // Entries whose name starts with "." are left out. A read error throws before any
                // entry is added, so the result is empty.
                string[] arrayEntry = bFolders ? Directory.GetDirectories(strFolder) : Directory.GetFiles(strFolder);
                foreach (string strEntry in arrayEntry)
                    if (!Path.GetFileName(strEntry).StartsWith(".")) listEntry.Add(strEntry);
            }
            catch (UnauthorizedAccessException) { }
            catch (IOException) { }
            // Ordinal order puts uppercase before lowercase, so "B.png" comes before "a.png".
            listEntry.Sort(StringComparer.Ordinal);
            return listEntry.ToArray();
        }

        private void listFile_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            // Deselection also raises ItemSelectionChanged, but only a newly selected item is
            // reported.
            if (e.IsSelected) OnSelectedFileChanged((string)e.Item.Tag);
        }

        private void OnSelectedFileChanged(string strFileName)
        {
            if (SelectedFileChanged != null)
                SelectedFileChanged(this, new SelectedFileChangedEventArgs(strFileName));
        }
        #endregion
    }
}
