/*
 * Serializable pair of display name and address.
 */
namespace MailServiceModels;

[Serializable]
public class MailServiceEmailAddressBase
{
    public string Name { get; set; }

    public string Address { get; set; }
}
