// Stand-in for the PDM API: the contact endpoints, answered from data/*.json.
namespace PdmServer;

public static class ContactEndpoints
{
    public static void Map(RouteGroupBuilder pdm, Store store)
    {
    }
}
