using Microsoft.Graph.Models;
using System.Collections.ObjectModel;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace PDMExplorer.OutlookClasses
{
    /// <summary>
    /// Outlook mailfolder for widget to get mails from Microsoft Graph
    /// </summary>
    public class OutlookMailFolder : MailFolder
    {
        /// <summary>
        /// Defaults to 0, so folders built without a position all sort together at the front.
        /// </summary>
        private int sortPosition = 0;
        /// <summary>
        /// Gets or sets the sortposition.
        /// </summary>
        /// <value>
        /// The sortposition.
        /// </value>
        public int Sortposition
        { 
            get { return sortPosition; } 
            set {  sortPosition = value;}
        }

        private MailFolder graphMailFolderObject;
        /// <summary>
        /// Gets or sets the graph mail folder object.
        /// </summary>
        /// <value>
        /// The graph mail folder object.
        /// </value>
        public MailFolder GraphMailFolderObject
        {
            get { return graphMailFolderObject; }
            set { graphMailFolderObject = value; }
        }

        /// <summary>
        /// Both date lists start empty; a setter assigning null makes later Add calls throw.
        /// </summary>
        private List<DateTime> loadedDatesList = new List<DateTime>();
        /// <summary>
        /// Gets or sets the loaded dates list.
        /// </summary>
        /// <value>
        /// The loaded dates list.
        /// </value>
        public List<DateTime> LoadedDatesList { 
            get { return loadedDatesList; } 
            set { loadedDatesList = value; }
        }

        private List<DateTime> lastCheckedForNewMails = new List<DateTime>();
        
        /// <summary>
        /// Gets or sets the last checked for new mails.
        /// </summary>
        /// <value>
        /// The last checked for new mails.
        /// </value>
        public List<DateTime> LastCheckedForNewMails {
            get { return lastCheckedForNewMails; } 
            set { lastCheckedForNewMails = value;}
        }

        /// <summary>
        /// Gets the mail items.
        /// </summary>
        /// <value>
        /// The mail items.
        /// </value>
        public ConcurrentBag<MailDataForView> MailItems { get; }

        /// <summary>
        /// Gets the sub folders.
        /// </summary>
        /// <value>
        /// The sub folders.
        /// </value>
        public ObservableCollection<OutlookMailFolder> SubFolders { get; }
           
        /// <summary>
        /// Initializes a new instance of the <see cref="OutlookMailFolder"/> class.
        /// </summary>
        /// <param name="displayName">Display name of the mail folder.</param>
        /// <param name="fullPath">The full path.</param>
        /// <param name="sortPosition">The sort position.</param>
        /// <param name="subFolders">Sub folders of this folder.</param>
        public OutlookMailFolder(string displayName, string fullPath, int sortPosition, ObservableCollection<OutlookMailFolder> subFolders)
        {
            // This constructor leaves MailItems null, and SubFolders is whatever the caller
            // passes, possibly null.
            base.DisplayName = displayName;
            Sortposition = sortPosition;
            SubFolders = subFolders;
        }

        /// <summary>
        /// Only this constructor creates MailItems, so use it when mail items will be added.
        /// </summary>
        public OutlookMailFolder()
        {
            SubFolders = new ObservableCollection<OutlookMailFolder>();
            // ConcurrentBag has no order, so callers must sort items themselves before display.
            MailItems = new ConcurrentBag<MailDataForView>();
        }
    }
}
