// Stand-in for Aspose.Email, a paid library that no registry serves here. It holds only the members
// that ExportOptions calls. MapiMessage.FromFile reads a real .msg file through MsgReader.
// PersonalStorage does not write the PST format: it keeps the store's display name, its folder tree
// with each folder's container class, and each message's subject, sender and recipients in a plain
// XML file at the path it was created with, written again after every change.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Aspose.Email.Outlook
{
    public enum MapiRecipientType { MAPI_TO, MAPI_CC, MAPI_BCC }

    public class MapiRecipient
    {
        public string EmailAddress { get; set; }
        public string DisplayName { get; set; }
        public MapiRecipientType RecipientType { get; set; }
    }

    public class MapiRecipientCollection : List<MapiRecipient>
    {
        public void Add(string emailAddress, string displayName, MapiRecipientType recipientType)
        {
            Add(new MapiRecipient { EmailAddress = emailAddress, DisplayName = displayName, RecipientType = recipientType });
        }
    }

    public class MapiMessage
    {
        public string Subject { get; set; }
        public string SenderName { get; set; }
        public string SenderEmailAddress { get; set; }
        public DateTime DeliveryTime { get; set; }
        public DateTime ClientSubmitTime { get; set; }
        public MapiRecipientCollection Recipients { get; } = new MapiRecipientCollection();

        /// <summary>
        /// Only the subject, sender, both times and recipients are read here, whereas
        /// Aspose.Email's MapiMessage.FromFile loads the whole message, body and attachments
        /// included.
        /// </summary>
        public static MapiMessage FromFile(string fileName)
        {
            using (var msg = new MsgReader.Outlook.Storage.Message(fileName, FileAccess.Read))
            {
                var message = new MapiMessage
                {
                    Subject = msg.Subject,
                    SenderName = msg.Sender?.DisplayName,
                    SenderEmailAddress = msg.Sender?.Email,
                    DeliveryTime = msg.ReceivedOn?.DateTime ?? default(DateTime),
                    ClientSubmitTime = msg.SentOn?.DateTime ?? default(DateTime)
                };
                foreach (var recipient in msg.Recipients)
                {
                    var type = recipient.Type == MsgReader.Outlook.RecipientType.Cc ? MapiRecipientType.MAPI_CC
                        : recipient.Type == MsgReader.Outlook.RecipientType.Bcc ? MapiRecipientType.MAPI_BCC : MapiRecipientType.MAPI_TO;
                    message.Recipients.Add(recipient.Email, recipient.DisplayName, type);
                }
                return message;
            }
        }
    }
}

namespace Aspose.Email.Outlook.Pst
{
    using Aspose.Email.Outlook;

    public enum FileFormatVersion { Unicode }

    public enum StandardIpmFolder { Notes, Journal, Drafts, Inbox, Contacts, Tasks, DeletedItems }

    public class MessageStore
    {
        private readonly PersonalStorage storage;

        internal MessageStore(PersonalStorage storage) { this.storage = storage; }

        public void ChangeDisplayName(string displayName)
        {
            storage.Document.Root.SetAttributeValue("DisplayName", displayName);
            storage.Save();
        }
    }

    public class PersonalStorage : IDisposable
    {
        private readonly string path;
        internal readonly XDocument Document;

        private PersonalStorage(string path, XDocument document)
        {
            this.path = path;
            Document = document;
        }

        public static PersonalStorage Create(string path, FileFormatVersion version)
        {
            var storage = new PersonalStorage(path, new XDocument(new XElement("PersonalStorage",
                new XAttribute("FormatVersion", version), new XElement("RootFolder"))));
            storage.Save();
            return storage;
        }

        /// <summary>
        /// The writable argument is ignored and the file is parsed as this stub's XML, whereas in
        /// Aspose.Email writable chooses whether the PST is opened for changes.
        /// </summary>
        public static PersonalStorage FromFile(string path, bool writable)
        {
            return new PersonalStorage(path, XDocument.Load(path));
        }

        public MessageStore Store => new MessageStore(this);

        public FolderInfo RootFolder => new FolderInfo(this, Document.Root.Element("RootFolder"));

        public FolderInfo CreatePredefinedFolder(string name, StandardIpmFolder folderType)
        {
            var folder = RootFolder.AddSubFolder(name);
            folder.Element.SetAttributeValue("StandardIpmFolder", folderType);
            Save();
            return folder;
        }

        internal void Save()
        {
            Document.Save(path);
        }

        public void Dispose()
        {
            Save();
        }
    }

    public class FolderInfo
    {
        private readonly PersonalStorage storage;
        internal readonly XElement Element;

        internal FolderInfo(PersonalStorage storage, XElement element)
        {
            this.storage = storage;
            Element = element;
        }

        public string DisplayName => (string)Element.Attribute("DisplayName");

        public string ContainerClass => (string)Element.Attribute("ContainerClass");

        public IEnumerable<FolderInfo> EnumerateFolders()
        {
            return Element.Elements("Folder").Select(e => new FolderInfo(storage, e)).ToList();
        }

        public FolderInfo AddSubFolder(string name)
        {
            return AddSubFolder(name, null);
        }

        public FolderInfo AddSubFolder(string name, string containerClass)
        {
            var element = new XElement("Folder", new XAttribute("DisplayName", name));
            if (containerClass != null)
            {
                element.SetAttributeValue("ContainerClass", containerClass);
            }
            Element.Add(element);
            storage.Save();
            return new FolderInfo(storage, element);
        }

        public void AddMessage(MapiMessage message)
        {
            Element.Add(new XElement("Message",
                new XAttribute("Subject", message.Subject ?? ""),
                new XAttribute("SenderName", message.SenderName ?? ""),
                new XAttribute("SenderEmailAddress", message.SenderEmailAddress ?? ""),
                message.Recipients.Select(r => new XElement("Recipient",
                    new XAttribute("EmailAddress", r.EmailAddress ?? ""),
                    new XAttribute("DisplayName", r.DisplayName ?? ""),
                    new XAttribute("Type", r.RecipientType)))));
            storage.Save();
        }

        public string RetrieveFullPath()
        {
            return string.Concat(Element.AncestorsAndSelf("Folder").Reverse().Select(f => "\\" + (string)f.Attribute("DisplayName")));
        }
    }
}
