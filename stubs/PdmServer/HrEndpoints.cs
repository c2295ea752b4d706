// Stand-in for the PDM API: the hr endpoints, answered from data/*.json.
namespace PdmServer;

public static class HrEndpoints
{
    public static void Map(RouteGroupBuilder pdm, Store store)
    {
    }
}
