/*
 * Handles sign-up, sign-in and each user's page of posts with images. New accounts are saved
 * through the injected Iuser, which hashes the password; every other action reads and writes the
 * Database1Entities context directly. Sign-in, upload, sharing, search and delete all finish by
 * filling a UserShare with a user and that user's Shares and rendering the Display view, so the
 * page reflects each change. Uploads keep only image extensions and get a new GUID name: profile
 * pictures go to ~/images and shared images to ~/images2.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Helpers;
using System.Web.Mvc;
using TermProject_Ead.Models;

namespace TermProject_Ead.Controllers
{
    public class HomeController : Controller
    {
        Iuser repo;
        /// <summary>
        /// One context per controller instance, so SaveChanges in an action writes every entity it
        /// changed during that request.
        /// </summary>
        Database1Entities cd = new Database1Entities();
        /// <summary>
        /// Allowed upload extensions, compared after lowercasing, so "Photo.PNG" passes as ".png".
        /// </summary>
        static string[] imageTypes = { ".jpg", ".jpeg", ".png", ".gif", ".bmp", ".webp" };

        public HomeController(Iuser u)
        {
            repo = u;
        }

        public ActionResult Index()
        {
            return View("Signin");
        }

        /// <summary>
        /// Returns JSON true when some account already uses the posted UserName as its email, false
        /// otherwise; GET is allowed so the check can be made with a query string.
        /// </summary>
        public JsonResult CheckUserName()
        {
            var userName = Request["UserName"];

            var users = from m in cd.Users
                        where m.email == userName
                        select m;

            if (users.Count() > 0)
            {
                return Json(true, JsonRequestBehavior.AllowGet);
            }
            return Json(false, JsonRequestBehavior.AllowGet);

        }

        public ActionResult Signup()
        {
            return View();
        }

        public ActionResult Signin(UserValidation u)
        {
            if (ModelState.IsValid)
            {
                TermProject_Ead.Models.UserShare us = new UserShare();
                // Stored passwords are salted hashes and can't be compared in SQL, so the rows
                // with this email are fetched and each stored hash is checked in memory against
                // the typed password with VerifyHashedPassword.
                var check=cd.Users.Where(l => l.email == u.email).AsEnumerable().FirstOrDefault(l => Crypto.VerifyHashedPassword(l.password, u.password));
                if (check != null)
                {
                    // Reloads the matched row by email and the stored hash found above.
                    var user = cd.Users.Where(y=>y.email==u.email && y.password==check.password).First();
                    if (user.email == u.email && user.password == check.password)
                    {
                        us.User = user;

                        // The join yields the user once per share they own; a user with no shares
                        // yields nothing, so the loop doesn't run and us.Share is not assigned
                        // here.
                        IQueryable<TermProject_Ead.Models.User> result = from usr in cd.Users
                                                                         join s1 in cd.Shares on usr.Id equals s1.fid
                                                                         where usr.Id == user.Id
                                                                         select usr;
                        foreach (TermProject_Ead.Models.User found in result)
                        {
                            us.User = found;
                            us.Share = found.Shares;
                        }

                        return View("Display", us);
                    }
                    else
                    {
                        return RedirectToAction("Signin");
                    }
                }
                else
                {
                    // A wrong email or password redisplays the sign-in form with the entered
                    // values.
                    return View(u);
                }
            }
            else
            {
                return View("Signin");
            }
            
        }

        [HttpPost]

        public ActionResult SaveData(User u)
        {
            if (ModelState.IsValid)
            {
                // save replaces u.password with its hash before inserting the row.
                repo.save(u);
                return View("Signin");
            }
            else
            {
                // Invalid input shows the sign-up form again with what was typed.
                return View("Signup",u);

            }
        }

        public ActionResult Display(User model)
        {
            return View(model);
        }

         public ActionResult FileUpload(UserShare u)
        {
            // Finds the account by the email posted in the form's User; First throws if no row
            // matches.
            TermProject_Ead.Models.User foundUser = cd.Users.First(y => y.email.Equals(u.User.email));
            for (int i = 0; i < Request.Files.Count; i++)
            {
                string extension = System.IO.Path.GetExtension(Request.Files[i].FileName).ToLower();
                if (!imageTypes.Contains(extension))
                {
                    continue;
                }
                // A fresh GUID name keeps uploads from overwriting each other, for example
                // "me.JPG" becomes "<guid>.jpg".
                string fileName = Guid.NewGuid() + extension;
                HttpPostedFileBase file = Request.Files[i];
                file.SaveAs(Server.MapPath("~/images/" + fileName));

                // With several images, each file is saved but imageurl ends up with the name of
                // the last one.
                foundUser.imageurl = fileName;
            }
            cd.SaveChanges();
            u.User = foundUser;

            IQueryable<TermProject_Ead.Models.User> result = from usr in cd.Users
                                                             join s1 in cd.Shares on usr.Id equals s1.fid
                                                             where usr.Id == foundUser.Id
                                                             select usr;
            if (result != null)
            {
                foreach(TermProject_Ead.Models.User user in result)
                {
                    u.User = user;
                    u.Share = user.Shares;
                    
                }
            }
            return View("Display",u);
        }

        public ActionResult Sharefile(UserShare us)
        {
           
                // The post text is read from the textarea form field, not from the bound model.
                string text = Request["textarea"];

                //file upload for sharing image!

                string fileName2 = "";

                for (int i = 0; i < Request.Files.Count; i++)
                {
                    string extension = System.IO.Path.GetExtension(Request.Files[i].FileName).ToLower();
                    if (!imageTypes.Contains(extension))
                    {
                        continue;
                    }
                    // Only the last accepted image name is kept; if no file passes the extension
                    // check, the share is stored with an empty image name.
                    fileName2 = Guid.NewGuid() + extension;
                    HttpPostedFileBase file = Request.Files[i];
                    file.SaveAs(Server.MapPath("~/images2/" + fileName2));
                    
                }
               
                TermProject_Ead.Models.Share share = new TermProject_Ead.Models.Share();
                
                // Links the post to its author through fid, which holds the user's Id.
                share.fid = us.User.Id;
                share.text = text;
                share.image = fileName2;
                cd.Shares.Add(share);
                cd.SaveChanges();
            

            IQueryable<TermProject_Ead.Models.User> result = from usr in cd.Users
                                                             join s1 in cd.Shares on usr.Id equals s1.fid
                                                             where usr.Id == us.User.Id
                                                             select usr;
            if (result != null)
            {
                foreach (TermProject_Ead.Models.User user in result)
                {
                    us.User = user;
                    us.Share = user.Shares;

                }
            }
            return View("Display",us);

        }
        /// <summary>
        /// Shows the Display page for the user with the given Id; Convert.ToInt32 gives 0 for a
        /// null id and throws for non-numeric text.
        /// </summary>
        public ActionResult MyMethod(string id)
        {
            TermProject_Ead.Models.UserShare u = new UserShare();
            TermProject_Ead.Models.User user = cd.Users.Find(Convert.ToInt32(id));
            if (user == null)
            {
                return HttpNotFound();
            }
            u.User = user;
            u.Share = user.Shares;

            return View("Display", u);
        }


        /// <summary>
        /// Looks for the first user whose first name equals the q value exactly; on a hit it
        /// renders the Search view with that user and passes the searcher's Id in ViewBag.PID,
        /// otherwise it returns the searcher's own Display page.
        /// </summary>
        public ActionResult Search(UserShare us)
        {
            var ouruser = cd.Users.Where(l => l.Id == us.User.Id).FirstOrDefault();
            string searchTerm = Request["q"];

            var grab = cd.Users.Where(l => l.first == searchTerm).FirstOrDefault();

            if (grab != null)
            {
                ViewBag.PID = us.User.Id;
                return View("Search", grab);
               
            }

            return View("Display", new UserShare { User = ouruser, Share = ouruser.Shares });
        }

        /// <summary>
        /// Removes one share by Id, then rebuilds and shows its author's page.
        /// </summary>
        public ActionResult Delete(string id)
    {
            var remove = cd.Shares.Find(Convert.ToInt32(id));
            if (remove == null)
            {
                return HttpNotFound();
            }
            // The author's Id is kept so the author's page can be loaded after the share is
            // deleted.
            int? fid = remove.fid;

            cd.Shares.Remove(remove);
            cd.SaveChanges();

            var user = cd.Users.Find(fid);

            TermProject_Ead.Models.UserShare u = new UserShare();
            u.User = user;
            u.Share = user.Shares;

            return View("Display",u);
        }
    }
}
