/*
 * Stand-in for the phone's System.IO.IsolatedStorage.IsolatedStorageSettings (System.Windows.dll),
 * for the Linux build: the application's key and value pairs, kept in the file Settings.txt of the
 * application's isolated store, one "key<TAB>type<TAB>value" line a pair, so that what one run
 * saves the next run reads. Values are of the simple types that Convert turns to and from text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace System.IO.IsolatedStorage
{
    public sealed class IsolatedStorageSettings
    {
        const string FileName = "Settings.txt";

        static IsolatedStorageSettings _applicationSettings;

        readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public static IsolatedStorageSettings ApplicationSettings
        {
            get
            {
                if (_applicationSettings == null)
                {
                    _applicationSettings = new IsolatedStorageSettings();
                    _applicationSettings.Load();
                }
                return _applicationSettings;
            }
        }

        public object this[string key]
        {
            get { return _values[key]; }
            set { _values[key] = value; }
        }

        public bool Contains(string key)
        {
            return _values.ContainsKey(key);
        }

        public void Add(string key, object value)
        {
            _values.Add(key, value);
        }

        public void Save()
        {
            IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication();
            using (StreamWriter writer = new StreamWriter(new IsolatedStorageFileStream(FileName, FileMode.Create, store)))
            {
                foreach (KeyValuePair<string, object> pair in _values)
                {
                    writer.WriteLine(pair.Key + "\t" + pair.Value.GetType().FullName + "\t"
                                     + Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
                }
            }
        }

        void Load()
        {
            IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication();
            if (!store.FileExists(FileName))
            {
                return;
            }
            using (StreamReader reader = new StreamReader(new IsolatedStorageFileStream(FileName, FileMode.Open, store)))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    string[] fields = line.Split('\t');
                    _values[fields[0]] = Convert.ChangeType(fields[2], Type.GetType(fields[1]), CultureInfo.InvariantCulture);
                }
            }
        }
    }
}
