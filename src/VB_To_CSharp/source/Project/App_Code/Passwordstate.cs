using System;
using System.Configuration;
using System.Data;
using System.Web;
using Mono.Data.Sqlite;

namespace Passwordstate
{
    public static class Common
    {
        public static void QuerySessionStatus(string PageName)
        {
            HttpContext context = HttpContext.Current;
            if (context.Session["UserID"] == null && !String.IsNullOrEmpty(context.Request.ServerVariables["LOGON_USER"]))
            {
                context.Session["UserID"] = context.Request.ServerVariables["LOGON_USER"];
            }
            if (context.Session["UserID"] == null)
            {
                context.Response.StatusCode = 401;
                context.Response.End();
            }
        }

        public static string ReturnCSSStyling()
        {
            return "<link href=\"" + VirtualPathUtility.ToAbsolute("~/css/Passwordstate.css") + "\" rel=\"stylesheet\" type=\"text/css\" />";
        }

        // Runs one statement on the site's database; @UserID is the session's user, @0, @1, ... the values.
        internal static DataTable Query(string sql, params object[] values)
        {
            using (SqliteConnection conn = new SqliteConnection(ConfigurationManager.ConnectionStrings["Passwordstate"].ConnectionString))
            using (SqliteCommand cmd = new SqliteCommand(sql, conn))
            {
                cmd.Parameters.AddWithValue("@UserID", Convert.ToString(HttpContext.Current.Session["UserID"]));
                for (int i = 0; i < values.Length; i++) { cmd.Parameters.AddWithValue("@" + i, values[i]); }
                conn.Open();
                DataTable dt = new DataTable();
                dt.Load(cmd.ExecuteReader());
                return dt;
            }
        }
    }

    public static class SecurityAdmin
    {
        public static bool QueryIfSecurityAdminRole(string Role)
        {
            return Common.Query("SELECT 1 FROM SecurityAdminRoles WHERE UserID = @UserID AND Role = @0", Role).Rows.Count > 0;
        }

        public static DataTable QueryAdminTreeViewStatus()
        {
            return Common.Query("SELECT Node, Expanded FROM AdminTreeViewStatus WHERE UserID = @UserID");
        }

        public static void UpdateTreeViewExpandStatus(int Node, bool Expanded)
        {
            Common.Query("INSERT OR REPLACE INTO AdminTreeViewStatus (UserID, Node, Expanded) VALUES (@UserID, @0, @1)", Node, Expanded);
        }
    }

    public static class License
    {
        // 4 = license not initialized (no key registered), 3 = key invalid/expired, 1 = valid
        public static int ValidateRemoteSiteLicenseKey()
        {
            return ValidateModuleKey("Remote Site Locations");
        }

        internal static int ValidateModuleKey(string Module)
        {
            DataTable dt = Common.Query("SELECT LicenseKey FROM LicenseKeys WHERE Module = @0", Module);
            if (dt.Rows.Count == 0) { return 4; }
            return LicenseKeyCheck.IsValid(Module, Convert.ToString(dt.Rows[0]["LicenseKey"])) ? 1 : 3;
        }
    }
}

namespace PasswordResetPortal
{
    public static class License
    {
        public static int ValidateLicenseKey()
        {
            return Passwordstate.License.ValidateModuleKey("Password Reset Portal");
        }
    }

    public static class Audit
    {
        public static bool HasAuditing()
        {
            return Passwordstate.Common.Query("SELECT 1 FROM ResetPortalAuditing LIMIT 1").Rows.Count > 0;
        }
    }
}
