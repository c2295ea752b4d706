using Microsoft.Extensions.Localization;
using DorlaBex.Dalrevo;
using DorlaBex.Shared.Extensions;
using DorlaBex.Shared.Models;

namespace DorlaBex.Shared.Components;

public partial class TaskContent
{
    
}
