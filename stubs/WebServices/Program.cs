// Stand-in for the program's web-service servers, which can't be had: the licence server
// (SimpleService), the update server (AvailableCheck, Updates) and the exception report receiver
// (MailSender). One SOAP 1.1 server on this machine, at the addresses of
// SocialMap.Core.Properties.Settings (http://localhost:48170/...).
//
//   mono SocialMap.Stubs.WebServices.exe [--updates <folder>] [--reports <folder>]
//
// --updates: folder of update descriptions (*.xml, see UpdateServer.cs) and of the files they name,
//            which a GET of their url downloads; default "updates" beside the program.
// --reports: folder in which each exception report is stored; default "reports" beside the program.
using System;
using System.IO;
using System.Net;
using System.Threading;

namespace SocialMap.Stubs.WebServices
{
    internal static class Program
    {
        /// <summary>
        /// The fixed address; the same as in the settings of SocialMap.Core.
        /// </summary>
        internal const string PREFIX = "http://localhost:48170/";

        private static int Main(string[] args)
        {
            string home = AppDomain.CurrentDomain.BaseDirectory;
            string updates = Path.Combine(home, "updates");
            string reports = Path.Combine(home, "reports");
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--updates")
                {
                    updates = Path.GetFullPath(args[i + 1]);
                }
                else if (args[i] == "--reports")
                {
                    reports = Path.GetFullPath(args[i + 1]);
                }
                else
                {
                    Console.Error.WriteLine("unknown argument " + args[i]);
                    return 2;
                }
            }

            Directory.CreateDirectory(updates);
            LicenceServer licence = new LicenceServer();
            UpdateServer update = new UpdateServer(updates);
            ReportReceiver receiver = new ReportReceiver(reports);

            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(PREFIX);
            try
            {
                listener.Start();
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("can't listen on " + PREFIX + ": " + ex.Message);
                return 1;
            }
            Console.WriteLine("listening on " + PREFIX + " (updates: " + updates + ", reports: " + reports + ")");

            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                ThreadPool.QueueUserWorkItem(delegate
                {
                    sm_answer(context, licence, update, receiver);
                });
            }
        }

        /// <summary>
        /// Hands the request to the service its path names and writes the answer.
        /// </summary>
        private static void sm_answer(HttpListenerContext context, LicenceServer licence, UpdateServer update, ReportReceiver receiver)
        {
            string answer;
            int status = 200;
            if (context.Request.HttpMethod == "GET")
            {
                // the download of an update: the file a description names
                string file = update.file(context.Request.Url.AbsolutePath);
                context.Response.StatusCode = file != null && File.Exists(file) ? 200 : 404;
                if (context.Response.StatusCode == 200)
                {
                    context.Response.ContentType = "application/octet-stream";
                    context.Response.ContentLength64 = new FileInfo(file).Length;
                    using (FileStream stream = File.OpenRead(file))
                    {
                        stream.CopyTo(context.Response.OutputStream);
                    }
                }
                context.Response.Close();
                return;
            }
            try
            {
                SoapRequest request = SoapRequest.read(context.Request.InputStream);
                string path = context.Request.Url.AbsolutePath.ToLowerInvariant();
                if (path == "/registration")
                {
                    answer = licence.answer(request);
                }
                else if (path == "/availablecheck.asmx" || path == "/updates.asmx")
                {
                    answer = update.answer(request);
                }
                else if (path == "/mailsender.asmx")
                {
                    answer = receiver.answer(request);
                }
                else
                {
                    throw new InvalidOperationException("no service at " + path);
                }
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex.Message);
                answer = SoapRequest.fault(ex.Message);
                status = 500;
            }

            byte[] bytes = new System.Text.UTF8Encoding(false).GetBytes(answer);
            context.Response.StatusCode = status;
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }
}
