// Stand-in for the Cassini++ preview web server that the program starts. It serves one folder on
// http://localhost:PORT/ in the background: .aspx pages run through ASP.NET hosting, every other
// file is sent as it is, and a missing file gets 404.
namespace Cassinipp
{
  using System;
  using System.IO;
  using System.Net;
  using System.Net.Sockets;
  using System.Text;
  using System.Threading;
  using System.Web;
  using System.Web.Hosting;

  public class MainForm
  {
    private string _rootFolder;
    private AspNetHost _host;

    /// <summary>
    /// Starts serving at once; args holds the website's folder and the port.
    /// </summary>
    public MainForm(string[] args)
    {
      _rootFolder = Path.GetFullPath(args[0]);

      // ASP.NET loads the host type in the site's own application domain, from the site's bin folder.
      string binFolder = Path.Combine(_rootFolder, "bin");
      Directory.CreateDirectory(binFolder);
      string assemblyPath = typeof(AspNetHost).Assembly.Location;
      File.Copy(assemblyPath, Path.Combine(binFolder, Path.GetFileName(assemblyPath)), true);

      TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(args[1]));
      listener.Start();
      Thread acceptThread = new Thread(() =>
      {
        while (true)
          ThreadPool.QueueUserWorkItem(serve, listener.AcceptTcpClient());
      });
      acceptThread.IsBackground = true;
      acceptThread.Start();
    }

    private void serve(object state)
    {
      using (TcpClient client = (TcpClient)state)
      using (NetworkStream stream = client.GetStream())
      {
        StreamReader reader = new StreamReader(stream);
        string[] requestLine = (reader.ReadLine() ?? string.Empty).Split(' ');
        while (!string.IsNullOrEmpty(reader.ReadLine()))
        {
        }
        if (requestLine.Length < 2)
          return;

        string[] url = requestLine[1].Split(new char[] { '?' }, 2);
        string page = Uri.UnescapeDataString(url[0]).TrimStart('/');
        string path = Path.Combine(_rootFolder, page);

        string status = "200 OK";
        string contentType;
        byte[] body;
        if (!File.Exists(path))
        {
          status = "404 Not Found";
          contentType = "text/plain";
          body = Encoding.UTF8.GetBytes("404 Not Found");
        }
        else if (path.EndsWith(".aspx", StringComparison.OrdinalIgnoreCase))
        {
          contentType = "text/html; charset=utf-8";
          body = Encoding.UTF8.GetBytes(processPage(page, url.Length > 1 ? url[1] : string.Empty));
        }
        else
        {
          contentType = MimeMapping.GetMimeMapping(path);
          body = File.ReadAllBytes(path);
        }

        byte[] header = Encoding.ASCII.GetBytes(string.Format(
          "HTTP/1.1 {0}\r\nContent-Type: {1}\r\nContent-Length: {2}\r\nCache-Control: no-cache\r\nConnection: close\r\n\r\n",
          status, contentType, body.Length));
        stream.Write(header, 0, header.Length);
        stream.Write(body, 0, body.Length);
      }
    }

    /// <summary>
    /// ASP.NET unloads the site's application domain when its files change, e.g. when the theme is
    /// written again; the host is then made anew.
    /// </summary>
    private string processPage(string page, string query)
    {
      lock (this)
      {
        try
        {
          if (_host == null)
            _host = (AspNetHost)ApplicationHost.CreateApplicationHost(typeof(AspNetHost), "/", _rootFolder);
          return _host.ProcessRequest(page, query);
        }
        catch (AppDomainUnloadedException)
        {
          _host = (AspNetHost)ApplicationHost.CreateApplicationHost(typeof(AspNetHost), "/", _rootFolder);
          return _host.ProcessRequest(page, query);
        }
      }
    }
  }

  /// <summary>
  /// Runs in the site's application domain and renders one page there.
  /// </summary>
  public class AspNetHost : MarshalByRefObject
  {
    public string ProcessRequest(string page, string query)
    {
      StringWriter output = new StringWriter();
      HttpRuntime.ProcessRequest(new SimpleWorkerRequest(page, query, output));
      return output.ToString();
    }

    /// <summary>
    /// Lives as long as its application domain, however long the preview stays idle.
    /// </summary>
    public override object InitializeLifetimeService()
    {
      return null;
    }
  }
}
