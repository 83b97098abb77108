/*
 * Exports message files from checked folders into a PST store, driven by a Windows Forms dialog.
 * OK asks for an export folder if none is set, then runs LoadData on a BackgroundWorker. LoadData
 * opens a store through getPSTPath and CreatePST. For each checked FolderList entry it rebuilds
 * the folder path in the PST with AddFolder and then initFolder, and adds each matching file as a
 * MapiMessage to the folder that initFolder leaves in outlookFolder. The worker changes controls
 * only through Invoke, and the Close button stops it through the shared stopItems flag. Further
 * helpers build MIME messages, convert and read text, and look up tree nodes.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Aspose.Email.Outlook.Pst;
using Aspose.Email.Outlook;
using System.ComponentModel;
using Aspose.Email;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using LumiSoft.Net.Mime;

namespace MSGtoPSTConverter
{
    public class ExportOptions : Form
    {

        #region Variable Declaration
        /// <summary>
        /// Selected export mode, held as a string table entry. The constructor and OptionsCancel
        /// set entry 0, and LoadData runs the PST export only when the mode equals that entry.
        /// </summary>
        private string exportOption;
        /// <summary>
        /// Folder the PST file is written to. Only BrowseExportFolder sets it, when the user
        /// confirms the dialog, and okButton_Click won't start an export while it is null or empty.
        /// </summary>
        private string exportFolderPath;
        private Mime emlfile;
        /// <summary>
        /// Thread that cancelButton_Click and ExportOptions_FormClosing try to suspend. The export
        /// itself runs on the BackgroundWorker created in okButton_Click.
        /// </summary>
        private Thread objthread;
        private ThreadStart objthreadStart;
        private PersonalStorage p;
        /// <summary>
        /// Store opened by CreatePST and used by AddFolder and initFolder. ReleaseStore disposes it
        /// when LoadData ends but leaves the field set, so the next export replaces it.
        /// </summary>
        private PersonalStorage outlookStore;
        /// <summary>
        /// Folder that messages are added to. initFolder sets it and LoadData's AddMessage call
        /// reads it, so initFolder must run for a tree node before that node's files are added.
        /// </summary>
        private FolderInfo outlookFolder;
        private string PSTFilePath;
        private int TaskNo = 0;
        private string Destinationpath;
        private string sourcepath;
        /// <summary>
        /// Stop flag shared with the worker. okButton_Click resets it to 0 and cancelButton_Click
        /// sets 1 on the UI thread. LoadData checks it before each folder, before each file and
        /// before its completion message.
        /// </summary>
        private int stopItems = 0;
        private int closeOption = 0;
        private string tempFilePath;
        private StreamWriter sw;
        private System.ComponentModel.IContainer components = null;
        #endregion

        public TreeView treeView { get; set; }
        /// <summary>
        /// Compared with table entry 58. When they differ, okButton_Click shows entry 70 before
        /// starting, and LoadData adds at most 30 matching files per folder.
        /// </summary>
        public string SoftwareAs { get; set; }
        /// <summary>
        /// Used as the file name part in getPSTPath and, when not empty, as the display name
        /// CreatePST gives the store.
        /// </summary>
        public string DestinationStoreName { get; set; }
        public string SourceOSTPath { get; set; }
        /// <summary>
        /// Folders to export. LoadData treats the first entry's TreeNode.FullPath as the root,
        /// exports only entries whose node is checked, and reads each node's FullPath as a
        /// directory on disk.
        /// </summary>
        public List<clsFolderList> FolderList { get; set; }
        public string tempPath { get; set; }

        #region Constructor
        /// <summary>
        /// InitializeComponent runs first so the controls exist before any handler uses them. The
        /// mode then defaults to entry 0, the one LoadData exports for, and PSTFilePath starts
        /// empty; LoadData passes it to getPSTPath.
        /// </summary>
        public ExportOptions()
        {

            InitializeComponent();
            exportOption = StringTable.Get(0);
            PSTFilePath = ""; 
        }
        #endregion
        #region Events
        /// <summary>
        /// Sets mode entry 10. LoadData's export branch runs only when the mode equals entry 0; for
        /// any other value it goes straight to the completion message.
        /// </summary>
        private void OtherOptions(object o, EventArgs e)
        {
            exportOption = StringTable.Get(10);
        }
        /// <summary>
        /// Starts an export when a mode is set and the button text equals entry 20, and closes the
        /// form otherwise. A missing export folder is asked for first. LoadData then runs in the
        /// background, so this handler returns at once and the dialog stays responsive.
        /// </summary>
        private void okButton_Click(object o, EventArgs e)
        {

            try
            {
                // Make a Global variable to stop the function when click on the cancel button
                stopItems = 0;
                // BackgroundWorker used for the loading and this will call when user click on the OK button button
                // For each folder the function called
                if (exportOption != "" && okButton.Text == StringTable.Get(20))
                {
                    // Without an export folder the PST would be written at the drive root: ask for
                    // one first, and start nothing while none is chosen.
                    if (string.IsNullOrEmpty(this.exportFolderPath)) BrowseExportFolder(o, e);
                    if (string.IsNullOrEmpty(this.exportFolderPath)) return;
                    // The same SoftwareAs test caps each folder at 30 files in LoadData. The
                    // message box is modal, so the worker starts only after it is dismissed.
                    if (this.SoftwareAs != StringTable.Get(58))
                    {
                        MessageBox.Show(StringTable.Get(70));
                    }
                    try
                    {
                        // The worker runs LoadData on a thread-pool thread, so LoadData wraps each
                        // control update in an InvokeRequired check. No completion handler is
                        // attached: LoadData reports success and errors itself.
                        BackgroundWorker bw = new BackgroundWorker();
                        bw.DoWork += new DoWorkEventHandler(LoadData);
                        bw.RunWorkerAsync();
                    }

                    catch (Exception ex)
                    {

                    }
                }
                else
                {
                    // Reached when no mode is set or the button text differs from entry 20.
                    // Closing also raises ExportOptions_FormClosing.
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }


        }
        /// <summary>
        /// This is the main function where actual conversion logic is placed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="doWorkEventArgs"></param>
        public void LoadData(object sender, DoWorkEventArgs doWorkEventArgs)
        {
            // The whole export sits in one try, so any error that escapes the inner catches
            // reaches the single catch below, which shows it and re-enables OK. The finally
            // releases the store in every case.
            try
            {
                // OK is disabled first, so it can't be clicked again while this run holds the
                // store.
                if (okButton.InvokeRequired)
                {


                    // Invoke blocks this worker until the UI thread has run the delegate, so OK is
                    // already disabled before any folder work begins.
                    okButton.Invoke((MethodInvoker)delegate ()
                    {
                        // Running on the UI thread
                        okButton.Enabled = false;

                    });
                }
                else
                {
                    okButton.Enabled = false;
                }

                // Only mode entry 0 exports. getPSTPath adds a timestamp when the default file
                // name is taken, so CreatePST here usually creates a new file rather than opening
                // one.
                if (exportOption == StringTable.Get(0))
                {
                    // Create or open the PST file, DestinationStoreName is the display name of the PST

                    CreatePST(getPSTPath(PSTFilePath), this.DestinationStoreName);
                    // Loop through the list of folders to get the full path
                    foreach (clsFolderList fol in FolderList)
                    {
                        // Together with the check before each file, this ends the export after the
                        // message being added at that moment.
                        if (stopItems == 1) break;


                        // Only checked folder content will be exported
                        if (fol.TreeNode.Checked)
                        {
                            String rootPath;
                            String FolderPath;
                            String FolderPathTomake;

                            // The first list entry is the root whose path is stripped from the
                            // others, so the list must begin with the root folder's node.
                            rootPath = FolderList[0].TreeNode.FullPath;
                            FolderPath = fol.TreeNode.FullPath;
                            // Replace removes every occurrence of the root path, not only the
                            // leading one. For the root itself the result is empty, and for a
                            // child the result still starts with the directory separator, whose
                            // empty segment AddFolder and initFolder skip.
                            FolderPathTomake = FolderPath.Replace(rootPath, "");

                            // Example: root C:\Mail and folder C:\Mail\Inbox\Old give \Inbox\Old.
                            // AddFolder creates Inbox and then Old under the PST root if they are
                            // missing, using folder type entry 178. initFolder then walks the same
                            // names, finds them and sets outlookFolder to Old. For the root itself
                            // both calls get an empty path and outlookFolder becomes the PST root
                            // folder.
                            AddFolder(FolderPathTomake, StringTable.Get(178));
                            // initFolder must follow AddFolder. AddFolder returns the root path
                            // and leaves outlookFolder unchanged; only initFolder sets the folder
                            // that AddMessage writes to.
                            initFolder(FolderPathTomake);
                            try
                            {

                                // The tree node's FullPath is read as a disk path. The tree's path
                                // separator must therefore match the directory separator that
                                // AddFolder and initFolder split on.
                                var dInfo = new DirectoryInfo(fol.TreeNode.FullPath);
                                // Get the message files of the folder, AddFolder has created the folders in PST


                                if (dInfo.GetFiles().Count() > 0)
                                {
                                    // GetFiles lists the directory again on each call. countfile
                                    // counts every file, whatever its extension, and becomes the
                                    // progress maximum.
                                    int countfile = dInfo.GetFiles().Count();
                                    if (this.lblExportingFolder.InvokeRequired)
                                    {


                                        this.lblExportingFolder.Invoke((MethodInvoker)delegate ()
                                        {
                                            // Running on the UI thread
                                            progressBar.Maximum = countfile;
                                            lblExportingFolder.Text = StringTable.Get(194) + fol.TreeNode.FullPath + StringTable.Get(240);

                                        });
                                    }
                                    else
                                    {
                                        progressBar.Maximum = countfile;
                                        lblExportingFolder.Text = StringTable.Get(194) + fol.TreeNode.FullPath + StringTable.Get(240);
                                    }

                                    if (countfile > 0)
                                    {

                                        // i is declared per folder, so it restarts at 0 for each
                                        // one. It counts only files with the matching extension,
                                        // including ones that fail to load, and drives both the
                                        // 30-file cap and the progress value.
                                        int i = 0;
                                        // For each folder, count the number of files

                                        // Adding Email information to the path 
                                        foreach (FileInfo fi in dInfo.GetFiles())
                                        {
                                            if (stopItems == 1) break;
                                            // Need to stop execution when a limited version is running
                                            string ext = fi.Extension;

                                            // Files whose extension differs from entry 248 are
                                            // passed over without being counted. The == comparison
                                            // is case-sensitive, so the same extension in other
                                            // letter case is passed over too.
                                            if (ext == StringTable.Get(248))
                                            {


                                                i++;
                                                if (this.SoftwareAs != StringTable.Get(58))
                                                {
                                                    // Example: with the cap active, matching files 1 to
                                                    // 30 are added. On the 31st, i becomes 31 and the
                                                    // loop ends before that file is read, and the next
                                                    // folder starts again from 0.
                                                    if (i > 30)
                                                    {
                                                        break;
                                                    }
                                                }

                                                try
                                                {

                                                    // The file is loaded as a MAPI message and added to
                                                    // the folder initFolder chose for this tree node.
                                                    // The subject is read before the add so the progress
                                                    // text can show it.
                                                    MapiMessage aMessage = MapiMessage.FromFile(fi.FullName);
                                                    string subject = aMessage.Subject;

                                                    outlookFolder.AddMessage(aMessage);
                                                    if (lblProgress.InvokeRequired)
                                                    {


                                                        // Invoke runs synchronously, so the delegate sees
                                                        // the current values of i and subject before the
                                                        // loop moves on.
                                                        lblProgress.Invoke((MethodInvoker)delegate ()
                                                        {
                                                            // Running on the UI thread

                                                            // Show the progress of the current message
                                                            progressBar.Value = i;
                                                            lblProgress.Text = StringTable.Get(260) + i + StringTable.Get(294) + subject + StringTable.Get(240);

                                                        });
                                                    }
                                                    else
                                                    {
                                                        lblProgress.Text = StringTable.Get(260) + i + StringTable.Get(294) + subject + StringTable.Get(240);

                                                    }

                                                }

                                                catch (System.Exception ex)
                                                {
                                                    // Skip messages that can not be exported

                                                }
                                            }


                                        }

                                    }
                                }

                            }
                            catch (Exception ex)
                            {
                                // When the folder is not able to read or right the file, there will exception and the export will continue with other folders
                            }

                        }
                    }

                }




                // Close has stopped the export and closed the form: no completion message, and
                // the finally block below releases the store.
                if (stopItems == 1) return;

                // OK is enabled again before the completion box appears, with entries 306 and 368
                // as the box's text and caption.
                if (okButton.InvokeRequired)
                {


                    okButton.Invoke((MethodInvoker)delegate ()
                    {
                        // Running on the UI thread
                        okButton.Enabled = true;

                        MessageBox.Show(StringTable.Get(306), StringTable.Get(368));

                    });
                }
                else
                {
                    okButton.Enabled = true;
                    MessageBox.Show(StringTable.Get(306), StringTable.Get(368));
                }
            }
            catch (Exception ex)
            {

                // Exception while exporting the messages, such as a store that can't be created:
                // the error is shown and OK is enabled again.
                if (okButton.InvokeRequired)
                {
                    // The delegate captures ex and shows its message on the UI thread; Invoke
                    // waits until the box is dismissed.
                    okButton.Invoke((MethodInvoker)delegate ()
                    {
                        okButton.Enabled = true;
                        MessageBox.Show(ex.Message);
                    });
                }
                else
                {
                    okButton.Enabled = true;
                    MessageBox.Show(ex.Message);
                }
            }
            finally
            {
                // The store is released after the completion message has been dismissed, and
                // also when the export was stopped or an exception escaped.
                ReleaseStore();
            }
        }


        /// <summary>
        /// Decodes the bytes as text through a StreamReader, which detects a byte order mark and
        /// otherwise reads UTF-8. The reader and stream are disposed once the text has been read. A
        /// null array makes the MemoryStream constructor throw ArgumentNullException.
        /// </summary>
        private static string ReadTextMessageFromByte(byte[] bMessage)
        {
            using (MemoryStream ms = new MemoryStream(bMessage))
            using (StreamReader sr = new StreamReader(ms))
            {
                return sr.ReadToEnd();
            }
        }
        /// <summary>
        /// Copies sender, recipients, subject and dates from a parsed MIME message onto a MAPI
        /// message. Each entity returned by MimeEntities is visited, so headers on several entities
        /// all apply. From and Subject are overwritten by each later value, while To, Cc and Bcc
        /// addresses are appended, so the same address can appear more than once. Nothing is set
        /// when MimeEntities is null.
        /// </summary>
        public void GetMessageHeader(Mime tempmime, MapiMessage msg)
        {
            // Message content for To, cc, bcc and other properties set to Outlook PST
            #region GetMessageHeader

            if (tempmime.MimeEntities != null)
            {
                foreach (MimeEntity msgMime in tempmime.MimeEntities)
                {

                    if (msgMime.From != null)
                    {
                        try
                        {
                            AddressList addresses = msgMime.From;
                            // Each From address overwrites SenderName and SenderEmailAddress. With
                            // several addresses, the last one that casts to MailboxAddress wins.
                            for (int i = 0; i < addresses.Count; i++)
                            {
                                if (addresses[i] != null)
                                {
                                    // The explicit cast below throws InvalidCastException for an
                                    // address that isn't a MailboxAddress, such as a group. This
                                    // catch skips only that address and the loop goes on.
                                    try
                                    {
                                        // Create variable for the message properties
                                        MailboxAddress address = (MailboxAddress)addresses[i];
                                        if (address != null)
                                        {
                                            // When DisplayName equals "", the email address itself
                                            // becomes SenderName.
                                            if (address.DisplayName != "")
                                            {
                                                msg.SenderName = address.DisplayName;
                                            }
                                            else
                                            {
                                                msg.SenderName = address.EmailAddress;
                                            }

                                            msg.SenderEmailAddress = address.EmailAddress;

                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                        }
                    }

                    if (msgMime.Cc != null)
                    {
                        try
                        {
                            AddressList addresses = msgMime.Cc;
                            for (int i = 0; i < addresses.Count; i++)
                            {
                                if (addresses[i] != null)
                                {
                                    try
                                    {
                                        // Create variable for the message properties
                                        MailboxAddress address = (MailboxAddress)addresses[i];
                                        if (address != null)
                                        {
                                            // Cc addresses are added as MAPI_CC recipients with
                                            // their display names. The recipient list isn't
                                            // cleared first, so recipients already on msg stay.
                                            msg.Recipients.Add(address.EmailAddress, address.DisplayName, MapiRecipientType.MAPI_CC);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                    // Add BCC recipients
                    if (msgMime.Bcc != null)
                    {
                        try
                        {
                            AddressList addresses = msgMime.Bcc;
                            for (int i = 0; i < addresses.Count; i++)
                            {
                                if (addresses[i] != null)
                                {
                                    try
                                    {
                                        // Create variable for the message properties
                                        MailboxAddress address = (MailboxAddress)addresses[i];
                                        if (address != null)
                                        {

                                            // Same pattern as Cc, with the recipient type
                                            // MAPI_BCC.
                                            msg.Recipients.Add(address.EmailAddress, address.DisplayName, MapiRecipientType.MAPI_BCC);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                        }
                    }

                    // Add TO recipients
                    if (msgMime.To != null)
                    {
                        try
                        {
                            AddressList addresses = msgMime.To;
                            for (int i = 0; i < addresses.Count; i++)
                            {
                                if (addresses[i] != null)
                                {
                                    try
                                    {
                                        // Create variable for the message properties
                                        MailboxAddress address = (MailboxAddress)addresses[i];
                                        if (address != null)
                                        {

                                            // To addresses are added after Cc and Bcc, so for each
                                            // entity the recipient list holds them in that order.
                                            msg.Recipients.Add(address.EmailAddress, address.DisplayName, MapiRecipientType.MAPI_TO);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                        }
                    }


                    // Add subject for the message
                    if (msgMime.Subject != null)
                    {
                        // A later entity with a non-null subject replaces an earlier one.
                        msg.Subject = msgMime.Subject;
                    }
                }

                // Both dates come from the main entity only, after the loop. They are set to
                // whatever MainEntity.Date holds whenever MimeEntities isn't null.
                msg.DeliveryTime = tempmime.MainEntity.Date;
                msg.ClientSubmitTime = tempmime.MainEntity.Date;
            }
            #endregion
        }

        /// <summary>
        /// Deletes each occurrence of entry 386 and then of entry 392, using plain string
        /// replacement rather than a regex. A null text throws NullReferenceException at the first
        /// Replace.
        /// </summary>
        private string RemoveNewLine(string text)
        {

            text = text.Replace(StringTable.Get(386), string.Empty);
            return text.Replace(StringTable.Get(392), string.Empty);
        }
        /// <summary>
        /// Create file from byte
        /// </summary>
        /// <param name="_FileName"></param>
        /// <param name="_ByteArray"></param>
        public bool ByteArrayToFile(string _FileName, byte[] _ByteArray)
        {
            // FileMode.Create makes a new file or truncates an existing one, so earlier content is
            // replaced. Any exception is written to the console, with entry 398 as the format
            // string, and yields false. True is returned only after the stream is closed.
            try
            {
                FileStream _FileStream = new FileStream(_FileName, FileMode.Create, FileAccess.Write);
                // Write the byte array to the file
                _FileStream.Write(_ByteArray, 0, _ByteArray.Length);
                _FileStream.Close();
                return true;
            }
            catch (Exception _Exception)
            {
                Console.WriteLine(StringTable.Get(398), _Exception.ToString());
            }

            // Error occured, return false
            return false;
        }

        /// <summary>
        /// This method only create folder path in the PST. If the folder already there no issues
        /// </summary>
        /// <param name="FolderPath"></param>
        /// <returns></returns>
        public String initFolder(String FolderPath)
        {
            // Walks the PST from the root one path segment at a time. It reuses a subfolder whose
            // DisplayName matches the segment, adds one where none does, and stores the last
            // folder reached in outlookFolder.
            try
            {
                // The relative path produced by LoadData starts with the separator. Empty
                // segments are skipped, so the root itself maps to the PST's root folder.
                String[] folders = FolderPath.Split(new[] { Path.DirectorySeparatorChar }, StringSplitOptions.RemoveEmptyEntries);
                //To create any folder structure in PST, first set the RootFolder
                FolderInfo rootfolder = outlookStore.RootFolder;

                // Loop through the folder path directories for whole folder path
                foreach (String folder in folders)
                {
                    // check if the PST file object initialized or not, and the folder loop
                    if (outlookStore != null)
                    {
                        // An error on one segment is swallowed and leaves rootfolder at its
                        // parent, so the following segments are looked up and created one level
                        // higher.
                        try
                        {
                            // The match loop doesn't stop at the first hit: with two subfolders of
                            // the same name, the later one in the enumeration is used. Matching is
                            // case-sensitive string equality.
                            var Subfolders = rootfolder.EnumerateFolders();
                            bool isfolderexist = false;

                            // Loop thourhg the folder tree
                            foreach (FolderInfo subfolder in Subfolders)
                            {
                                if (subfolder.DisplayName == folder)
                                {
                                    isfolderexist = true;
                                    // if the folder contains sub folders then the fodler will be in hte fodler list
                                    rootfolder = subfolder;
                                }
                            }

                            // If the folder is not exist, then add a new one as the subfolder of the parent
                            if (!isfolderexist)
                            {
                                // Unlike AddFolder, this creates the folder without a type
                                // argument. In LoadData, AddFolder has already run for the same
                                // path, so this branch runs only for a segment that is still
                                // missing, for example after AddFolder's attempt to add it threw.
                                rootfolder = rootfolder.AddSubFolder(folder);
                            }
                        }

                        catch
                        {

                        }
                    }
                }
                // outlookFolder changes only when the walk reaches this line. If reading
                // RootFolder throws, the outer catch keeps the earlier outlookFolder, and the
                // return line reads that one.
                outlookFolder = rootfolder;
            }
            catch
            {
            }

            // Returns the full PST path of the folder that messages now go to; LoadData ignores
            // the value.
            return outlookFolder.RetrieveFullPath();
        }

        /// <summary>
        /// Function for creating and initiate the PST file
        /// </summary>
        /// <param name="Path">Path of the PST file including file name</param>
        /// <param name="PSTStoreName">Name of the PST DisplayName</param>
        public void CreatePST(String Path, String PSTStoreName)
        {

            // A missing file is created in Unicode format, and an existing one is opened instead.
            // In both cases outlookStore is replaced.
            if (!File.Exists(Path))
            {
                outlookStore = PersonalStorage.Create(Path, FileFormatVersion.Unicode);
            }
            else
            {
                outlookStore = Aspose.Email.Outlook.Pst.PersonalStorage.FromFile(Path, true);
            }

            // An empty store name skips both the display name change and the predefined folders.
            // The store is still open and is used as it is.
            if (PSTStoreName != "")
            {
                // Set Display name for the PST file
                outlookStore.Store.ChangeDisplayName(PSTStoreName);
                // Create default predefined folders for the PST file
                try
                {
                    // All seven calls share one try, so if one throws, the ones after it are
                    // skipped without a message. The names given for the Inbox, Journal, Notes and
                    // Drafts folders are the same entries AddFolder checks when it picks a folder
                    // type by name.
                    outlookStore.CreatePredefinedFolder(StringTable.Get(466), StandardIpmFolder.Notes);
                    outlookStore.CreatePredefinedFolder(StringTable.Get(486), StandardIpmFolder.Journal);
                    outlookStore.CreatePredefinedFolder(StringTable.Get(506), StandardIpmFolder.Drafts);
                    outlookStore.CreatePredefinedFolder(StringTable.Get(524), StandardIpmFolder.Inbox);
                    outlookStore.CreatePredefinedFolder(StringTable.Get(538), StandardIpmFolder.Contacts);
                    outlookStore.CreatePredefinedFolder(StringTable.Get(554), StandardIpmFolder.Tasks);
                    outlookStore.CreatePredefinedFolder(StringTable.Get(578), StandardIpmFolder.DeletedItems);
                }
                catch
                {
                }
            }

        }

        /// <summary>
        /// Release the PST file
        /// </summary>
        public void ReleaseStore()
        {
            // Disposes the store LoadData used. Any exception, including one from a null
            // outlookStore, is swallowed.
            try
            {
                outlookStore.Dispose();
            }
            catch
            {
                // Do Nothing
            }
        }

        /// <summary>
        /// This function will split the folder path and will add folder by folder into PST file.While adding folder it will 
        /// check if the folder already exist or if its a new folder. While adding new folders it will assign Outlook folder 
        /// type based on the folder type or the folder name
        /// </summary>
        /// <param name="folderPath">Fodler path get from the folder list</param>
        /// <param name="FolderType"> Default folder type for assigning the default folder</param>
        /// <returns></returns>
        public String AddFolder(String folderPath, String FolderType)
        {
            // Split the folder path and add folder one by one  
            String[] folders = folderPath.Split(new[] { Path.DirectorySeparatorChar }, StringSplitOptions.RemoveEmptyEntries);
            // Default folder type assigned to the folder based on the folder name or folder type
            if (FolderType == StringTable.Get(594) || FolderType == StringTable.Get(620))
            {
                // Returns the PST root folder's path, not the path of the last folder added. The
                // incoming type is first normalised in pairs: entries 594 or 620 become 640, 674
                // or 694 become 712, 740 or 752 become 764, 784 or 798 become 810, and 842 or 860
                // become 878. Any other value passes through unchanged.
                FolderType = StringTable.Get(640);
            }
            else if (FolderType == StringTable.Get(674) || FolderType == StringTable.Get(694))
            {
                FolderType = StringTable.Get(712);
            }
            else if (FolderType == StringTable.Get(740) || FolderType == StringTable.Get(752))
            {
                FolderType = StringTable.Get(764);
            }
            else if (FolderType == StringTable.Get(784) || FolderType == StringTable.Get(798))
            {
                FolderType = StringTable.Get(810);
            }
            else if (FolderType == StringTable.Get(842) || FolderType == StringTable.Get(860))
            {
                FolderType = StringTable.Get(878);
            }
            //To create any folder structure in PST, first set the RootFolder
            FolderInfo rootfolder = outlookStore.RootFolder;

            // Loop through the folder path directories for whole folder path
            foreach (String folder in folders)
            {
                // check if the PST file object initialized or not, and the folder loop
                if (outlookStore != null)
                {
                    // As in initFolder, an error on one segment is swallowed and leaves rootfolder
                    // at the parent, so deeper segments are placed one level higher.
                    try
                    {

                        // The lookup doesn't stop at the first match: with duplicate display
                        // names, the later folder is used.
                        var Subfolders = rootfolder.EnumerateFolders();
                        bool isfolderexist = false;

                        // Loop thourhg the folder tree
                        foreach (FolderInfo subfolder in Subfolders)
                        {
                            if (subfolder.DisplayName == folder)
                            {
                                isfolderexist = true;
                                // if the folder contains sub folders then the fodler will be in hte fodler list
                                rootfolder = subfolder;
                            }
                        }

                        

                        // If the folder is not exist, then add a new one as the subfolder of the parent
                        if (!isfolderexist)
                        {
                            // A type is picked by name only when the caller passed "". The pick is
                            // stored back into FolderType, so deeper new segments reuse it instead
                            // of choosing by their own names. Example: with "" and new segments
                            // named entry 486 and then entry 524, the first gets type 878, and the
                            // second also gets 878 rather than 904.
                            if (FolderType == "")
                            {
                                if (folder == StringTable.Get(524))
                                {
                                    FolderType = StringTable.Get(904);
                                }
                                else if (folder == StringTable.Get(486))
                                {
                                    FolderType = StringTable.Get(878);
                                }
                                else if (folder == StringTable.Get(466))
                                {
                                    FolderType = StringTable.Get(640);
                                }
                                else if (folder == StringTable.Get(506))
                                {
                                    FolderType = StringTable.Get(712);
                                }
                                else if (folder == StringTable.Get(784))
                                {
                                    FolderType = StringTable.Get(810);
                                }
                                else if (folder == StringTable.Get(924))
                                {
                                    FolderType = StringTable.Get(764);
                                }
                                else
                                {
                                    FolderType = StringTable.Get(904);
                                }
                            }
                            // Existing folders keep the type they were created with; only new
                            // folders receive FolderType.
                            rootfolder = rootfolder.AddSubFolder(folder, FolderType);
                        }
                    }

                    catch
                    {

                    }
                }
            }

            // When outlook export completed return the root path without PST name
            return outlookStore.RootFolder.RetrieveFullPath();


        }

        /// <summary>
        /// Builds a multipart/mixed MIME message from delimited address strings, a date, a subject,
        /// attachment paths and a body. It writes the message to emlFilePath and returns that path,
        /// or "" when something throws outside the inner guards. Each address block, the date, the
        /// attachments and the body have their own try, so a failure in one of them drops only that
        /// part.
        /// </summary>
        private string GenerateEmlContent(string emlFilePath, string mailBodyFilePath, string htmlBody, string mailBodyEncoding,
            string mailAttachments, string mailFrom, string mailTo, string mailCc, string mailBcc, string mailDate, string mailSubject)
        {
            string emlFileName = "";
            try
            {
                // create a Mime message
                Mime message = new Mime();
                MimeEntity mainEntity = message.MainEntity;
                mainEntity.To = new AddressList();
                // To is trimmed before the empty test. A null mailTo throws here, and the outer
                // catch turns that into an "" result.
                mailTo = mailTo.Trim();
                if (mailTo != "")
                {
                    try
                    {
                        // Both splits use table entries as regular expressions: entry 938
                        // separates addresses, and within one address entry 944 separates a
                        // display name from the address. With one part, the whole text is the
                        // address. With two or more, part 0 is the name and part 1 the address,
                        // after entry 950 in it is replaced by entry 392; any further parts are
                        // ignored.
                        string[] to = Regex.Split(mailTo, StringTable.Get(938));
                        foreach (string sTo in to)
                        {
                            if (sTo != "")
                            {
                                string[] sTotemp = Regex.Split(sTo, StringTable.Get(944));
                                int iSplitCount = sTotemp.Length;
                                string Username = "";
                                string EmailAddress = "";
                                if (iSplitCount == 1)
                                {
                                    // no display value sent so assign Email Address as Display Name
                                    mainEntity.To.Add(new MailboxAddress(sTo));
                                }
                                else
                                {
                                    if (iSplitCount > 1)
                                    {
                                        Username = sTotemp[0];
                                        EmailAddress = sTotemp[1];

                                        EmailAddress = EmailAddress.Replace(StringTable.Get(950), StringTable.Get(392));

                                    }

                                    // When the name and address end up equal, the one-argument
                                    // MailboxAddress adds the address without a separate display
                                    // name.
                                    if (Username == EmailAddress)
                                    {
                                        mainEntity.To.Add(new MailboxAddress(Username));
                                    }
                                    else
                                    {
                                        mainEntity.To.Add(new MailboxAddress(Username, EmailAddress));
                                    }
                                }

                            }
                        }
                    }
                    catch
                    {
                    }
                }
                if (mailFrom != "")
                {
                    try
                    {
                        // From, Cc and Bcc repeat the To parsing, but each creates its list only
                        // when the raw value isn't "", and trims only after that test.
                        mainEntity.From = new AddressList();
                        mailFrom = mailFrom.Trim();
                        string[] from = Regex.Split(mailFrom, StringTable.Get(938));
                        foreach (string sfrom in from)
                        {
                            if (sfrom != "")
                            {
                                string[] sfromtemp = Regex.Split(sfrom, StringTable.Get(944));
                                int iSplitCount = sfromtemp.Length;
                                if (iSplitCount == 1)
                                {
                                    // no display value sent so assign Email Address as Display Name
                                    mainEntity.From.Add(new MailboxAddress(sfrom));

                                }
                                else
                                {
                                    String Username = "";
                                    String EmailAddress = "";
                                    if (iSplitCount > 1)
                                    {
                                        Username = sfromtemp[0];
                                        EmailAddress = sfromtemp[1];

                                        EmailAddress = EmailAddress.Replace(StringTable.Get(950), StringTable.Get(392));

                                    }



                                    if (Username == EmailAddress)
                                    {
                                        mainEntity.From.Add(new MailboxAddress(Username));
                                    }
                                    else
                                    {
                                        mainEntity.From.Add(new MailboxAddress(Username, EmailAddress));
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                if (mailCc != "")
                {
                    try
                    {
                        mainEntity.Cc = new AddressList();
                        mailCc = mailCc.Trim();
                        string[] cc = Regex.Split(mailCc, StringTable.Get(938));
                        foreach (string scc in cc)
                        {
                            if (scc != "")
                            {
                                string[] sCcTemp = Regex.Split(scc, StringTable.Get(944));
                                int iSplitCount = sCcTemp.Length;
                                if (iSplitCount == 1)
                                {
                                    // no display value sent so assign Email Address as Display Name
                                    mainEntity.Cc.Add(new MailboxAddress(scc));

                                }
                                else
                                {
                                    String Username = "";
                                    String EmailAddress = "";
                                    if (iSplitCount > 1)
                                    {
                                        Username = sCcTemp[0];
                                        EmailAddress = sCcTemp[1];

                                        EmailAddress = EmailAddress.Replace(StringTable.Get(950), StringTable.Get(392));

                                    }



                                    if (Username == EmailAddress)
                                    {
                                        mainEntity.Cc.Add(new MailboxAddress(Username));
                                    }
                                    else
                                    {
                                        mainEntity.Cc.Add(new MailboxAddress(Username, EmailAddress));
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                if (mailBcc != "")
                {
                    try
                    {
                        mainEntity.Bcc = new AddressList();
                        mailBcc = mailBcc.Trim();
                        string[] bcc = Regex.Split(mailBcc, StringTable.Get(938));
                        foreach (string sbcc in bcc)
                        {
                            if (sbcc != "")
                            {
                                string[] sBccTemp = Regex.Split(sbcc, StringTable.Get(944));
                                int iSplitCount = sBccTemp.Length;
                                if (iSplitCount == 1)
                                {
                                    // no display value sent so assign Email Address as Display Name
                                    mainEntity.Bcc.Add(new MailboxAddress(sbcc));

                                }
                                else
                                {
                                    String Username = "";
                                    String EmailAddress = "";
                                    if (iSplitCount > 1)
                                    {
                                        Username = sBccTemp[0];
                                        EmailAddress = sBccTemp[1];

                                        EmailAddress = EmailAddress.Replace(StringTable.Get(950), StringTable.Get(392));

                                    }



                                    if (Username == EmailAddress)
                                    {
                                        mainEntity.Bcc.Add(new MailboxAddress(Username));
                                    }
                                    else
                                    {
                                        mainEntity.Bcc.Add(new MailboxAddress(Username, EmailAddress));
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                if (mailDate != null && mailDate != "")
                {
                    try
                    {

                        // DateTime.Parse uses the current culture. Text it can't parse leaves Date
                        // unset rather than failing the message.
                        mainEntity.Date = DateTime.Parse(mailDate);

                    }
                    catch
                    {
                    }
                }
                if (mailSubject != null)
                {

                    // An empty subject is still set; only null skips it.
                    mainEntity.Subject = mailSubject;
                }

                try
                {
                    // The content type is set before any child is added. Attachments are added
                    // first and the body part last, so the body follows them in the message.
                    mainEntity.ContentType = MediaType_enum.Multipart_mixed;


                    if (mailAttachments != "")
                    {

                        // Attachment paths are separated by regex entry 956. Each file is read
                        // from disk and stored base64 encoded under its own file name. A file that
                        // can't be read throws, and the shared catch skips that attachment and
                        // every one after it.
                        string[] attachments = Regex.Split(mailAttachments, StringTable.Get(956));
                        foreach (var item in attachments)
                        {
                            if (item != "")
                            {
                                emlFileName = Path.GetFileName(item);
                                MimeEntity attachment = mainEntity.ChildEntities.Add();
                                attachment.ContentType = MediaType_enum.Application_octet_stream;
                                attachment.ContentDisposition = ContentDisposition_enum.Attachment;
                                attachment.ContentTransferEncoding = ContentTransferEncoding_enum.Base64;
                                attachment.ContentDisposition_FileName = emlFileName;
                                attachment.DataFromFile(item);
                            }


                        }
                    }
                }
                catch
                {
                }
                MimeEntity content;

                try

                {
                    // The body part is added even when mailBodyEncoding matches neither entry 962
                    // nor entry 972; it then stays without a type or text.
                    content = mainEntity.ChildEntities.Add();
                    if (mailBodyEncoding == StringTable.Get(962))
                    {
                        // Both branches put htmlBody into the part as quoted-printable inline
                        // text. Only the media type differs: plain text for entry 962 and HTML for
                        // entry 972.
                        content.ContentType = MediaType_enum.Text_plain;
                        content.ContentTransferEncoding = ContentTransferEncoding_enum.QuotedPrintable;
                        content.ContentDisposition = ContentDisposition_enum.Inline;
                        content.DataText = htmlBody;
                    }
                    else if (mailBodyEncoding == StringTable.Get(972))
                    {
                        content.ContentType = MediaType_enum.Text_html;
                        content.ContentTransferEncoding = ContentTransferEncoding_enum.QuotedPrintable;
                        content.ContentDisposition = ContentDisposition_enum.Inline;
                        content.DataText = htmlBody;

                    }
                }
                catch
                {

                }
                // Writing the file is outside the inner guards, so a write failure reaches the
                // outer catch and gives "".
                message.ToFile(emlFilePath);
                
            }
            catch
            {
                // The message could not be written: an empty path tells the caller.
                return "";
            }
            return emlFilePath;
        }

        /// <summary>
        /// Read HTML File
        /// </summary>
        /// <param name="file">HTML file path</param>
        /// <returns>String file content</returns>
        private static string ReadHtml(string file)
        {
            StreamReader objReader;

            string cnt = "";
            char str;
            // The reader decodes as UTF-8 unless a byte order mark names another encoding. The
            // loop drops every character whose code is zero and keeps the rest in order.
            objReader = new System.IO.StreamReader(file, System.Text.Encoding.UTF8, true);
            do
            {
                str = (char)objReader.Read();
                if (Convert.ToInt32(str) != 0)
                {
                    cnt = cnt + str;
                }
            }
            while (!objReader.EndOfStream);

            objReader.Close();
            objReader.Dispose();

            return cnt;
        }
        /// <summary>
        /// Convert HTML to text
        /// </summary>
        /// <param name="source">String content</param>
        /// <returns>Plain text content</returns>
        public static string ConvertHtmlToText(string source)
        {
            // Applies a fixed sequence of plain and case-insensitive regex replacements. Each
            // works on the previous result, so moving a line changes what later patterns see.
            // Replacement entries recur: entry 1754 serves three regex steps and the loop below. A
            // null source throws NullReferenceException at the first Replace.
            string result;

            // The first three steps are plain string replacements, not regexes, so any special
            // characters in those entries are matched literally.
            result = source.Replace(StringTable.Get(984), StringTable.Get(392));
            result = result.Replace(StringTable.Get(990), StringTable.Get(392));
            result = result.Replace(StringTable.Get(996), string.Empty);

            result = Regex.Replace(result, StringTable.Get(1002), StringTable.Get(392));

            result = Regex.Replace(result, StringTable.Get(1014), StringTable.Get(1052), RegexOptions.IgnoreCase);

            result = Regex.Replace(result, StringTable.Get(1068), StringTable.Get(1118), RegexOptions.IgnoreCase);
            result = Regex.Replace(result, StringTable.Get(1136), string.Empty, RegexOptions.IgnoreCase);
            result = Regex.Replace(result, StringTable.Get(1178), StringTable.Get(1220), RegexOptions.IgnoreCase);

            result = Regex.Replace(result, StringTable.Get(1240), StringTable.Get(1294), RegexOptions.IgnoreCase);
            result = Regex.Replace(result, StringTable.Get(1316), string.Empty, RegexOptions.IgnoreCase);

            result = Regex.Replace(result, StringTable.Get(1366), StringTable.Get(1406), RegexOptions.IgnoreCase);
            result = Regex.Replace(result, StringTable.Get(1424), StringTable.Get(1476), RegexOptions.IgnoreCase);
            result = Regex.Replace(result, StringTable.Get(1496), string.Empty, RegexOptions.IgnoreCase);

            result = Regex.Replace(result, StringTable.Get(1542), StringTable.Get(996), RegexOptions.IgnoreCase);

            result = Regex.Replace(result, StringTable.Get(1576), StringTable.Get(1604), RegexOptions.IgnoreCase);
            result = Regex.Replace(result, StringTable.Get(1612), StringTable.Get(1604), RegexOptions.IgnoreCase);
            result = Regex.Replace(result, StringTable.Get(1640), StringTable.Get(1676), RegexOptions.IgnoreCase);
            result = Regex.Replace(result, StringTable.Get(1688), StringTable.Get(1676), RegexOptions.IgnoreCase);



            result = Regex.Replace(result, StringTable.Get(1722), StringTable.Get(1754), RegexOptions.IgnoreCase);
            result = Regex.Replace(result, StringTable.Get(1762), string.Empty, RegexOptions.IgnoreCase);


            result = Regex.Replace(result, StringTable.Get(1780), StringTable.Get(392), RegexOptions.IgnoreCase);

            result = Regex.Replace(result, StringTable.Get(1796), StringTable.Get(1812), RegexOptions.IgnoreCase);
            result = Regex.Replace(result, StringTable.Get(1822), StringTable.Get(944), RegexOptions.IgnoreCase);
            result = Regex.Replace(result, StringTable.Get(1842), StringTable.Get(950), RegexOptions.IgnoreCase);

            result = Regex.Replace(result, StringTable.Get(1862), StringTable.Get(1880), RegexOptions.IgnoreCase);
            result = Regex.Replace(result, StringTable.Get(1892), StringTable.Get(1910), RegexOptions.IgnoreCase);



            result = Regex.Replace(result, StringTable.Get(944), StringTable.Get(944), RegexOptions.IgnoreCase);
            result = Regex.Replace(result, StringTable.Get(950), StringTable.Get(950), RegexOptions.IgnoreCase);



            result = Regex.Replace(result, StringTable.Get(1916), StringTable.Get(1932), RegexOptions.IgnoreCase);
            result = Regex.Replace(result, StringTable.Get(1942), StringTable.Get(1956), RegexOptions.IgnoreCase);
            result = Regex.Replace(result, StringTable.Get(1966), string.Empty, RegexOptions.IgnoreCase);
            result = Regex.Replace(result, StringTable.Get(1990), StringTable.Get(1754), RegexOptions.IgnoreCase);
            result = Regex.Replace(result, StringTable.Get(2014), StringTable.Get(2038), RegexOptions.IgnoreCase);
            result = Regex.Replace(result, StringTable.Get(2046), StringTable.Get(2070), RegexOptions.IgnoreCase);
            result = Regex.Replace(result, StringTable.Get(2078), StringTable.Get(2102), RegexOptions.IgnoreCase);


            result = Regex.Replace(result, StringTable.Get(2110), StringTable.Get(1754), RegexOptions.IgnoreCase);
            result = Regex.Replace(result, StringTable.Get(2134), StringTable.Get(2102), RegexOptions.IgnoreCase);







            // Each pass of the loop runs two plain replacements and then lengthens both search
            // strings by one entry, so each pass matches longer runs than the one before. The
            // bound is re-read from result.Length on every pass, and that length changes as the
            // replacements alter the text.
            String tabString = StringTable.Get(2152);
            String carriageString = StringTable.Get(2162);

            for (int i = 0; i < result.Length; i++)
            {
                result = result.Replace(tabString, StringTable.Get(1754));
                result = result.Replace(carriageString, StringTable.Get(2176));

                tabString += StringTable.Get(984);
                carriageString += StringTable.Get(996);
            }


            return result;
        }

        /// <summary>
        /// Remove special characters
        /// 
        /// <param name="str">string str</param>
        /// 
        /// <returns></returns>
        public string RemoveSpecialCharacters(string str)
        {
            // Replaces each match of regex entry 2188 with entry 392. RegexOptions.Compiled
            // compiles the cached pattern to code, which costs time on first use.
            return Regex.Replace(str, StringTable.Get(2188), StringTable.Get(392), RegexOptions.Compiled);
        }

        private string ReadBase64(string base64)
        {
            // FromBase64String throws FormatException on invalid base64 and ArgumentNullException
            // on null. Byte sequences that aren't valid UTF-8 are decoded as replacement
            // characters rather than throwing.
            byte[] data = System.Convert.FromBase64String(base64);
            return System.Text.Encoding.UTF8.GetString(data);
        }

        /// <summary>
        /// Get the first value of an object array as string
        /// </summary>
        /// <param name="o">Object array</param>
        /// <returns>String of the first value</returns>
        private static string FirstValueToString(object o)
        {
            // Null gives entry 2222. Otherwise the value must be an object array with a non-null
            // first element: another type throws InvalidCastException, an empty array
            // IndexOutOfRangeException, and a null first element NullReferenceException.
            if (o == null)
                return StringTable.Get(2222);
            return ((Object[])o)[0].ToString();
        }
        /// <summary>
        /// Get explorer node information
        /// </summary>
        /// <param name="nodes">TreeNode</param>
        /// <param name="path">String path of explorer</param>
        /// <returns>Tree node</returns>
        public TreeNode GetNodeFromPath(TreeNodeCollection nodes, string path)
        {
            // Depth-first search in tree order. Each node's FullPath is compared before its
            // children are searched, and the first match ends the search at every level; null
            // means no node has that path. FullPath uses the TreeView's PathSeparator, so path
            // must use the same separator.
            TreeNode node = null;
            TreeNode foundNode = null;
            foreach (TreeNode node2 in nodes)
            {
                if (node2.FullPath == path)
                {
                    foundNode = node2;
                    break;
                }
                else if (node2.Nodes.Count > 0)
                {
                    node = GetNodeFromPath(node2.Nodes, path);
                }
                if (node != null)
                {
                    foundNode = node;
                    break;
                }
            }

            return foundNode;
        }
        /// <summary>
        /// Lets the user pick the export folder in a new FolderBrowserDialog each time; cancelling
        /// keeps any folder chosen before. It is bound to the Browse button and is also called from
        /// okButton_Click when no folder is set.
        /// </summary>
        private void BrowseExportFolder(object o, EventArgs e)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();

            DialogResult result = fbd.ShowDialog();

            if (result == DialogResult.OK)
            {
                // The chosen folder is kept in the field used by getPSTPath. If no folder is
                // picked, the field stays unset and OK asks for one before it exports.
                this.exportFolderPath = fbd.SelectedPath;
                txtPSTFilePath.Text = exportFolderPath;
            }
        }

        /// <summary>
        /// Builds the PST path from exportFolderPath, entry 2234, DestinationStoreName and entry
        /// 2240. When that file already exists, the current local time is inserted after the store
        /// name, with entries 386, 2234, 1910 and 2252 removed from its text first.
        /// </summary>
        public string getPSTPath(string SelectedFolder)
        {

            string pstPath;

            pstPath = this.exportFolderPath + StringTable.Get(2234) + this.DestinationStoreName + StringTable.Get(2240);
            if (File.Exists(pstPath))
            {

                string currentDateFormat;
                DateTime currentDateTime = DateTime.Now;
                // To convert the TimeString to only date             
                currentDateFormat = currentDateTime.ToString();
                currentDateFormat = currentDateFormat.Replace(StringTable.Get(386), "");
                currentDateFormat = currentDateFormat.Replace(StringTable.Get(2234), "");
                currentDateFormat = currentDateFormat.Replace(StringTable.Get(1910), "");
                currentDateFormat = currentDateFormat.Replace(StringTable.Get(2252), "");

                // Append the current date to get a new PST file name

                pstPath = this.exportFolderPath + StringTable.Get(2234) + this.DestinationStoreName + currentDateFormat + StringTable.Get(2240);
            }

            return pstPath;

        }

        /// <summary>
        /// Restores the constructor's default mode, entry 0, the only mode for which LoadData
        /// exports.
        /// </summary>
        private void OptionsCancel(object o, EventArgs e)
        {
            exportOption = StringTable.Get(0);
        }

        /// <summary>
        /// This handler and the three below store their own table entries as the mode. LoadData's
        /// export branch runs only when the mode equals entry 0.
        /// </summary>
        private void PSTOptions(object o, EventArgs e)
        {
            exportOption = StringTable.Get(2258);
        }

        private void EMLOptions(object o, EventArgs e)
        {
            exportOption = StringTable.Get(2270);
        }

        private void HTMLOptions(object o, EventArgs e)
        {
            exportOption = StringTable.Get(2282);
        }

        private void CSVOptions(object o, EventArgs e)
        {
            exportOption = StringTable.Get(2292);
        }

        /// <summary>
        /// When user cloick the close button while conversion is running then a confirmation dialog will appear
        /// if user click Yes button on the confirmtaion dialog then the conversion thread will be suspended and
        /// the form closed. 
        /// </summary>
        /// <param name="o"></param>
        /// <param name="e"></param>
        private void cancelButton_Click(object o, EventArgs e)
        {

            // Yes sets the stop flag, tries to suspend objthread and closes the form. The worker
            // started by okButton_Click sees only stopItems, so the message being added at that
            // moment finishes first, and LoadData's finally then releases the store. Any exception
            // in the suspend attempt is swallowed, so Close runs after every Yes.
            if (DialogResult.Yes == MessageBox.Show(StringTable.Get(2302), StringTable.Get(2350), MessageBoxButtons.YesNo))
            {
                // LoadData reads this flag and stops adding folders and messages.
                stopItems = 1;

                try
                {
                    // If thread is running then Suspend
                    if (objthread.ThreadState == ThreadState.Running)
                    {

                        if (objthread != null)
                        {

                            objthread.Suspend();
                            objthreadStart = null;
                        }

                    }
                }
                catch
                {

                }
                // Closing also raises ExportOptions_FormClosing, which makes the same suspend
                // attempt.
                this.Close();
            }

        }


        /// <summary>
        /// When ask from the export detail and click the close button, it will make the thread free and close the form
        /// </summary>
        /// <param name="o"></param>
        /// <param name="e"></param>
        private void ExportOptions_FormClosing(object o, FormClosingEventArgs e)
        {
            // Runs on each close, including the one from okButton_Click. It doesn't set e.Cancel,
            // and any exception in the suspend attempt is swallowed.
            try
            {
                // If thread is running then Suspend
                if (objthread.ThreadState == ThreadState.Running)
                {

                    if (objthread != null)
                    {

                        objthread.Suspend();
                        objthreadStart = null;
                    }

                }
            }
            catch
            {

            }
        }
        #endregion
        #region Utility Functions and variables
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer components only when called through Dispose(), then lets the
            // base Form release its controls. The PST store isn't touched here; LoadData's finally
            // disposes it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportOptions));
            this.txtPSTFilePath = new System.Windows.Forms.TextBox();
            this.groupBoxPSTSelection = new System.Windows.Forms.GroupBox();
            this.browse = new System.Windows.Forms.Button();
            this.PSTSelectionLabel = new System.Windows.Forms.LinkLabel();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.advanceExportSettingsLink = new System.Windows.Forms.LinkLabel();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.lblProgress = new System.Windows.Forms.Label();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.lblExportingFolder = new System.Windows.Forms.LinkLabel();
            this.groupBoxPSTSelection.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtPSTFilePath
            // 
            this.txtPSTFilePath.Enabled = false;
            this.txtPSTFilePath.Location = new System.Drawing.Point(11, 16);
            this.txtPSTFilePath.Multiline = true;
            this.txtPSTFilePath.Name = "txtPSTFilePath";
            this.txtPSTFilePath.Size = new System.Drawing.Size(501, 32);
            this.txtPSTFilePath.TabIndex = 5;
            // 
            // groupBoxPSTSelection
            // 
            this.groupBoxPSTSelection.BackColor = System.Drawing.Color.Transparent;
            this.groupBoxPSTSelection.Controls.Add(this.browse);
            this.groupBoxPSTSelection.Controls.Add(this.txtPSTFilePath);
            this.groupBoxPSTSelection.Location = new System.Drawing.Point(9, 44);
            this.groupBoxPSTSelection.Name = "groupBoxPSTSelection";
            this.groupBoxPSTSelection.Size = new System.Drawing.Size(605, 56);
            this.groupBoxPSTSelection.TabIndex = 12;
            this.groupBoxPSTSelection.TabStop = false;
            // 
            // browse
            // 
            this.browse.Location = new System.Drawing.Point(520, 16);
            this.browse.Name = "browse";
            this.browse.Size = new System.Drawing.Size(75, 32);
            this.browse.TabIndex = 6;
            this.browse.Text = "&Browse";
            this.browse.UseVisualStyleBackColor = true;
            this.browse.Click += new System.EventHandler(this.BrowseExportFolder);
            // 
            // PSTSelectionLabel
            // 
            this.PSTSelectionLabel.AutoSize = true;
            this.PSTSelectionLabel.BackColor = System.Drawing.Color.Transparent;
            this.PSTSelectionLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.PSTSelectionLabel.Location = new System.Drawing.Point(13, 28);
            this.PSTSelectionLabel.Name = "PSTSelectionLabel";
            this.PSTSelectionLabel.Size = new System.Drawing.Size(91, 13);
            this.PSTSelectionLabel.TabIndex = 13;
            this.PSTSelectionLabel.TabStop = true;
            this.PSTSelectionLabel.Text = "&Export folder path";
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(222, 257);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(120, 40);
            this.okButton.TabIndex = 14;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(348, 257);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(85, 40);
            this.cancelButton.TabIndex = 15;
            this.cancelButton.Text = "Close";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // advanceExportSettingsLink
            // 
            this.advanceExportSettingsLink.AutoSize = true;
            this.advanceExportSettingsLink.BackColor = System.Drawing.Color.Transparent;
            this.advanceExportSettingsLink.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.advanceExportSettingsLink.Location = new System.Drawing.Point(13, 105);
            this.advanceExportSettingsLink.Name = "advanceExportSettingsLink";
            this.advanceExportSettingsLink.Size = new System.Drawing.Size(40, 13);
            this.advanceExportSettingsLink.TabIndex = 16;
            this.advanceExportSettingsLink.TabStop = true;
            this.advanceExportSettingsLink.Text = "&Setting";
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(14, 225);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(600, 18);
            this.progressBar.TabIndex = 17;
            // 
            // lblProgress
            // 
            this.lblProgress.BackColor = System.Drawing.Color.Transparent;
            this.lblProgress.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblProgress.Location = new System.Drawing.Point(13, 173);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Size = new System.Drawing.Size(601, 49);
            this.lblProgress.TabIndex = 18;
            // 
            // lblExportingFolder
            // 
            this.lblExportingFolder.BackColor = System.Drawing.Color.Transparent;
            this.lblExportingFolder.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.lblExportingFolder.Location = new System.Drawing.Point(14, 137);
            this.lblExportingFolder.Name = "lblExportingFolder";
            this.lblExportingFolder.Size = new System.Drawing.Size(600, 23);
            this.lblExportingFolder.TabIndex = 19;
            this.lblExportingFolder.TabStop = true;
            this.lblExportingFolder.Text = "Testing";
            // 
            // ExportOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Lavender;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = new System.Drawing.Size(626, 324);
            this.ControlBox = false;
            this.Controls.Add(this.lblExportingFolder);
            this.Controls.Add(this.lblProgress);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.advanceExportSettingsLink);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.PSTSelectionLabel);
            this.Controls.Add(this.groupBoxPSTSelection);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExportOptions";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Attachment Handling (Convert output for Dallatia)";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ExportOptions_FormClosing);
            this.groupBoxPSTSelection.ResumeLayout(false);
            this.groupBoxPSTSelection.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        #region Update UI
        /// <summary>
        /// Sets the button directly, so it must run on the UI thread, unlike the Invoke-wrapped
        /// updates in LoadData.
        /// </summary>
        private void DisableOkButton()
        {
            this.okButton.Enabled = false;
        }
        #endregion
        #region Message Show
        /// <summary>
        /// Same steps as LoadData's completion branch but without Invoke, so it has to be called on
        /// the UI thread.
        /// </summary>
        private void ShowExportCompleted()
        {

            this.okButton.Enabled = true;
            MessageBox.Show(StringTable.Get(306), StringTable.Get(368));

        }
        #endregion

        /// <summary>
        /// Shows the chosen export folder. BrowseExportFolder writes it, and the designer disables
        /// it so the user can't type into it.
        /// </summary>
        public System.Windows.Forms.TextBox txtPSTFilePath;
        private System.Windows.Forms.GroupBox groupBoxPSTSelection;
        private System.Windows.Forms.LinkLabel PSTSelectionLabel;
        private System.Windows.Forms.Button browse;
        /// <summary>
        /// okButton_Click compares its Text with entry 20 to decide between starting an export and
        /// closing the form.
        /// </summary>
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.LinkLabel advanceExportSettingsLink;
        /// <summary>
        /// Maximum is the total file count of the folder being exported, and Value is the number of
        /// matching files handled so far in that folder.
        /// </summary>
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Label lblProgress;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
        private System.Windows.Forms.LinkLabel lblExportingFolder;

        #endregion
    }
}
