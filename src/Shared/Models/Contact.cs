/*
 * Contact record with name, country and type strings that start empty, and address and telephone
 * lists that start empty rather than null.
 */
namespace DorlaBex.Shared.Models;

public class Contact
{
    public string FirstName { get; set; } = string.Empty;
    public string Name { get; set; } = string.Empty;
    public string Country { get; set; } = string.Empty;
    public string Type { get; set; } = string.Empty;
    public List<Address> Addresses { get; set; } = new();
    public List<Telephone> Telephones { get; set; } = new();
}
