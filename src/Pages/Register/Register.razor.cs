using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using DorlaBex.Models;
using pdmBusinessLogicWeb.Models.Data;
using System.Net.Http.Headers;
using LeafletForBlazor;
using DorlaBex.Models.Enum;



namespace DorlaBex.Pages.Register;

public partial class Register
{
}
