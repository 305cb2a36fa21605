using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary> Starts the program as the example does, against the stand-in server on a free loopback port. </summary>
public static class Game
{
    public static readonly int ServerPort = FreePort();
    public static readonly MovieDatabaseServer Server = StartServer(ServerPort);

    public static int FreePort()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    public static MovieDatabaseServer StartServer(int port, string dataFolder = null)
    {
        MovieDatabaseServer server = new MovieDatabaseServer(port, dataFolder ?? MovieDatabaseServer.DefaultDataFolder);
        server.Start();
        return server;
    }

    public static string ApiRoot(int port)
    {
        return "http://127.0.0.1:" + port + "/3";
    }

    /// <summary> A first start: new data folder, the API at the given root (the shared server's by default). </summary>
    public static void FirstStart(string apiRoot = null)
    {
        NewDataFolder(apiRoot);
        Restart(false);
    }

    /// <summary> A first start against a server of its own, on a copy of the sample data that change alters first. </summary>
    public static MovieDatabaseServer FirstStartWith(Action<string> change)
    {
        string folder = Path.Combine(Path.GetTempPath(), "carousel-tests", Guid.NewGuid().ToString("N"));
        foreach (string file in Directory.GetFiles(MovieDatabaseServer.DefaultDataFolder, "*", SearchOption.AllDirectories))
        {
            string copy = Path.Combine(folder, Path.GetRelativePath(MovieDatabaseServer.DefaultDataFolder, file));
            Directory.CreateDirectory(Path.GetDirectoryName(copy));
            File.Copy(file, copy);
        }
        change(folder);

        int port = FreePort();
        MovieDatabaseServer server = StartServer(port, folder);
        FirstStart(ApiRoot(port));
        return server;
    }

    public static void NewDataFolder(string apiRoot = null)
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "carousel-tests", Guid.NewGuid().ToString("N")));
        Environment.SetEnvironmentVariable("MOVIE_API_URL", apiRoot ?? ApiRoot(ServerPort));
    }

    /// <summary> A new process would start with no objects and the static fields unset. </summary>
    public static void NewProcess()
    {
        Engine.Reset();
        typeof(URLCreator).GetField("imageBaseURL", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        PersistentData.Instance = null;
    }

    public static void Restart(bool clearConfig)
    {
        NewProcess();
        Player.Start(clearConfig);
    }

    public static string Title(int movieId)
    {
        return (string)Newtonsoft.Json.Linq.JArray.Parse(File.ReadAllText(Path.Combine(MovieDatabaseServer.DefaultDataFolder, "movies.json")))
            .First(m => (int)m["id"] == movieId)["title"];
    }

    /// <summary> Runs a command as the example's input does. </summary>
    public static void Do(string command)
    {
        Player.Do(command, new StringBuilder());
    }

    /// <summary> The paths the shared server was asked for while the action ran. </summary>
    public static string[] RequestsDuring(Action action)
    {
        int before = Server.RequestedPaths.Count;
        action();
        return Server.RequestedPaths.Skip(before).ToArray();
    }

    public static int[] MoviesShown()
    {
        return Player.DisplayedItems().Select(i => i.MovieDataID).ToArray();
    }

    public static float[] Slots()
    {
        return Player.DisplayedItems().Select(Player.SlotAngle).ToArray();
    }

    public static string CacheFolder { get { return Path.Combine(Application.persistentDataPath, "ImageCache"); } }

    /// <summary> The sample's movies by popularity, as the server gives them. </summary>
    public static readonly int[] PopularOrder = { 1002, 1003, 1006, 1001, 1008, 1004, 1005, 1007 };
}
