/*
 * Builds and refreshes a WinForms TreeView of connection profiles. Profiles are grouped under one
 * folder node per product type, and each node shows a reminder count and a status icon.
 * GenerateTreeNodes clears the tree and rebuilds it: an optional image list, the "All
 * Notifications" root, an optional MivoVio node, then the folders, each holding one child per
 * profile named by its ProfileGUID. It then calls UpdateTreeNodes and restores the selection from
 * UpdateThread.CurrentProfileName. UpdateTreeNodes can also run alone. It finds nodes by their
 * Name, reads counts from UpdateThread.ProfileReminderCounts, rewrites labels as "Name (n)", and
 * puts the grand total on the root.
 */
using System;
using System.Windows.Forms;
using System.IO;
using MivoVio.Data;
using MivoVio.HelperClasses;
using MivoVio.Threads;
using MivoVio.DataHandlers;

namespace MivoVio.HelperClasses
{
    public class TreeViewHelper
    {
        /// <summary>
        /// These values become TreeNode.Name for the fixed nodes. UpdateTreeNodes and the selection
        /// logic find nodes by them, so changing one here changes the lookup key.
        /// </summary>
        public const string TreeAllNotifications = "tvAllNotifications";
        public const string TreeMivoVio = "tvMivoVio";
        public const string TreeSmarterMail = "tvSmarterMail";
        public const string TreeSmarterStats = "tvSmarterStats";
        public const string TreeSmarterTrack = "tvSmarterTrack";
        public const string TreeExternalProvider = "tvExternalProvider";
        public const string TreePluginProvider = "tvPluginProvider";

        /// <summary>
        /// Each index is a position in the ImageList, so it must match the order in which
        /// GenerateTreeNodes adds the images.
        /// </summary>
        public const int StatusActiveAllIndex = 0;
        public const int StatusActiveSomeIndex = 1;
        public const int StatusInactiveIndex = 2;
        public const int OpenStatusIndex = 3;
        public const int ClosedStatusIndex = 4;
        public const int StatusPausedIndex = 5;
        public const int FolderIndex = 6;
        public const int WaitingStatusIndex = 7;

        /// <summary>
        /// Replaces the whole tree. Folder children are keyed by ProfileGUID, and that is what
        /// ConnectionProfileHandler.GetProfile and ProfileReminderCounts are later queried with.
        /// </summary>
        public static void GenerateTreeNodes(ref TreeView tvConnections)
        {
            tvConnections.Nodes.Clear();
            // When any checked image file is missing, no ImageList is attached and nodes get no
            // image indexes at all.
            bool setImages = CheckImages();
            if (setImages)
            {
                // The Add order below defines the *Index constants; inserting or reordering a line
                // shifts every icon.
                tvConnections.ImageList = new ImageList();
                tvConnections.ImageList.Images.Add(System.Drawing.Image.FromFile(@"Images\StatusActiveAll.gif"));
                tvConnections.ImageList.Images.Add(System.Drawing.Image.FromFile(@"Images\StatusActiveSome.gif"));
                tvConnections.ImageList.Images.Add(System.Drawing.Image.FromFile(@"Images\StatusInactive.gif"));
                tvConnections.ImageList.Images.Add(System.Drawing.Image.FromFile(@"Images\OpenStatus.gif"));
                tvConnections.ImageList.Images.Add(System.Drawing.Image.FromFile(@"Images\ClosedStatus.gif"));
                tvConnections.ImageList.Images.Add(System.Drawing.Image.FromFile(@"Images\StatusPaused.gif"));
                tvConnections.ImageList.Images.Add(System.Drawing.Image.FromFile(@"Images\folder.gif"));
                tvConnections.ImageList.Images.Add(System.Drawing.Image.FromFile(@"Images\WaitingStatus.gif"));
            }

            //Add the Root Node.
            TreeNode rootNode = AddTreeRoot(ref tvConnections, TreeViewHelper.TreeAllNotifications, "All Notifications", TreeViewHelper.FolderIndex, setImages);
            TreeNode mivoVioNode = null;
            // The MivoVio node exists only when settings allow it, so later code must tolerate its
            // absence (mivoVioNode stays null).
            if (SettingsHandler.GlobalSettings.ShouldShowMivoVio())
            {
                mivoVioNode = AddTreeRoot(ref tvConnections, TreeViewHelper.TreeMivoVio, "MivoVio", TreeViewHelper.FolderIndex, setImages);
            }
            
            //Get our other roots.
            TreeNode smarterMailNode = GetTreeNode(TreeViewHelper.TreeSmarterMail, "SmarterMail", TreeViewHelper.FolderIndex, setImages);
            TreeNode smarterStatsNode = GetTreeNode(TreeViewHelper.TreeSmarterStats, "SmarterStats", TreeViewHelper.FolderIndex, setImages);
            TreeNode smarterTrackNode = GetTreeNode(TreeViewHelper.TreeSmarterTrack, "SmarterTrack", TreeViewHelper.FolderIndex, setImages);
            TreeNode externalProviderNode = GetTreeNode(TreeViewHelper.TreeExternalProvider, "Web Service Providers", TreeViewHelper.FolderIndex, setImages);
            TreeNode pluginProviderNode = GetTreeNode(TreeViewHelper.TreePluginProvider, "Plugin Providers", TreeViewHelper.FolderIndex, setImages);

            // Each profile becomes a child of the folder matching its ConnectionType; a type not
            // listed in the switch gets no node.
            foreach (ConnectionProfile profile in ConnectionProfileHandler.GetAllProfiles())
            {
                // Profiles that are not Started start with the waiting icon; UpdateTreeNodes then
                // replaces it according to their actual status.
                int imageIndex = (profile.ConnectionStatus == ConnectionProfile.ConnectionStatusType.Started) ? TreeViewHelper.OpenStatusIndex : TreeViewHelper.WaitingStatusIndex;

                switch (profile.ConnectionType)
                {
                    case ConnectionProfile.ConnectionProfileType.SmarterMail:
                        AddTreeNode(ref smarterMailNode, profile.ProfileGUID, profile.ProfileName, imageIndex, true);
                        break;
                    case ConnectionProfile.ConnectionProfileType.SmarterStats:
                        AddTreeNode(ref smarterStatsNode, profile.ProfileGUID, profile.ProfileName, imageIndex, true);
                        break;
                    case ConnectionProfile.ConnectionProfileType.SmarterTrack:
                        AddTreeNode(ref smarterTrackNode, profile.ProfileGUID, profile.ProfileName, imageIndex, true);
                        break;
                    case ConnectionProfile.ConnectionProfileType.ExternalProvider:
                        AddTreeNode(ref externalProviderNode, profile.ProfileGUID, profile.ProfileName, imageIndex, true);
                        break;
                    case ConnectionProfile.ConnectionProfileType.PluginProvider:
                        // Plugin profiles whose plugin is not available are left out of the tree
                        // entirely, so they also get no count refresh.
                        if (PluginHandler.IsPluginAvailable(profile.ProfileGUID))
                            AddTreeNode(ref pluginProviderNode, profile.ProfileGUID, profile.ProfileName, imageIndex, true);
                        break;
                }
            }

            // The folders were built detached, so their children are already attached when each is
            // added. They become top-level siblings after root and MivoVio, in this order, not
            // children of the root.
            tvConnections.Nodes.Add(smarterMailNode);
            smarterMailNode.ExpandAll();
            tvConnections.Nodes.Add(smarterTrackNode);
            smarterTrackNode.ExpandAll();
            tvConnections.Nodes.Add(smarterStatsNode);
            smarterStatsNode.ExpandAll();
            tvConnections.Nodes.Add(externalProviderNode);
            externalProviderNode.ExpandAll();
            tvConnections.Nodes.Add(pluginProviderNode);
            pluginProviderNode.ExpandAll();

            // Sets counts and replaces the initial Open/Waiting icons with ones based on each
            // profile's real status; it relies on the nodes added above.
            UpdateTreeNodes(ref tvConnections);

            rootNode.ExpandAll();

            // This may be a fixed node key (tvMivoVio, tvAllNotifications) or a profile GUID, so
            // both are tried below.
            string currentNode = UpdateThread.CurrentProfileName;
            bool nodeSelected = false;

            //Set the focused node.
            switch (currentNode)
            {
                // If MivoVio is hidden, nodeSelected stays false and the GUID search below runs,
                // which finds nothing for this key.
                case TreeMivoVio:
                    if (mivoVioNode != null)
                    {
                        tvConnections.SelectedNode = mivoVioNode;
                        nodeSelected = true;
                    }
                    break;
                case TreeAllNotifications:
                    tvConnections.SelectedNode = rootNode;
                    nodeSelected = true;
                    break;
            }

            // With no saved name, the first top-level node is chosen. Otherwise the search only
            // looks one level down, at profile children. If nothing matches, no node is selected,
            // because the tree was cleared above.
            if (!nodeSelected)
            {
                if (string.IsNullOrEmpty(currentNode) && tvConnections.Nodes.Count > 0)
                    tvConnections.SelectedNode = tvConnections.Nodes[0];
                else
                {
                    bool found = false;
                    foreach (TreeNode node in tvConnections.Nodes)
                    {
                        foreach (TreeNode childNode in node.Nodes)
                        {
                            if (childNode.Name == currentNode)
                            {
                                tvConnections.SelectedNode = childNode;
                                found = true;
                                break;
                            }
                        }
                        if (found)
                            break;
                    }
                }
            }
            tvConnections.Focus();
        }
        /// <summary>
        /// Refreshes labels and icons on an existing tree without rebuilding it. An empty tree
        /// means GenerateTreeNodes has not run yet, so there is nothing to update.
        /// </summary>
        public static void UpdateTreeNodes(ref TreeView tvConnections)
        {
            if (tvConnections.Nodes.Count == 0)
                return;

            TreeNode rootNode = null;
            TreeNode mivoVioNode = null;
            TreeNode smarterMailNode = null;
            TreeNode smarterTrackNode = null;
            TreeNode smarterStatsNode = null;
            TreeNode webserviceProviderNode = null;
            TreeNode pluginProviderNode = null;

            // Nodes are matched by Name rather than position; any folder not found stays null, and
            // UpdateProductNodes and AddEndCount both skip null.
            foreach (TreeNode node in tvConnections.Nodes)
            {
                switch (node.Name)
                {
                    case TreeAllNotifications:
                        rootNode = node;
                        break;
                    case TreeMivoVio:
                        mivoVioNode = node;
                        break;
                    case TreeSmarterMail:
                        smarterMailNode = node;
                        break;
                    case TreeSmarterStats:
                        smarterStatsNode = node;
                        break;
                    case TreeSmarterTrack:
                        smarterTrackNode = node;
                        break;
                    case TreeExternalProvider:
                        webserviceProviderNode = node;
                        break;
                    case TreePluginProvider:
                        pluginProviderNode = node;
                        break;
                }
            }

            // The total is passed by ref through each folder in turn. For example, SmarterMail
            // profiles with 2 and 3 reminders plus 4 MivoVio reminders give "SmarterMail (5)",
            // "MivoVio (4)" and "All Notifications (9)".
            int totalReminders = 0;
            UpdateProductNodes(smarterMailNode, ref totalReminders);
            UpdateProductNodes(smarterTrackNode, ref totalReminders);
            UpdateProductNodes(smarterStatsNode, ref totalReminders);
            UpdateProductNodes(webserviceProviderNode, ref totalReminders);
            UpdateProductNodes(mivoVioNode, ref totalReminders);
            UpdateProductNodes(pluginProviderNode, ref totalReminders);

            // The root is never passed to UpdateProductNodes; its label comes only from this sum.
            AddEndCount(rootNode, "All Notifications", totalReminders);
        }
        /// <summary>
        /// Sets the counts and icons for one folder's children, then its own label, and adds the
        /// folder's sum to totalReminders. A null node adds nothing.
        /// </summary>
        private static void UpdateProductNodes(TreeNode updateNode, ref int totalReminders)
        {
            if (updateNode == null)
                return;

            int productReminders = 0;

            // The MivoVio folder has no profile children; its count is looked up under one
            // fixed key.
            if (updateNode.Name == TreeMivoVio)
            {
                int mivoVioReminders = 0;
                // A missing key leaves mivoVioReminders at 0, so the label shows just "MivoVio".
                UpdateThread.ProfileReminderCounts.TryGetValue(UpdateThread.INTERNALREMINDERSKEY, out mivoVioReminders);
                AddEndCount(updateNode, "MivoVio", mivoVioReminders);

                productReminders += mivoVioReminders;
            }
            else
            {
                foreach (TreeNode childNode in updateNode.Nodes)
                {
                    // The child's Name is the ProfileGUID set in GenerateTreeNodes, used here for
                    // both the profile and the count lookups.
                    ConnectionProfile profile = ConnectionProfileHandler.GetProfile(childNode.Name);

                    int childReminders = 0;

                    // Negative counts are not added to the folder total. The raw value still
                    // reaches AddEndCount, which shows the plain name for anything not above zero.
                    if (UpdateThread.ProfileReminderCounts.TryGetValue(childNode.Name, out childReminders) && childReminders > -1)
                    {
                        productReminders += childReminders;
                    }

                    // A child whose profile no longer exists keeps its old text and icon, though
                    // any count it has still goes into the folder total.
                    if (profile != null)
                    {
                        AddEndCount(childNode, profile.ProfileName, childReminders);
                        UpdateStatusImage(childNode, profile.ConnectionStatus);
                    }
                }

                // The label is rebuilt from a fixed base name, not from the node's current Text,
                // so the counts from earlier refreshes do not pile up.
                string pName = string.Empty;
                switch (updateNode.Name)
                {
                    case TreeAllNotifications:
                        pName = "All Notifications";
                        break;
                    case TreeSmarterMail:
                        pName = "SmarterMail";
                        break;
                    case TreeSmarterTrack:
                        pName = "SmarterTrack";
                        break;
                    case TreeSmarterStats:
                        pName = "SmarterStats";
                        break;
                    case TreeExternalProvider:
                        pName = "Web Service Providers";
                        break;
                    case TreePluginProvider:
                        pName = "Plugin Providers";
                        break;
                }
                AddEndCount(updateNode, pName, productReminders);
            }

            // MivoVio's count is added to the total here, so the root's sum includes it.
            totalReminders += productReminders;
        }
        /// <summary>
        /// Creates a child under parentNode; with setImages false, the node keeps the TreeView's
        /// default image settings.
        /// </summary>
        private static TreeNode AddTreeNode(ref TreeNode parentNode, string name, string text, int imageIndex, bool setImages)
        {
            TreeNode output = new TreeNode();
            output.Text = text;

            if (setImages)
            {
                output.ImageIndex = imageIndex;
                output.SelectedImageIndex = imageIndex;
            }

            output.Name = name;
            parentNode.Nodes.Add(output);
            return output;
        }
        /// <summary>
        /// Like AddTreeNode, but attaches the new node directly to the TreeView's top level.
        /// </summary>
        private static TreeNode AddTreeRoot(ref TreeView treeView, string name, string text, int imageIndex, bool setImages)
        {
            TreeNode output = new TreeNode();
            output.Text = text;

            if (setImages)
            {
                output.ImageIndex = imageIndex;
                output.SelectedImageIndex = imageIndex;
            }

            output.Name = name;
            treeView.Nodes.Add(output);
            return output;
        }
        /// <summary>
        /// Builds a node without attaching it; the caller must add it to a tree or parent itself.
        /// </summary>
        private static TreeNode GetTreeNode(string name, string text, int imageIndex, bool setImages)
        {
            TreeNode output = new TreeNode();
            output.Text = text;

            if (setImages)
            {
                output.ImageIndex = imageIndex;
                output.SelectedImageIndex = imageIndex;
            }

            output.Name = name;
            return output;
        }
        /// <summary>
        /// Overwrites Text from the given base name. ("SmarterMail", 5) gives "SmarterMail (5)"; a
        /// count of 0 or below gives "SmarterMail".
        /// </summary>
        private static void AddEndCount(TreeNode node, string name, int count)
        {
            if (node == null)
                return;

            if (count > 0)
            {
                node.Text = name + " (" + count + ")";
            }
            else
            {
                node.Text = name;
            }
        }
        /// <summary>
        /// Started maps to the open icon and Paused to the waiting icon. Every other status,
        /// including ones added to the enum later, gets the closed icon.
        /// </summary>
        private static void UpdateStatusImage(TreeNode node, ConnectionProfile.ConnectionStatusType connectionStatus)
        {
            if (connectionStatus == ConnectionProfile.ConnectionStatusType.Started)
            {
                node.ImageIndex = OpenStatusIndex;
                node.SelectedImageIndex = OpenStatusIndex;
            }
            else if (connectionStatus == ConnectionProfile.ConnectionStatusType.Paused)
            {
                node.ImageIndex = WaitingStatusIndex;
                node.SelectedImageIndex = WaitingStatusIndex;
            }
            else
            {
                node.ImageIndex = ClosedStatusIndex;
                node.SelectedImageIndex = ClosedStatusIndex;
            }
        }
        /// <summary>
        /// Picks a folder-level icon from how many children are active. With 3 children and
        /// activeCount 3 it gives ActiveAll, with 1 ActiveSome, with 0 Inactive. A node with no
        /// children and activeCount 0 matches the count and gets ActiveAll.
        /// </summary>
        private static void UpdateStatusImage(TreeNode node, int activeCount, int? activeSomeCount)
        {
            if (activeCount == node.Nodes.Count)
            {
                node.ImageIndex = StatusActiveAllIndex;
                node.SelectedImageIndex = StatusActiveAllIndex;
            }
            else if (activeCount > 0 || (activeSomeCount.HasValue && activeSomeCount.Value > 0))
            {
                node.ImageIndex = StatusActiveSomeIndex;
                node.SelectedImageIndex = StatusActiveSomeIndex;
            }
            else
            {
                node.ImageIndex = StatusInactiveIndex;
                node.SelectedImageIndex = StatusInactiveIndex;
            }
        }
        /// <summary>
        /// The paths are relative, so they resolve against the process's current directory, not the
        /// executable's folder; the same applies to the Image.FromFile calls.
        /// </summary>
        private static bool CheckImages()
        {
            return File.Exists(@"Images\StatusActiveAll.gif") &&
                File.Exists(@"Images\StatusActiveSome.gif") &&
                File.Exists(@"Images\StatusInactive.gif") &&
                File.Exists(@"Images\OpenStatus.gif") &&
                File.Exists(@"Images\ClosedStatus.gif") &&
                File.Exists(@"Images\StatusPaused.gif") &&
                File.Exists(@"Images\folder.gif");
        }
    }
}
