using DevExpress.Blazor.Internal;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using pdmBusinessLogicWeb.Models;
using pdmBusinessLogicWeb.Models.Interfaces;
using DXH = DevExpressHelper;


namespace DorlaBex.Pages.Users.Add;

public partial class UserAdd
{
}
