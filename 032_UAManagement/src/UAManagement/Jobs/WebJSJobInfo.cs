/*
 * Adds to JSJobInfo three display strings: full names for UserId and An, and a server name.
 */
namespace UAManagement.Jobs
{
    public class WebJSJobInfo : JSJobInfo
    {
        public string UserIdFullname { get; set; }
        public string AnFullname { get; set; }
        public string Servername { get; set; }
    }
}
