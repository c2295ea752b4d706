/*
 * Declares a class with no members, so its instances carry no data.
 */
namespace DorlaBex.Shared.Models;

public class FeeBasicParameters
{
    
}
