/*
 * Ticket whose required Title and Reference are each limited to 100 characters and checked by
 * their own validation attribute.
 */
using System.ComponentModel.DataAnnotations;
namespace DorlaBex.Shared.Models;

public class Ticket
{
    [Required] [StringLength(100)] [Tickets.Validations.PageTitleValidation] public required string Title
    { get; set; }
    [Required] [StringLength(100)] [Tickets.Validations.ReferenceValidation] public required string Reference
    { get; set; }
}
