/*
 * Plain postal address record: street, house number, city, zip code and country, each a settable
 * string with no default.
 */
namespace DorlaBex.Shared.Models;

public class Address
{
    public string Street { get; set; }
    public string HouseNumber { get; set; }
    public string City { get; set; }
    public string ZipCode { get; set; }
    public string Country { get; set; }
}
