using System;
using System.IO;
using System.Web;
using System.Web.Hosting;

namespace SeldaBex.Logging
{
    /// <summary>
    /// Appends each entry, with its time and level, to a daily log file under the site's
    /// /Files/System/Log/SeldaBex folder. Without a site to map the folder to, nothing is written.
    /// </summary>
    public class Logger
    {
        private const string LogFolder = "/Files/System/Log/SeldaBex/";
        private static readonly object fileLock = new object();

        public static Logger Instance { get; } = new Logger();

        public void Log(ErrorLevel level, string message)
        {
            string folder = HttpContext.Current?.Server.MapPath(LogFolder) ?? HostingEnvironment.MapPath(LogFolder);
            if (string.IsNullOrEmpty(folder))
            {
                return;
            }
            lock (fileLock)
            {
                Directory.CreateDirectory(folder);
                File.AppendAllText(Path.Combine(folder, DateTime.Now.ToString("yyyy-MM-dd") + ".log"),
                    $"{DateTime.Now:yyyy-MM-dd HH:mm:ss} [{level}] {message}{Environment.NewLine}");
            }
        }
    }
}
