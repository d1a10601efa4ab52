/*
 * Keeps a set of user bouquets under int keys and adds up their service and transponder counts.
 * The caller chooses the keys. Importer.readBouquets numbers them 0, 1, 2 in file order.
 */
using System.Collections.Generic;
using Enigma2Settings;

namespace Enigma2Settings
{
    class Bouquet
    {
        string filePath;
        string fileName;

        public Bouquet(string filePathIN, string fileNameIN)
        {
            this.filePath = filePathIN;
            this.fileName = fileNameIN;
        }

        /// <summary>
        /// Dictionary.Add throws on a key already present, so each key can be added only once.
        /// GetUserBouquet throws KeyNotFoundException for a key never added.
        /// </summary>
        private Dictionary<int, UserBouquet> userBouquets = new Dictionary<int, UserBouquet>();

        public int AllServicesNumber()
        {
            int total = 0;
            // An empty bouquet gives 0 here and in AllTranspondersNumber.
            foreach (UserBouquet ub in userBouquets.Values)
            {
                total += ub.ServicesCount();
            }
            return total;
        }

        public int AllTranspondersNumber()
        {
            int total = 0;
            foreach (UserBouquet ub in userBouquets.Values)
            {
                total += ub.TranspondersCount();
            }
            return total;
        }

        public int AllUserBouquetsNumber()
        {
            return userBouquets.Count;
        }

        public void AddUserBouquet(int key, UserBouquet userBouquet)
        {
            userBouquets.Add(key, userBouquet);
        }
        public UserBouquet GetUserBouquet(int key)
        {
            return userBouquets[key];
        }
        /// <summary>
        /// This is the dictionary's live key view, not a copy, so it shows user bouquets added
        /// after the call.
        /// </summary>
        public ICollection<int> GetUserBouquetKeys()
        {
            return userBouquets.Keys;
        }
    }
}
