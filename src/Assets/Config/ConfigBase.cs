/*
 * Stores config rows by the uint each row's Key() returns and keeps only the first row per key.
 * GetData looks a row up, and logs an error and returns null when the key is absent.
 * DeserializeDataMember runs each row's hook.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

namespace Assets.Config
{
	[Serializable]
	public abstract class ConfigBase<T> where T : ConfigDataBase
	{
		protected Dictionary<uint, T> m_Datas = new Dictionary<uint, T>();
		/// <summary>
		/// Built once by GetDataList and never refreshed, so rows added after the first call are
		/// missing from it.
		/// </summary>
		[NonSerialized]
		protected List<T> _list;

		protected ConfigBase()
		{
		}

		public void AddData(T Data)
		{
			if(!(Data is T))
				return;
			if (!m_Datas.ContainsKey(Data.Key()))
			{
				m_Datas.Add(Data.Key(), Data);
			}
		}

		public T GetData(uint key)
		{
			if (m_Datas.ContainsKey(key))
			{
				return m_Datas[key];
			}
			MDebug.LogError("Rowan",string.Format("can't find {0} data by key = {1}", ToString(), key));
			return null;
		}

		public List<T> GetDataList()
		{
			if (_list == null)
			{
                _list = new List<T>(m_Datas.Values);
			}
				
			return _list;			
		}
		
		public void DeserializeDataMember()
		{
			foreach (T tmp in m_Datas.Values)
			{
				tmp.DeserializeMember();
			}
		}
	}

	[Serializable]
	public abstract class ConfigDataBase
	{
		protected ConfigDataBase()
		{	
		}
		public virtual uint Key()
		{
			return 0;
		}
		//序列化成员变量
		public virtual void DeserializeMember()
		{	
		}
	}
}
