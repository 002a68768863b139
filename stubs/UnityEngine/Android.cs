// Stand-in for Unity's Java bridge, as a stand-in phone: it reports the calls made to it (a share
// intent with its text, startActivity) and answers getIntent().getData() with the run's intent URI.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		string m_class;
		string m_value;
		List<string> m_calls = new List<string>();

		public AndroidJavaObject(string className, params object[] args) { m_class = className; }

		public void Call(string methodName, params object[] args)
		{
			string text = m_class + "." + methodName;
			foreach (object a in args) text += " " + (a is AndroidJavaObject ? ((AndroidJavaObject)a).Describe() : a);
			Host.Report("phone", text);
		}

		public ReturnType Call<ReturnType>(string methodName, params object[] args)
		{
			object ret = null;
			switch (methodName)
			{
			case "getIntent":
				ret = new AndroidJavaObject("android.content.Intent");
				break;
			case "getData":
				if (Host.IntentUri != null)
				{
					AndroidJavaObject uri = new AndroidJavaObject("android.net.Uri");
					uri.m_value = Host.IntentUri;
					ret = uri;
				}
				break;
			case "toString":
				ret = m_value;
				break;
			default:
				// setAction, setType, putExtra: 覚えて自分を返す
				m_calls.Add(methodName + "(" + string.Join(", ", args) + ")");
				ret = this;
				break;
			}
			return (ReturnType)ret;
		}

		string Describe() { return m_class + " " + string.Join(" ", m_calls); }

		public void Dispose()
		{
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }

		public FieldType GetStatic<FieldType>(string fieldName)
		{
			object ret = new AndroidJavaObject("android.app.Activity");
			return (FieldType)ret;
		}
	}
}
