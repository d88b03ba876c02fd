using System.Web;

namespace TermProject_Ead.Models
{
    public class Userclass : Iuser
    {
        public void save(User u)
        {
            using(Database1Entities cd=new Database1Entities())
            {
                cd.Users.Add(u);
                cd.SaveChanges();
            }
        }
    }
}
