/*
 * Stores A/B test group assignments parsed from a JSON array of objects with test_name and
 * test_group, and looks groups up by test name.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Billiards.App.Analytics.Model
{
    public class ABTestModel
    {
        Dictionary<string, string> Tests;

        public ABTestModel()
        {
            Tests = new Dictionary<string, string>();
        }

        /// <summary>
        /// Each call replaces all earlier entries. A repeated test_name makes Dictionary.Add throw,
        /// keeping the entries added before it.
        /// </summary>
        public void Parse(JSON tests)
        {
            Tests.Clear();
            for (int i = 0; i < tests.Count; i++)
            {
                Tests.Add(tests[i]["test_name"].str, tests[i]["test_group"].str);
            }
        }

        public string GetGroup(string test)
        {
            // An unknown test gives an empty string, never null.
            if (Tests.ContainsKey(test)) return Tests[test];
            return string.Empty;
        }
    }
}
