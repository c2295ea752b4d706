/*
 * Maps mail-service DTOs onto view models: mails become MailDataForView items with Graph Recipient
 * lists, folders become OutlookMailFolder entries, and calendar events get UTC times moved to the
 * local zone in place. PrintTree writes a folder hierarchy to the console. All methods are static
 * and keep no state.
 */
using MailServiceModels;
using Microsoft.Graph.Models;
using MailServiceModels.DTO;
using DorlaBex.Shared.Models;

using Microsoft.Graph;
using PDMExplorer.OutlookClasses;

namespace DorlaBex.Shared.Utils;

public class MailApiUtils
{
    /// <summary>
    /// Depth-first: each level adds two spaces, so Inbox with child Work prints "- Inbox" then "  -
    /// Work".
    /// </summary>
    public static void PrintTree(IEnumerable<MailFolderHierarchical> nodes, string indent = "")
    {
        foreach (var node in nodes)
        {
            Console.WriteLine(indent + "- " + node.Name);
            if (node.SubFolders is { Count: > 0 })
            {
                PrintTree(node.SubFolders, indent + "  ");
            }
        }
    }

    public static List<MailDataForView> ConvertMailsToMailData(List<MailServiceEMailDTO> mailsRead)
    {
        var mailDataList = new List<MailDataForView>();
        
        foreach (var MailDTO in mailsRead)
        {
            var mailData = new MailDataForView
            {
                Id = MailDTO.Id,
                HasAttachments = MailDTO.HasAttachments,
            };
            // Without a sender the field stays unset; otherwise it reads the address, then the
            // name in angle brackets, with no space between.
            if (MailDTO.Sender is not null) 
                mailData.Sender = MailDTO.Sender.EmailAddress.Address + "<"+MailDTO.Sender.EmailAddress.Name+">";
            mailData.Subject = MailDTO.Subject;
            if (MailDTO.SentDateTime != null)
            {
                // DateTimeOffset.DateTime drops the offset and keeps the clock time;
                // ReceivedDateTime below is read without a null check, so each DTO must carry one.
                mailData.SentTime = MailDTO.SentDateTime.Value.DateTime;
            }
            mailData.ReceivedDateTime = MailDTO.ReceivedDateTime.Value.DateTime;
            mailData.ToRecipients = ConvertToMailDataRecipients(MailDTO.ToRecipients);
            mailData.CcRecipients = ConvertToMailDataRecipients(MailDTO.CcRecipients);
            mailData.BccRecipients = ConvertToMailDataRecipients(MailDTO.BccRecipients);
            // Size is kept as its raw number, with no unit formatting.
            mailData.SizeString = MailDTO.Size.ToString();
            if (MailDTO.HtmlBody is not null)
            {
                mailData.HtmlBody = MailDTO.HtmlBody;
            }
            mailData.MailBodyWithoutHTML = MailDTO.Body;
            
            mailDataList.Add(mailData);
        }
        
        return mailDataList;
    }

    /// <summary>
    /// Yields one Recipient per entry even when EmailAddress is null, so counts match the source;
    /// the list itself must not be null.
    /// </summary>
    private static List<Recipient> ConvertToMailDataRecipients(List<MailServiceRecipientDTO> recipients)
    {
        var mailRecipientList = new List<Recipient>();
        foreach (var recipient in recipients)
        {
            var mailRecipient = new Recipient();
            if (recipient.EmailAddress is not null)
            {
                mailRecipient.EmailAddress = new EmailAddress();

                if (recipient.EmailAddress.Address is not null)
                {
                    mailRecipient.EmailAddress.Address = recipient.EmailAddress.Address;
                } 
                if (recipient.EmailAddress.Name is not null)
                {
                    mailRecipient.EmailAddress.Name = recipient.EmailAddress.Name;
                } 
            }
            mailRecipientList.Add(mailRecipient);
        }

        return mailRecipientList;
    }
    
    public static List<OutlookMailFolder> ConvertFoldersToFolderData(List<MailServiceFolderBase> foldersRead)
    {
        var folderDataList = new List<OutlookMailFolder>();
        // Only name and id are carried over, so ParentId is lost and the result is flat.
        folderDataList.AddRange(foldersRead.Select(folder => new OutlookMailFolder
        {
            DisplayName = folder.Name,
            Id = folder.Id
        }));
        return folderDataList;
    }

    /// <summary>
    /// Mutates the given events and returns the same list. Both strings are parsed before either is
    /// converted, so a FormatException from End also skips the Start conversion; the error is
    /// logged and the loop continues.
    /// </summary>
    public static List<CalendarEventDTO> ConvertGivenTimeZoneToCurrentTimeZone(List<CalendarEventDTO> appointments)
    {
        foreach (var appointment in appointments)
        {
            try
            {
                var currentTimeZone = TimeZoneInfo.Local;
                
                DateTime startTime = DateTime.Parse(appointment.Start.DateTime);
                DateTime endTime = DateTime.Parse(appointment.End.DateTime);
                
                // Only the exact zone name "UTC" is converted; two hours ahead, 10:00 becomes
                // 12:00, written in "O" form with a +02:00 suffix.
                if (appointment.Start.TimeZone == "UTC")
                {
                    DateTime convertedStartTime = TimeZoneInfo.ConvertTimeFromUtc(startTime, currentTimeZone);
                    appointment.Start.DateTime = convertedStartTime.ToString("O");
                }

                if (appointment.End.TimeZone == "UTC")
                {
                    DateTime convertedEndTime = TimeZoneInfo.ConvertTimeFromUtc(endTime, currentTimeZone);
                    appointment.End.DateTime = convertedEndTime.ToString("O");
                }
            }
            catch (FormatException ex)
            {
                Console.WriteLine("Invalid DateTime format: " + ex.Message);
            }
        }
        return appointments;
    }
}
