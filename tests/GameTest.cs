using System;
using System.IO;
using StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Each test starts as a fresh run of the game: an empty engine, the game's static state as the
    /// program loads it, and empty data and working folders of its own.
    /// </summary>
    public abstract class GameTest : IDisposable
    {
        protected readonly string Folder;
        readonly string previousDirectory = Directory.GetCurrentDirectory();

        protected GameTest()
        {
            Folder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            Environment.SetEnvironmentVariable("GAME_DATA_PATH", Path.Combine(Folder, "data"));
            Directory.SetCurrentDirectory(Folder);
            Host.Echo = false;
            Host.Reset();
            typeof(Pub).TypeInitializer.Invoke(null, null);
            typeof(EventCenter).TypeInitializer.Invoke(null, null);
        }

        public void Dispose()
        {
            Directory.SetCurrentDirectory(previousDirectory);
            Directory.Delete(Folder, true);
        }
    }
}
