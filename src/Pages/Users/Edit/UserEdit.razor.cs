using DevExpress.Blazor;
using DevExpress.Blazor.Internal;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using pdmBusinessLogicWeb.Models;
using pdmBusinessLogicWeb.Models.Interfaces;
using DorlaBex.Models;
using DXH = DevExpressHelper;

namespace DorlaBex.Pages.Users.Edit;

public partial class UserEdit
{
}
