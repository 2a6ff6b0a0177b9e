/*
 * Drives the whole test run on one instance of the game, built and run on a dedicated thread, with
 * test parallelization switched off for the assembly. A Driver component added to the game drains
 * a queue of closures at the start of each of its updates and then bumps a frame counter. As a
 * result Run, WaitFor, Screen and Choose all execute their code between frames on the game thread,
 * while Frames watches the counter. Reflection helpers read and write private fields for the
 * tests.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using System.Threading;
using ArcaneBrawlers;
using ArcaneBrawlers.menuClasses;
using Microsoft.Xna.Framework;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ArcaneBrawlers.Tests
{
    /// <summary>
    /// Runs the real Game1 on its own thread for the whole test run. Tests hand work to the game
    /// thread with Run, between two of its frames, and wait for frames with Frames.
    /// </summary>
    public class GameFixture : IDisposable
    {
        public Game1 Game;
        /// <summary>
        /// Filled by test threads and emptied only by Driver on the game thread.
        /// </summary>
        readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
        readonly Thread thread;
        long frames;
        /// <summary>
        /// Exception thrown while constructing or running the game; it is attached as the inner
        /// exception of later timeouts.
        /// </summary>
        Exception failure;

        public GameFixture()
        {
            var ready = new ManualResetEventSlim();
            thread = new Thread(() =>
            {
                try
                {
                    Game = new Game1();
                    Game.Components.Add(new Driver(Game, this));
                    // Signalled once the Driver is in place, or from the catch, so the constructor
                    // never waits on a game that failed to start.
                    ready.Set();
                    // Blocks this thread until the game exits.
                    Game.Run();
                }
                catch (Exception e)
                {
                    failure = e;
                    ready.Set();
                }
            });
            thread.Start();
            ready.Wait();
            // The loading screen hands over to the title once its textures are in and its wait
            // has passed.
            WaitFor(() => GameStateManager.screens.Any(s => s.title == "title"), 60);
        }

        class Driver : GameComponent
        {
            readonly GameFixture fixture;
            public Driver(Game game, GameFixture fixture) : base(game) { this.fixture = fixture; }
            public override void Update(GameTime gameTime)
            {
                // Drains all queued work before counting the frame.
                while (fixture.work.TryTake(out Action a))
                    a();
                Interlocked.Increment(ref fixture.frames);
            }
        }

        public T Run<T>(Func<T> f)
        {
            // Calls nested inside work that is already on the game thread run inline; queuing them
            // would wait on a Driver that cannot run until this call returns.
            if (Thread.CurrentThread == thread)
                return f();
            T result = default(T);
            Exception error = null;
            var done = new ManualResetEventSlim();
            work.Add(() =>
            {
                // Errors are caught on the game thread and rethrown below on the caller's thread.
                try { result = f(); }
                catch (Exception e) { error = e; }
                done.Set();
            });
            DateTime end = DateTime.Now.AddSeconds(60);
            // Waits in 100 ms slices, so a dead game thread or the 60 second limit ends the wait
            // instead of hanging it.
            while (!done.Wait(100))
            {
                if (!thread.IsAlive || DateTime.Now > end)
                    throw new TimeoutException("the game thread did not run the work", failure);
            }
            if (error != null)
                throw new Exception("on the game thread", error);
            return result;
        }

        public void Run(Action a)
        {
            Run(() => { a(); return 0; });
        }

        public void Frames(int n)
        {
            // Example: at frame 500, Frames(10) waits until the counter reaches 510.
            long target = Interlocked.Read(ref frames) + n;
            WaitFor(() => Interlocked.Read(ref frames) >= target, 120);
        }

        public void WaitFor(Func<bool> condition, int seconds)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            // Each check runs on the game thread, with 20 ms sleeps between checks.
            while (!Run(condition))
            {
                if (DateTime.Now > end)
                    throw new TimeoutException("condition not met", failure);
                Thread.Sleep(20);
            }
        }

        public gameScreen Screen(string title)
        {
            // Null when no screen in the manager's list has that title.
            return Run(() => GameStateManager.screens.FirstOrDefault(s => s.title == title));
        }

        public MenuScreen Menu(string title)
        {
            return (MenuScreen)Screen(title);
        }

        /// <summary>Picks a menu entry as A or Enter would.</summary>
        public void Choose(string screen, string item)
        {
            Run(() => Menu(screen).items.First(i => i.text == item).selectEntry());
        }

        static FieldInfo FindField(Type t, string name)
        {
            const BindingFlags any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;
            // GetField on a derived type does not return private fields declared on a base class,
            // so the search climbs base types until one declares the name; the name must exist
            // somewhere in the chain.
            while (t.GetField(name, any) == null)
                t = t.BaseType;
            return t.GetField(name, any);
        }

        public static object Field(object o, string name)
        {
            return FindField(o.GetType(), name).GetValue(o);
        }

        public static void SetField(object o, string name, object value)
        {
            FindField(o.GetType(), name).SetValue(o, value);
        }

        public void Dispose()
        {
            if (thread.IsAlive)
            {
                // Exit is queued so that it runs on the game thread, and the join is capped at 20
                // seconds.
                work.Add(() => Game.Exit());
                thread.Join(TimeSpan.FromSeconds(20));
            }
        }
    }

    /// <summary>
    /// Every class marked with the "game" collection shares the single fixture instance created
    /// through this definition.
    /// </summary>
    [CollectionDefinition("game")]
    public class GameCollection : ICollectionFixture<GameFixture>
    {
    }
}
