// Stand-in for the maker's update service (VelvotecNewVersion.asmx), which can't be had here.
// It answers the SOAP call CheckVersion on this machine with the latest version that it is given:
//   mono UpdateService.exe <latest version> [port, 8731 by default]
using System;
using System.IO;
using System.Net;
using System.Security;
using System.Text;
using System.Threading;

namespace UpdateService
{
    public class UpdateServer
    {
        private HttpListener listener = new HttpListener();
        private string latest;

        public UpdateServer(string latest, int port)
        {
            this.latest = latest;
            listener.Prefixes.Add("http://localhost:" + port + "/");
        }

        public void Start()
        {
            listener.Start();
            Thread thread = new Thread(Serve);
            thread.IsBackground = true;
            thread.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        private void Serve()
        {
            try
            {
                while (true)
                    Answer(listener.GetContext());
            }
            catch (Exception) // Stop closed the listener
            {
            }
        }

        private void Answer(HttpListenerContext context)
        {
            string request = new StreamReader(context.Request.InputStream).ReadToEnd();
            HttpListenerResponse response = context.Response;
            if (request.Contains("CheckVersion"))
            {
                byte[] body = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?>"
                    + "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>"
                    + "<CheckVersionResponse xmlns=\"http://tempuri.org/\"><CheckVersionResult>" + SecurityElement.Escape(latest)
                    + "</CheckVersionResult></CheckVersionResponse></soap:Body></soap:Envelope>");
                response.ContentType = "text/xml; charset=utf-8";
                response.OutputStream.Write(body, 0, body.Length);
            }
            else
                response.StatusCode = 404;
            response.Close();
        }

        static void Main(string[] args)
        {
            int port = args.Length > 1 ? int.Parse(args[1]) : 8731;
            new UpdateServer(args[0], port).Start();
            Console.WriteLine("Update service stand-in on http://localhost:" + port + "/, latest version " + args[0]);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
