using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using Xunit;

// Starts the site with the project's own start script on a free port, and ends its processes when the tests are done.
public class Site : IDisposable
{
    public static readonly string Root = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../.."));
    public readonly string Url;
    readonly Process process;

    public Site()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        Url = $"http://127.0.0.1:{port}/Administration/administration.aspx";
        var start = new ProcessStartInfo(Path.Combine(Root, "run.sh"));
        start.Environment["PORT"] = port.ToString();
        process = Process.Start(start)!;
        for (int i = 0; i < 240 && !Answers(); i++) { Thread.Sleep(500); }
    }

    bool Answers()
    {
        try { return new HttpClient().GetAsync(Url).Result.StatusCode == HttpStatusCode.Unauthorized; }
        catch { return false; }
    }

    public void Dispose() => process.Kill(true);
}

public class AdministrationTests(Site site) : IClassFixture<Site>
{
    const string PS = "Passwordstate Administration", RS = "Remote Site Administration", PR = "Password Reset Portal Administration";
    const string RoleTip = "You do not have the correct Security Administrator role to access this menu";

    static void Sql(string sql) =>
        Process.Start("sqlite3", [Path.Combine(Site.Root, "src/VB_To_CSharp/source/Project/App_Data/Passwordstate.db"), sql]).WaitForExit();

    static string User(params string[] roles)
    {
        string user = "HALO\\" + Guid.NewGuid().ToString("N");
        foreach (string role in roles) { Sql($"INSERT INTO SecurityAdminRoles VALUES ('{user}', '{role}')"); }
        return user;
    }

    static HttpClient Client(string user)
    {
        var client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false });
        client.DefaultRequestHeaders.Add("X-Logon-User", user);
        return client;
    }

    string Get(HttpClient client, string query = "") => client.GetStringAsync(site.Url + query).Result;

    HttpResponseMessage PostBack(HttpClient client, string html, string target, string argument, string query = "") =>
        client.PostAsync(site.Url + query, new FormUrlEncodedContent(new Dictionary<string, string>
        {
            ["__VIEWSTATE"] = Regex.Match(html, "id=\"__VIEWSTATE\" value=\"([^\"]*)\"").Groups[1].Value,
            ["__EVENTTARGET"] = target,
            ["__EVENTARGUMENT"] = argument,
        })).Result;

    // The element of the menu named text, in the first part of the tree from the top menu named top on.
    static string Menu(string html, string top, string text) =>
        Regex.Match(html.Substring(html.IndexOf(">" + top + "<")), "<(a|span)[^>]*>" + Regex.Escape(text) + "<").Value;

    static string[] Selected(string html) => Regex.Matches(html, "class=\"rtSelected\"[^>]*>([^<]*)").Select(m => m.Groups[1].Value).ToArray();
    static string Home(string html, string name) => Regex.Match(html, $"value=\"(\\d)\" name=\"{name}\"").Groups[1].Value;
    static bool Expanded(string html, string node) => html.Contains($"&#39;{node}&#39;)\">-</a>");

    [Fact]
    public void OpeningSelectsPasswordstateAdministrationAndGreysTheMenusWithoutARole()
    {
        var client = Client(User("PS Auditing"));
        Get(client);
        string html = Get(client); // the second visit of a session reads no licence status left by the first
        Assert.Contains("<link href=\"/css/Passwordstate.css\" rel=\"stylesheet\"", html.Substring(0, html.IndexOf("</head>")));
        Assert.Equal([PS], Selected(html));
        Assert.Equal("<a>Auditing<", Menu(html, PS, "Auditing"));
        Assert.Contains(RoleTip, Menu(html, PS, "Auditing Graphs"));
    }

    [Fact]
    public void LicenceStateGreysThePasswordResetPortalAndRemoteSiteMenus()
    {
        Sql("DELETE FROM LicenseKeys; DELETE FROM ResetPortalAuditing");
        string user = User("PR Reporting", "RS Site Locations");
        string html = Get(Client(user));
        Assert.Contains("click on Password Reset Portal Administration and complete the initial Setup Wizard", Menu(html, PR, "Reporting"));
        Assert.Contains("click on Remote Site Administration and complete the initial Setup Wizard", Menu(html, RS, "Site Locations"));
        Assert.Equal(("4", "4"), (Home(html, "PasswordResetHome"), Home(html, "RemoteSitesHome")));

        Sql("INSERT INTO LicenseKeys VALUES ('Password Reset Portal', 'PR-KEY'), ('Remote Site Locations', 'RS-KEY')");
        html = Get(Client(user));
        Sql("DELETE FROM LicenseKeys");
        Assert.Contains("Your subscription to this module has expired", Menu(html, PR, "Reporting"));
        Assert.Equal(("3", "3"), (Home(html, "PasswordResetHome"), Home(html, "RemoteSitesHome")));
    }

    [Fact]
    public void PasswordResetPortalWithAuditRecordsButNoKeyKeepsTheMenusOfTheUsersRoles()
    {
        Sql("DELETE FROM LicenseKeys; DELETE FROM ResetPortalAuditing; INSERT INTO ResetPortalAuditing VALUES (1)");
        string html = Get(Client(User("PR Reporting")));
        Sql("DELETE FROM ResetPortalAuditing");
        Assert.Equal("<a>Reporting<", Menu(html, PR, "Reporting"));
        Assert.Contains(RoleTip, Menu(html, PR, "Auditing"));
        Assert.Equal("0", Home(html, "PasswordResetHome"));
    }

    [Fact]
    public void EmergencyAccessNeedsNoRoleAndExpandsTheTopMenus()
    {
        string html = Get(Client("Passwordstate\\EmergencyAccess"));
        Assert.DoesNotContain(RoleTip, html);
        Assert.True(Expanded(html, "1") && Expanded(html, "2") && Expanded(html, "3"));
    }

    [Fact]
    public void SelectNodeSelectsThatMenuAlone()
    {
        var client = Client(User());
        Assert.Equal([PR], Selected(Get(client, "?SelectNode=PRAdministration")));
        Assert.Equal(["License Information"], Selected(Get(client, "?SelectNode=LicenseInformation")));
    }

    [Fact]
    public void CollapsingAndExpandingATopMenuIsSavedForTheNextVisit()
    {
        string user = User();
        var client = Client(user);
        string html = PostBack(client, Get(client), "RadTreeView1", "1").Content.ReadAsStringAsync().Result;
        Assert.False(Expanded(html, "1"));
        Assert.True(Expanded(html, "2"));
        Assert.False(Expanded(Get(Client(user)), "1"));

        PostBack(client, html, "RadTreeView1", "1");
        Assert.True(Expanded(Get(Client(user)), "1"));
    }

    [Fact]
    public void AjaxRequestsRefreshTheTreeOrRedirect()
    {
        var client = Client(User());
        string html = Get(client, "?SelectNode=PRAdministration");
        var refreshed = PostBack(client, html, "RadAjaxManager1", "RefreshAdminTree", "?SelectNode=PRAdministration");
        Assert.Equal([PS], Selected(refreshed.Content.ReadAsStringAsync().Result));
        Assert.EndsWith("administration.aspx?SelectNode=LicenseInformation", PostBack(client, html, "RadAjaxManager1", "Refresh_Licenses").Headers.Location!.ToString());
        Assert.EndsWith("administration.aspx?SelectNode=PRAdministration", PostBack(client, html, "RadAjaxManager1", "RefreshPR_Administration").Headers.Location!.ToString());
    }

    [Fact]
    public void RequestWithoutSignInGets401()
    {
        Assert.Equal(HttpStatusCode.Unauthorized, new HttpClient().GetAsync(site.Url).Result.StatusCode);
    }
}
