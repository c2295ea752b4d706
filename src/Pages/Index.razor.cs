/*
 * Serves as the code-behind of the authorized root page. On initialization it hands the signed-in
 * user to DataService or logs out, and a one-shot timer later runs Search to load search entries
 * and register this component with JavaScript. Project loads a project's nodes, assigns icon paths
 * and fills the accordion list, while tree selection puts the chosen node in Data11. The three
 * toggle methods leave at most one IsOpen flag set.
 */
using DevExpress.Blazor;
using DevExpress.Blazor.Internal;
using MailServiceModels;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using Microsoft.JSInterop;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using DorlaBex.Shared.Components;
using DorlaBex.Shared.Icons;
using DorlaBex.Shared.Interfaces;
using DorlaBex.Shared.Models;
using DorlaBex.Shared.Services;
using RestSharp;
using System.Collections.ObjectModel;
using System.Timers;

namespace DorlaBex.Pages;

[Authorize]
[Route("/")]
public partial class Index
{

    [Inject] public IAccountService AccountService { get; set; } = default!;

    private string SelectedItem { get; set;}

    public string _text = "Dise its ein Test!";

    [Inject]
    public IJSRuntime JsRuntime { get; set; } = null!;

    [Inject]
    public IAlertService AlertService { get; set; } = null!;

    private object Data10 { get; set; }

    private bool b_LoadingVisible = false;

    private List<SearchText> Data = new List<SearchText>();

    private bool IsOpen { get; set; } = false;
    private bool IsOpen2 { get; set; } = false;
    private bool IsOpen3 { get; set; } = false;

    public class ProjectFolderNode
    {
        public string singlekey { get; set; }
        public string nodename { get; set; }
        public string ccnodetypename { get; set; }
        public long nodeid { get; set; }
        public long nodetype { get; set; }
        public long nparent { get; set; }
        public long linktarget { get; set; }
        public long nodehistory { get; set; }
        public int nlevel { get; set; }
        public long ccroot { get; set; }
    }

    public ObservableCollection<ProjectFolderNode> l_ProjectMaps = new ObservableCollection<ProjectFolderNode>();



    /// <summary>
    /// SubItems nests further entries, so a menu can form a tree. SubItems and Image are null until
    /// assigned, since default! only silences nullability warnings.
    /// </summary>
    public class MenuItem
    {
        public string Caption { get; set; }
        public long Nodeid { get; set; }
        public string SingleKey { get; set; } = default!;
        public ImageSource Image { get; set; } = default!;
        public List<MenuItem> SubItems { get; set; } = default!;
    }

    public ObservableCollection<MenuItem> l_MenuItem = new ObservableCollection<MenuItem>();

    private List<Project> Data3 = new List<Project>();

    private DevExpress.Blazor.IGrid Grid { get; set; }


    private List<Project> Data11 = new List<Project>();

    private List<Project> Data12 = new List<Project>();


    private System.Timers.Timer timer1 = new System.Timers.Timer();

    private bool b_Render = true;

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (b_Render)
        {
        }
    }

    private void SelectedItemChanged(SearchText SelectedProject)
    {
    }

    protected override async Task OnInitializedAsync()
    {
        // Without a user the page logs out instead of going on; otherwise DataService is given
        // that user.
        if (AccountService.User != null)
        {
            DataService.User = AccountService.User;
        }
        else
        {
            await AccountService.Logout();
        }
    }

    private void GetAccordionItems(List<Project> o_ProjectList)
    {
        // A new list replaces the old one, keeping source order. Only ccnodetypeid 1200 to 1204
        // and 1211 pass, so 1205 to 1210 are dropped.
        Data12 = new List<Project>();

        foreach (Project c in o_ProjectList)
        {
            if ((c.ccnodetypeid == 1200) || (c.ccnodetypeid == 1201) || (c.ccnodetypeid == 1202) || (c.ccnodetypeid == 1203) || (c.ccnodetypeid == 1204) ||
                (c.ccnodetypeid == 1211))
            {
                Data12.Add(c);
            }
        }
    }


    public void Initialise_Timer1()
    {
        timer1.Elapsed += new System.Timers.ElapsedEventHandler(OnTimedEvent1);

        timer1.Interval = 50; // Sets the interval to 50 milliseconds

        timer1.Enabled = true;

    }

    public void OnTimedEvent1(object source, ElapsedEventArgs e)
    {

        // Disabling first makes the handler run once per Initialise_Timer1. Search's task is not
        // awaited, so this returns while the search is still running.
        timer1.Enabled = false;

        Search();
    }

    public async Task Search()
    {
        // The loading flag stays set through the delay and the request. StateHasChanged at the end
        // redraws the page with the flag cleared and the new Data.
        b_LoadingVisible = true;

        await Task.Delay(50);

        // The first Search passes this component to addClickEvent and clears the flag, so later
        // searches skip registration until Render is set again.
        if (DataService.Render)
        {
            await JsRuntime.InvokeVoidAsync("addClickEvent", DotNetObjectReference.Create(this));
            DataService.Render = false;
        }

        Data = await DataService.GetSearchText();

        b_LoadingVisible = false;

        StateHasChanged();
    }

    public async Task Project(int ccrootid)
    {
        await Task.Delay(50);

        Data3 = await DataService.GetProject(ccrootid);

        // The typestring checks run after the nodetype checks and win: nodetype 1205 with
        // typestring "pdf" ends with images/pdf.svg. A node matching neither keeps its incoming
        // icon.
        foreach (Project pr in Data3)
        {
            if (pr.nodetype == 1200) pr.icon = "images/trash.svg";
            if (pr.nodetype == 1201) pr.icon = "images/folder.svg";
            if (pr.nodetype == 1202) pr.icon = "images/separator.svg";
            if (pr.nodetype == 1203) pr.icon = "images/template.svg";
            if (pr.nodetype == 1204) pr.icon = "images/category.svg";
            if (pr.nodetype == 1205) pr.icon = "images/file.svg";
            if (pr.nodetype == 1206) pr.icon = "images/fileplus.svg";
            if (pr.nodetype == 1207) pr.icon = "images/email.svg";
            if (pr.nodetype == 1208) pr.icon = "images/filelist.svg";

            if (pr.typestring == "doc") pr.icon = "images/word.svg";
            if (pr.typestring == "docx") pr.icon = "images/word.svg";
            if (pr.typestring == "xls") pr.icon = "images/excel.svg";
            if (pr.typestring == "xlsx") pr.icon = "images/excel.svg";
            if (pr.typestring == "pdf") pr.icon = "images/pdf.svg";
            if (pr.typestring == "png") pr.icon = "images/de-de.svg";
            if (pr.typestring == "txt") pr.icon = "images/txt.svg";

        }

        // The accordion filter reads ccnodetypeid, not the nodetype used for icons above.
        GetAccordionItems(Data3);

        StateHasChanged();
    }

    /// <summary>
    /// Each toggle closes the other two panels: with IsOpen true, ToggleIsOpen2 sets IsOpen2 true
    /// and IsOpen false. Toggling an open panel again leaves all three false.
    /// </summary>
    void ToggleIsOpen()
    {
        IsOpen = !IsOpen;
        IsOpen2 = false;
        IsOpen3 = false;
    }

    void ToggleIsOpen2()
    {
        IsOpen2 = !IsOpen2;
        IsOpen = false;
        IsOpen3 = false;
    }

    void ToggleIsOpen3()
    {
        IsOpen3 = !IsOpen3;
        IsOpen = false;
        IsOpen2 = false;
    }

    void SelectionChanged(TreeViewNodeEventArgs e)
    {
        ITreeViewNodeInfo nodeInfo = e.NodeInfo;
        // The cast throws InvalidCastException if the data item is not a Project. Afterwards
        // Data11 holds only the selected node.
        Project folder = (Project)nodeInfo.DataItem;

        Data11.Clear();

        Data11.Add(folder);

    }


    public void SetLanguage(string cultureName)
    {
    }

    /// <summary>
    /// Script calls this through the reference handed to addClickEvent in Search. It only writes a
    /// console message.
    /// </summary>
    [JSInvokable]
    public void HandleOnClick()
    {
        Console.WriteLine("Button wurde geklickt!");
    }

    [Inject]
    private IStringLocalizer<DorlaBex.Dalrevo.Resource> Localizer { get; set; }

}
