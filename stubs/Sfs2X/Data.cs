// Stand-in for the SmartFox 2X data containers (Sfs2X.Entities.Data): typed maps and lists; a getter unboxes exactly, as SFS2X does.
using System.Collections.Generic;

namespace Sfs2X.Entities.Data
{
	/// <summary>
	/// The SFS2X ISFSObject has many more members, among them ContainsKey, the byte, short and
	/// float getters and putters, and ToJson; only the ones the game calls are declared here.
	/// </summary>
	public interface ISFSObject
	{
		int Size();
		string[] GetKeys();
		bool IsNull(string key);
		bool GetBool(string key);
		int GetInt(string key);
		long GetLong(string key);
		double GetDouble(string key);
		string GetUtfString(string key);
		int[] GetIntArray(string key);
		ISFSObject GetSFSObject(string key);
		ISFSArray GetSFSArray(string key);
		void PutBool(string key, bool val);
		void PutInt(string key, int val);
		void PutLong(string key, long val);
		void PutDouble(string key, double val);
		void PutUtfString(string key, string val);
		void PutIntArray(string key, int[] val);
		void PutSFSObject(string key, ISFSObject val);
		void PutSFSArray(string key, ISFSArray val);
	}

	/// <summary>
	/// The SFS2X ISFSArray also has typed Add and Get methods for each data type; only these four
	/// are here.
	/// </summary>
	public interface ISFSArray
	{
		int Size();
		object GetElementAt(int index);
		ISFSObject GetSFSObject(int index);
		void AddSFSObject(ISFSObject val);
	}

	public class SFSObject : ISFSObject
	{
		readonly Dictionary<string, object> data = new Dictionary<string, object>();

		public static SFSObject NewInstance() { return new SFSObject(); }

		// An absent key reads as the type's default; a value of another type throws InvalidCastException.
		T Get<T>(string key) { return data.TryGetValue(key, out object v) && v != null ? (T)v : default(T); }

		public int Size() { return data.Count; }
		public string[] GetKeys() { return new List<string>(data.Keys).ToArray(); }
		public bool IsNull(string key) { return !data.TryGetValue(key, out object v) || v == null; }
		public bool GetBool(string key) { return Get<bool>(key); }
		public int GetInt(string key) { return Get<int>(key); }
		public long GetLong(string key) { return Get<long>(key); }
		public double GetDouble(string key) { return Get<double>(key); }
		public string GetUtfString(string key) { return Get<string>(key); }
		public int[] GetIntArray(string key) { return Get<int[]>(key); }
		public ISFSObject GetSFSObject(string key) { return Get<ISFSObject>(key); }
		public ISFSArray GetSFSArray(string key) { return Get<ISFSArray>(key); }
		public void PutBool(string key, bool val) { data[key] = val; }
		public void PutInt(string key, int val) { data[key] = val; }
		public void PutLong(string key, long val) { data[key] = val; }
		public void PutDouble(string key, double val) { data[key] = val; }
		public void PutUtfString(string key, string val) { data[key] = val; }
		public void PutIntArray(string key, int[] val) { data[key] = val; }
		public void PutSFSObject(string key, ISFSObject val) { data[key] = val; }
		public void PutSFSArray(string key, ISFSArray val) { data[key] = val; }
	}

	public class SFSArray : ISFSArray
	{
		readonly List<object> items = new List<object>();

		public int Size() { return items.Count; }
		public object GetElementAt(int index) { return items[index]; }
		public ISFSObject GetSFSObject(int index) { return (ISFSObject)items[index]; }
		public void AddSFSObject(ISFSObject val) { items.Add(val); }
	}
}
