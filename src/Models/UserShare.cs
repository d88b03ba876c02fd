/*
 * Groups one User with a sequence of Share objects as a single model.
 */
using System.Collections.Generic;

namespace TermProject_Ead.Models
{
    public class UserShare
    {
        public User User { get; set; }
        public IEnumerable<Share> Share { get; set; }
    }
}
