/*
 * Login form model; Required rejects both fields while they remain null.
 */
using System.ComponentModel.DataAnnotations;

namespace DorlaBex.Shared.Models.Account
{
	public class Login
	{
		[Required]
		public string Username { get; set; } = null;

		[Required]
		public string Password { get; set; } = null;
	}
}
