// Stand-in for the PDM API: the finance endpoints, answered from data/*.json.
namespace PdmServer;

public static class FinanceEndpoints
{
    public static void Map(RouteGroupBuilder pdm, Store store)
    {
        // The offer, invoice and fee lists load every offer (the app sends no parameters).
        pdm.MapGet("/finance/offers", () => StubServer.OData(store.Table("offers")));

        // The VAT page loads every sales tax (the app sends no parameters).
        pdm.MapGet("/finance/salestaxes", () => StubServer.OData(store.Table("salestaxes")));
    }
}
