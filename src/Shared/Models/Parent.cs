/*
 * Tree node that links to its parent both by reference and by parentId; nothing keeps the two in
 * step, and nameChain, rightValuetype and rightValue are untyped objects.
 */
namespace DorlaBex.Shared.Models
{
    public class Parent
    {
        public bool isNode { get; set; }
        public Parent parent { get; set; }
        public int parentId { get; set; }
        public int id { get; set; }
        public int level { get; set; }
        public string name { get; set; }
        public object nameChain { get; set; }
        public string caption { get; set; }
        public object rightValuetype { get; set; }
        public object rightValue { get; set; }
    }
}
