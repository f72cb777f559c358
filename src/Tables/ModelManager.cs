using System.Collections.Generic;
using UnityEngine;

namespace Tables
{
    /// <summary>
    /// Table models by table name, read on first use from Resources "Tables/&lt;name&gt;" and keyed
    /// by the id in column 1 (every model reads its id there), in file order.
    /// </summary>
    public class ModelManager
    {
        private static ModelManager instance;

        public static ModelManager Instance
        {
            get { return instance ?? (instance = new ModelManager()); }
        }

        private Dictionary<string, object> tables = new Dictionary<string, object>();

        public Dictionary<int, T> getModels<T>(string table) where T : BaseModel, new()
        {
            object models;
            if (!tables.TryGetValue(table, out models))
            {
                Dictionary<int, T> dict = new Dictionary<int, T>();
                TextAsset asset = Resources.Load<TextAsset>("Tables/" + table);
                foreach (TableFileRow row in TableFile.LoadFromString(asset.text).GetAll())
                {
                    T model = new T();
                    model.initModel(row.Values);
                    dict[int.Parse(row.Values[1])] = model;
                }
                tables[table] = models = dict;
            }
            return (Dictionary<int, T>)models;
        }

        public T getModel<T>(string table, int id) where T : BaseModel, new()
        {
            return getModels<T>(table)[id];
        }
    }
}
