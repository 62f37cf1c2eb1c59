// Stand-in for the Umeng analytics SDK's GA, written from the game's calls (not Umeng's code): records each call.
using System.Collections.Generic;

namespace Umeng
{
    public static class GA
    {
        // e.g. "StartLevel:level-1"
        public static List<string> Calls = new List<string>();

        public static void StartLevel(string level)
        {
            Calls.Add("StartLevel:" + level);
        }

        public static void FinishLevel(string level)
        {
            Calls.Add("FinishLevel:" + level);
        }

        public static void FailLevel(string level)
        {
            Calls.Add("FailLevel:" + level);
        }
    }
}
