/*
 * Holds email and password input; data annotations mark both as required before validation passes.
 */
using System.ComponentModel.DataAnnotations;

namespace TermProject_Ead.Models
{
    public class UserValidation
    {
        /// <summary>
        /// The DataType hint tags the field as an email address; Required is what rejects it when
        /// empty.
        /// </summary>
        [Required, DataType(DataType.EmailAddress)]
        public string email { get; set; }
        [Required(ErrorMessage = "Password field must not Empty")]
        public string password { get; set; }

    }
}
