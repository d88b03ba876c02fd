/*
 * One posted item: text plus an image file name, tied to its author through fid.
 */
namespace TermProject_Ead.Models
{
    using System;
    
    public class Share
    {
        public int Id { get; set; }
        public Nullable<int> fid { get; set; }
        public string text { get; set; }
        public string image { get; set; }
    
        public virtual User User { get; set; }
    }
}
