/*
 * Form model for registering a user, posted by AccountService.Register. All four fields are
 * required, and the password needs at least six characters.
 */
using System.ComponentModel.DataAnnotations;

namespace DorlaBex.Shared.Models.Account
{
    public class AddUser
    {
        [Required]
        public string FirstName { get; set; }

        [Required]
        public string LastName { get; set; }

        [Required]
        public string Username { get; set; }

        [Required]
        [MinLength(6, ErrorMessage = "The Password field must be a minimum of 6 characters")]
        public string Password { get; set; }
    }
}
