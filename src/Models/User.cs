/*
 * An account with its posts. The constructor starts Shares as an empty set so shares can be added
 * without a null check, and each Required field makes ModelState.IsValid false when it is missing.
 */
namespace TermProject_Ead.Models
{
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    
    public class User
    {
        public User()
        {
            this.Shares = new HashSet<Share>();
        }
    
        public int Id { get; set; }
        [Required]
        public string first { get; set; }
        [Required]
        public string last { get; set; }
        [Required]
        public string email { get; set; }
        /// <summary>
        /// After saving through Userclass this holds the salted hash, not the typed password.
        /// </summary>
        [Required]
        public string password { get; set; }
        public string birthday_month { get; set; }
        public string birthday_day { get; set; }
        public string birthday_year { get; set; }
        public string sex { get; set; }
        public string imageurl { get; set; }
    
        public virtual ICollection<Share> Shares { get; set; }
    }
}
