using Microsoft.Extensions.Configuration;
using System.Diagnostics;

namespace DorlaBex.Shared
{
    /// <summary>
    /// Holds all settings in memory; every update rebuilds the IConfigurationRoot from the shared
    /// dictionary.
    /// </summary>
    public static class GlobalConfiguration
    {
        /// <summary>
        /// Configuration values add or update. The configuration will be rebuilt
        /// </summary>
        private static IConfigurationRoot configuration; 

        // 2. Create and configure a new IConfigurationBuilder
        private static IConfigurationBuilder builder;

        // 3. Add a memory collection with initial configuration data

        [DebuggerDisplay("Der Count ist = {initialData.Count}")]
        private static IDictionary<string, string> initialData;    
        
        private static int count;

        static GlobalConfiguration()
        {
        
            // count is assigned but never read in this class.
            count = 555;
            initialData = new Dictionary<string, string>();

            builder = new ConfigurationBuilder()
            .AddInMemoryCollection(initialData);

            // 4. Build the IConfiguration object
            configuration = builder.Build();
        }


        /// <summary>
        /// Returns null when the key is absent.
        /// </summary>
        public static String GetConfiguration(string key)
        {
            return configuration[key];
        }
        
        /// <summary>
        /// For a missing key, Convert.ChangeType of null throws for value types and returns null
        /// for reference types; a non-convertible string throws FormatException. The conversion
        /// uses the current culture.
        /// </summary>
        public static T GetConfiguration<T>(string key)
        {
            string rawValue = configuration[key]; 
            return (T)Convert.ChangeType(rawValue, typeof(T));
        }


        
        
        /// <summary>
        /// Adds the or update configuration.
        /// </summary>
        /// <param name="key">The something like "settings:backgroundColor".</param>
        /// <param name="value">The value.</param>
        public static void AddOrUpdateConfiguration(string key, string value)
        {
            // Any value written replaces the old one; a null key throws ArgumentNullException.
            if (initialData.ContainsKey(key))
            {
                initialData[key] = value;
            }
            else
            {
                initialData.Add(key, value); 
            }
            
            RebuildConfiguration();
        }


        /// <summary>
        /// Adds the or update configuration.
        /// </summary>
        /// <param name="newEntries">The new entries.</param>
        public static void AddOrUpdateConfiguration(IDictionary<string, string> newEntries)
        {
            foreach (var item in newEntries)
            {
                if (initialData.ContainsKey(item.Key))
                {
                    initialData[item.Key] = item.Value;
                }
                else
                {
                    initialData.Add(item.Key, item.Value); 
                }
            }
            RebuildConfiguration();
        }

        /// <summary>
        /// Adds the or update configuration.
        /// </summary>
        /// <param name="sectionName">Name of the section.</param>
        /// <param name="sectionData">The section data.</param>
        public static void AddOrUpdateConfiguration(string sectionName, IDictionary<string, string> sectionData)
        {
            //Combining the SectioName with the KeyName
            foreach (var item in sectionData)
            {

                // For example, section "LoginSettings" and key "GraphMail" give
                // "LoginSettings:GraphMail".
                string key =   sectionName + ":" + item.Key; 

                if (initialData.ContainsKey(key))
                {
                    initialData[key] = item.Value;
                }
                else
                {
                    initialData.Add(key, item.Value); 
                }
            }
            RebuildConfiguration();
        }

        /// <summary>
        /// Builds a new root each time, so an IConfiguration held elsewhere keeps the old values
        /// and is not updated.
        /// </summary>
        private static void RebuildConfiguration()
        {
            // 2. Create and configure a new IConfigurationBuilder
            IConfigurationBuilder builder;

            // 3. Add a memory collection with initial configuration data
            builder = new ConfigurationBuilder()
            .AddInMemoryCollection(initialData);

            // 4. Build the IConfiguration object
            configuration = builder.Build();
        }
    }
}
