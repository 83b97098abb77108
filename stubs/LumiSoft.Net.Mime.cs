// Stand-in for LumiSoft.Net's namespace LumiSoft.Net.Mime, which no registry serves here. It holds
// only the members that ExportOptions calls. Mime.ToFile writes the message as MIME through MimeKit.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace LumiSoft.Net.Mime
{
    public enum MediaType_enum { Text_plain, Text_html, Application_octet_stream, Multipart_mixed }

    public enum ContentDisposition_enum { Inline, Attachment }

    public enum ContentTransferEncoding_enum { QuotedPrintable, Base64 }

    public class MailboxAddress
    {
        public MailboxAddress(string emailAddress) : this("", emailAddress) { }

        public MailboxAddress(string displayName, string emailAddress)
        {
            DisplayName = displayName;
            EmailAddress = emailAddress;
        }

        public string DisplayName { get; }
        public string EmailAddress { get; }
    }

    public class AddressList : List<MailboxAddress> { }

    public class MimeEntityCollection : List<MimeEntity>
    {
        public MimeEntity Add()
        {
            var entity = new MimeEntity();
            Add(entity);
            return entity;
        }
    }

    public class MimeEntity
    {
        public AddressList From { get; set; }
        public AddressList To { get; set; }
        public AddressList Cc { get; set; }
        public AddressList Bcc { get; set; }
        public string Subject { get; set; }
        public DateTime Date { get; set; }
        public MediaType_enum ContentType { get; set; }
        public ContentDisposition_enum ContentDisposition { get; set; }
        public ContentTransferEncoding_enum ContentTransferEncoding { get; set; }
        public string ContentDisposition_FileName { get; set; }
        /// <summary>
        /// DataText and Data are separate fields here, and ToMimeKit reads only one of them, chosen
        /// by ContentType; in LumiSoft.Net, DataText reads and writes the same content as Data,
        /// converted through the entity's charset.
        /// </summary>
        public string DataText { get; set; }
        public byte[] Data { get; set; }
        public MimeEntityCollection ChildEntities { get; } = new MimeEntityCollection();

        public void DataFromFile(string fileName)
        {
            Data = File.ReadAllBytes(fileName);
        }

        internal IEnumerable<MimeEntity> SelfAndDescendants()
        {
            return new[] { this }.Concat(ChildEntities.SelectMany(e => e.SelfAndDescendants()));
        }

        internal MimeKit.MimeEntity ToMimeKit()
        {
            if (ContentType == MediaType_enum.Multipart_mixed)
            {
                var multipart = new MimeKit.Multipart("mixed");
                foreach (MimeEntity child in ChildEntities)
                {
                    multipart.Add(child.ToMimeKit());
                }
                return multipart;
            }
            MimeKit.MimePart part = ContentType == MediaType_enum.Application_octet_stream
                ? new MimeKit.MimePart("application", "octet-stream") { Content = new MimeKit.MimeContent(new MemoryStream(Data ?? new byte[0])) }
                : new MimeKit.TextPart(ContentType == MediaType_enum.Text_html ? "html" : "plain") { Text = DataText ?? "" };
            part.ContentDisposition = new MimeKit.ContentDisposition(ContentDisposition == ContentDisposition_enum.Attachment
                ? MimeKit.ContentDisposition.Attachment : MimeKit.ContentDisposition.Inline);
            part.FileName = ContentDisposition_FileName;
            part.ContentTransferEncoding = ContentTransferEncoding == ContentTransferEncoding_enum.Base64
                ? MimeKit.ContentEncoding.Base64 : MimeKit.ContentEncoding.QuotedPrintable;
            return part;
        }
    }

    public class Mime
    {
        public MimeEntity MainEntity { get; } = new MimeEntity();

        /// <summary>Every entity of the message, the main entity first.</summary>
        public MimeEntity[] MimeEntities => MainEntity.SelfAndDescendants().ToArray();

        public void ToFile(string fileName)
        {
            var message = new MimeKit.MimeMessage();
            AddAddresses(message.From, MainEntity.From);
            AddAddresses(message.To, MainEntity.To);
            AddAddresses(message.Cc, MainEntity.Cc);
            AddAddresses(message.Bcc, MainEntity.Bcc);
            message.Subject = MainEntity.Subject ?? "";
            if (MainEntity.Date != default(DateTime))
            {
                message.Date = MainEntity.Date;
            }
            message.Body = MainEntity.ToMimeKit();
            message.WriteTo(fileName);
        }

        private static void AddAddresses(MimeKit.InternetAddressList target, AddressList source)
        {
            if (source != null)
            {
                target.AddRange(source.Select(a => new MimeKit.MailboxAddress(a.DisplayName, a.EmailAddress)));
            }
        }
    }
}
