using System.ComponentModel.DataAnnotations;

namespace DorlaBex.Shared.Models.Tickets.Validations;

/// <summary>
/// A ticket's title is shown as a link text: it must hold more than white space and stay on one line.
/// </summary>
public class PageTitleValidation : ValidationAttribute
{
    public override bool IsValid(object? value) =>
        value is not string title || (!string.IsNullOrWhiteSpace(title) && !title.Contains('\n'));
}

/// <summary>
/// A ticket's reference is the target of its link: it must be a well-formed address.
/// </summary>
public class ReferenceValidation : ValidationAttribute
{
    public override bool IsValid(object? value) =>
        value is not string reference || Uri.IsWellFormedUriString(reference, UriKind.RelativeOrAbsolute);
}
