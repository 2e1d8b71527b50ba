/*
 * Keeps a most-recently-used list of string keys, each with optional data. The list is loaded as
 * JSON from sytarexRegistry.AppSetting when the object is constructed and saved back after every
 * access.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace SYTAREX.Services
{
    public class RecentItemsList
    {
        private int _maxItems = 10;
        private string _listName = "";
        private Dictionary<string, Object> _items = new Dictionary<string, object>();

        public RecentItemsList(string listName, int maxItems = 10)
        {
            if (string.IsNullOrEmpty(listName) == true)
                throw new Exception("You must specify a recent items list name.");

            _listName = listName;
            _maxItems = maxItems;
            LoadListFromRegistry();
        }

        private void LoadListFromRegistry()
        {
            _items.Clear();
            var storedStandaloneForm = sytarexRegistry.AppSetting.Load(_listName, "", "RecentItemsList");
            if (string.IsNullOrEmpty(storedStandaloneForm) == false)
            {
                // Json.NET rebuilds the values as general JSON types, so stored data may not come
                // back as its original class.
                JsonConvert.PopulateObject(storedStandaloneForm, _items);
            }
        }

        private void SaveListToRegistry()
        {
            sytarexRegistry.AppSetting.Save(_listName, JsonConvert.SerializeObject(_items), "RecentItemsList");
        }

        public int MaxItems { get => _maxItems; set => _maxItems = value; }

        /// <summary>
        /// Rebuilds the order with key first, followed by the earlier keys minus duplicates, cut at
        /// MaxItems. With a maximum of 3, the list A,B,C becomes D,A,B after accessing D. A
        /// MaxItems of zero or less still keeps the accessed key.
        /// </summary>
        public void AccessItem(string key, object data = null)
        {
            Dictionary<string, Object> sortedList = new Dictionary<string, object>();
            sortedList.Add(key, data);

            foreach (string storedKey in _items.Keys)
            {
                if (sortedList.Count >= _maxItems)
                    break;
                if (sortedList.ContainsKey(storedKey) == false)
                    sortedList.Add(storedKey, _items[storedKey]);
            }

            _items.Clear();
            _items = sortedList;
            SaveListToRegistry();
        }

        public IEnumerable<string> Items { get { foreach (string key in _items.Keys) yield return key; } }
        public object GetData(string key)
        {
            // Throws KeyNotFoundException for a key that is not in the list.
            return _items[key];
        }
    }
}
