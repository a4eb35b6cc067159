/*
 * A static clock built on one shared Stopwatch. Start must run before Update, or elapsed time
 * stays 0. Each Update then measures the milliseconds since the previous Update.
 */
namespace BehaviourTree
{
    public class GameTimer
    {
        private static System.Diagnostics.Stopwatch stopwatch = new System.Diagnostics.Stopwatch();

        public static void Start()
        {
            stopwatch.Start();
        }

        private static float lastTime;
        private static float deltaTime;
        private static float gameElaspedTime;
        public static float GameElaspedTime { get { return gameElaspedTime; } }
        public static float DeltaTime { get { return deltaTime; } }
        public static float DeltaSeconds { get { return deltaTime / 1000; } }

        public static void Update()
        {
            lastTime = gameElaspedTime;
            gameElaspedTime = stopwatch.ElapsedMilliseconds;
            // For example, elapsed 1000 and then 1016 gives a DeltaTime of 16 ms and a
            // DeltaSeconds of 0.016.
            deltaTime = gameElaspedTime - lastTime;
        }
    }
}
