/*
 * Builds a folder hierarchy from a flat list: each item is copied into a node with an empty
 * SubFolders list, nodes with null or empty ParentId become roots, and a recursive local function
 * attaches each node under the node its ParentId names. Only roots are returned, so nodes
 * unreachable from a root are dropped.
 */
using System.ComponentModel.Design;
using MailServiceModels.DTO;
using DorlaBex.Shared.Models;

namespace DorlaBex.Shared.Utils;

using MailServiceModels;

public class FolderTreeBuilder
{
    public static List<MailFolderHierarchical> BuildTree(List<MailServiceFolderBase> flatListIN)
    {
         var mixedList = new List<MailFolderHierarchical>();
         mixedList = flatListIN.Select(item => new MailFolderHierarchical
        {
            Id = item.Id,
            Name = item.Name,
            ParentId = item.ParentId,
            SubFolders = new List<MailFolderHierarchical>()
         }).ToList();
     
        // Duplicate Ids make ToDictionary throw, so Ids must be unique.
        var dict = mixedList.ToDictionary(node => node.Id);
     
        var addedNodes = new HashSet<string>();
        var rootNodes = mixedList.Where(node => string.IsNullOrEmpty(node.ParentId)).ToList();
        foreach (var rootNode in rootNodes.Where(rootNode => !addedNodes.Contains(rootNode.Id)))
        {
            addedNodes.Add(rootNode.Id);
            AddChildren(rootNode);
        }

        return rootNodes;
     
        void AddChildren(MailFolderHierarchical node)
        {
            // Each call scans the whole list, so building is quadratic in folder count; children
            // keep their flat-list order.
            var children = mixedList.Where(child => child.ParentId == node.Id).ToList();
            foreach (var child in children.Where(child => !addedNodes.Contains(child.Id)))
            {
                node.SubFolders?.Add(child);
                addedNodes.Add(child.Id);
                AddChildren(child);
            }
        }
    } 
}
