// Stand-in for the movie database web API (not the real service): an HTTP server on 127.0.0.1 that
// serves, from its data folder, the configuration, the genre list, the popular movies and the
// poster files (every size gets the one file). Anything else is a 404 with a JSON error body.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

public class MovieDatabaseServer : IDisposable
{
    private const int PAGE_SIZE = 20;

    private readonly HttpListener listener = new HttpListener();
    private readonly string dataFolder;
    private readonly string baseAddress;
    private readonly List<string> requestedPaths = new List<string>();

    public MovieDatabaseServer(int port, string dataFolder)
    {
        this.dataFolder = dataFolder;
        baseAddress = "http://127.0.0.1:" + port + "/";
        listener.Prefixes.Add(baseAddress);
    }

    public static string DefaultDataFolder { get { return Path.Combine(AppContext.BaseDirectory, "data"); } }

    /// <summary> The path of every request so far, in order. </summary>
    public List<string> RequestedPaths
    {
        get { lock (requestedPaths) return requestedPaths.ToList(); }
    }

    public void Start()
    {
        listener.Start();
        Task.Run(Serve);
    }

    private async Task Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;

            try
            {
                context = await listener.GetContextAsync();
            }
            catch (Exception) when (!listener.IsListening)
            {
                return;
            }

            string path = context.Request.Url.AbsolutePath;
            lock (requestedPaths) requestedPaths.Add(path);
            Console.WriteLine("GET " + path);

            try
            {
                Answer(context, path);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                context.Response.Abort();
            }
        }
    }

    private void Answer(HttpListenerContext context, string path)
    {
        // Requests are answered without checking any API key or token, whereas the real movie
        // database API refuses unauthenticated requests with a 401.
        if (path == "/3/configuration")
        {
            // The images block carries only the base URLs and poster sizes, and secure_base_url is
            // plain http here, whereas the real configuration uses https and also lists backdrop,
            // logo, profile and still sizes.
            JsonObject images = new JsonObject
            {
                ["base_url"] = baseAddress + "t/p/",
                ["secure_base_url"] = baseAddress + "t/p/",
                ["poster_sizes"] = new JsonArray("w92", "w154", "w185", "w342", "w500", "w780", "original"),
            };
            Send(context, 200, "application/json", new JsonObject { ["images"] = images, ["change_keys"] = new JsonArray() }.ToJsonString());
        }
        else if (path == "/3/genre/movie/list")
        {
            Send(context, 200, "application/json", File.ReadAllText(Path.Combine(dataFolder, "genres.json")));
        }
        else if (path == "/3/movie/popular")
        {
            Send(context, 200, "application/json", PopularPage(context.Request.QueryString["page"]));
        }
        else if (path.StartsWith("/t/p/") && path.Split('/').Length == 5 && File.Exists(Path.Combine(dataFolder, "posters", path.Split('/')[4])))
        {
            Send(context, 200, "image/jpeg", File.ReadAllBytes(Path.Combine(dataFolder, "posters", path.Split('/')[4])));
        }
        else
        {
            Send(context, 404, "application/json", "{\"success\":false,\"status_code\":34,\"status_message\":\"The resource you requested could not be found.\"}");
        }
    }

    /// <summary> The folder's movies by popularity, highest first, a page of twenty. </summary>
    private string PopularPage(string pageText)
    {
        int page = int.TryParse(pageText, out int number) && number > 0 ? number : 1;
        List<JsonNode> movies = JsonNode.Parse(File.ReadAllText(Path.Combine(dataFolder, "movies.json"))).AsArray()
            .OrderByDescending(m => (double)m["popularity"]).ToList();

        JsonArray results = new JsonArray(movies.Skip((page - 1) * PAGE_SIZE).Take(PAGE_SIZE).Select(m => m.DeepClone()).ToArray());

        return new JsonObject
        {
            ["page"] = page,
            ["results"] = results,
            ["total_pages"] = (movies.Count + PAGE_SIZE - 1) / PAGE_SIZE,
            ["total_results"] = movies.Count,
        }.ToJsonString();
    }

    private static void Send(HttpListenerContext context, int status, string contentType, string body)
    {
        Send(context, status, contentType, Encoding.UTF8.GetBytes(body));
    }

    private static void Send(HttpListenerContext context, int status, string contentType, byte[] body)
    {
        context.Response.StatusCode = status;
        context.Response.ContentType = contentType;
        context.Response.ContentLength64 = body.Length;
        context.Response.OutputStream.Write(body, 0, body.Length);
        context.Response.Close();
    }

    public void Dispose()
    {
        listener.Stop();
        listener.Close();
    }
}
