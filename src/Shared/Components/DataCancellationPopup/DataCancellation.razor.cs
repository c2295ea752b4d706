using Microsoft.AspNetCore.Components;
using DorlaBex.Models;
using pdmBusinessLogicWeb.Models.Mail;

namespace DorlaBex.Shared.Components;

public partial class DataCancellation
{
}
