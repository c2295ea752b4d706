using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using DorlaBex.Dalrevo;
using DorlaBex.Shared;
using DorlaBex.Shared.Enums;
using DorlaBex.Shared.Interfaces;
using DorlaBex.Shared.Models;
using DorlaBex.Shared.Services;
using System.Net.Http.Json;

namespace DorlaBex.Pages.HRPages;

public partial class Absences
{

}
