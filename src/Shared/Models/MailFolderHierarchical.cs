/*
 * Mail folder that adds child folders, forming a tree; SubFolders starts as an empty list.
 */
using MailServiceModels;

namespace DorlaBex.Shared.Models
{
    public class MailFolderHierarchical:MailServiceFolderBase
    {
        public List<MailFolderHierarchical> SubFolders { get; set; }=new List<MailFolderHierarchical>();
    }
}
