using LeafletForBlazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Microsoft.Kiota.Abstractions;
using Microsoft.Kiota.Serialization.Json;
using pdmBusinessLogicWeb.Models;
using pdmBusinessLogicWeb.Models.ExtensionMethods;
using DorlaBex.Models;
using static DorlaBex.Models.AbsenceExtraCosts;
using DXH = DevExpressHelper;
namespace DorlaBex.Shared.Components.Drawers.AbsenceExtraCostsDrawer;

public partial class AbsenceExtraCostsDrawer
{
}
