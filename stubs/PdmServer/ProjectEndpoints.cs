// Stand-in for the PDM API: the project endpoints, answered from data/*.json.
namespace PdmServer;

public static class ProjectEndpoints
{
    public static void Map(RouteGroupBuilder pdm, Store store)
    {
    }
}
