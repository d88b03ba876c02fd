/*
 * Saves a new account in its own short-lived context, replacing the password with its salted hash
 * before the insert.
 */
using System.Web;
using System.Web.Helpers;

namespace TermProject_Ead.Models
{
    public class Userclass : Iuser
    {
        public void save(User u)
        {
            using(Database1Entities cd=new Database1Entities())
            {
                u.password = Crypto.HashPassword(u.password);
                cd.Users.Add(u);
                cd.SaveChanges();
            }
        }
    }
}
