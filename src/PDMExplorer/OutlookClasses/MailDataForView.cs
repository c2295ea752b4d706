using Microsoft.Graph.Models;
using DorlaBex.Shared.Services;
using DorlaBex.Shared.Utils;
using System;
using System.Collections.Generic;

namespace PDMExplorer.OutlookClasses
{
    /// <summary>
    /// This class is a form of the message which is used for the mail display
    /// </summary>
    public class MailDataForView
    {
        #region AttributesForDisplay

        private string id;
        /// <summary>
        /// Gets or sets the ID.
        /// </summary>
        /// <value>
        /// The ID.
        /// </value>
        public string Id
        { 
            get { return id; } 
            set { id = value; }
        } 

        private string htmlBody;
        /// <summary>
        /// Gets or sets the HTML body.
        /// </summary>
        /// <value>
        /// The HTML body.
        /// </value>
        public string HtmlBody
        { 
            get { return htmlBody; } 
            set { htmlBody = value;}
        }

        /// <summary>
        /// Gets or sets the mail attachments.
        /// </summary>
        /// <value>
        /// The mail attachments.
        /// </value>
        public List<MailAttachment> MailAttachments { 
            get { return mailAttachments; } 
            set { mailAttachments = value;}
        }
        
        private bool hasAttachments;
        /// <summary>
        /// Gets or sets a value indicating whether this instance has attachments.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance has attachments; otherwise, <c>false</c>.
        /// </value>
        public bool? HasAttachments { 
            get { return hasAttachments; } 
            // The setter stores null as false; the getter never returns null.
            set { hasAttachments = value ?? false; }
        }

        private List<Recipient> toRecipients;

        /// <summary>
        /// Gets or sets to recipients.
        /// </summary>
        /// <value>
        /// To recipients.
        /// </value>
        public List<Recipient> ToRecipients
        { 
            get { return toRecipients; } 
            set { toRecipients = value; }
        }

        private List<Recipient> ccRecipients;

        /// <summary>
        /// Gets or sets the cc recipients.
        /// </summary>
        /// <value>
        /// The cc recipients.
        /// </value>
        public List<Recipient> CcRecipients
        { 
            get { return ccRecipients; } 
            set { ccRecipients = value; }
        }
        
        private List<Recipient> bccRecipients;
        /// <summary>
        /// Gets or sets the BCC recipients.
        /// </summary>
        /// <value>
        /// The BCC recipients.
        /// </value>
        public List<Recipient> BccRecipients { 
            get { return bccRecipients; } 
            set { bccRecipients = value; }
        }

        private Message graphMessage;
        /// <summary>
        /// Gets or sets the graph message.
        /// </summary>
        /// <value>
        /// The graph message.
        /// </value>
        public Microsoft.Graph.Models.Message GraphMessage { 
            get { return graphMessage; } 
            set { graphMessage = value; }
        }

        /// <summary>
        /// The three predictions are independent slots; any of them may be null when fewer
        /// suggestions exist.
        /// </summary>
        private ProjectPrediction firstPrediction;

        /// <summary>
        /// Gets or sets the first prediction.
        /// </summary>
        /// <value>
        /// The first prediction.
        /// </value>
        public ProjectPrediction FirstPrediction
        { 
            get { return firstPrediction; } 
            set { firstPrediction = value; }
        }
        private ProjectPrediction secondPrediction;

        /// <summary>
        /// Gets or sets the second prediction.
        /// </summary>
        /// <value>
        /// The second prediction.
        /// </value>
        public ProjectPrediction SecondPrediction
        { 
            get { return secondPrediction; } 
            set { secondPrediction = value; }
        }

        private ProjectPrediction thirdPrediction;
        /// <summary>
        /// Gets or sets the third prediction.
        /// </summary>
        /// <value>
        /// The third prediction.
        /// </value>
        public ProjectPrediction ThirdPrediction { 
            get { return thirdPrediction; } 
            set { thirdPrediction = value; }
        } 

        /// <summary>
        /// SizeString is set separately from Size; nothing here keeps the two in step.
        /// </summary>
        private string sizeString;
        /// <summary>
        /// Gets or sets the size string.
        /// </summary>
        /// <value>
        /// The size string.
        /// </value>
        public string SizeString
        { 
            get { return sizeString; } 
            set {  sizeString = value;}
        }
        
        private int size;
        /// <summary>
        /// Gets or sets the size.
        /// </summary>
        /// <value>
        /// The size.
        /// </value>
        public int Size { 
            get { return size; } 
            set { size = value; }
        }

        private DateTime sendTime;
        /// <summary>
        /// Gets or sets the sent time.
        /// </summary>
        /// <value>
        /// The sent time.
        /// </value>
        public DateTime SentTime
        { 
            // The backing field is named sendTime while the property is SentTime; both refer to
            // the same value.
            get { return sendTime; } 
            set {  sendTime = value;}
        }

        private DateTime receivedDateTime;
        /// <summary>
        /// Gets or sets the received date time.
        /// </summary>
        /// <value>
        /// The received date time.
        /// </value>
        public DateTime ReceivedDateTime
        { 
            get { return receivedDateTime; } 
            set { receivedDateTime = value;}
        }
        
        private string subject;
        /// <summary>
        /// Gets or sets the subject.
        /// </summary>
        /// <value>
        /// The subject.
        /// </value>
        public string Subject { 
            get { return subject; } 
            set { subject = value; }
        }

        private string sender;
        /// <summary>
        /// Gets or sets the sender.
        /// </summary>
        /// <value>
        /// The sender.
        /// </value>
        public string Sender
        { 
            get { return sender; } 
            set { sender = value;}
        }

        /// <summary>
        /// Starts as an empty list, so MailAttachments is never null unless a caller assigns null.
        /// </summary>
        private List<MailAttachment> mailAttachments = new List<MailAttachment>();

        private string mailBodyWithoutHTML;
        /// <summary>
        /// Gets or sets the mail body without HTML.
        /// </summary>
        /// <value>
        /// The mail body without HTML.
        /// </value>
        public string MailBodyWithoutHTML { 
            get { return mailBodyWithoutHTML; } 
            set { mailBodyWithoutHTML = value;}
        } 
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="MailDataForView"/> class.
        /// </summary>
        public MailDataForView()
        {

        }
    }
}
