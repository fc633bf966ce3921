// Stand-in for the transcripts server, which can't be had here: a small HttpListener server that answers
// TalreNex's calls from the files in its data folder (patients.xml and {cliID}/transcriptions, {cliID}/html).
// Run: mono TranscriptsServer.exe DATAFOLDER [PREFIX], PREFIX such as http://localhost:8080/
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace TranscriptsServer
{
    public class Server : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string dataFolder;

        public Server(string dataFolder, string prefix)
        {
            this.dataFolder = dataFolder;
            listener.Prefixes.Add(prefix);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        /// <summary>How many times each transcription (traID) was reported imported.</summary>
        public ConcurrentDictionary<string, int> Imports { get; } = new ConcurrentDictionary<string, int>();

        public static void Main(string[] args)
        {
            string prefix = args.Length > 1 ? args[1] : "http://localhost:8080/";
            new Server(args[0], prefix);
            Console.WriteLine("Transcripts server stand-in on " + prefix + " with the data in " + args[0]);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Dispose()
        {
            listener.Close();
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                using (HttpListenerResponse response = context.Response)
                {
                    try
                    {
                        byte[] body = Answer(context.Request);
                        if (body == null)
                        {
                            response.StatusCode = 404;
                        }
                        else
                        {
                            response.OutputStream.Write(body, 0, body.Length);
                        }
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex);
                        response.StatusCode = 500;
                    }
                }
            }
        }

        private byte[] Answer(HttpListenerRequest request)
        {
            var query = request.QueryString;
            string path = request.Url.AbsolutePath;
            if (path == "/ajax/patinfo.aspx" && request.HttpMethod == "POST")
            {
                int count = Imports.AddOrUpdate(query["traID"], 1, (traId, imports) => imports + 1);
                Console.WriteLine("Transcription " + query["traID"] + " imported (" + count + " in all)");
                return Encoding.UTF8.GetBytes("OK");
            }
            if (path == "/ajax/patinfo.aspx")
            {
                var patients = XDocument.Load(Path.Combine(dataFolder, "patients.xml")).Root.Elements("PatientInfo")
                    .Where(p => (string)p.Element("patID") == query["patid"] && (string)p.Element("hosID") == query["hosid"]);
                return Encoding.UTF8.GetBytes(new XElement("Patients", patients).ToString());
            }
            if (!path.StartsWith("/data/"))
            {
                return null;
            }
            string file = Path.Combine(dataFolder, Uri.UnescapeDataString(path.Substring("/data/".Length)));
            return File.Exists(file) ? File.ReadAllBytes(file) : null;
        }
    }
}
