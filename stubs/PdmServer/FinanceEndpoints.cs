// Stand-in for the PDM API: the finance endpoints, answered from data/*.json.
namespace PdmServer;

public static class FinanceEndpoints
{
    public static void Map(RouteGroupBuilder pdm, Store store)
    {
    }
}
