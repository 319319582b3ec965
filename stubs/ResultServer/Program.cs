// Stand-in for the research server (not rebuilt): a small HttpListener on loopback that prints
// each POST's path and form fields and answers 200.
// Usage: mono ResultServer.exe [port]   (default 8765; the game posts here when
// GAZE_SERVER_URL=http://127.0.0.1:8765 is set)
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Web;

static class Program
{
    static int Main(string[] args)
    {
        string port = args.Length > 0 ? args[0] : "8765";
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        Console.WriteLine("ResultServer listening on http://127.0.0.1:" + port + "/");
        Console.Out.Flush();
        while (true)
        {
            HttpListenerContext context = listener.GetContext();
            HttpListenerRequest request = context.Request;
            string body;
            using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
            {
                body = reader.ReadToEnd();
            }
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(request.HttpMethod + " " + request.Url.AbsolutePath);
            var fields = HttpUtility.ParseQueryString(body, Encoding.UTF8);
            foreach (string key in fields.AllKeys)
            {
                sb.AppendLine("  " + key + " = " + fields[key]);
            }
            Console.Write(sb.ToString());
            Console.Out.Flush();
            byte[] answer = Encoding.UTF8.GetBytes("OK");
            context.Response.StatusCode = 200;
            context.Response.OutputStream.Write(answer, 0, answer.Length);
            context.Response.Close();
        }
    }
}
