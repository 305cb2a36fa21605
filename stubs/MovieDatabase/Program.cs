// Starts the movie database stand-in: dotnet run -- PORT [DATA_FOLDER]
using System;
using System.Threading;

int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
string dataFolder = args.Length > 1 ? args[1] : MovieDatabaseServer.DefaultDataFolder;

using MovieDatabaseServer server = new MovieDatabaseServer(port, dataFolder);
server.Start();
Console.WriteLine("Movie database stand-in on http://127.0.0.1:" + port + "/ (API root http://127.0.0.1:" + port + "/3), data from " + dataFolder);

ManualResetEventSlim stop = new ManualResetEventSlim();
Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
stop.Wait();
