// Replacement for the asset-store package SaveGameFree (not its code): Save<T> and Load<T> keep
// each value in a file of its own, named by its key, under the folder SaveData of the working
// folder, so a value survives a restart.
using System.IO;
using System.Xml.Serialization;

namespace BayatGames.SaveGameFree
{
    public static class SaveGame
    {
        public const string SaveFolder = "SaveData";

        static string PathOf(string identifier)
        {
            return Path.Combine(SaveFolder, identifier + ".xml");
        }

        public static void Save<T>(string identifier, T obj)
        {
            Directory.CreateDirectory(SaveFolder);
            using (FileStream stream = File.Create(PathOf(identifier)))
            {
                new XmlSerializer(typeof(T)).Serialize(stream, obj);
            }
        }

        /// <summary>The saved value, or defaultValue when nothing is saved under the key.</summary>
        public static T Load<T>(string identifier, T defaultValue)
        {
            if (!File.Exists(PathOf(identifier)))
            {
                return defaultValue;
            }
            using (FileStream stream = File.OpenRead(PathOf(identifier)))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
            }
        }
    }
}
