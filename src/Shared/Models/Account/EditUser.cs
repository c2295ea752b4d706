/*
 * Form model for editing a user; the User constructor copies the three names and leaves Password
 * null.
 */
using DorlaBex.Shared.Extensions;
using System.ComponentModel.DataAnnotations;

namespace DorlaBex.Shared.Models.Account
{
    public class EditUser
    {
        [Required]
        public string FirstName { get; set; }

        [Required]
        public string LastName { get; set; }

        [Required]
        public string Username { get; set; }

        /// <summary>
        /// DataAnnotations treats null as valid for MinLength, so an unset Password passes
        /// validation.
        /// </summary>
        [MinLength(6,ErrorMessage = "The Password field must be a minimum of 6 characters")]
        public string Password { get; set; }

        public EditUser() { }

        public EditUser(User user)
        {
            FirstName = user.FirstName;
            LastName = user.LastName;
            Username = user.Username;
        }
         
    }
}
